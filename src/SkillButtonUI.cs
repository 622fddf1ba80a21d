/*
 * Makes a skill button that can be clicked or dragged onto a tank. Hovering selects it through
 * SkillSelectUI. Dragging moves it with the mouse in UI camera space and shows m_skillRectObj once
 * the button is m_displayRectDistance from its start. When the mouse leaves the collider, the
 * button tweens toward its tank if it lies inside that rect, and otherwise snaps back. OnClick and
 * MoveDone both use the skill through SkillSelectUI.UseSkillIndex; MoveDone does so only while
 * TankSkill.s_isPlaySkill is false.
 */
using UnityEngine;
 
/// <summary>
/// 战斗界面技能
/// </summary>
public class SkillButtonUI : MonoBehaviour {

	public UILabel m_indexLabel;
	
	public UISpriteOrTexture m_iconTexture;

	public UILabel m_mpLabel;

	public UIButton m_button;

	public GameObject m_notMpButton;

	public UISpriteOrTexture m_notIconTexture;

	public GameObject m_selectObj;

	public float m_displayRectDistance;

	public bool m_isCloseTeachStory;

	public UISlider m_powerSlider;

	private UISprite m_sprite;

	private int m_position;

	private int m_index;

	private SkillSelectUI m_selectUI;

	private bool m_isSelectState;

	private bool m_isDrag;

	private string m_skillName;

	private Vector3 m_resLocalVector;

	private Vector3 m_resVector;

	private Transform thisTransform;

	private Camera m_2dCamera;

	private TweenPosition m_tween;
	private TweenScale m_tweenScale;

	private Bounds m_bounds;

	bool isOnclikedMouseAction = false;

	private GameObject m_skillRectObj;

	void Awake()
	{
		thisTransform = transform;
	}

	// Use this for initialization
	void Start () {
		// The world start position is used for the drag distance; the local start z is used for
		// the tween target depth.
		m_resLocalVector = thisTransform.localPosition;
		m_resVector = thisTransform.position;

		m_2dCamera = GameObject.FindWithTag("UICamera").camera;
		m_bounds = collider.bounds;
		m_tween = GetComponent<TweenPosition>();
		m_tweenScale = GetComponent<TweenScale>();

		// The UIButton stays disabled until SetSelect(true).
		m_button.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Places the button at its parent's origin and fills it from data. SetButtonDead(true) needs
	/// m_sprite, so the sprite is fetched first. isCanUse sets only the UIButton's enabled state,
	/// not the frame.
	/// </summary>
	public void  SetSkillData( int positiotn , int index , SkillData data , SkillSelectUI selectUI , bool isCanUse, GameObject skillRectObj )
	{
		thisTransform.localPosition = Vector3.zero;
		thisTransform.localScale = Vector3.one;
		m_skillRectObj = skillRectObj;
		m_index = index;
		m_position = positiotn;
		m_indexLabel.text = "" + positiotn;
		string icon = "" + data.m_iconId;

		m_mpLabel.text = "" + data.m_mp;
		m_skillName = data.m_skillName;
		m_selectUI = selectUI;

		if( m_sprite == null )
		{
			m_sprite = GetComponent<UISprite>();
		}
			
		SetButtonDead( true );

		m_button.isEnabled = isCanUse;
	}

	public void OnClick()
	{
		m_powerSlider.value = 1;
		m_selectUI.UseSkillIndex( m_position );
		SetSelect( false );
	}

	public void SetSelect( bool use )
	{
		m_button.enabled = use;
		m_isSelectState = use;
		m_selectObj.SetActive( use );
	}

	public string GetSkillName()
	{
		return m_skillName;
	}
 

	public void MoveDone()
	{
		Debug.Log("move done");
		thisTransform.localScale = Vector3.one;
		//删除对象  屏蔽掉技能能用
		if( TankSkill.s_isPlaySkill == false )
		{	
			m_selectUI.UseSkillIndex( m_position );
		}

	}

	public int GetPosition()
	{
		return m_position;
	}

	/// <summary>
	/// True shows the usable frame and icon. False shows the no-MP overlay and also hides the power
	/// slider and selection marker, which true does not show again.
	/// </summary>
	public void SetButtonDead( bool isCanUse )
	{
		//可用状态
		if( isCanUse  )
		{
			m_sprite.spriteName = "Skill_Frame01";
			m_notMpButton.SetActive( false );
			m_iconTexture.enabled = true;
		}
		else
		{
			m_sprite.spriteName = "Skill_Frame02";
			m_notMpButton.SetActive( true );
			m_iconTexture.enabled = false;

			m_powerSlider.gameObject.SetActive( false );
			m_selectObj.SetActive( false );
		}
	}

	private void OnMouseEnter()
	{	
		if ( m_isCloseTeachStory )
		{
			m_isCloseTeachStory = false;
		}

		// Only the first entry while unselected notifies SkillSelectUI; later entries just mark
		// the drag state.
		if( m_isSelectState == false )
		{
			m_isSelectState = true;
			m_selectUI.SetSelectButton( m_index , m_position );	
			isOnclikedMouseAction = true;
		}
		Debug.Log("mouse enter");

		m_isDrag = true;
	}

	private void OnMouseExit()
	{
		m_isDrag = false;
		// The choice depends on where the button is when the mouse leaves its collider, not on
		// where the drag ends.
		if( isCanUseSkill() )
		{
			MoveStart(); 
	
			m_skillRectObj.SetActive( false );		
		}
		else
		{	
			m_skillRectObj.SetActive( false );

			m_isSelectState = false;
			thisTransform.localPosition = Vector3.zero;
		}	

		m_selectUI.m_isDragState = false; 
	}

	private bool isCanUseSkill()
	{
		// Only the x and y of the world position are tested against the rect's collider bounds.
		Vector2 fv = new Vector3( thisTransform.position.x , thisTransform.position.y );
		//确认可以使用的话,将会删除掉按钮
		if (Util.IsInclude(fv, m_skillRectObj.collider.bounds))
		{
			return true;
		}

		return false;
	}

	private void OnMouseDrag()
	{
		Vector3 mouseMove = m_2dCamera.ScreenToWorldPoint( Input.mousePosition );
		thisTransform.position = new Vector3( mouseMove.x , mouseMove.y , thisTransform.position.z );

		//设置技能按钮图形
		float dis = ( thisTransform.position - m_resVector ).magnitude;
	//计算 现在的坐标和初始坐标之间的距离 显示  当离开准备战斗的界面
		if( dis >= m_displayRectDistance )
		{
			if( m_skillRectObj.activeSelf == false )
			{
				m_skillRectObj.SetActive( true );
			}
		}
		else
		{
			if( m_skillRectObj.activeSelf )
			{
				m_skillRectObj.SetActive( false );
			}

		}


	}
	
	//移动到坦克
	private void MoveStart()
	{
		// Converts the tank's screen point to world space and sets the world position there only
		// to read the matching local position. It then tweens from the old local position to that
		// point and plays the scale tween.
		Vector2 vec = m_selectUI.GetTankUIScreenVector2( m_position );

		Vector3 tankScreenVector =  m_2dCamera.ScreenToWorldPoint(new Vector3( vec.x , vec.y ) );

		Vector3 targetVector = new Vector3( tankScreenVector.x , tankScreenVector.y , m_resLocalVector.z );

		Vector3 form = thisTransform.localPosition;
		thisTransform.position = targetVector;
		targetVector = thisTransform.localPosition;

		m_tween.from = form;
		m_tween.to = targetVector ;
		m_tween.Play();

		m_tweenScale.Play();
	}
}
