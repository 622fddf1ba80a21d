using UnityEngine;

/// <summary>
/// Shows the average frame rate over each updateInterval on a GUIText of the same object.
/// </summary>
public class FPS : MonoBehaviour {
    
    void Awake()
    {
        // Parenting under the persistent root keeps the counter across scene loads.
        DonotDesotyObjs.GetInstance().AddObj(this.gameObject);
    }

    public float updateInterval = 0.5f;

    private float accum ; // FPS accumulated over the interval

    private int frames ; // Frames drawn over the interval

    private float timeleft ; // Left time for current interval

    GUIText guiText;

    void Start()
    {
        guiText = this.gameObject.GetComponent<GUIText>();
        timeleft = updateInterval;
    }

    void Update()
    {
        timeleft -= Time.deltaTime;
        // Summing the per-frame rates makes the result the mean of frame rates, not frames over
        // elapsed time.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;

        // Interval ended - update GUI text and start new interval
        if (timeleft <= 0.0)
        {
            // display two fractional digits (f2 format)

            float fpsTem = accum / frames;

            string format = System.String.Format("FPS: {0:F2}" + " time : " + Time.deltaTime, fpsTem);

            
            guiText.text = format;

            // The counters reset only when the rate is at least 30; below that they keep growing
            // and the text is refreshed every frame.
            if (fpsTem >= 30f)
            {
                timeleft = updateInterval ;
                accum = 0.0F ;
                frames = 0 ;
            }
        }
    }


}
