/*
 * A settings sub-panel that sets fixed titles on each SettingItemUI row and wires the close button
 * on first Start. On that Start and on every later activation, it reloads the saved settings and
 * sets the music and sound switches from them. Close returns to the main options panel through
 * SettingControl.
 */
using UnityEngine;

public class GameSettingUI : MonoBehaviour
{
	public UILabel m_titleLabel;
	public UIButton m_closeButton;

	public SettingItemUI m_buildFinish;
	public SettingItemUI m_energyFull;
	public SettingItemUI m_push;
	public SettingItemUI m_guard;
	public SettingItemUI m_autoAddArmy;
	public SettingItemUI m_music;
	public SettingItemUI m_sound;
	public SettingItemUI m_guide;
	public SettingItemUI m_map;
	public SettingItemUI m_buildName;

	bool mStarted = false;

	// Use this for initialization
	void Start ()
	{
		if (!mStarted) {
			m_titleLabel.text = "游戏设置";

			m_buildFinish.m_titleLabel.text = "建造，生产完成";
			m_energyFull.m_titleLabel.text = "能量恢复满";
			m_push.m_titleLabel.text = "准点推送";
			m_guard.m_titleLabel.text = "攻打资源点默认驻守";
			m_autoAddArmy.m_titleLabel.text = "自动补充防御部队";
			m_music.m_titleLabel.text = "音乐设置";
			m_sound.m_titleLabel.text = "音效设置";
			m_guide.m_titleLabel.text = "主线任务引导";
			m_map.m_titleLabel.text = "卫星地图";
			m_buildName.m_titleLabel.text = "建筑名称显示";

			UIEventListener.Get (m_closeButton.gameObject).onClick = OnCloseButtonClick;
			UpdateContent ();
			mStarted = true;
		}
	}

	void OnEnable ()
	{
		// OnEnable runs before the first Start, so it skips refreshing until Start has set
		// mStarted; later activations reload the settings.
		if (mStarted) {
			UpdateContent ();
		}
	}

	void UpdateContent ()
	{
		User.s_settingData.LoadSetting ();
		// The switch is the inverse of the stored state: state 1 gives switch 0, and state 0 gives
		// 1. This matches SettingItemUI, which writes state = 1 - switch.
		m_music.m_switch.value = 1 - User.s_settingData.m_musicState;
		m_sound.m_switch.value = 1 - User.s_settingData.m_soundState;
	}

	void OnCloseButtonClick (GameObject obj)
	{
		SettingControl.Instance.SetControlState (SettingControl.ControlState.Setting);
	}
}
