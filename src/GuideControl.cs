/*
 * Keeps one guide overlay alive across scene loads. On first use, Instance builds it from a
 * Resources prefab placed at x 1000 and registers its camera with FingerGestures. The InitData
 * overloads register that camera again if it is missing from the list and then hand the step to
 * GuideUI. GetRectIntFromGobj turns a target's collider into a screen rectangle for the guide.
 */
using UnityEngine;

public class GuideControl : MonoBehaviour {

	private static GuideControl instance = null;

	public static GuideControl Instance
	{
		get
		{
			if(instance == null)
			{
	
				GameObject obj = (GameObject)Resources.Load("UI/Common/GuideUI");	
				GameObject obg = (GameObject)Instantiate(obj,new Vector3(1000f,0,0),Quaternion.identity);
				instance = obg.GetComponent<GuideControl>();
				if(FingerGestures.Instance != null)
					FingerGestures.Instance.m_nguiCamera.Add(instance.m_GuideCamera);    

			}
			return instance;
		}
	}

	public GuideUI m_GuideUI;
	public Camera m_GuideCamera;

	void Awake()
	{

		DontDestroyOnLoad(this.gameObject);



	}

    public void InitData(GuideMonoData monoData, RectInt rectInt, GameObject gobj)
    {

        if (FingerGestures.Instance != null && !FingerGestures.Instance.m_nguiCamera.Contains(instance.m_GuideCamera))
        {
            FingerGestures.Instance.m_nguiCamera.Add(instance.m_GuideCamera);

        }
        m_GuideUI.InitData(monoData, rectInt, gobj);
    }

	public void InitData(GuideMonoData monoData,RectInt rectInt,VoidDelegate gobj)
	{

		if(FingerGestures.Instance != null && !FingerGestures.Instance.m_nguiCamera.Contains(instance.m_GuideCamera))
		{
			FingerGestures.Instance.m_nguiCamera.Add(instance.m_GuideCamera);
			
		}
		m_GuideUI.InitData(monoData,rectInt,gobj);
	}

	

	public static RectInt GetRectIntFromGobj(GameObject gobj,Camera camera)
	{
		if(gobj == null || camera==null)
		{
			return null;
		}
		
		float x,y,weidth,height = 0;
		
		BoxCollider2D bc = gobj.GetComponent<BoxCollider2D>();
		
		Vector2 center= Vector3.zero;
		if(bc != null)
		{
			center = bc.center;		
			weidth = bc.size.x*gobj.transform.localScale.x;
			height = bc.size.y*gobj.transform.localScale.y;

		}else
		{
			weidth = 190;
			height = 150;
		}
		
		// x and y are the screen point of the collider's centre, not a corner. Width and height
		// stay in collider units times local scale, so a size of 100 by 40 at scale 2 by 1 gives
		// 200 by 40, truncated to int.
		Vector3 leftDown = camera.WorldToScreenPoint(gobj.transform.TransformPoint(center));
		
		x = leftDown.x ;
		y = leftDown.y ;
		
		return new RectInt((int)x,(int)y,(int)weidth,(int)height);
		
	}



	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
