/*
 * Destroys the effect object m_destoryTime seconds after Start, which defaults to three seconds.
 */
using UnityEngine;

//技能粒子特效基类
public class AttackParticle : MonoBehaviour {

    //特效持续时间
    public float m_destoryTime = 3.0f;
    //特效攻击时间
    public float m_attackTime = 1.0f;

    
    void Start () {
        Destroy(gameObject, m_destoryTime);
	}

    void Update () {
	
	}
}
