/*
 * Drives the battle camera: an entry clip plays first, then the saved camera mode is applied. That
 * mode is either one of three fixed viewpoints (FAR, MEDIUM, NEAR) or a looping rotation (ROTATE)
 * that can be tweened back to a stored pose (NOMAL). The fixed viewpoints reparent the main camera
 * under anchor transforms, while ROTATE and NOMAL move this object's own transform through its
 * Animation and TweenTransform. The chosen mode is written to
 * User.m_battleConfigData.m_cameraConfig as an int. ResetTr and MoveDone bracket the return tween,
 * and m_isMoveState keeps a second tween from starting.
 */
using UnityEngine;
using System.Collections;

public class BattleCamera : MonoBehaviour {
    /// <summary>
    /// Stored as ints in m_cameraConfig, so FAR is 0, MEDIUM 1, NEAR 2, NOMAL 3 and ROTATE 4;
    /// reordering these changes what a saved value means.
    /// </summary>
    public enum BATTLE_CAMERA_STATE
    {
        FAR = 0,
        MEDIUM,
        NEAR,
        NOMAL,
        ROTATE,
    }

    public GameObject m_buttonObj;

    public Transform m_farTr;
    public Transform m_medTr;
    public Transform m_nearTr;

    private Transform m_thisTransform;
    private Animation m_animaiton;

    private Vector3 m_resVector3;
    private Vector3 m_resEuler;

    private bool m_isPlayBattle;

    private bool m_isSetData;
    private bool m_isSetOkData;

    private TweenTransform m_twwenTr;

    /// <summary>
    /// World pose captured 0.2 s after the first rotation starts. It is the target of the NOMAL
    /// tween, so ResetTr needs ROTATE to have run at least once.
    /// </summary>
    private Transform m_resTr;

    private Transform m_cameraTr;

    private UILabel m_textLabel;

    private BATTLE_CAMERA_STATE m_state;

    /// <summary>
    /// True from ResetTr until MoveDone; while set, ResetTr does nothing.
    /// </summary>
    private bool m_isMoveState;

    //转到进场动画
    public void PlayComeinAnimation(int animtionIndex)
    {
        if (m_animaiton == null)
        {
            m_animaiton = animation;
        }
        m_animaiton.Play(CONST_DATA.BATTLE_ANIMATION_NAMES[animtionIndex]);

        // The clip's length becomes the delay before WaitAnimaionDone applies the saved camera
        // mode.
        float time = m_animaiton[CONST_DATA.BATTLE_ANIMATION_NAMES[animtionIndex]].length;

        StartCoroutine(WaitAnimaionDone(time));
    }

    public void StartPlayBattleAnimation()
    {
        if (User.m_battleConfigData != null)
        {
            // The stored int is cast straight to the enum, e.g. 2 selects NEAR and parents the
            // camera under m_nearTr.
            BATTLE_CAMERA_STATE state = (BATTLE_CAMERA_STATE)User.m_battleConfigData.m_cameraConfig;
            SetState(state);
        }
        m_buttonObj.SetActive(false);
    }

    public void PlayBattleAnimation()
    {
        if (m_animaiton == null)
        {
            m_animaiton = animation;
        }
        m_animaiton.Play(CONST_DATA.BATTLE_ANIMATION_NAMES[4]);

        // The pose is captured only once; after m_isSetOkData is set, later rotations reuse the
        // same m_resTr.
        if (!m_isSetOkData)
        {
            m_isSetData = true;
            StartCoroutine(WaitSetPostion(0.2f));
        }
    }

    public void ChangeMode()
    {
        switch (m_state)
        {
            case BATTLE_CAMERA_STATE.NOMAL:
                SetState(BATTLE_CAMERA_STATE.ROTATE);
                // SetState writes the config itself only for FAR, MEDIUM and NEAR, so the two
                // rotation modes record it here.
                User.m_battleConfigData.m_cameraConfig = (int)BATTLE_CAMERA_STATE.ROTATE;
                break;
            case BATTLE_CAMERA_STATE.ROTATE:
                if (m_isMoveState)
                {
                }
                else
                {
                    SetState(BATTLE_CAMERA_STATE.NOMAL);
                    User.m_battleConfigData.m_cameraConfig = (int)BATTLE_CAMERA_STATE.NOMAL;
                }
                break;
            // The fixed viewpoints cycle FAR to MEDIUM to NEAR and back to FAR.
            case BATTLE_CAMERA_STATE.FAR:
                SetState(BATTLE_CAMERA_STATE.MEDIUM);
                break;
            case BATTLE_CAMERA_STATE.MEDIUM:
                SetState(BATTLE_CAMERA_STATE.NEAR);
                break;
            case BATTLE_CAMERA_STATE.NEAR:
                SetState(BATTLE_CAMERA_STATE.FAR);
                break;
        }
    }

    public void ResetTr()
    {
        if (m_isMoveState)
        {
            return;
        }
        m_buttonObj.SetActive(false);

        // The rotation is stopped first so the tween starts from the pose the animation left.
        m_animaiton.Stop();
        m_twwenTr.from = m_thisTransform;
        m_twwenTr.to = m_resTr;
        m_twwenTr.Play();

        m_isMoveState = true;
    }

    /// <summary>
    /// Ends the return tween: the mode button is shown again and ResetTr is allowed to run again.
    /// </summary>
    public void MoveDone()
    {
        m_buttonObj.SetActive(true);
        m_isMoveState = false;
    }

    public void SetState(BATTLE_CAMERA_STATE state )
    {
        // The new state is recorded even when ResetTr returns early because a tween is already
        // running.
        m_state = state;
        switch (m_state)
        {
            case BATTLE_CAMERA_STATE.NOMAL:
                ResetTr();
                break;
            case BATTLE_CAMERA_STATE.ROTATE:
                PlayBattleAnimation();
                break;
            case BATTLE_CAMERA_STATE.FAR:
                // Zeroing the local position and rotation after reparenting gives the camera
                // exactly the anchor's pose.
                m_cameraTr.parent = m_farTr;
                m_cameraTr.localPosition = Vector3.zero;
                m_cameraTr.localEulerAngles = Vector3.zero;
                User.m_battleConfigData.m_cameraConfig = (int)BATTLE_CAMERA_STATE.FAR;
                break;
            case BATTLE_CAMERA_STATE.MEDIUM:
                m_cameraTr.parent = m_medTr;
                m_cameraTr.localPosition = Vector3.zero;
                m_cameraTr.localEulerAngles = Vector3.zero;
                User.m_battleConfigData.m_cameraConfig = (int)BATTLE_CAMERA_STATE.MEDIUM;
                break;
            case BATTLE_CAMERA_STATE.NEAR:
                m_cameraTr.parent = m_nearTr;
                m_cameraTr.localPosition = Vector3.zero;
                m_cameraTr.localEulerAngles = Vector3.zero;
                User.m_battleConfigData.m_cameraConfig = (int)BATTLE_CAMERA_STATE.NEAR;
                break;
        }
    }

    public BATTLE_CAMERA_STATE GetState()
    {
        return m_state;
    }

    public bool IsAnimationDone()
    {
        return m_animaiton.isPlaying;
    }

    void Awake()
    {
        m_thisTransform = transform;
        m_cameraTr = UnityEngine.Camera.main.transform;
        m_twwenTr = GetComponent<TweenTransform>();
        // m_buttonObj must have a child named "Label" with a UILabel.
        m_textLabel = m_buttonObj.transform.FindChild("Label").GetComponent<UILabel>();
    }

    private IEnumerator WaitSetPostion(float time)
    {
        yield return new WaitForSeconds(time);

        // Several PlayBattleAnimation calls within 0.2 s each start this coroutine; the first one
        // clears m_isSetData, so only one pose object is created.
        if (m_isSetData)
        {
            m_resVector3 = m_thisTransform.position;
            m_resEuler = m_thisTransform.eulerAngles;
            // The new GameObject only holds the captured position and rotation as a tween target.
            GameObject obj = new GameObject();
            m_resTr = obj.transform;
            m_resTr.position = m_resVector3;
            m_resTr.eulerAngles = m_resEuler;
            m_resTr.localScale = Vector3.one;
            m_isSetData = false;
            m_isSetOkData = true;
        }
    }

    private IEnumerator WaitAnimaionDone(float time)
    {
        yield return new WaitForSeconds(time);
        
        // In SKILL_TEACH and DEMO modes the saved camera mode is not applied after the entry clip.
        if (BattleData.GetInstance().M_mode != BattleData.BATTLE_MODE.SKILL_TEACH && BattleData.GetInstance().M_mode != BattleData.BATTLE_MODE.DEMO)
        {
            StartPlayBattleAnimation();
        }
    }
}
