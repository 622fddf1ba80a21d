 /*
  * Shows active buffs as five summary buttons, each with an expandable panel of icon slots filled
  * from a BuffManager. Awake finds each button and panel child by path, places a copy of
  * m_buffUIObjFab in each numbered slot position and hides everything. Start calls SetUse(true),
  * which starts a coroutine that reruns UpdateBuffData every m_time seconds while m_use stays
  * true. ShowBF keeps at most one panel open and refreshes right away when it opens one.
  * UpdateBuffData maps buff types 0 to 3 to buttons 0 to 3 and merges types 4 to 8 into the fifth
  * button.
  */
 using UnityEngine;
using System.Collections;

public class BuffUI : MonoBehaviour {

	//最大按钮的数量
	public  const int MAX_BUFFER_BUTTON_NUMBER =  5;

	//最大打开的列数
	public const int MAX_BUFFER_COL_NUMBER = 11;
 
	/// <summary>
	/// Values are divided by 10 before this suffix is added, so a raw 125 reads "+12.5%".
	/// </summary>
	private const string VALULE_SINGLE = "%";

	/// <summary>
	/// Added only to values above zero; negative values carry their own minus sign and zero gets no
	/// sign.
	/// </summary>
	private const string ZHENG_SINGLE = "+";

	public BuffManager m_buffManager;

	public GameObject m_skyBuff;

	public GameObject m_landBuff;

	/// <summary>
	/// Seconds between automatic refreshes, passed to CountTimeUpdate by SetUse.
	/// </summary>
	public float m_time;

	public GameObject m_buffUIObjFab;

	private Transform m_thisTr;

	private bool m_use;

	private GameObject[] m_buffButton;

	private bool[] m_isOpenButton;

	private UILabel[] m_bfValue;

	private UILabel[] m_bfSeconds;

	//每个面板
	private GameObject[] m_buffs;

	//每个面板上的数据对象
	private UILabel[,] m_buffValue;
	
	private UILabel[,] m_buffSeconds;

	private UITexture[,] m_buffTextures;

	//记录id
	private int[,] m_buffId;

	private UILabel m_skyBuffValue;

	private UITexture m_skyTextures;

	private int m_skyBuffId;

	private UILabel m_landBuffValue;

	private UITexture m_landTextures;

	private int m_landBuffId;

	/// <summary>
	/// Each call starts another refresh chain. Setting use to false ends a chain after its current
	/// wait, because CountTimeUpdate only reschedules itself while m_use is true.
	/// </summary>
	public void SetUse( bool use )
	{
		m_use = use;
		StartCoroutine( CountTimeUpdate( m_time ) );
	}

	public void ShowBF_1(){ ShowBF(0); }

	public void ShowBF_2(){ ShowBF(1); }

	public void ShowBF_3(){ ShowBF(2); }

	public void ShowBF_4(){ ShowBF(3); }

	public void ShowBF_5(){ ShowBF(4); }

	/// <summary>
	/// Toggles the chosen panel and closes the other four. Opening does not activate the panel
	/// here: UpdateBuffData does that, and only when the button's buff types still have buffs.
	/// </summary>
	public void ShowBF( int index )
	{
		//关闭其他按钮的界面
		for( int i= 0 ; i< MAX_BUFFER_BUTTON_NUMBER  ; i++ )
		{
			if( i != index )
			{
				m_isOpenButton[ i ] = false;
				m_buffs[ i ].SetActive( false );
			}
		}

		m_isOpenButton[ index  ] = !m_isOpenButton[ index  ];
		//设置显示
		if( m_isOpenButton[ index  ] )
		{
			UpdateBuffData();
		}
		else
		{
			m_buffs[ index ].SetActive( false );
		}
	}

	/// <summary>
	/// Runs the same toggle as a click, so a panel that is already open gets closed. It then passes
	/// the first child of that button to the callback.
	/// </summary>
	public void OpenTeachBf( int bfType , GameObjDelegate callBack )
	{
		ShowBF( bfType );
		GameObject obj = m_buffButton[ bfType ].transform.GetChild( 0 ).gameObject;
		callBack( obj );
	}

	// Use this for initialization
	void Awake () 
	{
		m_thisTr = transform;
		m_buffButton = new GameObject[ MAX_BUFFER_BUTTON_NUMBER ];
		m_bfValue = new UILabel[ MAX_BUFFER_BUTTON_NUMBER ];
		m_isOpenButton = new bool[ MAX_BUFFER_BUTTON_NUMBER ];
		m_buffs = new GameObject[ MAX_BUFFER_BUTTON_NUMBER ];
		m_buffTextures = new UITexture[ MAX_BUFFER_BUTTON_NUMBER ,MAX_BUFFER_COL_NUMBER ];
		m_buffValue = new UILabel[ MAX_BUFFER_BUTTON_NUMBER ,MAX_BUFFER_COL_NUMBER ];
		m_buffSeconds = new UILabel[ MAX_BUFFER_BUTTON_NUMBER ,MAX_BUFFER_COL_NUMBER ];
		m_buffId = new int[ MAX_BUFFER_BUTTON_NUMBER ,MAX_BUFFER_COL_NUMBER ];

		// Children are numbered from 1, so index i-1 holds the objects found under child "i". Each
		// lookup expects its path to exist.
		for( int i= 1 ; i<= MAX_BUFFER_BUTTON_NUMBER  ; i++ )
		{
			Transform btn = m_thisTr.FindChild( "" + i + "/BuffButton"  ); 
			m_buffButton[ i-1 ] = btn.gameObject;
			m_buffButton[ i-1 ].SetActive( false );
			m_bfValue[ i-1 ]  =btn.FindChild("Icon/Label").GetComponent<UILabel>();			
		
			Transform buffs = m_thisTr.FindChild( i + "/Buff_" + i  ); 
			m_buffs[ i-1 ] = buffs.gameObject;

			// Panels 1 to 4 get 9 and panel 5 gets 11. The loop below creates column - 1 slots: 8
			// slots, named "1" to "8", for each single-type panel and 10 for the combined fifth
			// panel.
			int column = MAX_BUFFER_COL_NUMBER;
			//如果不是加全部属性的界面  
			if( i != 5 )
			{
				column = 9;
			}
			//此处 8 指 8列UI
			for( int j=0 ; j< column - 1  ; j++ )
			{
				Transform buffPos = buffs.FindChild( ( j+1 ) + "" );
				GameObject buffUiObj = Instantiate( m_buffUIObjFab , buffPos.position , buffPos.rotation) as GameObject;
				buffUiObj.transform.parent = buffPos;
				buffUiObj.transform.localScale = Vector3.one;
				 
				m_buffTextures[ i-1 , j ] = buffUiObj.GetComponent<UITexture>();
				m_buffValue[ i-1 , j ] = buffUiObj.transform.FindChild("Label").GetComponent<UILabel>();
				m_buffSeconds[ i-1 , j ] = buffUiObj.transform.FindChild("Time").GetComponent<UILabel>();
			}

			buffs.gameObject.SetActive( false );
			m_isOpenButton[ i-1 ] = false;
		}

		// The land buff references are read only when m_skyBuff is set, so both objects are
		// expected to be assigned together.
		if( m_skyBuff != null )
		{
			m_skyTextures = m_skyBuff.transform.FindChild("Buff").GetComponent<UITexture>();
			m_skyBuffValue = m_skyBuff.transform.FindChild("Buff/Label").GetComponent<UILabel>();

			m_landTextures  = m_landBuff.transform.FindChild("Buff").GetComponent<UITexture>();
			m_landBuffValue = m_landBuff.transform.FindChild("Buff/Label").GetComponent<UILabel>();
				
			m_skyBuff.SetActive( false );
			m_landBuff.SetActive( false );
		}
	}

	void Start () 
	{
		SetUse( true );
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	/// <summary>
	/// Waits before refreshing, so the first automatic refresh comes m_time seconds after SetUse.
	/// It then starts a new copy of itself instead of looping.
	/// </summary>
	IEnumerator CountTimeUpdate( float time )
	{
		yield return new WaitForSeconds( time );
		if( m_use == true )
		{
			UpdateBuffData();
			StartCoroutine( CountTimeUpdate( time )  );
		}
	}

	private void UpdateBuffData()
	{
		// Covers buttons 0 to 3 only (MAX_BUFFER_BUTTON_NUMBER - 1). The combined section below
		// fills the fifth button.
		for( int i =0 ; i< MAX_BUFFER_BUTTON_NUMBER - 1  ; i++ )
		{
			if( m_buffManager.GetBfNumber( i ) > 0 )
			{
				m_buffButton[ i ].SetActive( true );
				// Example: GetBfValue 125 gives 12.5 and the text "+12.5%"; -30 gives "-3%"; 0
				// gives "0%".
				float bfValue = m_buffManager.GetBfValue( i ) / 10f;
			
				if( bfValue > 0 )
				{
					m_bfValue[ i ].text = ZHENG_SINGLE + bfValue + VALULE_SINGLE;
				}
				else
				{
					m_bfValue[ i ].text = bfValue + VALULE_SINGLE;
				}
			
				//如果展开buff界面
				if( m_isOpenButton[ i ] )
				{		
					//遍历最大的列显示buff
					int count = 0;
					m_buffs[ i ].SetActive( true );
					// Reads at most two buffs per type, through slots 0 and 1 of GetBf, and packs
					// the non-null ones into the first UI slots.
					for( int j=0 ; j < 2 ; j++ )
					{
						Buff buff = m_buffManager.GetBf( j , i );
				
						if( buff != null )
						{
							m_buffTextures[ i , count ].gameObject.SetActive( true );
							
							float value = buff.m_valuePercent / 10f;
						
							if( value > 0 )
							{
								m_buffValue[ i , count ].text = ZHENG_SINGLE + value + VALULE_SINGLE;
							}
							else
							{
								m_buffValue[ i , count ].text = value + VALULE_SINGLE;
							}

							float time = buff.GetEndTime();
							m_buffSeconds[ i , count ].text = GetTimeText( time );

							// Loads the icon texture, named by the icon id as a string, when the
							// slot's recorded id differs from the buff's id.
							if(  m_buffId[ i  , count ] != buff.m_Id )
							{
								string icon = "" + buff.m_iconId;
								m_buffTextures[ i , count ].mainTexture = ResManager.GetInstance().LoadResToTexture( RES_FUNC_TYPE.BUFF , RES_TYPE.TEXTURE , icon );
							}
					
							count++;
						}
					}

					// Here i only runs from 0 to 3, so column is always 9 and slots from count up
					// to 7 are hidden.
					int column = MAX_BUFFER_COL_NUMBER;
					//如果不是加全部属性的界面  
					if( i != 5 )
					{
						column = 9;
					}

					//设置无效的  (根据总数量 )
					for( int m=count ; m< column -1  ; m++ )
					{
						m_buffTextures[ i , m ].gameObject.SetActive( false );

					}
				}
			}
			else
			{	
				m_buffButton[ i ].SetActive( false );
				if( m_isOpenButton[ i ] )
				{
					m_buffs[ i ].SetActive( false );
				}
			}
		}
		
		// Example: two buffs valued 50 and 30 among types 4 to 8 give totalPercent 2 and
		// totalValue 80, and the button shows "+8%".
		int totalPercent = 0;
		int totalValue = 0;
		// Types 4 to 8 all feed the combined fifth button; totalPercent counts their buffs, and the
		// button shows the sum of their values, as the other buttons show theirs.
		for( int i= 4 ; i<= 8 ; i++ )
		{
			totalPercent += m_buffManager.GetBfNumber( i );
			totalValue += m_buffManager.GetBfValue( i );
		}

		int allButtonIndex = 4;
		if( totalPercent > 0 )
		{
			int count = 0;
			bool isBreak = false;
			for( int i= 4 ; i<= 8 ; i++ )
			{	
				for( int j=0 ; j< 2 ; j++ )
				{					
					int fightingValue = 0;
					int icon = 0;
					float time = 0f; 

					// A null in slot 0 skips the type, and a null in slot 1 ends it after one
					// buff, because break leaves only the inner loop.
					Buff buff = m_buffManager.GetBf( j , i );
					if( buff != null )
					{
						fightingValue = buff.m_valuePercent;
						time = buff.GetEndTime();
						icon = buff.m_iconId;
					}
					else
					{
						break;
					}

					// Buffs with a zero value take no slot and do not make the button appear.
					if( fightingValue != 0 )
					{
						//按钮没有打开
						if( m_buffButton[ allButtonIndex ].activeSelf == false )
						{
							m_buffButton[ allButtonIndex ].SetActive( true );
						}
						if( totalValue > 0 )
						{
							m_bfValue[ allButtonIndex ].text = ZHENG_SINGLE + totalValue / 10f + VALULE_SINGLE;
						}
						else
						{
							m_bfValue[ allButtonIndex ].text = totalValue / 10f + VALULE_SINGLE;
						}
				
						//如果展开buff界面
						if( m_isOpenButton[ allButtonIndex ] )
						{		
							//遍历最大的列显示buff
							
							if( m_buffs[ allButtonIndex ].activeSelf == false )
							{
								m_buffs[ allButtonIndex ].SetActive( true );
							}

							m_buffTextures[ allButtonIndex , count ].gameObject.SetActive( true );
              
								float value = fightingValue / 10f;
							
								if( value > 0 )
								{
									m_buffValue[ allButtonIndex , count ].text = ZHENG_SINGLE + value + VALULE_SINGLE;
								}
								else
								{
									m_buffValue[ allButtonIndex , count ].text = value + VALULE_SINGLE;
								}
							
								m_buffSeconds[ allButtonIndex , count ].text = GetTimeText( time );

								if(  m_buffId[ allButtonIndex , count ] != icon )
								{
									string iconStr = "" + icon;
									m_buffTextures[ allButtonIndex , count ].mainTexture = ResManager.GetInstance().LoadResToTexture( RES_FUNC_TYPE.BUFF , RES_TYPE.TEXTURE , iconStr );
								}
					

	
							count++;
							// Filling stops once the number of used slots reaches the number of
							// counted buffs; isBreak then leaves the outer type loop too.
							if( ( count ) >= totalPercent )
							{	
								isBreak = true;
								break;
							}
						}
					}
				}

				//屏蔽界面
				if( isBreak )
				{
					break;
				}
			}
			//设置无效的  (根据总数量 )
			for( int m=totalPercent ; m< MAX_BUFFER_COL_NUMBER -1  ; m++ )
			{
				// Example: with 3 counted buffs, slots 3 to 9 of the fifth panel are hidden.
				m_buffTextures[ allButtonIndex , m ].gameObject.SetActive( false );
			}
		}
		else
		{
			m_buffButton[ allButtonIndex ].SetActive( false );
			if( m_isOpenButton[ allButtonIndex ] )
			{
				m_buffs[ allButtonIndex ].SetActive( false );
			}

		}
	}

	/// <summary>
	/// Negative time gives "N/A". Time above 60 gives truncated whole minutes, so 150 gives "2M".
	/// Anything else is shown as raw seconds, so exactly 60 gives "60S" and 12.5 gives "12.5S".
	/// </summary>
	private string GetTimeText( float time )
	{
		string str = string.Empty;
		if( time < 0f)
		{
			str = "N/A";
		}
		else if( time > 60f )
		{
			str =( int ) ( time / 60f ) + "M";
		}
		else
		{
			str = "" + time + "S";
		}
		return str;
	}
}
