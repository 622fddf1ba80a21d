/*
 * Fills the battle header labels from two leaders and the controller, and forwards the skip and
 * show-leader clicks to that controller. SetData must run before the buttons are used and before
 * any later SetTurn call, because it stores the controller and the turn format string.
 */
using UnityEngine;

public class BattleUI : MonoBehaviour {
	public UILabel m_playerName;
	public UILabel m_enenyName;
	public UILabel m_playerLevelLabel;
	public UILabel m_enemyLevelLabel;
	public UILabel m_turnLabel;
	
	public UILabel m_playerOrderNumber;
	public UILabel m_enemyOrderNumber;
	
	public UIButton m_skipButton;
	public UILabel m_skipText;
	public UIButton m_showLedaerButton;
	
	private string m_turnTitle;
	private VoidDelegate m_callBack;
	private BattleController m_btContro;
	
	public void SetData(TankLeader1 player, TankLeader1 enemy, BattleController contro){
		m_playerName.text = player.m_name;
		m_enenyName.text = enemy.m_name;
		
		m_playerLevelLabel.text = ResStrData.GetString(ResStr_Index.ST_BATTLE_LEVEL_TEXT) + player.m_level;
		m_enemyLevelLabel.text = ResStrData.GetString(ResStr_Index.ST_BATTLE_LEVEL_TEXT) + enemy.m_level;
		
		// Concatenating with string.Empty turns the order number into label text.
		m_playerOrderNumber.text = string.Empty + player.m_orderNumber;
		m_enemyOrderNumber.text = string.Empty + enemy.m_orderNumber;
		
		m_turnTitle = ResStrData.GetString(ResStr_Index.ST_BATTLE_TURN_TEXT);
		m_skipText.text = ResStrData.GetString(ResStr_Index.ST_BATTLE_SKIP_BUTTON_TEXT);
		SetTurn (contro.m_curTurn, contro.m_maxTurn);
		m_btContro = contro;
		
		// The skip button is hidden only in demo and skill-teach battles.
		if(BattleData.GetInstance().M_mode != BattleData.BATTLE_MODE.DEMO && BattleData.GetInstance().M_mode != BattleData.BATTLE_MODE.SKILL_TEACH){
			m_skipButton.gameObject.SetActive(true);
		}else{
			m_skipButton.gameObject.SetActive(false);
		}
	}
	
	public void SetTurn(int number, int maxNumber){
		// The localised title is a format string with the current turn as {0} and the maximum as
		// {1}.
		m_turnLabel.text = string.Format(m_turnTitle,number,maxNumber);
	}
	
	public void OnSkipButtonCilick(GameObject button){

		m_btContro.SkipBattle ();
	}
	public void OnShowLeaderClick(GameObject button){

		m_btContro.ShowLeader ();
	}
}
