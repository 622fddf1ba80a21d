/*
 * Shows one building's row in a build list: its title and icon, then either the normal panel or
 * the upgrading panel. The normal panel holds the build time and a build button that is enabled
 * only when the upgrade is allowed. The upgrading panel holds a progress bar and the remaining
 * time. While an upgrade runs, UpdateContent reschedules itself every second with Invoke;
 * OnDisable cancels the pending call and OnEnable restarts it once Start has run. The build,
 * cancel and quick buttons call StartUpLevel with different arguments and refresh the row when the
 * reply comes back.
 */
using UnityEngine;

public class BuildItemUI : MonoBehaviour 
{
    public UILabel m_titleLabel;
    public UISprite m_buildIcon;

    public GameObject m_normalObj;
    public UILabel m_buildTimeLabel;
    public UIButton m_infoButton;
    public UIButton m_buildButton;

    public GameObject m_buildingObj;
    public UIProgressBar m_buildProgress;
    public UILabel m_remainTimeLabel;
    public UIButton m_cancelButton;
    public UIButton m_quicklyButton;

    public GameObjDelegate onBuildingInfoClick;

    private Building mBuilding;


    private bool mStarted;
    void Start()
    {
        if(!mStarted)
        {
            UpdateContent();

            // Click handlers are bound only once, behind the mStarted guard, so re-running Start
            // adds no duplicates.
            UIEventListener.Get(m_infoButton.gameObject).onClick=OnBuildingInfoButtonClick;
            UIEventListener.Get(m_buildButton.gameObject).onClick=OnBuildingButtonClick;
            UIEventListener.Get(m_cancelButton.gameObject).onClick = OnCancelButtonClick;
            UIEventListener.Get(m_quicklyButton.gameObject).onClick = OnBuildingQuicklyButtonClick;
            

            UpdateContent();
            mStarted = true;
        }
    }


    void OnEnable()
    {
        // Re-enabling refreshes the row and, if an upgrade is still running, restarts the
        // one-second tick that OnDisable cancelled.
        if (mStarted)
        {
            UpdateContent();
        }
    }

    void OnDisable()
    {
        if (IsInvoking("UpdateContent"))
            CancelInvoke("UpdateContent");
    }

    public Building building
    {
        get { return mBuilding; }

        set {

            mBuilding = value;
            if (mStarted)
                UpdateContent();
        }
    }

    private void UpdateContent()
    {
        // mBuilding must be set before Start runs, since this dereferences it with no null check.
        m_titleLabel.text = string.Format("{0}等级.{1}", mBuilding.m_data.m_name, mBuilding.m_data.m_level);
        m_buildIcon.spriteName = mBuilding.m_data.m_iconId.ToString();

        if (mBuilding.GetState() == Building.BUILDING_STATE.UP_LEVELING)
        {
            m_buildingObj.gameObject.SetActive(true);
            m_normalObj.gameObject.SetActive(false);
            // m_currentUpLevelTime is the time still left, as the label below shows, so the bar
            // fills as it drops. For example, 30 left of 120 gives 0.75.
            m_buildProgress.value = 1f - mBuilding.m_data.m_currentUpLevelTime / mBuilding.m_data.m_upLevelNeedTime;
            m_remainTimeLabel.text = Util.ConvertIntToHMSString((int)mBuilding.m_data.m_currentUpLevelTime);

            

            // Each call queues the next one a second later. The else branch cancels the pending
            // call once the building has left the upgrading state.
            Invoke("UpdateContent", 1f);
        }
        else
        {
            if(IsInvoking("UpdateContent"))
                CancelInvoke("UpdateContent");


            m_buildingObj.gameObject.SetActive(false);
            m_normalObj.gameObject.SetActive(true);
            m_buildTimeLabel.text = Util.ConvertIntToHMSString(mBuilding.m_data.m_upLevelNeedTime);

            // At max level the button is disabled without checking any costs.
            if (mBuilding.m_data.m_level < mBuilding.m_data.m_maxLevel)
            {
                //判断是否可以升级
                int reqUserLevel = -1;
                int reqCommandLevel = -1;
                // The command post puts -1 in the user-level slot and the player's level in the
                // command-level slot. Every other building passes its own next level and the
                // command post's current level, so a level-4 building passes 5 and the command
                // post's level.
                if (mBuilding.m_data.m_type == BUILDING_TYPE.COMMAND_POST)
                {
                    reqUserLevel = -1;
                    reqCommandLevel = User.m_playerInfo.level;
                }
                else
                {
                    reqUserLevel = mBuilding.m_data.m_level + 1;

                    Building buildingCommand = City.s_instance.GetBuilding(BUILDING_TYPE.COMMAND_POST);
                   reqCommandLevel = buildingCommand.m_data.m_level;
                }

                bool canBuild = Util.CanBuild(reqUserLevel, -1, mBuilding.m_data.m_upLevelIronNumber, mBuilding.m_data.m_upLevelOilNumber,
                    mBuilding.m_data.m_upLevelLeadNumber, mBuilding.m_data.m_upLevelTaiNumber, -1, reqCommandLevel);

                if (canBuild)
                {
                    m_buildButton.isEnabled = true;
                }
                else
                {
                    m_buildButton.isEnabled = false;
                }
            }
            else
            {
                m_buildButton.isEnabled = false;
            }
        }
    }

    private void OnBuildingInfoButtonClick(GameObject obj)
    {
        if (onBuildingInfoClick != null)
            onBuildingInfoClick(gameObject);
    }

    private void OnBuildingButtonClick(GameObject obj)
    {
        // The queue counts as full when current reaches max, for example 2 of 2. Then only a
        // message is shown and no upgrade request is made.
        if(User.m_resource.m_buildQueue.currentValue>= User.m_resource.m_buildQueue.maxVaule)
        {
            //队列已满
            string strTitle = ResStrData.GetString(ResStr_Index.ST_PROMPT_TITLE);
            string strInfo = ResStrData.GetString(ResStr_Index.ST_BUILD_QUEUE_FULL);
            CommonUIManager.Instance.m_messageTip.Show(strTitle, strInfo);
        }
        else
            building.StartUpLevel(false,0,new IntDelegate(UpBuildingLevelResponse));
    }

    private void OnCancelButtonClick(GameObject obj)
    {
        // Cancel and quick upgrade reuse StartUpLevel: cancel passes true as the first argument,
        // and the quick button passes 1 as the second.
        building.StartUpLevel(true, 0, new IntDelegate(UpBuildingLevelResponse));
    }
    private void OnBuildingQuicklyButtonClick(GameObject obj)
    {
        building.StartUpLevel(false, 1, new IntDelegate(UpBuildingLevelResponse));
    }

    private void UpBuildingLevelResponse(int rescode)
    {
        // The row is refreshed whatever rescode comes back, so it always shows the building's
        // current state.
        UpdateContent();
    }
}
