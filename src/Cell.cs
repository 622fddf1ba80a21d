/*
 * Owns three attack-range markers for one battlefield cell; Awake instantiates them as hidden
 * children. SetDisplayAttack either shows a timed animation marker, or shows a static marker
 * chosen by whether this cell is the attacking one. Turning display off hides all three.
 */
using UnityEngine;

public class Cell : MonoBehaviour {

	public int m_index;
	
	public int m_tankPosition;
	public float m_attackAnimationTime;
	
	private bool m_isDisplayAttack;
	
	public GameObject m_attackRangeFab;
	public GameObject m_attackRangeMainFab;//The attacker attack range
	public GameObject m_attackRangeOtherFab;//other tank attack range
	
	private GameObject m_attackRangeAnimtionObj;
	private GameObject m_attackRangeMainObj;
	private GameObject m_attackRangeOtherObj;

	void Start () {
	
	}
	
	void Update () {
	
	}
	
	public void SetDisplayAttack(bool isDisplay, bool isAnimaton, int attackCellIndex)
	{
		if(isDisplay){
			
			if(isAnimaton){
				// The timer starts only when the animation marker is hidden, so calls made while
				// it is showing do not extend it.
				if(!m_attackRangeAnimtionObj.activeSelf){
					m_attackRangeAnimtionObj.SetActiveRecursively(true);
					StopCoroutine("DisableAttack");
					StartCoroutine("DisableAttack");
				}
			}else{
				// The cell whose index equals attackCellIndex gets the main marker; every other
				// cell gets the other marker.
				if(attackCellIndex == m_index){
					m_attackRangeMainObj.SetActive(true);
				}else{
					m_attackRangeOtherObj.SetActive(true);
				}
				
			}
			
		}else{

			m_attackRangeAnimtionObj.SetActiveRecursively(false);
			m_attackRangeMainObj.SetActive(false);
			m_attackRangeOtherObj.SetActive(false);
		}
	}
	
	void Awake(){
		
		
		m_attackRangeAnimtionObj = Instantiate(m_attackRangeFab, transform.position, transform.rotation) as GameObject;
		m_attackRangeAnimtionObj.transform.parent = transform;
		m_attackRangeAnimtionObj.SetActive(false);
		
		m_attackRangeMainObj = Instantiate(m_attackRangeMainFab, transform.position, transform.rotation) as GameObject;
		m_attackRangeMainObj.transform.parent = transform;
		m_attackRangeMainObj.SetActive(false);
		
		m_attackRangeOtherObj = Instantiate(m_attackRangeOtherFab, transform.position, transform.rotation) as GameObject;
		m_attackRangeOtherObj.transform.parent = transform;
		m_attackRangeOtherObj.SetActive(false);
	}
	
	System.Collections.IEnumerator DisableAttack()
    {
        // Hides the animation marker again after m_attackAnimationTime seconds.
        yield return new WaitForSeconds(m_attackAnimationTime);
		m_attackRangeAnimtionObj.SetActiveRecursively(false);
    }
}
