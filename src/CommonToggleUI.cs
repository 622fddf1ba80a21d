/*
 * Holds inspector references for a toggle with a title label and a tip label.
 */
using UnityEngine;

public class CommonToggleUI : MonoBehaviour {

	public UIToggle m_ToggleObj;

	public UILabel m_TitleLabel;

	public GameObject m_TipObj;

	public UILabel m_TipLabel;

}
