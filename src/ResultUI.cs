/*
 * Shows the battle result: 0 opens the win panel with BattleData's gift data, and 1 opens the lose
 * panel. During guide step 1 it shows that guide step instead and returns before the main camera's
 * audio is stopped. Guide step 12 is shown after the result panel.
 */
using UnityEngine;

public class ResultUI : MonoBehaviour {

	private int m_state;

	private MapBatlle1 m_mapData;

	public WinnerWinUI m_winWinUI;

	public LoserWinUI m_loseWinUI;

	private int m_result;

	public void Show( int result){
		if(GuideDataUtil.m_IsGuide  && GuideDataUtil.Instance._monoData.m_Id==1)
		{
			GuideCity.Instance.ShowStep1();
			return;
		}

		m_result = result;
		//关闭音效
		GameObject.FindWithTag("MainCamera").audio.Stop();

		switch( m_result )
		{
			//win
			case 0:
				m_winWinUI.SetData(BattleData.GetInstance().m_giftData);
				break;
			//lose
			case 1:
				m_loseWinUI.ShowUI();
				break;
		}
		if (GuideDataUtil.m_IsGuide && GuideDataUtil.Instance._monoData.m_Id == 12)
		{
			GuideCity.Instance.ShowStep12();
		}
	}
}
