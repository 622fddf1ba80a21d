/*
 * Minimal component holding whether the player has an army group and the group's name.
 */
using UnityEngine;
public class ArmyGroup : MonoBehaviour {

	public  bool m_isHaveArmyGroup;
	public string m_name;

}
