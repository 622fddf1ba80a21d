/*
 * Singleton that coordinates the PVP map. It switches between the map and collect screens, derives
 * map geometry from the scroll panel size and User.m_map, relays requests to PVPMapNetwork, and
 * passes replies back to the map UI. Instance is set in Awake, so other components can use it from
 * Start onward, and the geometry is recomputed whenever the panel's view size changes.
 */
using UnityEngine;
using System.Collections.Generic;

public class PVPMapControl : MonoBehaviour
{
	/// <summary>
	/// Cell size in panel units; OreMapUI hard-codes the half-cells 80 and 72, so
	/// change both together.
	/// </summary>
	public const int KCellWidth = 160;

	public const int KCellHeight = 145;

	public enum ControlState
	{
		Map,
		Collect,
		Exit
	}

	public PVPMapUI m_mapUI;

	public CollectUI m_collectUI;
	public ScoutUI m_scoutUI;
	public GameObject m_tip;

	public TargetTipUI m_targetTip;

	public CollectTipUI m_collectTip;

	public UIScrollView m_scrollView;
	
	public GameObject m_scrollContent;

	private Vector2 m_minCoordinate;
	private Vector2 m_maxCoordinate;

	private Vector2 m_minCenter;

	private Vector2 m_maxCenter;

	private Vector2 m_initCenter;

	private int m_screenRow;
	
	private int m_screenColumn;

	private Vector2 m_initScrollSize;

	private PVPMapNetwork m_net;

	private static PVPMapControl s_instance;

	void Awake()
	{
		s_instance = this;
		m_net = GetComponent<PVPMapNetwork> ();
	}

	void Start ()
	{
		SetControlState(ControlState.Map);
		RefreshMap ();
	}
	
	/// <summary>
	/// Recomputes the geometry when the view size has not been read yet, or differs from the last
	/// read, as after a resolution change.
	/// </summary>
	void Update ()
	{
		if (m_initScrollSize == Vector2.zero)
		{
			RefreshMap ();
		}

		if (m_scrollView.panel.GetViewSize() != m_initScrollSize)
		{
			RefreshMap ();
		}
	}

	/// <summary>
	/// Derives the screen size in cells and the center limits. Example: a clip of 1000 by 700 gives
	/// 7 columns (6.25 rounded up) and 5 rows (4.83 rounded up); with minX and minY at 0, minCenter
	/// is (3, 2) by integer halves. initCenter is the base clamped into those limits.
	/// min/maxCoordinate are the panel offsets of map edges 0 and size, measured from initCenter,
	/// with y flipped because map y grows downward.
	/// </summary>
	public void RefreshMap()
	{
		m_initScrollSize = m_scrollView.panel.GetViewSize ();
		
		m_screenColumn = Mathf.CeilToInt(m_scrollView.panel.finalClipRegion.z / KCellWidth);
		m_screenRow = Mathf.CeilToInt(m_scrollView.panel.finalClipRegion.w / KCellHeight);
		
		m_minCenter = new Vector2(User.m_map.minX + m_screenColumn / 2, User.m_map.minY + m_screenRow / 2);
		m_maxCenter = new Vector2(User.m_map.maxX - m_screenColumn / 2, User.m_map.maxY - m_screenRow / 2);

		m_initCenter = new Vector2 (User.m_map.baseX, User.m_map.baseY);

		m_initCenter.x = Mathf.Clamp (m_initCenter.x, m_minCenter.x, m_maxCenter.x);
		m_initCenter.y = Mathf.Clamp (m_initCenter.y, m_minCenter.y, m_maxCenter.y);

		m_minCoordinate = new Vector2(-m_initCenter.x * KCellWidth, (m_initCenter.y - User.m_map.sizeY) * KCellHeight);
		m_maxCoordinate = new Vector2((User.m_map.sizeX - m_initCenter.x) * KCellWidth, m_initCenter.y * KCellHeight);
	}

	public static PVPMapControl Instance
	{
		get
		{
			return s_instance;
		}
	}

	public Vector2 minCoordinate
	{
		get
		{
			return m_minCoordinate;
		}
	}

	public Vector2 maxCoordinate
	{
		get
		{
			return m_maxCoordinate;
		}
	}

	public Vector2 minCenter
	{
		get
		{
			return m_minCenter;
		}
	}
	
	public Vector2 maxCenter
	{
		get
		{
			return m_maxCenter;
		}
	}

	public Vector2 initCenter
	{
		get
		{
			return m_initCenter;
		}
	}

	public int screenRow
	{
		get
		{
			return m_screenRow;
		}
	}

	public int screenColumn
	{
		get
		{
			return m_screenColumn;
		}
	}

	private void UpdateInitCenter()
	{

	}

	public void SetControlState(ControlState state)
	{
		// Hides both screens first, so only the requested one is shown afterwards; Exit leaves
		// both hidden.
		m_mapUI.gameObject.SetActive (false);
		m_collectUI.gameObject.SetActive (false);

		switch (state)
		{
			case ControlState.Map:
				m_mapUI.gameObject.SetActive(true);
				break;

			case ControlState.Collect:
				m_collectUI.gameObject.SetActive(true);
				break;

			case ControlState.Exit:
				break;
		}
	}

	public void RequestMap(int x, int y)
	{
		m_net.RequestOutskirtsBase (x, y);
	}

	public void RequestMapFinish(List<MapObjInfo> objList)
	{
		m_mapUI.m_oreMapUI.RefreshMap (objList);
	}

	public void InvestigateBase(int baseId)
	{
		m_net.RequestOutSkirtsInvestigation (baseId);
	}

	public void InvestigateBaseFinish(MailBattleLog mailBattleLog)
	{
        // The scout report is shown with the target the tip currently holds, and only then is the
        // tip closed.
        m_scoutUI.Show(mailBattleLog, m_targetTip.mapObjInfo);
        m_targetTip.Close();
	}

	public void ShowTargetTip(MapObjInfo mapObjInfo)
	{
		m_targetTip.Show (mapObjInfo);
	}

	public void ShowCollectTip(MapObjInfo mapObjInfo)
	{
		m_collectTip.Show (mapObjInfo);
	}

	public void AttackTarget(MapObjInfo mapObjInfo)
	{
		// Battle data is set from the target's baseID before the start; GoToBattle receives the
		// start result.
		BattleData.GetInstance ().SetPveLevelData (mapObjInfo.baseID);

		BattleData.GetInstance().StartBattle (GoToBattle);
	}

	private void GoToBattle(int result)
	{
		// 0 means the battle started, so the tip closes and the game moves to the PVP state; any
		// other code is only logged.
		if (result == 0)
		{
			m_targetTip.Close();
			GameControl.m_self.SetState(GAMESTATE_TYPE.GAMESTATE_PVP);
		}
		else
		{
			Debug.LogError ("battle result : " + result);
		}
	}
}
