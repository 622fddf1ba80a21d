/*
 * Shows a scout report built from a battle-log mail and the map object it concerns. Show stores
 * both objects and activates the panel. On the first activation, Start sets the fixed titles,
 * wires the buttons, builds six tank slots and fills the content. Later calls to Show refresh the
 * content directly. UpdateContent picks a player layout (resType 6) listing plunderable resources,
 * or an ore layout, and then fills the tank slots. The buttons return the map to its normal state,
 * open the attack screen for the stored map object, or delete the mail and close.
 */
using UnityEngine;

public class ScoutUI : MonoBehaviour 
{

    /// <summary>
    /// Horizontal distance between neighbouring tank slots.
    /// </summary>
    private const float KXSpacing = 240;

    /// <summary>
    /// Vertical distance between rows of tank slots.
    /// </summary>
    private const float KYSpacing = 170;

    /// <summary>
    /// Slots per row; with six slots this gives two rows.
    /// </summary>
    private const int KLineSize = 3;

    private const int KTotalTank = 6;

    /// <summary>
    /// Y position of the troops block under the taller player layout; the ore layout uses the value
    /// below.
    /// </summary>
    private const float KPlayerTroopsOffset = -350;

    private const float KOreTroopsOffset = -280;



    public UILabel m_titleLabel;

    public UIButton m_closeButton;

    public UIScrollView m_scrollView;

    public GameObject m_scrollContent;

    public UILabel m_targetTitleLabel;

    public UILabel m_locationLabel;

    public UILabel m_timeLabel;

    public UILabel m_garrisonLabel;

    public UILabel m_resLabel;

    public GameObject m_platerContentObj;
    public UILabel m_ironLabel;

    public UILabel m_oilLabel;

    public UILabel m_leadLabel;

    public UILabel m_titaniumLabel;

    public UILabel m_crystalLabel;

    public GameObject m_oreContentObj;

    public UILabel m_oreContentLabel;

    public GameObject m_troopsObj;

    public UILabel m_troopsLabel;

    public GameObject m_troopsContent;

    public GameObject m_tankFab;

    public UIButton m_expeditionButton;

    public UIButton m_delButton;

    private MailBattleLog mMailBattleLog;

    private MapObjInfo mMapObjInfo;



    private Transform mTransform;

    /// <summary>
    /// Set at the end of the first Start; it stops setup from running twice and tells Show whether
    /// Start has already filled the content.
    /// </summary>
    private bool mStarted;





	// Use this for initialization
	void Start () 
    {

        // UpdateContent reads mMailBattleLog, so Show must have stored a report before the panel's
        // first activation.
        if (mStarted == false)
        {

            mTransform = m_troopsContent.transform;

            m_titleLabel.text = "侦察报告";

            m_targetTitleLabel.text = "目标信息";

            m_resLabel.text = "资源信息";

            m_troopsLabel.text = "兵力信息";

            UIEventListener.Get(m_closeButton.gameObject).onClick = OnCloseButtonClick;

            UIEventListener.Get(m_expeditionButton.gameObject).onClick = OnExpeditionButtonClick;

            UIEventListener.Get(m_delButton.gameObject).onClick = OnDelButtonClick;

            // The slots must exist before UpdateContent, because RefreshTroopsList walks the
            // children created here.
            CreateTroopsList();

            UpdateContent();
            mStarted = true;
        }
	}

    private void CreateTroopsList() 
    {

        float tXPos = 0;

        float tYPos = 0;
        for (int tIdx = 0; tIdx < KTotalTank; tIdx++)
        {
            // The row wraps every third slot. Indices 0, 1 and 2 land at x 0, 240 and 480 with y
            // 0. Index 3 resets x to 0 and drops y to -170, so indices 3, 4 and 5 sit at (0,-170),
            // (240,-170) and (480,-170).
            if (tIdx % KLineSize == 0 && tIdx != 0)
            {
                tXPos = 0;

                tYPos -= KYSpacing;

            }
            GameObject tTemp = NGUITools.AddChild(m_troopsContent, m_tankFab);
            tTemp.transform.localPosition = new Vector3(tXPos, tYPos, 0);

            tXPos += KXSpacing;

        }
    }



    public void Show(MailBattleLog mailBattleLog, MapObjInfo mapObj) 
    {

        mMailBattleLog = mailBattleLog;

        mMapObjInfo = mapObj;

        gameObject.SetActive(true);
        // Before Start has run, Start calls UpdateContent itself; after that, Show must refresh
        // here so a reused panel shows the new report.
        if (mStarted == true)
        {
            UpdateContent();
        }
    }

    private void UpdateContent() 
    {

        // resType 6 is the player-base case, whose location text leaves out the level that other
        // map objects show.
        if (mMailBattleLog.mailMap.resType == 6)
        {
            m_locationLabel.text = string.Format("侦察地点：{0}({1},{2})", mMailBattleLog.mailMap.resName,
                                   mMailBattleLog.mailMap.posX, mMailBattleLog.mailMap.posY);
        }
        else 
        {
            m_locationLabel.text = string.Format("侦察地点：{0}等级.{1}({2},{3})", mMailBattleLog.mailMap.resName,
                                   mMailBattleLog.mailMap.resLevel, mMailBattleLog.mailMap.posX, mMailBattleLog.mailMap.posY);
        }
        m_timeLabel.text = string.Format("侦察时间：{0}", Util.ConvertLongTimeToMailTime(mMailBattleLog.mailTitle.dateTime));

        if (mMailBattleLog.mailMap.isGuard == 1)
        {
            m_garrisonLabel.text = string.Format("驻军：{0}", "");
        }
        else 
        {
            m_garrisonLabel.text = string.Format("驻军：{0}", "无");
        }


        // Player layout. Each mailRes entry is routed by resType 1 to 5 to its own label, and
        // other types are ignored. Only labels whose type appears in mailRes get new text.
        if (mMailBattleLog.mailMap.resType == 6)
        {
            m_platerContentObj.SetActive(true);
            m_oreContentObj.SetActive(false);
            m_troopsObj.transform.localPosition = new Vector3(0, KPlayerTroopsOffset, 0);
            if (mMailBattleLog.mailRes != null)
            {
                for (int i = 0; i < mMailBattleLog.mailRes.Length; i++)
                {
                    MailResouces tMailResouces = mMailBattleLog.mailRes[i];
                    if (tMailResouces.resType == 1)
                    {
                        // Util.ConvertIntToKMGString shortens the amount before it is placed in
                        // the text.
                        m_crystalLabel.text = string.Format("{0}最多可掠夺{1}", TGConfig.GetResNameByType(tMailResouces.resType),
                                              Util.ConvertIntToKMGString(tMailResouces.value));
                    }
                    else if (tMailResouces.resType == 2)
                    {
                        m_ironLabel.text = string.Format("{0}最多可掠夺{1}", TGConfig.GetResNameByType(tMailResouces.resType),
                                            Util.ConvertIntToKMGString(tMailResouces.value));
                    }
                    else if (tMailResouces.resType == 3)
                    {
                        m_oilLabel.text = string.Format("{0}最多可掠夺{1}", TGConfig.GetResNameByType(tMailResouces.resType),
                                          Util.ConvertIntToKMGString(tMailResouces.value));
                    }
                    else if (tMailResouces.resType == 4)
                    {
                        m_leadLabel.text = string.Format("{0}最多可掠夺{1}", TGConfig.GetResNameByType(tMailResouces.resType),
                                            Util.ConvertIntToKMGString(tMailResouces.value));
                    }
                    else if (tMailResouces.resType == 5)
                    {
                        m_titaniumLabel.text = string.Format("{0}最多可掠夺{1}", TGConfig.GetResNameByType(tMailResouces.resType),
                                               Util.ConvertIntToKMGString(tMailResouces.value));
                    }
                } 
            }

        }
        else
        {
            // Ore layout: the resource panel is hidden, and the troops block moves to the ore
            // offset.
            m_platerContentObj.SetActive(false);
            m_oreContentObj.SetActive(true);
            m_troopsObj.transform.localPosition = new Vector3(0, KOreTroopsOffset, 0);
            m_oreContentLabel.text = string.Format("驻守该地区每秒钟可获得{0}{1}，但采集总量不得超过部队总载重", TGConfig.GetResNameByType(mMailBattleLog.mailMap.resType), 
                                     1);
           
        }


        if (mMailBattleLog.defendFormationArr != null)
        {
            RefreshTroopsList(mMailBattleLog.mailMap.ivArmyData);
        }
     
    }

    /// <summary>
    /// Slot i receives battleTanks[i], and slots past the end of the array receive null. For
    /// example, four tanks fill slots 0 to 3 and clear slots 4 and 5. Tanks past the sixth have no
    /// slot. battleTanks must not be null.
    /// </summary>
    private void RefreshTroopsList(TankFormationData[] battleTanks) 
    {

        for (int i = 0; i < mTransform.childCount; i++) 
        {
            TaskArmyInfoItem tArmyInfoItem = mTransform.GetChild(i).GetComponent<TaskArmyInfoItem>();
            if (i < battleTanks.Length)
            {
                tArmyInfoItem.InitData(battleTanks[i]);
            }
            else 
            {
                tArmyInfoItem.InitData(null);
            }

        }
    }

    private void OnCloseButtonClick(GameObject obj)
    {
        // The map control may not exist, so the state change back to Map happens only when it
        // does.
        if (PVPMapControl.Instance != null)
        {
            PVPMapControl.Instance.SetControlState(PVPMapControl.ControlState.Map);
        }
        NGUITools.SetActive(gameObject, false);
    }

    private void OnExpeditionButtonClick(GameObject obj)
    {

        gameObject.SetActive(false);

        // The panel hides first, then the attack screen opens for the map object passed to Show.
        MenuUIControl.Instance.ShowArmyAttackPVPUI(mMapObjInfo);
       
    }

    /// <summary>
    /// Delete this mailBattle
    /// </summary>
    /// <param name="obj"></param>
    private void OnDelButtonClick(GameObject obj)
    {

        // The delete request carries this report's mailId, and the panel closes at once without
        // waiting for the server's reply.
        NetManager.Instance.MailSystemNet.RequestMailDelete(MailType.MailType_BattleLog, MailSystemNet.METHOD_FLAG_DEL, mMailBattleLog.mailId);
        OnCloseButtonClick(null);
    }

	
	
}
