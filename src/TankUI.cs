/*
 * Manages the overhead UI of one tank in battle. initData binds it to a TankData that every later
 * update reads, so it must be called first. Each frame the widget copies the rotation of the
 * object tagged UICamera3d so it faces that camera, and hits spawn floating text under
 * m_attackTextPosition.
 */
using UnityEngine;
using System.Collections;

public class TankUI : MonoBehaviour {
	

	public enum ATTACK_TEXT
	{
		CRIT,
		MISS,
		REPAIR,
	}

	public GameObject m_attackTextPrefabe;
	public GameObject m_attackCirtTextFab;
	public GameObject m_skillTextFab;
	public GameObject m_attckNumberFab;
	
	public Transform m_attackTextPosition;
	public UISprite m_backGroundFrame;
	
	public UILabel m_indexLable;
	
	float m_hp;
	float m_readyPrecent;
	
	TankData m_tankData;

	
	Transform m_UICamera3dTransform;
	Transform thisTransform;
	
	bool isDisplaySkill;
	GameObject m_curAttackText;
	// Use this for initialization
	void Start () {
		// Throws if no object carries the UICamera3d tag.
		m_UICamera3dTransform = GameObject.FindWithTag("UICamera3d").transform;
		thisTransform = transform;
		
		SetSkillPrompt(false);
	}
	
	// Update is called once per frame
	void Update () {
		UpdateCamera();
	}
	
	public void initData(TankData tankData, SkillButtonUI ui)
	{
		m_tankData = tankData;
		
		if(!m_tankData.m_isPlayer && !m_tankData.m_isBoss)
		{
		}
		
		if (!m_tankData.m_isPlayer)
		{
			// Enemies get the red frame, while players keep the frame set on the prefab.
			m_backGroundFrame.spriteName = "ui_battle_unitred";
		}
	}
	
	public void UpataUI()
	{
		SetHpUIBar(m_tankData.m_hp);
		SetSpeedUI(m_tankData.m_readyTime);
		if (!m_tankData.m_isPlayer) {
			Debug.Log ("position : " + m_tankData.m_position);
		}
		UpdateIndex (m_tankData.m_number);
		
		// The skill prompt is cleared once no skill is playing.
		if (isDisplaySkill && !TankSkill.s_isPlaySkill) {
			SetSkillPrompt (false);
		}
	}
	
	public void UpdateSkillUI()
	{
		float currentPower = (float)m_tankData.m_powerCurTime / (float)m_tankData.m_powerMaxTime;
		
		if(currentPower < 0.01f)
			currentPower = 0.01f;
	}
	
	public void SetHpUIBar(float hp)
	{
		m_hp = hp;
		
		float percent = m_hp / m_tankData.m_maxHp;
		
		// A living tank never drops below 10%: hp 5 of 100 gives 0.05, which is raised to 0.1,
		// while hp 0 stays at 0.
		if(m_hp > 0 && percent < 0.1f)
		{
			percent = 0.1f;
		}
	}
	
	public void DecHpUI(float dechp, int attackType, bool isMiss, bool isCritAttack)
	{
		GameObject prefab = m_attackTextPrefabe;
		// Crit text is used only for a real, non-missed crit; a zero-damage crit uses the normal
		// prefab.
		if (!isMiss && isCritAttack && dechp != 0.0f) {
			prefab = m_attackCirtTextFab;
		}
		
		GameObject obj = Instantiate(prefab, Vector3.zero, transform.rotation) as GameObject;
		obj.transform.parent = m_attackTextPosition;
		obj.transform.localPosition = Vector3.zero;
		// The label sits on the prefab's first child.
		UILabel lable = obj.transform.GetChild(0).GetComponent<UILabel>();
		
		if (isMiss) {
			lable.color = Color.yellow;
			lable.text = "Miss";
		} else {
			// Negative damage means healing, so -25 shows as +25 in green.
			if (dechp < 0) {
				lable.text = "+" + -dechp;
				lable.color = Color.green;
			} else {
				lable.text = "-" + dechp;
			}
		}
		
		SetHpUIBar(m_tankData.m_hp);
	}
	
	public void SetSkillText(string text)
	{
		GameObject obj = Instantiate(m_skillTextFab, Vector3.zero, transform.rotation) as GameObject;
		obj.transform.parent = m_attackTextPosition;
		obj.transform.localPosition = Vector3.zero;
		// Unlike the damage prefabs, the skill prefab carries the label on its root.
		UILabel lable = obj.GetComponent<UILabel>();
		lable.text = text;
		
		Debug.Log("use skill name : " + text);
	}
	
	public void SetSpeedUI(float readyTime)
	{
		m_readyPrecent = readyTime / m_tankData.m_readyMaxTime;
		
	}
	
	public void UpdateCamera()
	{
		thisTransform.eulerAngles = m_UICamera3dTransform.eulerAngles;
	}
	
	public void UpdateIndex(int index)
	{
		m_indexLable.text = string.Empty + index;
	}

	public void SetSkillPrompt(bool display)
	{
		isDisplaySkill = display;
	}
	
	public void OpenTeach(int type, GameObjDelegate callback)
	{
	}
	
	IEnumerator StartCallBack(float time, GameObject obj)
	{
		m_curAttackText = obj;
		yield return new WaitForSeconds(time);
	}
}
