/*
 * Screen-space overlay for one building, created by Building2dUIs, with a progress bar, name and
 * level info, a clickable icon (texture or create sprite) and a tank-count badge. m_isUse marks it
 * as in use. While set, Update moves it every frame to the building's projected screen position.
 * For army-group buildings, Update also keeps the level in step with User.s_armyGroupData: the
 * group rank when the player has a group, otherwise 1. The show icon and create icon share one
 * m_callBack, which the icon click invokes.
 */
using UnityEngine;

public class Building2dUI : MonoBehaviour
{
    public UISlider m_processBar;
    public UILabel m_timelabel;
    public UILabel m_name;
    public UILabel m_level; 
    public UIImageButton m_showIcon;
    public UITexture m_iconTexture;
    public Camera m_camera;
    public Transform m_uiTr;
    public UISprite m_inforBackground;
    public UISprite m_createIcon;
    public UISprite m_numberSprite;
    public UILabel m_numberLabel;

    public float m_promptWaitTime;
    /// <summary>
    /// Building2dUIs.OpenBuild2dUI reopens only overlays with this flag set.
    /// </summary>
    public bool m_isUse;

    private Transform m_thisTransform;
    private Building m_build;

    private VoidDelegate m_callBack;

    private bool m_isShowTankNumber;

    public void SetBuilding(Building build)
    {
        m_build = build;
        // For army-group buildings this only writes a debug log; the building is stored either
        // way.
        if (m_build != null && m_build.m_type == BUILDING_TYPE.ARMY_GROUP)
        {
            Debug.Log("army group level : " + m_build.m_data.m_level);
        }
    }

    public void Open2dUI()
    {
        m_isUse = true; 
        this.gameObject.SetActive(true);
        // Positioning reads m_uiTr, so callers assign it before calling Open2dUI.
        ProPostion();
    }

    public void CloseUI()
    {
        this.gameObject.SetActive(false);
        m_isUse = false;
    }

    public void OpenProcessBar()
    {
        m_processBar.gameObject.SetActive(true);
    }

    public void OpenInforLabel()
    {
        m_inforBackground.gameObject.SetActive(true);
    }

    public void OpenShowIcon(Texture Image, VoidDelegate callBack)
    {
        // Replaces any callback set earlier by OpenCreateIcon.
        m_callBack = callBack;
        m_showIcon.gameObject.SetActive(true);
        m_iconTexture.gameObject.SetActive(true);
        m_iconTexture.mainTexture = Image;
        m_showIcon.gameObject.SetActive(true);
    }

    public void OpenCreateIcon(VoidDelegate callBack)
    {
        m_showIcon.gameObject.SetActive(true);
        m_createIcon.gameObject.SetActive(true);
        m_callBack = callBack;
    }

    public void CloseCreateIcon()
    {
        m_showIcon.gameObject.SetActive(false);
        m_createIcon.gameObject.SetActive(false);
    }

    public void CloseIcon()
    {
        m_iconTexture.gameObject.SetActive(false);
        m_showIcon.gameObject.SetActive(false);
    }

    public void OpenInfor(string name, int level)
    {
        m_inforBackground.gameObject.SetActive(true);
        m_name.text = name;
        m_level.text = string.Empty + level;
    }

    public void CloseInfor()
    {
        m_inforBackground.gameObject.SetActive(false);
        // The whole overlay hides only when neither the icon nor the progress bar is still active.
        if (IsCanCloseUI())
        {
            CloseUI();
        }
    }

    public void CloseProcessBar()
    {
        m_processBar.gameObject.SetActive(false);
    }

    public void OnEmptyButtonClik(GameObject button)
    {
        if (m_callBack != null)
        {
            m_callBack();
        }
        Debug.Log("Click show icon");
    }

    public void ShowNumber(int number)
    {
        // Nothing in this class clears this flag once a number has been shown.
        m_isShowTankNumber = true;
        m_numberLabel.text = number + string.Empty;
        // The badge background is 4 units larger than the label in each direction; for example, a
        // 30×20 label gives a 34×24 sprite.
        m_numberSprite.width = m_numberLabel.width + 4;
        m_numberSprite.height = m_numberLabel.height + 4;
        m_numberSprite.gameObject.SetActive(true);
        Open2dUI();
    }

    public bool IsShowTankNumber()
    {
        return m_isShowTankNumber;
    }

    void Awake()
    {
        // Cached in Awake so ProPostion works even when Open2dUI runs before Start.
        m_thisTransform = transform;
    }

    void Start()
    {
        UIEventListener.Get(m_showIcon.gameObject).onClick = OnEmptyButtonClik;
    }

    void Update()
    {
        if (m_isUse)
        {
            if (m_build != null && m_build.m_type == BUILDING_TYPE.ARMY_GROUP)
            {
                if (User.s_armyGroupData.m_isHaveArmyGroup)
                {
                    if (m_build.m_data.m_level != User.s_armyGroupData.m_rank)
                    {
                        // This writes the rank into the building's own data, not just into the
                        // label.
                        m_build.m_data.m_level = User.s_armyGroupData.m_rank;
                        m_level.text = string.Empty + m_build.m_data.m_level;
                    }
                }
                else
                {
                    if (m_build.m_data.m_level != 1)
                    {
                        m_build.m_data.m_level = 1;
                        m_level.text = string.Empty + m_build.m_data.m_level;
                    }
                }
            }
            ProPostion();
        }
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    void ProPostion()
    {
        // Assigning the returned Vector2 to position sets z to 0.
        m_thisTransform.position = GetScreenPos(m_uiTr.position);
    }

    Vector2 GetScreenPos(Vector3 woldpos)
    {

        Camera worldCamera = Camera.main;
        Vector3 screenPos = worldCamera.WorldToScreenPoint(woldpos);
        // Depth is dropped, so only the x/y screen position is mapped through the overlay camera.
        screenPos.z = 0;
        Vector2 newpos = m_camera.ScreenToWorldPoint(screenPos);
        return newpos;
    }

    bool IsCanCloseUI()
    {
        if (m_showIcon.gameObject.activeSelf == false && m_processBar.gameObject.activeSelf == false)
        {
            return true;
        }
        return false;
    }
}
