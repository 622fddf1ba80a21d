/*
 * Label and button references for the empty-queue panel that ProductingContent fills in.
 */
using UnityEngine;

public class ProductingNoneUI : MonoBehaviour
{
	public UILabel m_LabelText;

	public UIButton m_DirectButton;

	public UILabel m_DirectLabel;
}
