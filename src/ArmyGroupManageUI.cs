/*
 * Edits the settings of the army group held by m_armyGroup: join mode, minimum rank, minimum
 * power, notice and declaration. Start wires the background and save clicks once and fills the
 * form from m_armyGroup.m_data, and OnEnable refills it on each later reopen. A save click reads
 * the form into private fields and sends them through m_armyGroup.m_net.EditArmyGroup. SaveSuccess
 * then copies those fields into the shared data and hides the panel, so it is meant to follow a
 * save click.
 */
using UnityEngine;

public class ArmyGroupManageUI : MonoBehaviour {
	//入口数据集合
	public ArmyGroupUI m_armyGroup;
	private bool mStarted = false;
	//标题
	public UILabel m_titleLabel;
	//包裹容器
	public GameObject m_background;
	//保存按钮
	public UIButton m_saveButton;
	//申请方式1
	public UIToggle m_applyMode1;
	//申请方式2
	public UIToggle m_applyMode2;
	//参军等级
	public UIInput m_levelRequireInput;
	//参军等级开关
	public UIToggle m_levelRequireToggle;
	//参军战力
	public UIInput m_powerRequireInput;
	//参军战力开关
	public UIToggle m_powerRequireToggle;
	//军团公告
	public UIInput m_noticeInput;
	//军团宣言
	public UIInput m_claimInput;
	//保存数据的类型
	private int mApplyType;
	//军团需要的等级
	private int mNeedRank;
	//任军需要战力
	private long mNeedPower;


	// Use this for initialization
	void Start () {
		// The flag lets OnEnable know whether the handlers are wired and the first fill is done.
		if (!mStarted)
		{
			UIEventListener.Get(m_background).onClick = OnBackgroundButtonClick;
			UIEventListener.Get(m_saveButton.gameObject).onClick = OnSaveButtonClick;
			UpdateContent();
			mStarted = true;
		}
	}

	void OnEnable()
	{
		// The first enable runs before Start, so it is skipped here and Start does that first fill
		// itself.
		if (mStarted)
		{
			UpdateContent();
		}
	}
	//更新初始化信息
	private void UpdateContent()
	{
		if (m_armyGroup.m_data != null)
		{
			//设置自由加入
			if (m_armyGroup.m_data.m_addType == 0)
			{
				m_applyMode1.value = true;
				m_applyMode2.value = false;
			}
			else
			{
				m_applyMode1.value = false;
				m_applyMode2.value = true;
			}
		}
		//设置参军等级
		if (m_armyGroup.m_data.m_needRank > 0)
		{
			// A positive rank fills the box and ticks the toggle, so a stored rank of 30 shows
			// "30" ticked; zero or less shows "0" unticked.
			m_levelRequireInput.value = m_armyGroup.m_data.m_needRank.ToString();
			m_levelRequireToggle.value = true;
		}
		else
		{
			m_levelRequireInput.value = "0";
			m_levelRequireToggle.value = false;
		}
		//设置参军战力
		if (m_armyGroup.m_data.m_needbtpower > 0)
		{
			m_powerRequireInput.value = m_armyGroup.m_data.m_needbtpower.ToString();
			m_powerRequireToggle.value = true;
		}
		else
		{
			m_powerRequireInput.value = "0";
			m_powerRequireToggle.value = false;
		}
		//设置军团公告
		m_noticeInput.value = m_armyGroup.m_data.m_intro;
		//设置军团宣言
		m_claimInput.value = m_armyGroup.m_data.m_announcement;
	}
	//保存修改
	private void OnSaveButtonClick(GameObject obj)
	{
		//自由加入类型
		mApplyType = 0;
		if (m_applyMode1.value)
		{
			mApplyType = 0;
		}
		else
		{
			mApplyType = 1;
		}
		//参军等级
		mNeedRank = -1;
		if (m_levelRequireToggle.value)
		{
			// An unticked toggle sends -1. int.Parse throws on empty or non-numeric text, which
			// ends the click before EditArmyGroup is called.
			mNeedRank = int.Parse(m_levelRequireInput.value);
		}
		//参军战力
		mNeedPower = -1;
		if (m_powerRequireToggle.value)
		{
			mNeedPower = long.Parse(m_powerRequireInput.value);
		}
		// The values stay in the fields so SaveSuccess can store them once the edit is confirmed.
		m_armyGroup.m_net.EditArmyGroup(mApplyType, mNeedRank, mNeedPower, m_noticeInput.value, m_claimInput.value);
	}
	//关闭UI
	private void OnBackgroundButtonClick(GameObject obj)
	{
		gameObject.SetActive(false);
	}
	//申请方式1处理
	public void ApplyMode1Change()
	{
		// Whichever value mode 1 takes, mode 2 is switched off.
		if (m_applyMode1.value)
		{
			m_applyMode2.value = false;
		}
		else
		{
			m_applyMode2.value = false;
		}
	}
	//申请方式2处理
	public void ApplyMode2Change()
	{
		if (m_applyMode2.value)
		{
			m_applyMode1.value = false;
		}
		else
		{
			m_applyMode1.value = false;
		}
	}
	//打开UI
	public void OpenUI()
	{
		gameObject.SetActive(true);
	}
	//编辑军团成功
	public void SaveSuccess()
	{

		m_armyGroup.m_data.m_addType = mApplyType;
		m_armyGroup.m_data.m_needRank = mNeedRank;
		m_armyGroup.m_data.m_needbtpower = mNeedPower;
		// Notice and declaration are read from the inputs now, not from values kept at save time.
		m_armyGroup.m_data.m_intro = m_noticeInput.value;
		m_armyGroup.m_data.m_announcement = m_claimInput.value;
		gameObject.SetActive (false);
	}
}
