/*
 * Moves a top-down city camera from touch gestures: a one-finger drag pans a target point over the
 * ground, a release continues the pan as a slowing glide, and a pinch changes the camera's
 * distance from that target. Gesture handlers only record input, such as finger position, drag
 * direction and ideal distance. Apply, run from LateUpdate, turns that state into motion each
 * frame: it eases values toward their ideals, moves and clamps the target, then places the camera
 * distance units behind it along its forward axis. Pinch, two-finger and drag-begin handlers stay
 * attached while the component is enabled; drag-move and drag-end handlers are attached only while
 * a drag is active.
 */
using UnityEngine;

/// <summary>
/// The basic touch camera's functionalities.
/// Attach it to a camera, or a camera's parent (it will use the camera component to do orbit, zoom, etc).
/// </summary>

[AddComponentMenu("FingerGestures/Toolbox/Touch Camera")]
public class DragPlane : MonoBehaviour
{
    public enum PanMode
    {
        Disabled,
        OneFinger,
        TwoFingers
    }

    // Initial distance to target
    public float initialDistance = 10.0f;
    public float minDistance = 1.0f;
    public float maxDistance = 20.0f;

    // Target to be orbited around
    public Transform target;

    // Orbiting angular velocity (mouse sensitivity)
    public float yawSensitivity = 80.0f; // degrees per pixel
    public float pitchSensitivity = 80.0f;

    public bool clampPitchAngle = true;
    public float minPitch = -20.0f;
    public float maxPitch = 80.0f;

    // Zooming
    public bool allowPinchZoom = true;
    public float pinchZoomSensitivity = 2.0f;
    public bool smoothMotion = true;
    public float smoothZoomSpeed = 3.0f;
    public float smoothOrbitSpeed = 4.0f;

    // Panning
    public bool allowPanning = false;
    public bool invertPanningDirections = false;
    public Transform panningPlane;
    /// <summary>
    /// Bounds in world units that CheckRange clamps the target's x and z into on every frame.
    /// </summary>
    public float m_moveMaxX;
    public float m_moveMinX;
    public float m_moveMinZ;
    public float m_moveMaxZ;
	/// <summary>
	/// 密度于旋转角度，放大缩小镜头范围 ，改2d
	/// </summary>
    public float m_show2dUIDistance;
    public float panningSensitivity = 1.0f;
    public bool smoothPanning = true;
    public float smoothPanningSpeed = 8.0f;
    public float m_smoothMoveSpeed =1;
    public float m_decMoveSpeed = 1;
    public float m_decMoveRatio = 0.5f;
    /// <summary>
    /// Multiplier on distance when scaling pan speed, so a pan covers more ground the farther the
    /// camera is from the target.
    /// </summary>
    public float m_movePai = 1;
    public float m_moveMindiatance = 0.001f;
    /// <summary>
    /// 按住感应时间
    /// </summary>
    public float m_pressTime = 0.1f;
    /// <summary>
    /// 按住最大感应时间
    /// </summary>
    public float m_pressMaxTime = 0.2f;
    
    // internal state variables
	
    private float dist;
    /// <summary>
    /// Current, smoothed camera distance; Apply eases it toward IdealDistance and uses it both to
    /// place the camera and to scale pan speed.
    /// </summary>
    public float distance = 10.0f;
    private float lastPanTime;

    private float yaw;
    private float pitch;

    private float idealDistance;
    private float idealYaw;
    private float idealPitch;
	
    public bool m_isSaveCamear;

    //滑动移动速度
    private Vector3 m_maxMovePosition;
    private Vector3 m_movedir = Vector3.zero;
    private Vector3 m_lastMovePostion;


    private float m_moveTempDistance = 0;
    private float m_moveDistance = 0;
    private Transform m_thisTransform;

    private bool isMoveState = false;
    private float m_checkDistance = 0;
    private VoidDelegate m_callBack = null;
    /// <summary>
    /// The setter clamps into [minDistance, maxDistance], so a pinch that would set 0.5 while
    /// minDistance is 1 stores 1.
    /// </summary>
    public float IdealDistance
    {
        get { return idealDistance; }
        set { idealDistance = Mathf.Clamp(value, minDistance, maxDistance); }
    }

    public float Distance
    {
        get { return distance; }
    }

    public float Yaw
    {
        get { return yaw; }
    }

    public float IdealYaw
    {
        get { return idealYaw; }
        set { idealYaw = value; }
    }

    public float Pitch
    {
        get { return pitch; }
    }

    public float IdealPitch
    {
        get { return idealPitch; }
        set { idealPitch = clampPitchAngle ? ClampAngle(value, minPitch, maxPitch) : value; }
    }

    Vector3 idealPanOffset = Vector3.zero;
    public Vector3 IdealPanOffset
    {
        get { return idealPanOffset; }
        set { idealPanOffset = value; }
    }

    Vector3 panOffset = Vector3.zero;
    public Vector3 PanOffset
    {
        get { return panOffset; }
    }

    bool dragging = false;
	
    public bool Dragging
    {
        get { return dragging; }

        // Handlers are added or removed only when the value actually changes, so repeated
        // assignments never attach them twice, and they stay detached between drags.
        private set
        {
            if (dragging != value )
            {
                dragging = value;

                if (dragging )
                {
                    FingerGestures.OnFingerDragMove += FingerGestures_OnDragMove;
                    FingerGestures.OnFingerDragEnd += FingerGestures_OnDragEnd;
                }
                else
                {
                    FingerGestures.OnFingerDragMove -= FingerGestures_OnDragMove;
                    FingerGestures.OnFingerDragEnd -= FingerGestures_OnDragEnd;
                }
            }
        }
    }

    public void ResetPanning()
    {
        IdealPanOffset = Vector3.zero;
    }

	private int FingerIndex = -1;
    private Vector2 FingerPos;

	void Awake()
    {
        m_thisTransform = transform;
    }

    void Start()
    {

        if (!panningPlane)
            panningPlane = m_thisTransform;

        Vector3 angles = m_thisTransform.eulerAngles;
        // distance takes initialDistance itself, while IdealDistance stores the clamped value, so
        // an out-of-range initialDistance is eased into range by Apply rather than snapped.
        distance = IdealDistance = initialDistance;

        yaw = IdealYaw = angles.y;
        // pitch likewise starts at the raw x angle, while IdealPitch may be clamped to the pitch
        // limits.
        pitch = IdealPitch = angles.x;

        // freezeRotation stops physics from rotating this object when it has a Rigidbody.
        if (rigidbody)
            rigidbody.freezeRotation = true;

        Apply();

    }

    void OnEnable()
    {
        ResumeTouch();
    }

    void OnDisable()
    {

        PauseTouch();
    }

    void OnDestroy()
    {
        // Settings are saved only when saving is enabled on this component, city data exists and
        // that data reports a camera change.
        if (m_isSaveCamear && User.m_citydata != null ) {
			if(User.m_citydata.m_changeCamera)
			{
				User.m_citydata.SaveSetting();
			}
		}
    }


    void FingerGestures_OnDragBegin(int fingerIndex, Vector2 fingerPos, Vector2 delta)
    {
            if (!Dragging)
            {
                Debug.Log("drag move plane begin");		
                // Both history slots start at the touch point, so Apply sees no movement until the
                // finger actually moves.
                FingerIndex = fingerIndex;
                FingerPos = fingerPos;
                m_lastMoveTouchPos = fingerPos;
                m_last2MoveTouchpos = fingerPos;
                Dragging = true;
               Vector3 movePos = TouchPlane(fingerPos);
		        // A miss returns Vector3.zero, so the stored ground point is updated only when the
		        // touch lands on the city plane.
		        if (movePos != Vector3.zero )
                {
    
                    m_lastMovePostion = TouchPlane(fingerPos);
                }
            }
    }


    void FingerGestures_OnDragMove(int fingerIndex, Vector2 fingerPos, Vector2 delta)
    {

        if (Dragging && FingerIndex == fingerIndex)
        {
			FingerPos = fingerPos;
                // The screen delta is mapped onto the ground axes, with x to x and y to z; Apply
                // later turns these into motion along the camera's axes.
                m_movedir = new Vector3(delta.x, 0, delta.y);
                m_moveDistance = m_movedir.magnitude;
                // New finger motion cancels any glide still running from an earlier release.
                m_isDecMove = false;
				City.s_instance.m_buildUIs.CloseBuild2dUI();
        }

    }

    void FingerGestures_OnDragEnd(int fingerIndex, Vector2 fingerPos)
    {
        if (Dragging && FingerIndex == fingerIndex)
        {
            FingerPos = fingerPos;
            Dragging = false;
			FingerIndex = -1;
			City.s_instance.m_buildUIs.OpenBuild2dUI();
			// A finger held still for m_pressMaxTime before release has set m_pressTouch, and then
			// no glide starts. Otherwise the glide runs along the screen vector from the position
			// two frames back to the release point: from (100,200) to (130,240) this gives
			// direction (30,0,40) and length 50.
			if(!m_pressTouch)
			{
				m_isDecMove = true;
				m_moveTempDistance = 0;
				m_movedir = fingerPos - m_last2MoveTouchpos;
				m_movedir = new Vector3(m_movedir.x, 0, m_movedir.y);
				m_moveDistance = m_movedir.magnitude;
			}
        }
    }

    void FingerGestures_OnPinchMove(Vector2 fingerPos1, Vector2 fingerPos2, float delta)
    {
        if (allowPinchZoom)
        {
            if (Dragging)
            {
                // A pinch ends any single-finger drag first, so panning and zooming never run
                // together.
                Dragging = false;
                FingerIndex = -1;
				City.s_instance.m_buildUIs.OpenBuild2dUI();
            }

            // For example, a delta of 0.5 with sensitivity 2 lowers the ideal distance by 1, and
            // the setter keeps the result in range.
            IdealDistance -= delta * pinchZoomSensitivity;
			SaveCameraData();
        }

    }

    void FingerGestures_OnTwoFingerDragMove(Vector2 fingerPos, Vector2 delta)
    {
        // A two-finger drag cancels the single-finger pan; the finger index is reset so later
        // drag-move events from that finger are ignored.
        if (Dragging)
        {
            Dragging = false;

            FingerIndex = -1;

        }
    }

    void Apply()
    {

        // Each value covers the fraction deltaTime × speed of its remaining gap per frame; at 60
        // fps with smoothZoomSpeed 3 that is 5%, so motion eases out rather than stopping at once.
        if (smoothMotion)
        {
            distance = Mathf.Lerp(distance, IdealDistance, Time.deltaTime * smoothZoomSpeed);

            yaw = Mathf.Lerp(yaw, IdealYaw, Time.deltaTime * smoothOrbitSpeed);
            pitch = Mathf.Lerp(pitch, IdealPitch, Time.deltaTime * smoothOrbitSpeed);
        }
        else
        {
            distance = IdealDistance;
            yaw = IdealYaw;
            pitch = IdealPitch;
        }

    Vector3 panTranslation = Vector3.zero;

        // Target motion is produced only inside this branch, so with smoothPanning off, drags and
        // glides leave panTranslation at zero.
        if (smoothPanning)
        {
            panOffset = Vector3.Lerp(panOffset, idealPanOffset, Time.deltaTime * smoothPanningSpeed);
			
            if (Dragging)
			{
				// A change of finger position since the last frame resets the still timer, for
				// which m_pressTime is reused. It also shifts the two-slot position history that
				// the release glide reads.
				if(FingerPos != m_lastMoveTouchPos)
				{
					m_pressTime =0;
					m_last2MoveTouchpos = m_lastMoveTouchPos;
					m_lastMoveTouchPos = FingerPos;
					// Scaling by distance makes the same finger movement cover more ground when
					// zoomed out.
					panTranslation = m_movedir*Time.deltaTime*m_smoothMoveSpeed*(distance*m_movePai);
					m_pressTouch = false;

				}
				else
				{
					// While the finger rests, still time builds up until it passes m_pressMaxTime
					// and marks the touch as a press.
					m_pressTime +=Time.deltaTime;
					if(m_pressTime >= m_pressMaxTime)
					{

						m_pressTouch = true;
					}
				}

			}
            else if (m_isDecMove)
            {
                
                // The glide tracks how much of m_moveDistance has been used, and each step is
                // proportional to what remains, so it slows as it nears the total. Example: with a
                // total of 50, tracked 0 and deltaTime × m_decMoveSpeed = 0.02, tracked becomes 1
                // and this frame moves by the remaining 49. A zero-length release ends at once,
                // since 0 >= 0.
                m_moveTempDistance = Mathf.Lerp(m_moveTempDistance, m_moveDistance, Time.deltaTime *m_decMoveSpeed);
                if (m_moveTempDistance >= m_moveDistance)
                {
                    m_moveDistance = 0;
                    m_moveTempDistance = 0;
                    panTranslation = Vector3.zero;
                    m_isDecMove = false;
                }
                else
                {
					panTranslation = m_movedir.normalized * (m_moveDistance - m_moveTempDistance) * m_smoothMoveSpeed*(distance*m_movePai) * Time.deltaTime*m_decMoveRatio;

                }

            }

        }
        else
        {
            panOffset = idealPanOffset;
        }

		// Translation is subtracted along the camera's right and up axes with y removed, so the
		// target keeps its height and the view appears to follow the finger.
		if (Dragging || m_isDecMove)
        {
			Vector3 tempTranslation  = m_thisTransform.right *panTranslation.x;
            tempTranslation = new Vector3(tempTranslation.x, 0, tempTranslation.z);
			target.position -= tempTranslation; 	
			tempTranslation = m_thisTransform.up * panTranslation.z;
			tempTranslation = new Vector3(tempTranslation.x,0,tempTranslation.z);
			target.position -= tempTranslation;
		}
		
		// Clamping before the camera is placed keeps the target inside the bounds on every frame.
		CheckRange();
        // after all input has been processed, update the camera state
        m_thisTransform.position = target.position + panOffset - distance * m_thisTransform.forward;
		// Comparing with last frame's target position calls SaveCameraData only on frames where
		// the target moved, including moves from a clamp or a MoveTag tween.
		if(m_lastTagPostion != target.position)
		{
			SaveCameraData();
		}
		
		m_lastTagPostion = target.position;

    }
    /// <summary>
    /// Tweens the target to obj's x and z at height 0, reusing or adding a TweenPosition. The 0.3
    /// duration is set only when the component is added here, so an existing tween keeps its own
    /// duration.
    /// </summary>
    public void MoveTag(Vector3 obj)
    {
        TweenPosition movePostion = target.GetComponent<TweenPosition>();
        if (null == movePostion)
        {
            movePostion = target.gameObject.AddComponent<TweenPosition>();
            movePostion.duration = 0.3f;
        }
        movePostion.from = target.localPosition;
        movePostion.to = new Vector3(obj.x,0,obj.z);
        movePostion.Play();
    }
    void Init()
    {
		
    }
    void CheckRange()
    {
        float x = target.position.x;
        float z = target.position.z;
        x = Mathf.Clamp(x,m_moveMinX,m_moveMaxX);
        z = Mathf.Clamp(z,m_moveMinZ,m_moveMaxZ);
        target.position = new Vector3(x,target.position.y,z);
        
    }
    void LateUpdate()
    {
        Apply();
    }

    /// <summary>
    /// Only the always-attached handlers are detached; drag-move and drag-end stay attached if a
    /// drag is active when this runs.
    /// </summary>
    public void PauseTouch()
    {

        FingerGestures.OnPinchMove -= FingerGestures_OnPinchMove;
        FingerGestures.OnTwoFingerDragMove -= FingerGestures_OnTwoFingerDragMove;
        FingerGestures.OnFingerDragBegin -= FingerGestures_OnDragBegin;

    }

    public void ResumeTouch()
    {

        FingerGestures.OnPinchMove += FingerGestures_OnPinchMove;
        FingerGestures.OnTwoFingerDragMove += FingerGestures_OnTwoFingerDragMove;
        FingerGestures.OnFingerDragBegin += FingerGestures_OnDragBegin;
    }



    /// <summary>
    /// The angle is wrapped by at most one turn, then clamped: with limits -20 and 80, 370 becomes
    /// 10, while 200 becomes 80.
    /// </summary>
    static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360) angle += 360;
        if (angle > 360) angle -= 360;

        return Mathf.Clamp(angle, min, max);
    }

    // utility function to convert a screen position into world coordinates
    // the given delta defines the relative depth of the desired world position from the current camera view
    Vector3 GetWorldPos(Vector2 screenPos)
    {
        Camera cam = Camera.main;
        return cam.ScreenToWorldPoint( new Vector3(screenPos.x, screenPos.y, Mathf.Abs(transform.position.z - cam.transform.position.z)));
    }
    private Vector2 m_lastMoveTouchPos,m_last2MoveTouchpos;
	private Vector3 m_lastTagPostion;
	private bool m_pressTouch,m_isDecMove;
    /// <summary>
    /// Casts a ray from the main camera through screenPos and returns the hit point only for a
    /// collider tagged CityPlane, otherwise Vector3.zero; a hit exactly at the world origin
    /// therefore reads as a miss.
    /// </summary>
    Vector3 TouchPlane(Vector2 screenPos)
    {
        Ray ray = Camera.main.ScreenPointToRay(screenPos);
        RaycastHit hitInfo;
        if (Physics.Raycast(ray, out hitInfo))
        {
            if (hitInfo.collider.gameObject.tag == "CityPlane")
                return hitInfo.point;
        }

        return Vector3.zero;

    }
	private	void SaveCameraData()
	{
	}
}
