/*
 * Tweens each child of StartPosition to the child of EndPosition at the same index over
 * m_moveTime, then destroys the first child under each mover. Start works out every tween's from
 * and to values once. Play runs the tweens, and MoveDone follows after m_moveTime. SkillAnimaion
 * fills these slots and sends Play.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoveChildObjs : MonoBehaviour {

    Transform[] m_startObjs;
    Transform[] m_endObjs;
    public float m_moveTime;
    public bool m_debug;
    private Transform m_startTrans;
    private Transform m_endTrans;
    TweenPosition[] m_moveCom;
    int m_number;

	void Start () {
        m_startTrans = transform.FindChild("StartPosition");
        m_number = m_startTrans.childCount;
        m_moveCom = new TweenPosition[m_number];
        m_endTrans = transform.FindChild("EndPosition");

        // A mismatch is only logged. If there are fewer end children, GetChild fails inside the
        // loop below.
        if (m_endTrans.childCount != m_number)
        {
            Debug.Log("ERROR: move child obj start numer error!");
        }

        for(int i=0; i<m_startTrans.childCount; i++)
        {
            Transform startTr = m_startTrans.GetChild(i);
            m_moveCom[i] = startTr.gameObject.GetComponent<TweenPosition>();
            m_moveCom[i].from = startTr.localPosition;
            m_moveCom[i].ignoreTimeScale = false;
            m_moveCom[i].duration = m_moveTime;

            Transform endTr = m_endTrans.GetChild(i);
            // The mover is moved briefly to the end's world position to read the matching local
            // position under StartPosition, then put back.
            Vector3 tempPos = startTr.position;
            startTr.position = endTr.position;
            m_moveCom[i].to = startTr.localPosition;
            startTr.position = tempPos;

            m_moveCom[i].enabled = false;
        }
    }

    void OnGUI()
    {
        if (m_debug)
        {
            int verticalWeight = 11;
            int horizontalHeight = 60;

            int width = Screen.width / verticalWeight;
            int offWidth = width / 2;
            int height = Screen.height - horizontalHeight;
            // A debug button one eleventh of the screen wide and 60 pixels tall, sitting half its
            // width from the left edge along the bottom.
            if (GUI.Button(new Rect(offWidth, height, width, horizontalHeight), "move planes"))
            {
                Play();
            }
        }
    }

    public void Play() {
        // StartPosition is activated so that the tweens under it update.
        m_startTrans.gameObject.SetActive(true);
        for(int i=0; i<m_number; i++)
        {
            m_moveCom[i].Play(true);
        }
        StartCoroutine("WaitMoveDone", m_moveTime);
    }

    IEnumerator WaitMoveDone(float time) {
        yield return new WaitForSeconds(time);
        MoveDone();
    }

	void Update () {
	
	}

    public void MoveDone()
    {
        Debug.Log("move done");
        int number = m_startTrans.childCount;
        for(int i=0; i<number; i++)
        {
            Transform tr = m_startTrans.GetChild(i);
            if (tr != null && tr.childCount > 0)
            {
                Destroy(tr.GetChild(0).gameObject);
            }
        }
    }
}
