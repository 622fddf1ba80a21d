/*
 * Turns single screen taps into clicks on buildings. While subscribed to FingerGestures taps, each
 * accepted tap is raycast from the main camera. If the first collider hit is tagged "Buildings",
 * OnClick reaches that object's Building component or, failing that, goes out as a message.
 * PauseTouch and ResumeTouch toggle a flag that drops taps without unsubscribing.
 */
using UnityEngine;

public class BuildTouch : MonoBehaviour
{
    public City m_city;
    public bool m_isPauseTouch = false;

    /// <summary>
    /// Only taps whose tapCount equals this value reach TapBuild; with 1, the second tap of a
    /// double tap is ignored.
    /// </summary>
    private int m_tapCount = 1;

    public void PauseTouch()
    {
       m_isPauseTouch = true;
    }

    public void ResumeTouch()
    {
        m_isPauseTouch = false;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnEnable()
    {
        // Pairs with the unsubscribe in OnDisable, so the handler is attached only while this
        // component is enabled.
        FingerGestures.OnFingerTap += FingerGestures_OnFingerTap;
    }

    void OnDisable()
    {
        FingerGestures.OnFingerTap -= FingerGestures_OnFingerTap;
    }

    void FingerGestures_OnFingerTap(int fingerIndex, Vector2 fingerPos, int tapCount)
    {
        if (m_isPauseTouch)
        {
            return;
        }
        Debug.Log("finger tap begin" + fingerPos);
        if (tapCount != m_tapCount)
        {
            return;
        }

        TapBuild(fingerPos);
    }

    private void TapBuild(Vector2 fingerPos)
    {
        GameObject obj = TouchBuildingBox(fingerPos);
        if (null != obj)
        {
            Debug.Log("touch obj nanme : " + obj.name);

            // The Building component is looked up on the hit collider's parent first, then on the
            // collider's own object.
            Building script = obj.transform.parent.GetComponent<Building>();
            if (null == script)
            {
                script = obj.transform.GetComponent<Building>();   
            }

            if (null != script)
            {
                script.OnClick();
            }
            else
            {
                // With no Building found, SendMessage calls any OnClick method on the object's
                // components; Unity's default options log an error when no receiver exists.
                obj.SendMessage("OnClick");
            }
        }
    }

    private GameObject TouchBuildingBox(Vector2 screenPos)
    {
        Ray ray = Camera.main.ScreenPointToRay(screenPos);
        RaycastHit hit;
        // Only the nearest hit is examined, so an untagged collider in front of a building
        // swallows the tap.
        if (Physics.Raycast(ray, out hit))
        {
            GameObject buildingBox = hit.collider.gameObject;
            if (buildingBox.tag == "Buildings")
            {
                return buildingBox;
            }
        }
        return null;
    }
}
