/*
 * Runs the scripted guide steps in the city. Each ShowStepN, and ExcuteStep3, handles one step.
 * Most steps measure a target object's screen rect with a chosen camera, pass GuideControl the
 * current GuideDataUtil._monoData with that rect and target, then call StepOver. When there is
 * nothing to point at, a step passes a callback instead. Some steps also change game data locally:
 * ExcuteStep3 builds a JSON message for the tank school, three steps turn a passed building into a
 * resource building, and two steps feed hand-made task lists to the task parser. The static
 * Instance, set in Awake, lets GuideUI reach ReLoadScene, which tears the guide down and switches
 * the game state.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;

public class GuideCity : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it is null until this component wakes, and it refers to whichever
    /// GuideCity woke last.
    /// </summary>
    public static GuideCity Instance ;
	/// <summary>
	/// Camera used to measure the tank school building in steps 2 and 4.
	/// </summary>
	public Camera m_City3DCamera;
	/// <summary>
	/// Camera used for the world plots in steps 14, 16 and 18, and for m_ClickToBaseMode in step
	/// 20.
	/// </summary>
	public Camera m_Res3DCamera;
	/// <summary>
	/// Camera used for every 2D city UI target: the bottom bar, the main menu, and the task and
	/// user-info panels.
	/// </summary>
	public Camera m_CityUICamera;
	/// <summary>
	/// Used only by step 12, to measure the battle result close button.
	/// </summary>
	public Camera m_BattleSceneUICamera;
	public MainMenuUI m_MainMenuUI;	
	public MainBottomUI m_BottomUI;
	public GameObject m_ClickToBaseMode;
	public GameObject m_BattleResultWinCloseButton;
    void Awake()
    {
        Instance = this;
    }


	//点击兵营
	public void ShowStep0(VoidDelegate args)
	{
		// Passes a null rect and the caller's delegate instead of a target object. StepOver is
		// called here straight after setup, not from that delegate.
		GuideControl.Instance.InitData(GuideDataUtil.Instance._monoData, null, args);
		GuideDataUtil.Instance.StepOver();

	}

	//点击城市。欢迎来到click of war
	public void ShowStep1()
	{
		// Same shape as step 0, but the callback is Step1Over.
		GuideControl.Instance.InitData(GuideDataUtil.Instance._monoData, null, new VoidDelegate(Step1Over));
		GuideDataUtil.Instance.StepOver();
	}

	//结束第一步骤
	void Step1Over()
	{
		// The flag is cleared before SetState, so it already holds false when the
		// GameState_LGWizard switch happens.
		CONFIG.CLOSE_NET_WORK = false;
		GameControl.m_self.SetState(GameStateType.GameState_LGWizard);
	}

//////////////////////////////我是分割线//////////////////
	public void ShowStep2()
	{
		// GetBuilding's result is used without a null check, so the tank school must already
		// exist. Unlike most steps, this one does not call StepOver.
		Building building = City.s_instance.GetBuilding(BUILDING_TYPE.TANK_SCHOOL);
		RectInt rect = GuideControl.GetRectIntFromGobj(building.gameObject, this.m_City3DCamera);
		GuideControl.Instance.InitData(GuideDataUtil.Instance._monoData, rect, building.gameObject);
	}

	/// <summary>
	/// Closes the tank factory panel, then builds a message for the tank school with res_code 0 and
	/// hands it to City's network object through RequestCreateBuild. Neither this method nor step 4
	/// calls StepOver.
	/// </summary>
	public void ExcuteStep3(){

		BuildingUIControl.Instance.m_TankFactoryUI.CloseUI();
		Building building = City.s_instance.GetBuilding(BUILDING_TYPE.TANK_SCHOOL);
		Dictionary<string, object> reply = new Dictionary<string, object>();
		reply.Add("res_code", 0);
		reply.Add("event_type", 1);
		reply.Add("instance_id", building.m_data.m_instanceId);
		reply.Add( "template_id", building.m_data.m_modeId);
		// Both times are read from the server clock, so FinishBldTime lands one second after the
		// first read.
		reply.Add("nowtime", ServerTimeUtil.GetInstance().GetServerTime());
		reply.Add("FinishBldTime", ServerTimeUtil.GetInstance().GetServerTime() + 1);
		reply.Add("gold", 0);
		reply.Add("bldType", (int)BUILDING_TYPE.TANK_SCHOOL);
		reply.Add("index", 0);
		reply.Add("position", 0);
		
		// The round trip through a JSON string turns the dictionary into the LitJson JsonData that
		// RequestCreateBuild is given.
		string replyJson = JsonMapper.ToJson(reply);
		JsonData replyData = JsonMapper.ToObject(replyJson);
		
		// Reads res_code back from the parsed data and logs it, as a check of the round trip.
		Debug.Log(JsonUtil.GetKeyToInt(replyData, "res_code").ToString());
		
		City.s_instance.m_net.RequestCreateBuild(replyData);
	}

	//结束第三步骤
	public void ShowStep4(){
		// Repeats step 2's highlight of the tank school.
		Building building = City.s_instance.GetBuilding(BUILDING_TYPE.TANK_SCHOOL);
		RectInt rect = GuideControl.GetRectIntFromGobj(building.gameObject, this.m_City3DCamera);
		GuideControl.Instance.InitData(GuideDataUtil.Instance._monoData, rect, building.gameObject);
	}
	//////////////////////////////我是分割线//////////////////

	public void ShowStep7(){
		// Points at the bottom bar's battle level button.
		RectInt detailInfoRectInt = GuideControl.GetRectIntFromGobj (m_BottomUI.m_battleLevelButton.gameObject, this.m_CityUICamera);
		GuideControl.Instance.InitData(GuideDataUtil.Instance._monoData, detailInfoRectInt, m_BottomUI.m_battleLevelButton.gameObject);
		GuideDataUtil.Instance.StepOver();
	}
	//点击第一关（玩家引导）
	public void ShowStep8(GameObject gobj){
		// The target comes from the caller, so this step can point at objects this class holds no
		// field for. Steps 9, 10, 11, 28, 31 and 32 work the same way.
		RectInt detailInfoRectInt = GuideControl.GetRectIntFromGobj (gobj, this.m_CityUICamera);
		GuideControl.Instance.InitData(GuideDataUtil.Instance._monoData, detailInfoRectInt, gobj);
		GuideDataUtil.Instance.StepOver();
	}


	//点击输出
	public void ShowStep9(GameObject gobj){
		// Same as ShowStep10, except that StepOver is not called.
		RectInt detailInfoRectInt = GuideControl.GetRectIntFromGobj (gobj, this.m_CityUICamera);
		GuideControl.Instance.InitData(GuideDataUtil.Instance._monoData, detailInfoRectInt, gobj);
	}

	//点击输出
	public void ShowStep10(GameObject gobj){
		RectInt detailInfoRectInt = GuideControl.GetRectIntFromGobj (gobj, this.m_CityUICamera);
		GuideControl.Instance.InitData(GuideDataUtil.Instance._monoData, detailInfoRectInt, gobj);
		GuideDataUtil.Instance.StepOver();
	}
	//点击输出
	public void ShowStep11(GameObject gobj){
		RectInt detailInfoRectInt = GuideControl.GetRectIntFromGobj (gobj, this.m_CityUICamera);
		GuideControl.Instance.InitData(GuideDataUtil.Instance._monoData, detailInfoRectInt, gobj);
		GuideDataUtil.Instance.StepOver();
	}
	//结束
	public void ShowStep12(){
		// The only step measured with m_BattleSceneUICamera.
		RectInt detailInfoRectInt = GuideControl.GetRectIntFromGobj (m_BattleResultWinCloseButton, this.m_BattleSceneUICamera);
		GuideControl.Instance.InitData(GuideDataUtil.Instance._monoData, detailInfoRectInt, m_BattleResultWinCloseButton);
		GuideDataUtil.Instance.StepOver();
	}
	//点击世界
	public void ShowStep13(){
		// Points at the bottom bar's map button.
		RectInt detailInfoRectInt = GuideControl.GetRectIntFromGobj (m_BottomUI.m_mapButton.gameObject, this.m_CityUICamera);
		GuideControl.Instance.InitData(GuideDataUtil.Instance._monoData, detailInfoRectInt, m_BottomUI.m_mapButton.gameObject);
		GuideDataUtil.Instance.StepOver();
	}

	//世界点击bao_zi1
	public void ShowStep14(){
		// Finds the ground child named by entry 16 of City.m_buildObjNameStr with "1" appended;
		// steps 16 and 18 append "2" and "3". If no such child exists, FindChild returns null and
		// .gameObject throws.
		GameObject g = City.s_instance.m_gourndTr.FindChild(City.m_buildObjNameStr[16]+1).gameObject;
		RectInt detailInfoRectInt = GuideControl.GetRectIntFromGobj(g, m_Res3DCamera);
		GuideControl.Instance.InitData(GuideDataUtil.Instance._monoData, detailInfoRectInt, g);
		GuideDataUtil.Instance.StepOver();
	}

	//铁矿
	public void ShowStep15(ref Building building){
		// Converts the passed building into a level-1 IRON_FATCORY. The type is set first because
		// the map data lookup reads it. Fresh BuildingData then replaces m_data, and the
		// building's position and index are copied into it before MakeBuild. Steps 17 and 19 do
		// the same for OIL_WELL and LEAD_FATCORY.
		building.m_type = BUILDING_TYPE.IRON_FATCORY;
		BuildingMapData mapData = BuildingMapDatas.GetInstance().GetData(building.m_type);
		BuildingData data = Building.MakeBuildingDataFormId(mapData.m_dataId, 1);
		building.m_data = data;
		building.m_data.m_postion = building.m_position;
		building.m_data.m_index = building.m_index;
		building.m_data.m_isLock = false;
		building.MakeBuild ();
	}

	//世界点击bao_zi2
	public void ShowStep16(){
		GameObject g = City.s_instance.m_gourndTr.FindChild(City.m_buildObjNameStr[16]+2).gameObject;
		RectInt detailInfoRectInt = GuideControl.GetRectIntFromGobj(g, m_Res3DCamera);
		GuideControl.Instance.InitData(GuideDataUtil.Instance._monoData, detailInfoRectInt, g);
		GuideDataUtil.Instance.StepOver();
	}

	//石油
	public void ShowStep17(ref Building building){
		building.m_type = BUILDING_TYPE.OIL_WELL;
		BuildingMapData mapData = BuildingMapDatas.GetInstance().GetData(building.m_type);
		BuildingData data = Building.MakeBuildingDataFormId(mapData.m_dataId, 1);
		building.m_data = data;
		building.m_data.m_postion = building.m_position;
		building.m_data.m_index = building.m_index;
		building.m_data.m_isLock = false;
		building.MakeBuild ();
	}


	//世界点击bao_zi3
	public void ShowStep18(){
		GameObject g = City.s_instance.m_gourndTr.FindChild(City.m_buildObjNameStr[16]+3).gameObject;
		RectInt detailInfoRectInt = GuideControl.GetRectIntFromGobj(g, m_Res3DCamera);
		GuideControl.Instance.InitData(GuideDataUtil.Instance._monoData, detailInfoRectInt, g);
		GuideDataUtil.Instance.StepOver();
	}

	//铅矿
	public void ShowStep19(ref Building building){
		building.m_type = BUILDING_TYPE.LEAD_FATCORY;
		BuildingMapData mapData = BuildingMapDatas.GetInstance().GetData(building.m_type);
		BuildingData data = Building.MakeBuildingDataFormId(mapData.m_dataId, 1);
		building.m_data = data;
		building.m_data.m_postion = building.m_position;
		building.m_data.m_index = building.m_index;
		building.m_data.m_isLock = false;
		building.MakeBuild ();
	}

	//返回基地
	public void ShowStep20(){
		// m_ClickToBaseMode is measured with m_Res3DCamera, the same camera used for the world
		// plots.
		RectInt detailInfoRectInt = GuideControl.GetRectIntFromGobj (m_ClickToBaseMode, this.m_Res3DCamera);
		GuideControl.Instance.InitData(GuideDataUtil.Instance._monoData, detailInfoRectInt, m_ClickToBaseMode);
		GuideDataUtil.Instance.StepOver();
	}

	public void ShowStep21(){
		// After pointing at the task button, injects one task record (questid 6001, target 1,
		// status 1) through AnylizeTaskJsonData.
		RectInt detailInfoRectInt = GuideControl.GetRectIntFromGobj (m_BottomUI.m_taskButton.gameObject, m_CityUICamera);
		GuideControl.Instance.InitData(GuideDataUtil.Instance._monoData, detailInfoRectInt, m_BottomUI.m_taskButton.gameObject);
		GuideDataUtil.Instance.StepOver();

		List<Dictionary<string, object>> taskDatasDict = new List<Dictionary<string, object>>();
		Dictionary<string, object> taskDatasInfoDict = new Dictionary<string, object>();
		taskDatasInfoDict.Add("questid", 6001);
		taskDatasInfoDict.Add("target", 1);
		taskDatasInfoDict.Add("status", 1);
		taskDatasDict.Add(taskDatasInfoDict);
		
		// The top level is an array of objects, the same shape step 23 uses. Serializing and
		// parsing back gives the parser JsonData.
		string json = JsonMapper.ToJson(taskDatasDict);
		JsonData jd = JsonMapper.ToObject(json);
		User.m_userTaskData.AnylizeTaskJsonData(jd);
	}


	public void ShowStep23(){
		// Injects five task records in one array, then refreshes the task panel. This step neither
		// highlights anything nor calls StepOver.
		List<Dictionary<string, object>> taskDatasDict = new List<Dictionary<string, object>>();
		Dictionary<string, object> taskDatasInfoDict = new Dictionary<string, object>();
		taskDatasInfoDict.Add("questid", 1002);
		taskDatasInfoDict.Add("target", 1);
		taskDatasInfoDict.Add("status", 0);
		taskDatasDict.Add(taskDatasInfoDict);

		// A new dictionary is made for each record, because calling Add with a key that already
		// exists throws.
		taskDatasInfoDict = new Dictionary<string, object>();
		taskDatasInfoDict.Add("questid", 2001);
		taskDatasInfoDict.Add("target", 1);
		taskDatasInfoDict.Add("status", 1);
		taskDatasDict.Add(taskDatasInfoDict);

		taskDatasInfoDict = new Dictionary<string, object>();
		taskDatasInfoDict.Add("questid", 3002);
		taskDatasInfoDict.Add("target", 1);
		taskDatasInfoDict.Add("status", 0);
		taskDatasDict.Add(taskDatasInfoDict);

		taskDatasInfoDict = new Dictionary<string, object>();
		taskDatasInfoDict.Add("questid", 6002);
		taskDatasInfoDict.Add("target", 1);
		taskDatasInfoDict.Add("status", 1);
		taskDatasDict.Add(taskDatasInfoDict);

		taskDatasInfoDict = new Dictionary<string, object>();
		taskDatasInfoDict.Add("questid", 15001);
		taskDatasInfoDict.Add("target", 1);
		taskDatasInfoDict.Add("status", 1);
		taskDatasDict.Add(taskDatasInfoDict);
		
		string json = JsonMapper.ToJson(taskDatasDict);
		JsonData jd = JsonMapper.ToObject(json);
		User.m_userTaskData.AnylizeTaskJsonData(jd);
		MenuUIControl.Instance.m_TaskUI.RefreshUI();
	}

	public void ShowStep24(){
		// Points at the task panel's close object, reached through MenuUIControl.
		RectInt detailInfoRectInt = GuideControl.GetRectIntFromGobj (MenuUIControl.Instance.m_TaskUI.m_CommonBgUI.m_CloseObj, m_CityUICamera);
		GuideControl.Instance.InitData(GuideDataUtil.Instance._monoData, detailInfoRectInt, MenuUIControl.Instance.m_TaskUI.m_CommonBgUI.m_CloseObj);
		GuideDataUtil.Instance.StepOver();	
	}


	public void ShowStep25(){
		// Points at the main menu's user object.
		RectInt detailInfoRectInt = GuideControl.GetRectIntFromGobj (m_MainMenuUI.m_userObj, m_CityUICamera);
		GuideControl.Instance.InitData(GuideDataUtil.Instance._monoData, detailInfoRectInt, m_MainMenuUI.m_userObj);
		GuideDataUtil.Instance.StepOver();	
	}


	public void ShowStep27(){
		// The skill button is reached through UserInfoControl's panel, so that panel must exist
		// when this step runs.
		RectInt detailInfoRectInt = GuideControl.GetRectIntFromGobj (UserInfoControl.Instance.m_userInfoUI.m_skillButton.gameObject, m_CityUICamera);
		GuideControl.Instance.InitData(GuideDataUtil.Instance._monoData, detailInfoRectInt, UserInfoControl.Instance.m_userInfoUI.m_skillButton.gameObject);
		GuideDataUtil.Instance.StepOver();	
	}
	public void ShowStep28(GameObject gobj){
		RectInt detailInfoRectInt = GuideControl.GetRectIntFromGobj (gobj, m_CityUICamera);
		GuideControl.Instance.InitData(GuideDataUtil.Instance._monoData, detailInfoRectInt, gobj);
		GuideDataUtil.Instance.StepOver();	
	}

	public void ShowStep29(){
		// Points at the close object of the user info panel.
		RectInt detailInfoRectInt = GuideControl.GetRectIntFromGobj (UserInfoControl.Instance.m_userInfoUI.m_CommonBgUI.m_CloseObj.gameObject, m_CityUICamera);
		GuideControl.Instance.InitData(GuideDataUtil.Instance._monoData, detailInfoRectInt, UserInfoControl.Instance.m_userInfoUI.m_CommonBgUI.m_CloseObj.gameObject);
		GuideDataUtil.Instance.StepOver();	
	}

	public void ShowStep30(){
		// Points at the main menu's resource object.
		RectInt detailInfoRectInt = GuideControl.GetRectIntFromGobj (m_MainMenuUI.m_resObj, m_CityUICamera);
		GuideControl.Instance.InitData(GuideDataUtil.Instance._monoData, detailInfoRectInt, m_MainMenuUI.m_resObj);
		GuideDataUtil.Instance.StepOver();	
	}

	public void ShowStep31(GameObject gobj){
		RectInt detailInfoRectInt = GuideControl.GetRectIntFromGobj (gobj, m_CityUICamera);
		GuideControl.Instance.InitData(GuideDataUtil.Instance._monoData, detailInfoRectInt, gobj);
		GuideDataUtil.Instance.StepOver();	
	}

	public void ShowStep32(GameObject gobj){
		RectInt detailInfoRectInt = GuideControl.GetRectIntFromGobj (gobj, m_CityUICamera);
		GuideControl.Instance.InitData(GuideDataUtil.Instance._monoData, detailInfoRectInt, gobj);
		GuideDataUtil.Instance.StepOver();	
	
	}

	public void ShowStep33(){

		// Closes the user info panel first, then shows a final message with no highlight and
		// ReLoadScene as its callback.
		UserInfoControl.Instance.Close();
		GuideControl.Instance.InitData(GuideDataUtil.Instance._monoData, null, new VoidDelegate(ReLoadScene));
		GuideDataUtil.Instance.StepOver();	

		
	}

	/// <summary>
	/// Tears down the guide: clears guide data, destroys GuideControl's object, turns off
	/// DEBUG_TRACE.DEBUG_NET_COMMAND and switches to GameState_BaseFirstEnter. GuideUI's end-guide
	/// confirmation calls ClearData before calling this, so on that path ClearData runs twice.
	/// </summary>
	public void ReLoadScene()
	{
		GuideDataUtil.Instance.ClearData();
		NGUITools.Destroy (GuideControl.Instance.gameObject);
		DEBUG_TRACE.DEBUG_NET_COMMAND = false;
		GameControl.m_self.SetState (GameStateType.GameState_BaseFirstEnter);
	}
}
