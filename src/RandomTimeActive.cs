/*
 * After a random delay between m_minTime and m_maxTime, activates m_obj, hides it again after
 * m_stayTime, then either starts over with a new delay or destroys this object. If
 * m_isNotStartPlay is set, Reday must be called from outside.
 */
using UnityEngine;
using System.Collections;

//随机时间激活
public class RandomTimeActive : MonoBehaviour {

    public float m_minTime;
    public float m_maxTime;
    public float m_stayTime;
    public bool m_isRepate;
    public bool m_isNotStartPlay;
    float m_currentMaxTime;
    public GameObject m_obj;

    void Start () {
        if (!m_isNotStartPlay)
        {
            Reday();
        }
	}

	void Update () {
	
	}

    public void Reday()
    {
        m_currentMaxTime = Random.Range(m_minTime, m_maxTime);
        StartCoroutine("Play");
    }

    IEnumerator Play()
    {
        yield return new WaitForSeconds(m_currentMaxTime);
        m_obj.SetActive(true);
        StartCoroutine("Stop");
    }

    IEnumerator Stop()
    {
        yield return new WaitForSeconds(m_stayTime);
        m_obj.SetActive(false);
        if (m_isRepate)
        {
            StopAllCoroutines();
            Reday();
        }else
        {
            Destroy(gameObject);

        }
    }
}
