// Stand-in of NGUI's UISlider: a progress bar the player can drag; sliderValue is its old name
// of value.
using UnityEngine;

public class UISlider : UIProgressBar
{
    /// <summary>The value (NGUI's old name).</summary>
    [System.Obsolete("Use 'value' instead")]
    public float sliderValue
    {
        get { return value; }
        set { this.value = value; }
    }
}
