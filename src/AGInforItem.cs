/*
 * Renders one army group message line with its time. For message type 0, the text serves as a
 * format template, and the sender's name becomes a clickable tag that opens the message details in
 * the owning list.
 */
using UnityEngine;

public class AGInforItem : MonoBehaviour {

	public UILabel m_time;
	public UILabel m_text;
	public UILabelUtextOnclick m_uText;
	public AGSimpleInforUI m_listUI;

	private ChatMessage m_message;
	private string fontColor = "[4fdefc]";
	
	public void SetData(ChatMessage message,AGSimpleInforUI ui)
	{
		m_time.text = message.m_time;
		m_text.text = fontColor + message.m_text;
		if(message.m_msgType == 0)
		{
			string head = "[url=http://www.link.example/][u][ff0000]" + message.m_name + "[/u][/url]" + fontColor;

			// {0} receives an empty string; {1} to {4} take the target name, the sender tag, the
			// attack type and the resource amount.
			m_text.text = string.Format("{0}" + m_text.text,"",message.m_toName,head,message.m_attackTypeStr,message.m_getResNumberStr);
			m_uText.SetOnTextCallBack(OnUTextClick);
		}
		m_message = message;
		if(m_listUI == null)
		{
			m_listUI = ui;
		}
	}

	public void OnUTextClick(string str)
	{
		if(str.Equals("http://www.link.example/"))
		{
			m_listUI.OpenInforUI(m_message);
		}
		Debug.Log("onclick str : " + str);
	}
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
