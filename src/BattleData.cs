/// <summary>
/// Holds the setup and outcome of one battle in a single component that GetInstance creates on
/// demand and registers to survive scene loads. A caller first picks a mode with SetPveLevelData,
/// SetPvpBattle, SetEmailBattle or SetDemoModeData. StartBattle then sends the matching request,
/// and the network layer routes the reply to RequestBattle. RequestBattle hands the JSON to
/// ProBattleData, which fills six fixed tank slots per side plus the scene index, seed and turn
/// limit. In PVE mode it also reads stars, rewards, losses and repair data, and it ends by seeding
/// the shared game random generator.
/// </summary>
public class BattleData:UnityEngine.MonoBehaviour{
	/// <summary>
	/// Shared instance, set by GetInstance or by the first Awake and cleared by DestorySelf and
	/// OnDestroy.
	/// </summary>
	static private BattleData s_instance;
	
	public string m_playerName;
	public int m_playerLevel;
	public int m_playerHand;
	public TankData_net[] m_playerTanks;
	/// <summary>
	/// Number of player entries read from the reply's "size"; ProBattleData reads exactly that many
	/// entries from the player "t" array.
	/// </summary>
	public int m_playerTankNumber;
	
	public string m_enemyName;
	public int m_enemyLevel;
	public int m_enemyHand;
	public TankData_net[] m_enemyTanks;
	public  int m_enmeyTankNumber;
	
	/// <summary>
	/// Buff ids; LoadLocalTankData replaces the player one with a one-element array when the
	/// current formation has a positive buffer id.
	/// </summary>
	public int[] m_playerBfData;
	public int[] m_enemyBfData;
	
	public bool m_isUseDrama;
	public int m_dramaStartId;
	public int m_dramaEndId;
	
	public int m_battleResult;
	public int m_battleStar;
	public BattleResultGiftData m_giftData;
	
	/// <summary>
	/// Index N of the additive scene BattleScene_N; starts at 1 and is overwritten from the reply's
	/// "scene" key.
	/// </summary>
	private int m_battleSceneId = 1;
	/// <summary>
	/// Callback for the pending start request; RequestBattle calls it with the response code and
	/// then clears it, so it fires at most once per request.
	/// </summary>
	public IntDelegate m_callBack;
	
	/// <summary>
	/// Seed from the reply's "seed" key, passed to RandomUtil.s_gameRandom as the last step of
	/// ProBattleData.
	/// </summary>
	private int m_ranDomSeed;
	private int m_battleId;
	
	public SkillEvent[] m_playerSkillEvents;
	
	private BATTLE_MODE m_mode = BATTLE_MODE.NONE;
	int m_level;
	
	int m_linup;
	int m_number;
	bool m_isNeedData;
	/// <summary>
	/// Attack formation captured by SetPveLevelData; StartLevelBattle sends it, and ProBattleData
	/// compares its entries by index with the surviving counts to work out losses.
	/// </summary>
	private System.Collections.Generic.IList<TankFormationData> m_battleTankData;
	
	/// <summary>
	/// True while a replay is parsed; together with m_playBackUserAttack it decides which side of
	/// the reply loads into the player slots.
	/// </summary>
	public bool m_isPlayBack;
	int m_cancelDefance;
	string m_enemyUid;
	/*************************/
	/*
	 * pvp use
	 */
	string m_pvpEnemyUId;
	public  string m_playerHeadUrl;
	public  string m_enemyHeadUrl;
	public  bool m_enemyIsNpc;
	public  int m_tickTime;
	public  int m_battleMaxTurn;
	/***************************/
	/*
	 * demo use
	 */
	/// <summary>
	/// Result of a battle as ResultUI.Show takes it: 0 won, 1 lost.
	/// </summary>
	public enum BATTLE_RESULT
	{
		PLAYER_WIN = 0,
		PLAYER_LOSE = 1,
		DRAW = 2,
	}

	/// <summary>
	/// NONE is the default; ConnectServerData sends a request only for PVE and PVP, while EMAIL and
	/// SKILL_TEACH data reach the parser directly.
	/// </summary>
	public enum BATTLE_MODE{
		PVE = 0,
		PVP,
		EMAIL,
		NONE,
		DEMO,
		SKILL_TEACH,
	}
	
	public string[] m_teachSkillDatas;
	public int m_teachModeIndex;
	public BATTLE_MODE M_mode{
		get{return m_mode;}
		set{m_mode = value;}
	}
	
	public void SetBattleModeToNone(){
		m_mode = BATTLE_MODE.NONE;
	}
	
	public void DestorySelf(){
		
		// Destroys the object of the shared instance, not necessarily this one, and clears the
		// reference so the next GetInstance builds a new one.
		UnityEngine.Object.Destroy(s_instance.gameObject);
		s_instance = null;
		
	}
	
	static public BattleData GetInstance(){
	

		// AddComponent runs Awake at once, which registers the network handlers; the assignment
		// then makes this new component the instance. The "BattleData" tag must be defined in the
		// project for the tag assignment to succeed.
		if(s_instance == null){
			UnityEngine.GameObject obj = new UnityEngine.GameObject();
			obj.name = "BattleData";
			obj.tag = "BattleData";
			s_instance = obj.AddComponent<BattleData>();
			DonotDesotyObjs.GetInstance().AddObj(obj);
		}
		return s_instance;
	}
	
	public int m_pvpBattleResult;
	public bool m_playBackUserAttack;
	public System.Collections.Generic.List<TankFormationData> m_battleLoseTankData;
	public LitJson.JsonData m_repairData;
	public bool m_isBackFormPveBattle;
	
	/***************************/
	
	public void SetDramaData(bool isUse,int startId, int endId){
		m_isUseDrama = isUse;
		m_dramaStartId = startId;
		m_dramaEndId = endId;
	}
	
	
	
	public void SetPveLevelData(int levelId){
		m_level = levelId;
		m_mode = BATTLE_MODE.PVE;
		
		// Snapshot of the attack formation; StartBattle and the later loss calculation both depend
		// on it, so this must run first.
		m_battleTankData = User.m_userTankData.GetAttackFormationDataArr();
	}
	
	
	public void SetEmailBattle (LitJson.JsonData data)
	{
		m_mode = BATTLE_MODE.EMAIL;
		// Email battles come with their data already in hand, so they are parsed directly and no
		// request is sent.
		ProBattleData(data);
	}
	
	public void SetPvpBattle (string enemyUid)
	{
		
		m_pvpEnemyUId = enemyUid;
		m_mode = BATTLE_MODE.PVP;
	}
	
	
	public void SetUserCancelDefance(int cancelDefance){
		
		m_cancelDefance = cancelDefance;
	}
	
	

	
	/// <summary>
	/// Clears the replay flag and stores the callback. With networking closed the callback gets 0
	/// at once and nothing is parsed; otherwise a request is sent and the callback waits for
	/// RequestBattle.
	/// </summary>
	public void StartBattle(IntDelegate callBack) {
		m_isPlayBack = false;
		m_number = 1;
		m_callBack = callBack;

		if (CONFIG.CLOSE_NET_WORK) {
			
			int result = 0;
			callBack(result);
			
			
		}else{
			
			ConnectServerData ();
			
		}
		
		
	}
	
	/// <summary>
	/// Handler for PVE and arena start replies, and the shared entry point for replays and
	/// skill-teach data. Data is parsed only when the response code is 0, but the pending callback
	/// receives the code either way.
	/// </summary>
	public void RequestBattle (LitJson.JsonData data) {
		
		int result = NetworkUtil.GetResCode (data);
		
		if (result == 0) {
			if(M_mode == BATTLE_MODE.PVP){
				// PVP replies nest the battle under "battleinfo", so it is unwrapped before
				// parsing.
				data = JsonUtil.GetKeyToJsondata(data,"battleinfo");
			}
			
			
			ProBattleData (data);
			
			if (m_callBack != null) {
				
				m_callBack(result);
				m_callBack = null;
			}
			
		}else{
			
			if (m_callBack != null) {
				
				m_callBack(result);
				m_callBack = null;
			}
		}
		
		
		
	}
	
	/// <summary>
	/// With code 0, a negative battle id sends the map tagged Map to its not-exist handling, and
	/// any other id resumes the battle. A non-zero code goes to NetworkUtil.ProDataOutSync.
	/// </summary>
	public void RequestBattleExist (LitJson.JsonData data) {
		
		
		int result = NetworkUtil.GetResCode (data);
		if(result == 0){
			m_battleId = JsonUtil.GetKeyToInt(data,"battleid");
			
			MapBattle m = UnityEngine.GameObject.FindWithTag("Map").GetComponent<MapBattle>();
			
			if(m_battleId < 0){
				UnityEngine.Debug.Log("battle not exist!!!!");
				m.ProBattleNotExist();
			}else{
				m.ResumeBattle();
			}
			
		}else{
			NetworkUtil.ProDataOutSync(NET_COMMAND.BATTLE_EXIST_RESPONSE);
		}
		
	}
	
	public int GetBattleId(){
		return m_battleId;
	}
	
	//发送战斗是否存在协议
	public void SendBattleExist(){
	
		Netcmd_BattleExist NBE2;	
			
		NBE2 = new Netcmd_BattleExist();
		NBE2.battleId = m_battleId;
		// Asks the room server about m_battleId; the reply is routed to RequestBattleExist.
		NetworkUtil.SendData(new NetworkRequestData(NET_COMMAND.BATTLE_EXIST,
			SERVER_TYPE.ROOM,NBE2,true,ResStrData.GetString(ResTextType.CONNECTING),ResStrData.GetString(ResStr_Index.ST_MESSAGE_NETERROR_BATTLEQUERY),
			NET_ACTION_STATE.RETURN_LOGIN));
		
	}
	
	public void LoadLocalTankData(){
		
		UserFormation muFormation = User.m_formationDatas.currentBattleFormation;
		
		long[] ids = muFormation.battleTankIds;
		int[] seqs = muFormation.formationInfo.sequenceArray;
		
		
		for (int i = 0, length = ids.Length; i < length; i++) {
			if(ids[i] > 0){
				
			}
		}

		// Only a positive buffer id replaces m_playerBfData; otherwise the earlier value stays.
		if(muFormation.formationInfo.bufferId > 0){
			m_playerBfData = new int[1];
			m_playerBfData[0] = muFormation.formationInfo.bufferId;
		}
	}
	
	public void SetBattleIndex(int index){
		m_battleSceneId = index;
	}
	public int GetBattleSceneId(){
		return m_battleSceneId;
	}
	
	/***********/
	/*play back battle */
	public void StartPlayBackBattle (long battleId)
	{
		NetCmd_PlayBackBattle back;
		back = new NetCmd_PlayBackBattle ();
		back.battleId = battleId;

		// The reply is routed to RequestPlayBackBattle, which sets replay mode before parsing.
		NetworkUtil.SendData (NET_COMMAND.BATTLE_PLAY_BACK, back);
	}
	
	public void RequestPlayBackBattle (LitJson.JsonData data) {
		
		
		// Set before parsing so ProBattleData can swap sides; StartBattle clears it again.
		m_isPlayBack = true;
		RequestBattle(data);
	}
	
	
	private void SetDemoMode(){
		m_mode = BATTLE_MODE.DEMO;
		// Demo battles use a fixed limit of 40 turns instead of one read from a reply.
		m_battleMaxTurn = 40;
	}
	private void SetTeachSkillMode(int index){
		m_mode = BATTLE_MODE.SKILL_TEACH;
		m_ranDomSeed = RandomUtil.SEED;
		m_teachModeIndex = index;
		UnityEngine.Debug.Log("json str : " + m_teachSkillDatas[index]);
		// The stored JSON string at this index goes through RequestBattle like a server reply, so
		// it is parsed only if NetworkUtil.GetResCode reads 0 from it; index must lie within
		// m_teachSkillDatas.
		LitJson.JsonData jData = LitJson.JsonMapper.ToObject(m_teachSkillDatas[index]);
		UnityEngine.Debug.Log("json data : " + jData.ToJson());
		RequestBattle(jData);
		GameControl.m_self.SetState((int)GameControl.STATE.BATTLE);
	}
	
	
	
	
	void Awake ()
	{
		// Six slots per side, created once and reused. ProTankData indexes them by the zero-based
		// "position" in the reply.
		m_playerTanks = new TankData_net[6];
		m_enemyTanks = new TankData_net[6];
		for(int i=0;i<6;i++)
		{
			m_playerTanks[i] = new TankData_net();
			m_enemyTanks[i] = new TankData_net();
		}
		
		
		DonotDesotyObjs.GetInstance().AddObj(gameObject);
		
		// PVE start and arena start replies both land in RequestBattle, which is why RequestBattle
		// unwraps PVP data itself.
		NetworkUtil.RegisterResponseMethod (NET_COMMAND.START_BATTLE_PVE_RESPONSE, this, "RequestBattle");
		NetworkUtil.RegisterResponseMethod (NET_COMMAND.BATTLE_EXIST_RESPONSE, this, "RequestBattleExist");
		NetworkUtil.RegisterResponseMethod (NET_COMMAND.BATTLE_PLAY_BACK_RESPONSE,this,"RequestPlayBackBattle");
		NetworkUtil.RegisterResponseMethod (NCD_ROOM.ARNA_START_BATTLET_RESPONSE, this,"RequestBattle");
		
		
		
		
		if(s_instance == null){
			s_instance = this;
			DonotDesotyObjs.GetInstance().AddObj(gameObject);
			
		}
		
		m_giftData = new BattleResultGiftData();
	}
	
	public void SetDemoModeData(int index){
		// Index 0 runs the plain demo; any other index selects a skill-teach entry.
		if(index == 0){
			SetDemoMode();
			GameControl.m_self.SetState((int)GameControl.STATE.DEMO_BATTLE);
		}else{
			SetTeachSkillMode(index);
		}
		
	}
	
	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}
	
	void OnDestroy(){
		// Destroying any BattleData clears the shared reference, so GetInstance creates a new
		// object on its next call.
		s_instance = null;
	}
	

	private void ConnectServerData(){
		// Modes other than PVE and PVP send nothing here, so the stored callback is not called on
		// this path.
		switch(m_mode){
		case BATTLE_MODE.PVE :StartLevelBattle();break;
		case BATTLE_MODE.PVP:StartPvPBattle();break;
			
		}
		
	}
	
	private void StartLevelBattle(){
		Netcmd_Battle nBattle;
		nBattle = new Netcmd_Battle();
		nBattle.level_id = m_level;
		// The array is sized to the whole formation but filled in order only for entries with a
		// non-zero tank id; for example, ids {5,0,7} fill entries 0 and 1 and leave entry 2 as the
		// array created it.
		nBattle.data = new NetCmd_TankData[m_battleTankData.Count];
		int index=0;
		
		for (int i = 0; i < m_battleTankData.Count; i++) {
			TankFormationData data = m_battleTankData[i];
			if(data.TankId != 0){
				nBattle.data[index].tempid = data.TankId;
				nBattle.data[index].cnt = data.Count;
				nBattle.data[index].slot = data.Slot;
				index++;
			}
		}
		
		NetworkUtil.SendData (new NetworkRequestData(NET_COMMAND.START_BATTLE_PVE,
			SERVER_TYPE.ROOM, nBattle, 3,ResStrData.GetString(ResTextType.CONNECTING),ResStrData.GetString(ResStr_Index.ST_MESSAGE_NETERROR_BATTLESTART)));
		
		
	}
	
	private void StartCityBattle(){
		NetCmd_CityBattle cb;
		cb = new NetCmd_CityBattle();
		// Builds the arena request from m_linup and the value set through SetUserCancelDefance.
		cb.batary = m_linup;
		cb.shield = m_cancelDefance;
		NetworkUtil.SendData (new NetworkRequestData(NCD_ROOM.ARNA_START_BATTLE,
			SERVER_TYPE.ROOM,cb,3,ResStrData.GetString(ResTextType.CONNECTING),ResStrData.GetString(ResStr_Index.ST_MESSAGE_NETERROR_BATTLESTART)));
	}
	
	private void StartPvPBattle(){
		
		NetCmd_PvpJJcBattle pvp;
		pvp = new NetCmd_PvpJJcBattle();
		pvp.uid = m_pvpEnemyUId;
		NetworkUtil.SendData(NCD_ROOM.ARNA_START_BATTLE,pvp);
		
	}
	
	void ProBattleData(LitJson.JsonData data){
		
		// Every slot is marked empty with -1 first, because only positions present in the reply
		// are refilled.
		for(int i=0;i<6;i++)
		{
			m_playerTanks[i].m_id = -1;
			m_enemyTanks[i].m_id = -1;
		}
		int battleScene = JsonUtil.GetKeyToInt(data,"scene");
		SetBattleIndex(battleScene);
		m_battleId =  JsonUtil.GetKeyToInt(data,"battleid");
		m_ranDomSeed =  JsonUtil.GetKeyToInt(data,"seed");
		m_battleMaxTurn =  JsonUtil.GetKeyToInt(data,"turn");
		m_battleResult = JsonUtil.GetKeyToInt(data,"result");
		
		string playerKey = "u";
		string battleKey = "e";
		
		// In a replay where the user was not the attacker, player data is read from "e" and enemy
		// data from "u", so the user still fills the player slots.
		if(m_isPlayBack && !m_playBackUserAttack){
			battleKey = "u";
			playerKey = "e";
		}
		
		LitJson.JsonData uData = JsonUtil.GetKeyToJsondata(data,playerKey);
		m_playerTankNumber =  JsonUtil.GetKeyToInt(uData,"size");
		m_playerName = JsonUtil.GetKeyToString(uData,"name");
		m_playerLevel = JsonUtil.GetKeyToInt(uData,"level");
		m_playerHand = JsonUtil.GetKeyToInt(uData,"hand");
		LitJson.JsonData uTankData = JsonUtil.GetKeyToJsondata(uData,"t");
		
		// Reads exactly "size" entries, so the "t" array must hold at least that many.
		for(int i = 0; i < m_playerTankNumber; i ++)
		{
			LitJson.JsonData tankData = uTankData[i];
			ProTankData(tankData,true);
		}
		
		LitJson.JsonData eData = JsonUtil.GetKeyToJsondata(data,battleKey);
		m_enmeyTankNumber =  JsonUtil.GetKeyToInt(eData,"size");
		m_enemyName = JsonUtil.GetKeyToString(eData,"name");
		m_enemyLevel = JsonUtil.GetKeyToInt(eData,"level");
		m_enemyHand =  JsonUtil.GetKeyToInt(eData,"hand");
		
		// Only PVP opponents count as players; in every other mode the enemy is marked as an NPC.
		m_enemyIsNpc = m_mode != BATTLE_MODE.PVP;
		LitJson.JsonData eTankData = JsonUtil.GetKeyToJsondata(eData,"t");
		
		for(int i = 0; i < m_enmeyTankNumber; i ++)
		{
			LitJson.JsonData tankData =eTankData[i];
			ProTankData(tankData,false);
		}
		
		if(M_mode == BattleData.BATTLE_MODE.PVE)
		{
			LitJson.JsonData extraData =  JsonUtil.GetKeyToJsondata(data,"extra_data");

			m_battleStar =  JsonUtil.GetKeyToInt(extraData,"star");
			User.m_battleLevel.UpdateBattleLevel(m_battleStar);
			
			
			if(m_giftData == null){
				m_giftData = new BattleResultGiftData();
			}
			m_giftData.m_resultExp = JsonUtil.GetKeyToInt(extraData,"exp");;
			m_giftData.m_resultP = JsonUtil.GetKeyToInt(extraData,"prestige");
			
			LitJson.JsonData itemData = JsonUtil.GetKeyToJsondata(extraData,"item");
			// The item arrays are reset first, so a reply without "item" leaves null arrays rather
			// than a previous battle's rewards.
			m_giftData.m_itemIds = null;
			m_giftData.m_itemNumbers = null;
			m_giftData.m_itemInstids = null;
			if(itemData != null){
				m_giftData.m_itemIds = new int[itemData.Count];
				m_giftData.m_itemNumbers = new int[itemData.Count];
				m_giftData.m_itemInstids = new string[itemData.Count];
				for(int i = 0; i < itemData.Count; i ++){
					LitJson.JsonData gData = itemData[i];
					
					m_giftData.m_itemIds[i] =  JsonUtil.GetKeyToInt(gData,"type");
					
					m_giftData.m_itemNumbers[i] = JsonUtil.GetKeyToInt(gData,"value");
					
				    m_giftData.m_itemInstids[i] =  JsonUtil.GetKeyToString(gData,"instid"); 
				}
			}
			
			// The list is reused and cleared, so losses never carry over from one battle to the
			// next.
			if(m_battleLoseTankData == null){
				m_battleLoseTankData = new System.Collections.Generic.List<TankFormationData>();
			}else{
				m_battleLoseTankData.Clear();
			}
			
			LitJson.JsonData tankLayData = JsonUtil.GetKeyToJsondata(data,"lastamytk");
			if(tankLayData != null){
				for(int i = 0; i < tankLayData.Count; i ++){
					TankFormationData tfData = new TankFormationData();
					LitJson.JsonData tankData = tankLayData[i];
					
					tfData.TankId = JsonUtil.GetKeyToInt(tankData,"tempid");
					tfData.Count = JsonUtil.GetKeyToInt(tankData,"cnt");
					tfData.Slot = JsonUtil.GetKeyToInt(tankData,"slot");
					
					//计算
					
					
					TankFormationData bData = m_battleTankData[i] ;
					// Entry i of "lastamytk" holds a surviving count and is matched with entry i
					// of the stored formation; the difference is the loss. For example, 10 sent
					// and 7 left records 3, while 10 left gives 0 and is skipped.
					tfData.Count = bData.Count - tfData.Count;
					
					if(tfData.Count > 0){
						m_battleLoseTankData.Add(tfData);
					}
				}
			}
			m_repairData = null;
			// Repair data is replaced on every PVE battle and, when present, passed to the user's
			// tank data.
			m_repairData  = JsonUtil.GetKeyToJsondata(data,"repairdie");
			if(m_repairData != null){
				User.m_userTankData.AnylizeRepairTankJsonData(m_repairData);
			}
			
			m_isBackFormPveBattle = true;
		}else{
			m_isBackFormPveBattle = false;
		}
		
		// The generator is reinitialised and seeded only after all battle data is in place.
		RandomUtil.Init();
		RandomUtil.s_gameRandom.SetData(m_ranDomSeed);
	}
	
	void ProTankData(LitJson.JsonData data,bool isPlayer){
		
		
		// Positions in the reply are zero-based slot indexes from 0 to 5, while the stored values
		// are one-based; for example, position 2 fills slot 2 and records 3.
		int index = JsonUtil.GetKeyToInt(data,"position");
		UnityEngine.Debug.Log("tank position : " + (index + 1));
		TankData_net tankData;
		if(isPlayer)
		{
			tankData = m_playerTanks[index];
		}
		else
		{
			tankData = m_enemyTanks[index];
		}
		
		if(tankData == null){
			UnityEngine.Debug.Log("Error : " + (index + 1) + "tank data is NULL!");
		}
		
		tankData.m_cellIndex = index + 1;
		tankData.m_position = index + 1;
		UnityEngine.Debug.Log("tankdata.m_position = " + tankData.m_position);
		
		tankData.m_id = JsonUtil.GetKeyToInt(data,"id");
		tankData.m_number = JsonUtil.GetKeyToInt(data,"number");
		tankData.m_type = JsonUtil.GetKeyToInt(data,"type");
		
		tankData.m_hp = JsonUtil.GetKeyToInt(data,"blood");
		tankData.m_hp_b = JsonUtil.GetKeyToInt(data,"healthbonus");
		tankData.m_attack = JsonUtil.GetKeyToInt(data,"attack");
		tankData.m_attack_b = JsonUtil.GetKeyToInt(data,"attackbonus");
		
		tankData.m_hitPercent = JsonUtil.GetKeyToInt(data,"precision");
		tankData.m_missPercent = JsonUtil.GetKeyToInt(data,"dodge");
		tankData.m_critPercent = JsonUtil.GetKeyToInt(data,"crit");
		tankData.m_defancePercent = JsonUtil.GetKeyToInt(data,"armor");
		
		tankData.m_attackDestroyPercent = JsonUtil.GetKeyToInt(data,"crush_armor");
		tankData.m_protectPercent = JsonUtil.GetKeyToInt(data,"protect");
		tankData.m_critAttackAddPercent = JsonUtil.GetKeyToInt(data,"blast_injury_rate");
		tankData.m_critAttackDecPercent = JsonUtil.GetKeyToInt(data,"toughness_rate");
		
		
		// Hit modifiers by target type in a fixed order: tank, destroyer, self-propelled, rocket.
		tankData.m_attackHitPercent = new int[4];
		
		tankData.m_attackHitPercent[0] = JsonUtil.GetKeyToInt(data,"tank");

		tankData.m_attackHitPercent[1] = JsonUtil.GetKeyToInt(data,"destroyer");
		
		tankData.m_attackHitPercent[2] = JsonUtil.GetKeyToInt(data,"self_propelled");
		tankData.m_attackHitPercent[3] = JsonUtil.GetKeyToInt(data,"rocket");
		
		// A debug switch forces a fixed ball id of 66.
		if(DEBUG_TRACE.DEBUG_BLL_USE_66){
			tankData.m_ballId = 66;
		}
	}

}

/// <summary>
/// Rewards parsed from a PVE reply's "extra_data". The three item arrays run in parallel, with
/// index i describing one item, and are null when the reply has no "item" key.
/// </summary>
public class BattleResultGiftData{
	public int m_resultExp;
	public int m_resultP;
	public int[] m_itemIds;
	public int[] m_itemNumbers;
	public string[] m_itemInstids;
}
