/*
 * For the PLANES type, fills empty slots under the side's tagged planes object with instances of
 * the prefab, then sends Play to that object. m_isPlayer is read in Start from the TankLeader on
 * the same object.
 */
using UnityEngine;

public class SkillAnimaion : MonoBehaviour {

    public const int PLANES = 1;
    int m_type;
    GameObject m_obj;
    TankLeader m_leader;
    bool m_isPlayer;

    void Start () {
        m_leader = GetComponent<TankLeader>();
        m_isPlayer = m_leader.m_isplayer;
    }
	
	void Update () {
	
	}

    public void PlayAnimation(int type, GameObject m_animationFab, int callNumber)
    {
        m_type = type;
        switch (m_type)
        {
            case PLANES:
                int callIndex = 0;
                if (m_isPlayer)
                {
                    m_obj = GameObject.FindWithTag("PlayerPlanes");
                }
                else
                {
                    m_obj = GameObject.FindWithTag("EnemyPlanes");
                }
                Transform startTr = m_obj.transform.FindChild("StartPosition");
                int number = startTr.childCount;
                // Filling stops at the first occupied slot or after callNumber planes. With four
                // slots, slot 2 occupied and callNumber 3, only slots 0 and 1 are filled. A
                // callNumber of zero never matches, so every empty slot up to the first occupied
                // one is filled.
                for (int i= 0; i< number; i++)
                {
                    Transform tr = startTr.GetChild(i);
                    if (tr.childCount == 0)
                    {
                        GameObject plane = Instantiate(m_animationFab) as GameObject;
                        plane.transform.parent = tr;
                        plane.transform.localPosition = Vector3.zero;
                        // The instance keeps the prefab's own local rotation under its slot.
                        plane.transform.localRotation = m_animationFab.transform.localRotation;
                    }
                    else {
                        break;
                    }
                    callIndex++;
                    if (callIndex == callNumber)
                    {
                        break;
                    }
                }
                m_obj.SendMessage("Play");
                break;
        }
    }
}
