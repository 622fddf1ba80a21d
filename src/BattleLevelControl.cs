/*
 * Drives the level selection screen: the chapter list, the 16-level grid of one chapter, the level
 * info panel and the raid panel. Start picks the first view based on flags in BattleData and User.
 * A raid then runs as a chain of timed and network callbacks: PreRaids adds a pending entry,
 * StartNextRaids pays the repair crystal and requests a repair, OnRepairTankBack starts the
 * battle, and OnPveBattleCallBack records the result and schedules PreNextRaids. PreNextRaids then
 * counts down and loops, or stops. Shared progress lives in LevelRaidsUtil, and any failure or
 * user stop ends in StopRaids.
 */
using UnityEngine;

public class BattleLevelControl : MonoBehaviour {
    public LevelChapterUI m_chapterUI;
    public BattleLevelUI m_levelUI;
    public LevelInfoUI m_levelInfoUI;
    public LevelRaidsUI m_raidsUI;

    private static BattleLevelControl s_instance;
    private int m_raidsCountdown = 0;

    public enum ControlState
    {
        Chapter = 0,
        Level = 1,
        Exit = 2
    }

	void Awake () 
	{
        s_instance = this;
	}
	
	/// <summary>
	/// A return from a PVE battle takes priority over an open task. Each of these one-shot flags is
	/// cleared once it has been handled, so the next entry falls back to the chapter list.
	/// </summary>
	void Start () 
    {
        if (BattleData.GetInstance().m_isBackFormPveBattle == true)
        {
            ToCurrentBattleLevel();
            BattleData.GetInstance().m_isBackFormPveBattle = false;
        }
        else if (User.m_battleLevel.m_IsTaskOpen)
        {
            ToCurrentLevel();
            User.m_battleLevel.m_IsTaskOpen = false;
        }
        else
        {
            ShowLevelChapter();
        }
	}

    #region Public 方法

    public static BattleLevelControl Instance
    {
        get
        {
            return s_instance;
        }
    }

    public void SetControlState(ControlState state)
    {
        // All four panels are hidden first, so at most one stays visible. Exit leaves everything
        // hidden, and the info and raid panels are never turned on here because their own Show
        // calls do that.
        m_chapterUI.gameObject.SetActive(false);
        m_levelUI.gameObject.SetActive(false);
        m_levelInfoUI.gameObject.SetActive(false);
        m_raidsUI.gameObject.SetActive(false);

        switch (state)
        {
            case ControlState.Chapter:
                m_chapterUI.gameObject.SetActive(true);
                break;
            case ControlState.Level:
                m_levelUI.gameObject.SetActive(true);
                break;
            case ControlState.Exit:
                break;
        }
    }

    public void ShowBattleLevel(LevelChapterInfo chapterInfo, int star)
    {
        m_levelUI.SetData(chapterInfo, star);
        SetControlState(ControlState.Level);
    }

    public void ShowBattleLevelInfo(BattleLevelInfo levelInfo, int star)
    {
        // While guide step 10 is active, the level goes straight to the attack UI and the info
        // panel is never shown.
        if(GuideDataUtil.m_IsGuide &&GuideDataUtil.Instance._monoData.m_Id == 10)
        {
            MenuUIControl.Instance.ShowArmyAttackPVEUI(levelInfo.levelId);
            return;
        }
        m_levelInfoUI.Show(levelInfo, star);
    }

    public void StartRaidsLevel(BattleLevelInfo levelInfo)
    {
        LevelRaidsUtil.Instance.raidsLevelInfo = levelInfo;
        // PreRaids is passed as the callback, so the raid loop only begins when the sweep UI calls
        // back. The level has to be stored first because the later steps read it from
        // LevelRaidsUtil.
        MenuUIControl.Instance.ShowArmySaodangPveUI(levelInfo.levelId,TabType.Tab1, PreRaids);
    }

    private void PreRaids()
    {
        m_raidsUI.Show();
        LevelRaidsUtil.Instance.PreRaids();
        m_raidsUI.UpdateRaidsList(LevelRaidsUtil.Instance.raidsResultList);
        // Invoke looks methods up by their string name, so renaming StartNextRaids, PreNextRaids
        // or CountDown silently breaks the loop.
        Invoke("StartNextRaids", 2.0f);
    }

    private void RaidsLevel(BattleLevelInfo levelInfo)
    {
        // The repair cost comes from the current tank damage. If crystals fall short, the pending
        // entry is discarded through StopRaids instead of starting a battle.
        int consumeCrystal = User.m_userTankData.GetRepairTotalCrystal();
        if (consumeCrystal <= User.m_resource.crystal.currentValue)
        {
            LevelRaidsUtil.Instance.StartRaids(consumeCrystal);
            NetManager.Instance.TaskArmyNet.onRepairTank = OnRepairTankBack;
            NetManager.Instance.TaskArmyNet.RequestRepairTank(1, 0, 0, consumeCrystal);
        }
        else
        {
            StopRaids();
        }
    }

    public void StopRaidsLevel()
    {
        LevelRaidsUtil.Instance.UserStopRaids();
    }

    private void OnRepairTankBack(int resCode)
    {
        if (resCode == 0)
        {
            // The battle only starts after the server confirms the repair, which makes the flow
            // repair first and fight second.
            BattleData.GetInstance().SetPveLevelData(LevelRaidsUtil.Instance.raidsLevelInfo.levelId);
            BattleData.GetInstance().StartBattle(OnPveBattleCallBack);
        }
        else
        {
            StopRaids();
        }
    }

    private void OnPveBattleCallBack(int resCode)
    {
        if(resCode == 0)
        {
            LevelRaidsUtil.Instance.RaidsFinished(BattleData.GetInstance().m_battleLoseTankData,BattleData.GetInstance().m_giftData);
            m_raidsUI.UpdateRaidsList(LevelRaidsUtil.Instance.raidsResultList);
            // Each finished battle costs one unit of physical locally. PreNextRaids checks this
            // value before the next run.
            User.m_resource.physical--;
            Invoke("PreNextRaids", 1.0f);
        }
        else
        {
            CommonUIManager.Instance.m_bannerTip.ShowMessage("error resCode = " + resCode);
            StopRaids();
        }
    }

    private void PreNextRaids()
    {
        if (User.m_resource.physical >=1)
        {
            // CheckRaidsEnable fails either when the user has stopped or when RaidsNum results
            // already exist. The completion message below appears only in the second case.
            if (LevelRaidsUtil.Instance.CheckRaidsEnable())
            {
                LevelRaidsUtil.Instance.PreRaids();
                m_raidsUI.UpdateRaidsList(LevelRaidsUtil.Instance.raidsResultList);
                m_raidsCountdown = 3;   // 倒计时身位 3秒；
                CountDown();
            }
            else 
            {
                StopRaids();
                //完成了10次战斗，停止扫荡
                if (LevelRaidsUtil.Instance.raidsResultList.Count >= LevelRaidsUtil.RaidsNum)
                {
                    CommonUIManager.Instance.m_messageTip.Show("提示", string.Format("已完成{0}次战斗，你可以拖动列表查看详细的战斗信息", LevelRaidsUtil.Instance.raidsResultList.Count));
                }
            }
        }
        else
        {
            //体力不足，停止
            StopRaids();
            CommonUIManager.Instance.m_messageTip.Show("提示", "体力不足，已停止扫荡。");
        }

    }
    //currentCountdwon 扫荡前倒计时 3,2,1
    private void CountDown()
    {
        // With a countdown of 3, the panel shows 3, 2 and 1, one second apart, then shows 0 and
        // starts the battle. A user stop is checked after each displayed number.
        if (m_raidsCountdown > 0)
        {
            m_raidsUI.SetCountdown(m_raidsCountdown);
            m_raidsCountdown--;
            if (!LevelRaidsUtil.Instance.isUerStopRaids)
            {
                Invoke("CountDown", 1.0f);
            }
            else
            {
                StopRaids();
                CommonUIManager.Instance.m_bannerTip.ShowMessage("停止扫荡");
            }
        }
        else
        {
            m_raidsUI.SetCountdown(m_raidsCountdown);
            StartNextRaids();
        }
    }

    private void StartNextRaids()
    {
        if(!LevelRaidsUtil.Instance.isUerStopRaids)
        {
            RaidsLevel(LevelRaidsUtil.Instance.raidsLevelInfo);
        }
        else
        {
            StopRaids();
            CommonUIManager.Instance.m_bannerTip.ShowMessage("停止扫荡");
        }
        
    }

    public void StopRaids()
    {
        // The stop button is hidden and any trailing pending entry is removed, then the list is
        // redrawn so it shows only battles that actually ran.
        m_raidsUI.m_stopRaidsButton.gameObject.SetActive(false);
        LevelRaidsUtil.Instance.StopRaids();
        m_raidsUI.UpdateRaidsList(LevelRaidsUtil.Instance.raidsResultList);
    }

    public void ShowLevelChapter()
    {
        SetControlState(ControlState.Chapter);
    }

    public void ToCurrentBattleLevel()
    {
        // Level and chapter ids are 1-based indexes into the config lists: battleLevelId 5 reads
        // element 4. BattleLevelFinished runs only after the chapter view has been populated.
        BattleLevelInfo battleLevelInfo = BattleLevelConfig.Instance.m_battleLevelList[User.m_battleLevel.battleLevelId - 1];
        LevelChapterInfo levelChapterInfo = LevelChapterConfig.Instance.m_levelChapterList[battleLevelInfo.chapterId - 1];
        int star = User.m_battleLevel.GetChapterStar(levelChapterInfo.chapterId);
        ShowBattleLevel(levelChapterInfo, star);
        User.m_battleLevel.BattleLevelFinished();
    }

    private void ToCurrentLevel()
    {
        BattleLevelInfo battleLevelInfo = BattleLevelConfig.Instance.m_battleLevelList[User.m_battleLevel.currentLevelId - 1];
        LevelChapterInfo levelChapterInfo = LevelChapterConfig.Instance.m_levelChapterList[battleLevelInfo.chapterId - 1];
        int star = User.m_battleLevel.GetChapterStar(levelChapterInfo.chapterId);
        ShowBattleLevel(levelChapterInfo, star);
    }

    public void OnExit()
    {
        // Returns to MAIN_MENU when the screen was opened from MAIN_MENU. Every other origin goes
        // to PVPMAP.
        if (MenuUIControl.Instance.battleLevelFromState == (int)GameControl.STATE.MAIN_MENU)
        {
            GameControl.GetInstance().SetState((int)GameControl.STATE.MAIN_MENU);
        }
        else
        {
            GameControl.GetInstance().SetState((int)GameControl.STATE.PVPMAP);
        }
    }
    #endregion
}
