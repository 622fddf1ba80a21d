/*
 * Opens menu panels on demand. Each Show method first calls AddUI, which loads the panel's prefab
 * from Resources the first time. It adds the prefab as a child of the UI camera with the lowest
 * depth and keeps the component in a field. The Show method then initializes the panel only if
 * that field is set, and an assigned field is reused on later calls. ShowBattleLevel is the
 * exception: instead of building a panel it records the current game state and switches
 * GameControl to the battle-level state. The static Instance is set in Awake so other code can
 * reach these methods.
 */
using UnityEngine;

public class MenuUIControl : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so the most recently awakened instance is the one returned.
    /// </summary>
    public static MenuUIControl Instance = null;

    private UICamera _NGUIMainCamera;
    /// <summary>
    /// Cached on first use. It is looked up again on each access while it is still null, for
    /// example if no UICamera existed yet.
    /// </summary>
    public UICamera m_NGUIMainCamera
    {
        get
        {
            if( _NGUIMainCamera == null ){
                _NGUIMainCamera = GetMinDepthUICamera();
            }
            return _NGUIMainCamera;
        }
    }

    /// <summary>
    /// This and the panel fields below may be set in the inspector. Otherwise AddUI fills them the
    /// first time they are needed.
    /// </summary>
    public ArmyUI m_ArmyUI;  
    public MailSystemUI m_MailSystemUI;
    public TaskUI m_TaskUI;
    public ShopPropsControl m_shopPropsControl;
    public BattleLevelControl m_battleLevelControl;
    /// <summary>
    /// Records the game state that was current when ShowBattleLevel switched to the battle-level
    /// state.
    /// </summary>
    public int battleLevelFromState = 0;
    public ServerUI m_serverUI;
    public SettingControl m_settingControl;
    public VipControl m_vipControl;
    public UserBufferUI m_bufferUI;
    public JuntuanArmyUI m_JuntuanArmyUI;


    void Awake()
    {
        Instance = this;
    }
    
    public void ShowArmyDefendUI()
    {
        ShowArmyDefendUI( TabType.Tab1 );
    }

    /// <summary>
    /// The null check covers the case where AddUI could not create the panel because no UI camera
    /// was found.
    /// </summary>
    public void ShowArmyDefendUI( TabType tabType )
    {
        AddUI( UIType.ArmyDefend );

        if( m_ArmyUI != null ){
            m_ArmyUI.InitData( ArmyUI.ArmyUIType.DefendUI, null, tabType );
        }
    }

    /// <summary>
    /// The PVP field screen reuses the ArmyDefend slot and the same ArmyUI instance, differing only
    /// in the mode passed to InitData.
    /// </summary>
    public void ShowPVPFieldDefendUI( TabType tabType )
    {
        AddUI( UIType.ArmyDefend );
        
        if( m_ArmyUI != null ){
            m_ArmyUI.InitData( ArmyUI.ArmyUIType.PVPField, null, tabType );
        }
    }

    public void ShowArmyAttackPVPUI( MapObjInfo mapInfo )
    {
        ShowArmyAttackPVPUI( mapInfo, TabType.Tab1 );
    }

    public void ShowArmyAttackPVPUI( MapObjInfo mapInfo, TabType tabType )
    {
        AddUI( UIType.ArmyAttack );
        
        if( m_ArmyUI != null ){

            m_ArmyUI.InitData( ArmyUI.ArmyUIType.AttackUI, mapInfo, tabType );
        }      
    }

    /// <summary>
    /// Garrison shares the ArmyAttack slot, so attack, garrison and PVE screens all drive one
    /// ArmyUI.
    /// </summary>
    public void ShowArmyGarrisonPVPUI( MapObjInfo mapInfo, TabType tabType )
    {
        AddUI( UIType.ArmyAttack );
        
        if( m_ArmyUI != null ){
            m_ArmyUI.InitData( ArmyUI.ArmyUIType.Garrison, mapInfo, tabType );
        }      
    }

    public void ShowArmyAttackPVEUI( int levelId )
    {
        ShowArmyAttackPVEUI( levelId, TabType.Tab1 );
    }

    public void ShowArmyAttackPVEUI( int levelId, TabType tabType )
    {
        AddUI( UIType.ArmyAttack );

        if( m_ArmyUI != null ){
            // PVE modes pass a level id where the PVP modes pass a MapObjInfo and defend passes
            // null.
            m_ArmyUI.InitData( ArmyUI.ArmyUIType.AttackPVE, levelId, tabType );
        }
    }

    public void ShowArmySaodangPveUI( int levelId, TabType tabType, VoidDelegate onCallBack )
    {
        AddUI( UIType.ArmyAttack );
        
        if( m_ArmyUI != null ){
            // The callback is set before InitData so it is in place while the panel initializes.
            m_ArmyUI.onSaodangCallBack = onCallBack;
            m_ArmyUI.InitData( ArmyUI.ArmyUIType.AttackSaodang, levelId, tabType );
        }
    }

    public void ShowMailUI()
    {
        // Mail opens on Tab2 by default, while the other screens default to Tab1.
        ShowMailUI( TabType.Tab2 );
    }

    public void ShowMailUI( TabType tabType )
    {
        AddUI( UIType.Mail );

        if( m_MailSystemUI != null ){
            m_MailSystemUI.InitData( tabType );
        }
    }

    public void ShowTaskUI()
    {
        ShowTaskUI( TabType.Tab1 );
    }

    public void ShowTaskUI( TabType tabType )
    {
        AddUI( UIType.Task );

        if( m_TaskUI != null ){
            m_TaskUI.InitData( tabType );
        }
    }

	public void ShowBag()
    {
        AddUI( UIType.Bag );
        
        if( m_shopPropsControl != null )
        {
            m_shopPropsControl.ShowBag();
        }
    }

	public void ShowShop()
    {	
        // The shop uses UIType.Bag because the bag and the shop are two views of the same
        // ShopPropsControl panel.
        AddUI( UIType.Bag );

        if( m_shopPropsControl != null )
        {
            m_shopPropsControl.ShowShop();
        }
    }

    public ServerUI ShowServer( ServerInfo serverInfo)
    {
        AddUI( UIType.Server );

        if( m_serverUI != null )
        {
            m_serverUI.ShowAll( serverInfo );
        }

        // Returns null when no panel could be created, so callers must check.
        return m_serverUI;
    }

    public void ShowBattleLevel()
    {
        // Unlike the other Show methods, no panel is created here; only the game state is recorded
        // and changed.
        battleLevelFromState = GameControl.GetInstance().GetState();
        GameControl.GetInstance().SetState( (int)GameControl.STATE.BATTLE_LEVEL );
    }

    public void ShowCurrentBattleLevel()
    {
        AddUI( UIType.BattleLevel );

        if( m_battleLevelControl != null )
        {
            m_battleLevelControl.ToCurrentBattleLevel();
        }
    }

    public void ShowSetting()
    {
        AddUI( UIType.Setting );

        if( m_settingControl != null )
        {
            m_settingControl.ShowSetting();
        }
    }

    public void ShowBuyGoldTip( long needGold, long ownGold )
    {
        // Fills in the needed amount, the owned amount and their difference. Example: need 120 and
        // own 50 gives 70. The difference is not clamped at zero.
        string tip = string.Format( "进行这个操作需要{0}个钻石。\n您拥有{1}个钻石，\n还需要购买{2}个钻石，\n是否购买？", needGold, ownGold, (needGold - ownGold) );
        // Set before Show so that confirming the tip runs ToBuyGold.
        CommonUIManager.Instance.m_messageTip.onConfirm = ToBuyGold;
        
        CommonUIManager.Instance.m_messageTip.Show( "提示", tip, 
            ResStrData.GetString( ResStr_Index.ST_BUTTON_CONFIRM ), ResStrData.GetString( ResStr_Index.ST_BUTTON_CANCEL ), true );
    }

    /// <summary>
    /// Public so it can serve as the tip's confirm callback. It opens the VIP panel on its purchase
    /// view.
    /// </summary>
    public void ToBuyGold()
    {
		AddUI( UIType.Vip );
		
        if( m_vipControl != null ){
            m_vipControl.ShowPurchase();
        }
    }

    public void ShowVip()
    {
        AddUI( UIType.Vip );

        if( m_vipControl != null ){
            m_vipControl.ShowVip();
        }
    }

    public void ShowBuffer()
    {
        AddUI( UIType.Buffer );

        if( m_bufferUI != null ){
            m_bufferUI.Show();
        }
    }

    public void ShowJuntuanArmyUI()
    {
        AddUI( UIType.JuntuanArmy );

        if( m_JuntuanArmyUI != null ){
            m_JuntuanArmyUI.InitData();
        }
    }
    
    /// <summary>
    /// Creates a panel only when its field is still null, so a panel is loaded at most once while
    /// it stays alive. If no UI camera is found nothing is created and the field stays null.
    /// ArmyDefend and ArmyAttack share the single ArmyUI.
    /// </summary>
    private void AddUI( UIType type )
    {
        GameObject go = null;
        switch( type )
        {
            case UIType.ArmyDefend:
            case UIType.ArmyAttack:
                if( m_ArmyUI == null )
                {
                    go = Resources.Load("UI/Common/ArmyUI") as GameObject;

                    if( m_NGUIMainCamera != null )
                    {
                        GameObject armyUI = NGUITools.AddChild( m_NGUIMainCamera.gameObject, go );
                        m_ArmyUI = armyUI.GetComponent<ArmyUI>();
                    }
                }
                break;
            case UIType.Mail:
                if( m_MailSystemUI == null )
                {
                    go = Resources.Load("UI/Common/MailUI") as GameObject;
                    
                    if( m_NGUIMainCamera != null )
                    {
                        GameObject mailUI = NGUITools.AddChild( m_NGUIMainCamera.gameObject, go );
                        m_MailSystemUI = mailUI.GetComponent<MailSystemUI>();
                    }
                }
                break;
            case UIType.Task:
                if( m_TaskUI == null )
                {
                    go = Resources.Load("UI/Common/TaskUI") as GameObject;
                    
                    if( m_NGUIMainCamera != null )
                    {
                        GameObject taskUI = NGUITools.AddChild( m_NGUIMainCamera.gameObject, go );
                        m_TaskUI = taskUI.GetComponent<TaskUI>();
                    }
                }
                break;
            case UIType.Bag:
                if( m_shopPropsControl == null )
                {
                    go = Resources.Load("UI/Common/ShopProps") as GameObject;
                    if( m_NGUIMainCamera != null )
                    {
                        GameObject shopPropsControl = NGUITools.AddChild( m_NGUIMainCamera.gameObject, go );
                        m_shopPropsControl = shopPropsControl.GetComponent<ShopPropsControl>();
                    }
                }
                break;
            case UIType.BattleLevel:
                if( m_battleLevelControl == null )
                {
                    go = Resources.Load("UI/Common/BattleLevel") as GameObject;
                    if( m_NGUIMainCamera != null )
                    {
                        GameObject battleLevelControlGobj = NGUITools.AddChild( m_NGUIMainCamera.gameObject, go );
                        m_battleLevelControl = battleLevelControlGobj.GetComponent<BattleLevelControl>();
                    }
                }
                break;
            case UIType.Server:
                if( m_serverUI == null )
                {
                    go = Resources.Load("UI/Common/ServerPanel") as GameObject;
                    if( m_NGUIMainCamera != null )
                    {
                        GameObject serverUIGobj = NGUITools.AddChild( m_NGUIMainCamera.gameObject, go );
                        m_serverUI = serverUIGobj.GetComponent<ServerUI>();
                    }
                }
                break;
            case UIType.Setting:
                if( m_settingControl == null )
                {
                    go = Resources.Load("UI/Common/SettingControl") as GameObject;
                    if( m_NGUIMainCamera != null )
                    {
                        GameObject settingControlGobj = NGUITools.AddChild( m_NGUIMainCamera.gameObject, go );
                        m_settingControl = settingControlGobj.GetComponent<SettingControl>();
                    }
                }
                break;
            case UIType.Vip:
                if( m_vipControl == null )
                {
                    go = Resources.Load("UI/Common/VipControl") as GameObject;
                    if( m_NGUIMainCamera != null )
                    {
                        GameObject vipControlGobj = NGUITools.AddChild( m_NGUIMainCamera.gameObject, go );
                        m_vipControl = vipControlGobj.GetComponent<VipControl>();
                    }
                }
                break;
            case UIType.Buffer:
                if( m_bufferUI == null )
                {
                    go = Resources.Load("UI/Common/BufferPanel") as GameObject;
                    if( m_NGUIMainCamera != null )
                    {
                        GameObject bufferPanelGobj = NGUITools.AddChild( m_NGUIMainCamera.gameObject, go );
                        m_bufferUI = bufferPanelGobj.GetComponent<UserBufferUI>();
                    }
                }
                break;
            case UIType.JuntuanArmy:
                if( m_JuntuanArmyUI == null )
                {
                    go = Resources.Load("UI/Common/JunTuanArmyPanel") as GameObject;
                    if( m_NGUIMainCamera != null )
                    {
                        GameObject bufferPanelGobj = NGUITools.AddChild( m_NGUIMainCamera.gameObject, go );
                        m_JuntuanArmyUI = bufferPanelGobj.GetComponent<JuntuanArmyUI>();
                    }
                }
                break;
            // UI types not listed here create nothing.
            default:
                break;
        }
    }

    /// <summary>
    /// Scans UICamera.list for the lowest camera depth and returns null when the list is empty.
    /// Example: depths 5, 0, 0 return the second camera.
    /// </summary>
    private UICamera GetMinDepthUICamera()
    {
        if( UICamera.list.size > 0 )
        {
            UICamera ret = UICamera.list[0];

            for( int i = 1; i < UICamera.list.size; ++i )
            {
                Camera camera = UICamera.list[i].camera;
                // The strict comparison keeps the earlier camera when depths are equal.
                if( ret.camera.depth > camera.depth )
                {
                    ret = UICamera.list[i];
                }
            }

            return ret;
        }

        return null;
    }
}
