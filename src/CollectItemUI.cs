/*
 * One row of the collect list. It holds name and location labels, three category toggles, and a
 * look and a delete button; Start attaches the two button click handlers once, guarded by
 * mStarted.
 */
using UnityEngine;

public class CollectItemUI : MonoBehaviour
{
	public UILabel m_nameLabel;

	public UILabel m_locationLabel;

	public UIToggle m_enemyToggle;
	
	public UIToggle m_friendToggle;
	
	public UIToggle m_resToggle;

	public UIButton m_lookButton;
	
	public UIButton m_delButton;

	private bool mStarted;

	void Start () 
	{
		if (!mStarted)
		{
			UIEventListener.Get(m_lookButton.gameObject).onClick = OnLookButtonClick;
			UIEventListener.Get(m_delButton.gameObject).onClick = OnDelButtonClick;
			
			mStarted = true;
		}
	}

	void Update () 
	{
	
	}

	private void OnLookButtonClick(GameObject button)
	{

	}
	
	private void OnDelButtonClick(GameObject button)
	{

	}
}
