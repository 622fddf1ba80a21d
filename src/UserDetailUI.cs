/*
 * Fills the player detail page from User.m_playerInfo, User.m_resource and several config
 * singletons, and routes its buttons to tips, controller state changes or purchase prompts. Start
 * sets the fixed labels, wires the buttons and fills the content once, and each later enable
 * refills it. UpdateCommand repeats only the command section of UpdateContent, so guide step 27
 * can refresh that section after changing the command level locally.
 */
using UnityEngine;

public class UserDetailUI : MonoBehaviour
{
	public UITexture m_userPic;
	public UILabel m_nameLabel;
	public UILabel m_battlePowerLabel;
	public UILabel m_troopsNumLabel;
	public UILabel m_levelLabel;
	public UIProgressBar m_expProgress;
	public UILabel m_expProgressLabel;

	public UILabel m_energyLabel;
	public UIProgressBar m_energyProgress;
	public UILabel m_energyProgressLabel;
	public UIButton m_energyUpgradeButton;

	public UISprite m_rankIcon;
	public UILabel m_rankLabel;
	public UILabel m_medalLabel;
	public UILabel m_medalTroopsLabel;
	public UIButton m_medalRankButton;
	public UIButton m_medalShopButton;
	public UIButton m_rankListButton;

	public UILabel m_commandLabel;
	public UILabel m_commandLevelLabel;
	public UILabel m_commandTroopsLabel;
	public UIButton m_commandInfoButton;
	public UIButton m_commandUpgradeButton;
	public CommandTip m_commandTip;

	public UILabel m_prestigeLabel;
	public UIProgressBar m_prestigeProgress;
	public UILabel m_prestigeProgressLabel;
	public UILabel m_prestigeRemarkLabel;
	public UIButton m_prestigeInfoButton;
	public UIButton m_prestigeUpgradeButton;
	public PrestigeTip m_prestigeTip;
	
	bool mStarted = false;
	void Start()
	{
		if (!mStarted)
		{
			m_energyLabel.text = "能量";
			m_commandLabel.text = "统率";
			UIEventListener.Get(m_energyUpgradeButton.gameObject).onClick = OnEneryUpgradeButtonClick;
			UIEventListener.Get(m_commandInfoButton.gameObject).onClick = OnCommandInfoButtonClick;
			UIEventListener.Get(m_commandUpgradeButton.gameObject).onClick = OnCommandUpgradeButtonClick;
			UIEventListener.Get(m_rankListButton.gameObject).onClick = OnRankListButtonClick;
			UIEventListener.Get(m_prestigeInfoButton.gameObject).onClick = OnPrestigeInfoButtonClick;
			UIEventListener.Get(m_prestigeUpgradeButton.gameObject).onClick = OnPrestigeUpgradeButtonClick;
			UIEventListener.Get(m_medalShopButton.gameObject).onClick = OnMedalShopButtonClick;
			UIEventListener.Get(m_medalRankButton.gameObject).onClick = OnMedalRankButtonClick;
			UpdateContent();
			mStarted = true ;
		}
	}
	
	void OnEnable()
	{
		if (mStarted)
		{
			UpdateContent();
		}
	}
	
	public void UpdateContent()
	{
		m_nameLabel.text = User.m_playerInfo.playerName ;
		m_userPic.mainTexture = TGImageCache.GetUserImage (User.m_playerInfo.userPic);
		m_battlePowerLabel.text = string.Format ("战斗力：{0}",User.m_playerInfo.battlePower);
		// Troop capacity adds three sources: the command level, the player level and the rank
		// reached through the military resource. Example: 10 + 20 + 5 shows 35.
		int commandTroopsNum = CommandUpgradeConfig.Instance.GetCommandTroopsNum (User.m_playerInfo.commandLevel);
		int levelTroopsNum = UserLevelConfig.Instance.GetLevelTroopsNum (User.m_playerInfo.level);
		RankUpgrade rankUpgrade = RankUpgradeConfig.Instance.GetRankUpgrade (User.m_resource.military);
		m_troopsNumLabel.text = string.Format("带兵量：{0}", commandTroopsNum+levelTroopsNum+rankUpgrade.troopsNum);
		m_levelLabel.text = string.Format("等级.{0}",User.m_playerInfo.level);
		int levelExp = UserLevelConfig.Instance.GetLevelExp (User.m_playerInfo.level);
		// Multiplying by 1f forces float division. Example: 300 exp against a 1200 requirement
		// gives 0.25.
		m_expProgress.value = User.m_playerInfo.exp * 1f / levelExp;
		m_expProgressLabel.text = string.Format ("{0}/{1}",Util.ConvertIntToKMGString(User.m_playerInfo.exp),Util.ConvertIntToKMGString(levelExp));
		// Energy is measured against a fixed cap of 20. Example: 15 gives a value of 0.75 and the
		// label "15/20".
		m_energyProgress.value = User.m_resource.physical / 20f ;
		m_energyProgressLabel.text = string.Format("{0}/{1}", User.m_resource.physical, 20);
		
		m_rankLabel.text = rankUpgrade.rankName ;
		m_rankIcon.spriteName = rankUpgrade.iconId.ToString();
		m_medalLabel.text = string.Format ("军功：{0}",User.m_resource.military);
		m_medalTroopsLabel.text = string.Format ("带兵数量：{0}",rankUpgrade.troopsNum);
		
		m_commandLevelLabel.text = string.Format ("等级.{0}",User.m_playerInfo.commandLevel);
		// NGUI color tags draw the level share in white and the command bonus in green. Example:
		// "[FFFFFF]20[-][3AFF8F]+10[-]".
		m_commandTroopsLabel.text = string.Format("带兵数量：{0}", string.Format("[FFFFFF]{0}[-][3AFF8F]+{1}[-]",levelTroopsNum,commandTroopsNum));
		// Upgrading requires a command level below the player level and at least one command book.
		if(User.m_playerInfo.commandLevel < User.m_playerInfo.level&&User.m_resource.commandBook>=1)
		{
			m_commandUpgradeButton.isEnabled = true ;
		}
		else
		{
			m_commandUpgradeButton.isEnabled = false ;
		}
		
		// The prestige level comes from the current prestige, and the bar compares total prestige
		// with that level's threshold.
		int prestigeLevel = PrestigeUpgradeConfig.Instance.GetPrestigeLevel(User.m_resource.prestige);
		int levelPrestige = PrestigeUpgradeConfig.Instance.GetLevelPrestige(prestigeLevel);
		m_prestigeLabel.text = string.Format("声望等级.{0}",prestigeLevel);
		m_prestigeProgress.value = User.m_resource.prestige * 1f / levelPrestige;
		m_prestigeProgressLabel.text = string.Format("{0}/{1}", User.m_resource.prestige, levelPrestige);
		m_prestigeRemarkLabel.text = string.Format("每日可领取{0}声望",rankUpgrade.dailyPrestige);
	}
	
	private void OnEneryUpgradeButtonClick(GameObject obj)
	{
		// Energy purchases are capped by the VIP level's buyEnergyNum.
		VipInfo vipInfo = VipConfig.Instance.GetVipInfoByIndex(User.m_playerInfo.vip) ;
		if(User.m_playerInfo.buyPhysical<vipInfo.buyEnergyNum)
		{
			// Each purchase costs 5 more than the one before. Example: with 0 purchases it costs
			// 5, and with 2 purchases it costs 15.
			int consumeGold = 5 *(User.m_playerInfo.buyPhysical +1);
			// Only the gold check happens here. The confirmation box calls OnEneryBuyMessage,
			// which leaves the purchase to UserInfoControl.
			if(User.m_resource.gold.currentValue>= consumeGold)
			{		
				MessageControl.Instance.m_MessageBoxContent.ShowEneryBuyMessage(OnEneryBuyMessage);			
			}
			else
			{
				CommonUIManager.Instance.m_messageTip.Show("提示","钻石不够","确定");
			}
		}
		else
		{
			// The message names the next VIP level, vipIndex + 1.
			CommonUIManager.Instance.m_messageTip.Show("提示",string.Format("需要达到VIP{0}，才能继续购买体力！",vipInfo.vipIndex+1),"确定");		
		}
	}
	
	private void OnEneryBuyMessage()
	{
		UserInfoControl.Instance.BuyPhysical();	
	}
	
	private void OnCommandInfoButtonClick(GameObject obj)
	{
		m_commandTip.Show();
	}
	
	
	private void OnCommandUpgradeButtonClick(GameObject Obj)
	{
        // In guide step 27 the upgrade is applied locally: the command level is set to 2, only the
        // command section is refreshed, and the next guide step is shown. Any other guide step
        // does nothing.
        if(GuideDataUtil.m_IsGuide)
        {
            if(GuideDataUtil.Instance._monoData.m_Id==27)
            {
               User.m_playerInfo.commandLevel = 2;
               UpdateCommand();
               GuideCity.Instance.ShowStep27();
            }
            
        }else{
		UserInfoControl.Instance.UpgradeCommand();
        }
	}
	
	
	private void OnPrestigeInfoButtonClick(GameObject obj)
	{
		m_prestigeTip.Show();		
	}
	
	private void OnRankListButtonClick(GameObject obj)
	{
		// Both tab buttons hand navigation to UserInfoControl by changing its control state.
		UserInfoControl.Instance.SetControlState(UserInfoControl.ControlState.Rank);
	}
	
	private void OnPrestigeUpgradeButtonClick(GameObject obj)
	{
		UserInfoControl.Instance.SetControlState(UserInfoControl.ControlState.Honor);
	}
	
	public void UpdateCommand()
	{
		int commandTroopsNum = CommandUpgradeConfig.Instance.GetCommandTroopsNum (User.m_playerInfo.commandLevel);
		int levelTroopsNum = UserLevelConfig.Instance.GetLevelTroopsNum (User.m_playerInfo.level);
		m_commandLevelLabel.text = string.Format ("等级.{0}",User.m_playerInfo.commandLevel);
		m_commandTroopsLabel.text = string.Format("带兵数量：{0}",string.Format("[FFFFFF]{0}[-][3AFF8F]+{1}[-]",levelTroopsNum,commandTroopsNum));
		// Same rule as in UpdateContent, so the button state matches after a local level change.
		if(User.m_playerInfo.commandLevel < User.m_playerInfo.level&&User.m_resource.commandBook>=1)
		{
			m_commandUpgradeButton.isEnabled = true ;
		}
		else
		{
			m_commandUpgradeButton.isEnabled = false ;
		}
	}
	
	private void OnMedalShopButtonClick(GameObject obj)
	{
		CommonUIManager.Instance.m_messageTip.Show("提示","此功能暂未开启,敬请期待!");
	}
	
	private void OnMedalRankButtonClick(GameObject obj)
	{
		CommonUIManager.Instance.m_messageTip.Show("提示","此功能暂未开启,敬请期待!");
	}
}
