/*
 * Builds the chapter map and keeps it current. It makes one ChapterItemUI tile per position in
 * LevelMapConfig and joins neighbouring tiles with rotated line sprites. Start creates the tiles
 * once, then RefreshLevelMap pushes star counts, lock states and the current-chapter marker into
 * them. OnEnable repeats that refresh each time the panel is shown again. LateUpdate refits the
 * drag collider whenever the scroll panel's view size changes, and half a second after Start a
 * guide step may point at the first tile.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelChapterUI : MonoBehaviour
{
    public UILabel m_titleLabel;
    public UIButton m_closeButton;
    public UIScrollView m_scrollView;
    public GameObject m_content;
    public GameObject m_lineContent;
    public GameObject m_collider;
    public GameObject m_levelItemFab;
    public GameObject m_lineFab;
    public GameObject m_currentChapterFlag;

    private List<GameObject> m_levelList;
    private List<UISprite> m_lineList;
    private Transform mContentTransform;
    private Vector2 mInitScrollSize;
    private bool mStarted;

    void Awake()
    {
        // Zero marks "not yet measured" for UpdateScrollContent.
        mInitScrollSize = Vector2.zero;
    }

	// Use this for initialization
	void Start ()
    {
        if (!mStarted)
        {
            m_titleLabel.text = string.Format("[{0}]关卡章节[-]", "FDC50A");
            mContentTransform = m_content.transform;
            m_levelList = new List<GameObject>();
            m_lineList = new List<UISprite>();
            // Puts the scroll panel one depth above this window's panel so the map draws over it.
            m_scrollView.panel.depth = GetComponent<UIPanel>().depth + 1;

            UIEventListener.Get(m_closeButton.gameObject).onClick = OnCloseButtonClick;

            CreateMap();
            RefreshLevelMap();

            mStarted = true;

            //新手引导
            Invoke("GuideStep", 0.5f);
        }
    }

    private void GuideStep()
    {
        // Runs only during guide step 8. It assumes child 0 of the content is a ChapterItemUI,
        // which CreateMap provides when at least one position exists.
        if (GuideDataUtil.m_IsGuide && GuideDataUtil.Instance._monoData.m_Id == 8)
        {
            GuideCity.Instance.ShowStep8(mContentTransform.GetChild(0).GetComponent<ChapterItemUI>().m_chapterSprite.gameObject);
        }
    }

    void OnEnable()
    {
        if (mStarted)
        {
            RefreshLevelMap();
        }
    }

    void LateUpdate()
    {
        UpdateScrollContent();
    }

    private void UpdateScrollContent()
    {
        // The first call records the view size and refits the collider. Later calls do so again
        // only when the size differs from the stored one.
        if (mInitScrollSize == Vector2.zero)
        {
            mInitScrollSize = m_scrollView.panel.GetViewSize();
            NGUITools.AddWidgetCollider(m_collider, true);
        }

        if (m_scrollView.panel.GetViewSize() != mInitScrollSize)
        {
            mInitScrollSize = m_scrollView.panel.GetViewSize();
            NGUITools.AddWidgetCollider(m_collider, true);
        }
    }

    private void CreateMap()
    {
        // A line is added from the second tile on, so n tiles give n-1 lines, and line i pairs
        // tile i with tile i+1, as SortLine expects.
        for (int i = 0; i < LevelMapConfig.Instance.m_levelPositionList.Count; i++)
        {
            GameObject levelObj = NGUITools.AddChild(m_content, m_levelItemFab);
            levelObj.transform.localPosition = LevelMapConfig.Instance.m_levelPositionList[i];
            m_levelList.Add(levelObj);

            if (m_levelList.Count > 1)
            {
                GameObject lineObj = NGUITools.AddChild(m_lineContent, m_lineFab);
                m_lineList.Add(lineObj.GetComponent<UISprite>());
            }
        }
        
        SortLine();

        NGUITools.AddWidgetCollider(m_collider, true);
    }

    /// <summary>
    /// Width is the distance truncated to int, and the position is one unit from tile i toward tile
    /// i+1. Vector3.Angle is unsigned, so the sign of the cross product's z picks the direction.
    /// For tiles at (0,0) and (30,40): width 50, angle about 53.13, cross z -0.8, k = 1, rotation
    /// +53.13. A segment pointing straight down gets cross z +1 and rotation -90.
    /// </summary>
    private void SortLine()
    {
        for (int i = 0; i < m_lineList.Count; i++)
        {
            Vector3 distance = m_levelList[i + 1].transform.localPosition - m_levelList[i].transform.localPosition;
            float length = (int)distance.magnitude;
            m_lineList[i].transform.localPosition = m_levelList[i].transform.localPosition + distance.normalized;
            m_lineList[i].width = (int)length;

            Vector3 z = Vector3.Cross(distance.normalized, new Vector3(1f, 0f, 0f));
            float formX = Vector3.Angle(distance.normalized, new Vector3(1f, 0f, 0f));
            int k = z.z > 0 ? -1 : 1;
            m_lineList[i].transform.localEulerAngles = new Vector3(0f, 0f, formX * k);
        }
    }

    private void RefreshLevelMap()
    {
        // The marker is hidden and parked under m_collider first, so it stays hidden when no tile
        // matches the current chapter.
        m_currentChapterFlag.SetActive(false);
        m_currentChapterFlag.transform.parent = m_collider.transform;

        // currentLevelId is 1-based, hence the -1 index.
        BattleLevelInfo levelInfo = BattleLevelConfig.Instance.m_battleLevelList[User.m_battleLevel.currentLevelId - 1];
        int level_chapterId = levelInfo.chapterId;

        // Tile i stands for chapter i+1. Child order, position order and m_levelChapterList order
        // must therefore all line up.
        for (int i = 0; i < LevelMapConfig.Instance.m_levelPositionList.Count; i++)
        {
            Transform chapter = mContentTransform.GetChild(i);
            ChapterItemUI chapterItemCmp = chapter.GetComponent<ChapterItemUI>();

            int chapter_chapterId = i + 1;
            chapterItemCmp.SetData(LevelChapterConfig.Instance.m_levelChapterList[i], 
                User.m_battleLevel.GetChapterStar(chapter_chapterId), 
                User.m_battleLevel.CheckChapterLock(chapter_chapterId));

            if (chapter_chapterId == level_chapterId)
            {
                m_currentChapterFlag.SetActive(true);
                m_currentChapterFlag.transform.parent = chapter;
                // As a child of the tile, the marker sits 110 units above the tile's origin and
                // moves with it.
                m_currentChapterFlag.transform.localPosition = new Vector3(0f, 110f, 0f);
            }
        }
    }

    private void OnCloseButtonClick(GameObject obj)
    {
        BattleLevelControl.Instance.OnExit();
    }
}
