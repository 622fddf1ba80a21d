/*
 * Fills one row of the garrison list with a numbered tank label and a status line chosen by the
 * queue's stage. When its info button is clicked, it opens the army detail panel for that queue.
 */
using UnityEngine;

public class JuntuanDefendItem : MonoBehaviour
{
	public UISprite m_SpriteTankIcon;
	public UILabel m_LabelTankName;
	public UILabel m_LabelTankStaus;
	public UIButton m_ButtonInfo;
	
	public int m_QueueId;
	
	public IntDelegate onArgsDelegate;
	private ArmyQueueData _data;
	private int _index;
	
	
	public void InitData(ArmyQueueData data,int index)
	{
		_data = data;
		m_QueueId = _data.ququeId;
		_index = index;
		Init();
		
		UIEventListener.Get(m_ButtonInfo.gameObject).onClick = OnButtonInfoClick;
	}
	
	private void Init()
	{
		if(_data != null)
		{
			m_LabelTankName.text = string.Format("坦克{0}",_index);
			// Only stage 1 shows a time, the remaining time formatted by
			// Util.ConvertIntToHMSString. Stages outside 1 to 4 keep the previous status text.
			switch(_data.Stage)
			{
			case 1:
				string time = Util.ConvertIntToHMSString(_data.RemainingTime);
				m_LabelTankStaus.text = string.Format("抵达时间：{0}",time);
				break;

			case 2:
				m_LabelTankStaus.text = "部队已待命";
				break;
				
			case 3:
				m_LabelTankStaus.text = "驻军防守中";
				break;
				
			case 4:
				m_LabelTankStaus.text = "返回";
				break;
			}
			
		}
	}
	
	private void OnButtonInfoClick(GameObject gobj)
	{
		MessageControl.Instance.ShowJuntuanArmyInfoUI(_data);
	}
}
