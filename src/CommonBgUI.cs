/*
 * Holds inspector references to a shared background's title label and close button.
 */
using UnityEngine;

public class CommonBgUI : MonoBehaviour {

	public UILabel m_MainTitle;

	public GameObject m_CloseObj;

}
