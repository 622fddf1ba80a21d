/*
 * Confirmation box that runs a stored callback only when the player types OK, in any letter case,
 * and clicks. Any other input clears the field and closes the box without calling back. The short
 * SetData overload supplies a default title and instruction line, then delegates to the full
 * overload, which opens the box.
 */
using UnityEngine;

public class ConformOKMessageBox : MonoBehaviour
{
    public const string OK = "OK";
    public UILabel m_title;
    public UILabel m_text1;
    public UILabel m_text2;
    public UILabel m_inputText;

    VoidDelegate m_callBack;

    public void OnClick()
    {
        // ToUpper makes "ok", "Ok" and "OK" all match.
        if (m_inputText.text.ToUpper().Equals(OK))
        {
            if (m_callBack != null)
            {
                m_callBack();
                // The callback is cleared after it runs once, so a later click cannot fire it
                // again.
                m_callBack = null;
            }

            CloseUI();
        }
        else
        {
            m_inputText.text = string.Empty;
            CloseUI();
        }
    }

    public void SetData(string tile, string text1, string text2, VoidDelegate callBack)
    {
        m_title.text = tile;
        m_text1.text = text1;
        m_text2.text = text2;
        m_callBack = callBack;
        OpenUI();
    }

    public void SetData(string text1, VoidDelegate callBack)
    {
        string tile = "提示";
        string text2 = "请输入ok并点击确定按扭";
        SetData(tile,text1,text2,callBack);
    }

    public void OpenUI()
    {
        // The input is cleared on every open, so an earlier entry cannot confirm a new prompt.
        m_inputText.text = string.Empty;
        this.gameObject.SetActive(true);
    }

    public void CloseUI()
    {
        this.gameObject.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
