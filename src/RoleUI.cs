/*
 * Drives the character creation screen: name input with a random name, sex choice, avatar list and
 * create button. Start creates the avatar name list, fills in a random name, wires the button
 * handlers and selects male, which loads avatar ids "1" to "3"; choosing female swaps in "11" to
 * "13". Create checks the name length and needs a selected avatar before it hands name, sex and
 * avatar to the login control. The left and right buttons only forward moves to the avatar list.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoleUI : MonoBehaviour 
{
	/// <summary>
	/// 按钮宽
	/// </summary>
	private const int ButtonWidth = 216;
	
	/// <summary>
	/// 窗口背景宽
	/// </summary>
	private const int BackgroundWidth = 960;
	
	/// <summary>
	/// 默认头像标签
	/// </summary>
	private const int DefaultAvatarNumber = 3;
	
	/// <summary>
	/// 按钮正常图片
	/// </summary>
	private const string NormalButtonImage = "UI_login_symbol_bj";
	
	/// <summary>
	/// 按钮选中图片
	/// </summary>
	private const string SelectedButtonImage = "UI_login_symbol_bj_dianji";

	/// <summary>
	/// 随机按钮
	/// </summary>
	public UIButton m_randomButton;
	
	/// <summary>
	/// 昵称输入框
	/// </summary>
	public UIInput m_roleNameInput;
	
	/// <summary>
	/// 男按钮
	/// </summary>
	public UIButton m_manButton;
	
	/// <summary>
	/// 女按钮
	/// </summary>
	public UIButton m_womanButton;
	
	/// <summary>
	/// 创建按钮
	/// </summary>
	public UIButton m_startButton;
	
	/// <summary>
	/// 头像列表界面
	/// </summary>
	public RoleAvatarListUI m_avatarListUI;
	
	/// <summary>
	/// 右边按钮
	/// </summary>
	public UIButton m_rightButton;
	
	/// <summary>
	/// 左边按钮
	/// </summary>
	public UIButton m_leftButton;
	
	/// <summary>
	/// 头像名称列表
	/// </summary>
	List<string> mAvatarList;
	
	/// <summary>
	/// 性别
	/// </summary>
	private int m_sex;

	/// <summary>
	/// 初始化
	/// </summary>
	private void Start()
	{
		// Must exist before OnManButtonClick at the end of Start, because GetAvatarList clears it.
		mAvatarList = new List<string>();
		m_roleNameInput.defaultText = " ";
		m_roleNameInput.value = RandomPlayerNameConfig.Instance.GetRandomPlayerName();
		// 1 is male and 2 female, matching the two sex handlers.
		m_sex = 1;
	
		UIEventListener.Get(m_randomButton.gameObject).onClick = OnRandomButtonClick;
		UIEventListener.Get(m_startButton.gameObject).onClick = OnStartButtonClick;
		UIEventListener.Get(m_manButton.gameObject).onClick = OnManButtonClick;
		UIEventListener.Get(m_womanButton.gameObject).onClick = OnWomanButtonClick;
		UIEventListener.Get(m_rightButton.gameObject).onClick = onRightButtonClick;
		UIEventListener.Get(m_leftButton.gameObject).onClick = onLeftButtonClick;
		
		// Called directly so the screen opens with male chosen and its avatars loaded, just as
		// after a click.
		OnManButtonClick(m_manButton.gameObject);
	}
	
	/// <summary>
	/// 获取头像列表
	/// </summary>
	/// <param name="sex"></param>
	/// <returns></returns>
	private List<string> GetAvatarList(int sex)
	{
		// The same list field is cleared and refilled on every call, so the returned reference is
		// always the same object; anything holding it sees its contents change on the next sex
		// switch.
		mAvatarList.Clear();
		
		// Any sex value other than 1 gets the second set.
		if (sex == 1)
		{
			mAvatarList.Add("1");
			mAvatarList.Add("2");
			mAvatarList.Add("3");
		}
		else
		{
			mAvatarList.Add("11");
			mAvatarList.Add("12");
			mAvatarList.Add("13");
		}
		return mAvatarList;
	}

    public void ChenkInput()
    {
        // A null or empty name disables the create button; a name of only spaces still enables it.
        if (!string.IsNullOrEmpty(m_roleNameInput.value))
        {
            m_startButton.isEnabled = true;
        }
        else
        {
            m_startButton.isEnabled = false;
        }
    }

	/// <summary>
	/// 随机按钮单击事件
	/// </summary>
	/// <param name="button"></param>
	private void OnRandomButtonClick(GameObject button)
	{
		m_roleNameInput.value = RandomPlayerNameConfig.Instance.GetRandomPlayerName();

        ChenkInput();
		// Calls UIPanel.Refresh on this object's panel after the new name is set.
		Refresh();
	}
	
	/// <summary>
	/// 创建按钮单击事件
	/// </summary>
	/// <param name="button"></param>
	private void OnStartButtonClick(GameObject button)
	{
        // A true result from the length check with a limit of 16 lets creation go ahead; false
        // shows the illegal name message.
        if (TGConfig.CheckStringLengthIllegal(m_roleNameInput.value, 16))
		{
			string selectedAvatar = m_avatarListUI.selectedAvatar;
			// With no avatar selected the click does nothing and shows no message.
			if (!string.IsNullOrEmpty(selectedAvatar))
			{
				LoginControl.currentControl.CreatePlayer(m_roleNameInput.value, m_sex, selectedAvatar);
			}
        }
        else
        {
            string titleStr = ResStrData.GetString(ResStr_Index.ST_MESSAGE_ILLEGALROLE_TITLE);
            string contStr = ResStrData.GetString(ResStr_Index.ST_MESSAGE_ILLEGALROLE_MSG);
            // 名称不合法，文本太长
            CommonUIManager.Instance.m_messageTip.Show(titleStr,contStr);
        }
	}
	
	/// <summary>
	/// 男按钮单击事件
	/// </summary>
	/// <param name="button"></param>
	private void OnManButtonClick(GameObject button)
	{
		m_sex = 1;
		// The avatar list gets the set matching the new sex before the button sprites change.
		m_avatarListUI.avatarList = GetAvatarList(m_sex);
		SetButtonState(m_manButton, true);
		SetButtonState(m_womanButton, false);
	}
	
	/// <summary>
	/// 女按钮单击事件
	/// </summary>
	/// <param name="button"></param>
	private void OnWomanButtonClick(GameObject button)
	{
		m_sex = 2;
		m_avatarListUI.avatarList = GetAvatarList(m_sex);
		SetButtonState(m_manButton, false);
		SetButtonState(m_womanButton, true);
	}
	
	/// <summary>
	/// 设置男女按钮状态
	/// </summary>
	/// <param name="button"></param>
	/// <param name="isFoucs"></param>
	private void SetButtonState(UIButton button, bool isFoucs)
	{
		// All four sprite states get the same image, so a button keeps its selected or unselected
		// look whether hovered, pressed or disabled.
		if (isFoucs)
		{
			button.normalSprite = SelectedButtonImage;
			button.hoverSprite = SelectedButtonImage;
			button.pressedSprite = SelectedButtonImage;
			button.disabledSprite = SelectedButtonImage;
		}
		else
		{
			button.normalSprite = NormalButtonImage;
			button.hoverSprite = NormalButtonImage;
			button.pressedSprite = NormalButtonImage;
			button.disabledSprite = NormalButtonImage;
		}
	}

    /// <summary>
    /// 重置创建角色界面重名输入
    /// </summary>
    /// <param name="code"></param>
    public void ResetWindowInput(int code)
    {
        // Only clears the name; ChenkInput is not called here, so the create button keeps its
        // current enabled state.
        m_roleNameInput.value = string.Empty;
    }

    /// <summary>
    /// 刷新
    /// </summary>
    private void Refresh()
    {
        GetComponent<UIPanel>().Refresh();
    }

    /// <summary>
    /// 右边选择角色
    /// </summary>
    /// <param name="button"></param>
    private void onRightButtonClick(GameObject button)
    {
        // Moving through the avatars is left entirely to the avatar list.
        m_avatarListUI.MoveRole(MoveDirection.Right);
    }

    /// <summary>
    /// 左边选择角色
    /// </summary>
    /// <param name="button"></param>
    private void onLeftButtonClick(GameObject button)
    {
        m_avatarListUI.MoveRole(MoveDirection.Left);
    }
}
