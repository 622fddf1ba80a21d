// Stand-in of NGUI's UIInput: a text field. Its label shows the value, or the default text while
// the value is empty; the label's text at the start becomes the default text. A change of the
// value runs onChange, as NGUI does (a view wires its form checks there).
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    // Label that shows the field.
    [SerializeField] UILabel label;
    [SerializeField] string mValue = "";

    /// <summary>Run after the value changes.</summary>
    public List<EventDelegate> onChange = new List<EventDelegate>();

    string mDefaultText;
    bool mDefaultTaken;

    /// <summary>Text typed in the field.</summary>
    public string value
    {
        get { return mValue; }
        set
        {
            TakeDefaultText();
            string before = mValue;
            mValue = value ?? "";
            UpdateLabel();
            if (mValue != before) EventDelegate.Execute(onChange);
        }
    }

    /// <summary>Text shown while the field is empty.</summary>
    public string defaultText
    {
        get
        {
            TakeDefaultText();
            return mDefaultText;
        }
        set
        {
            mDefaultTaken = true;
            mDefaultText = value ?? "";
            UpdateLabel();
        }
    }

    protected void Start()
    {
        TakeDefaultText();
        UpdateLabel();
    }

    void TakeDefaultText()
    {
        if (mDefaultTaken) return;
        mDefaultTaken = true;
        mDefaultText = label != null ? label.text : "";
    }

    void UpdateLabel()
    {
        if (label != null) label.text = string.IsNullOrEmpty(mValue) ? mDefaultText : mValue;
    }
}
