/*
 * Keeps one lazily created holder object for normal projectiles. Built.setData registers each ball
 * through GetInstance and AddBuilt, Built.OnDestroy removes it, and Tick, when called, runs each
 * registered ball's Tick.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

///缓冲Built用于技能攻击中依赖数据或者时间支配的炮弹
public class BuiltBuffers : MonoBehaviour {
	public static BuiltBuffers m_selfStance;

	//炮弹id，用于保证炮弹没有冲突
	private int m_index = 0;
	private Transform thisTransform;

	//BUILT 缓冲集合
	private ArrayList m_list;

	//获得Buffers的实例
	public static BuiltBuffers GetInstance(){
		if(m_selfStance == null){
			GameObject obj = new GameObject();
			obj.name = "BuiltBuffers";
			m_selfStance = obj.AddComponent<BuiltBuffers>();
			m_selfStance.thisTransform = obj.transform;
			m_selfStance.m_list = new ArrayList();
		}

		return m_selfStance;
	}

	/// 加载BUILt
	public void AddBuilt(GameObject built){
		m_index ++;
		built.name = "ball_" + m_index;
		built.transform.parent = thisTransform;
		m_selfStance.m_list.Add(built);
	}

	/// 移除BUILT
	public void RemoveBuilt(GameObject built){
		m_index --;
		m_list.Remove(built);
	}

	/// tick函数
	public void Tick(){
		// The count is read once, and destroyed entries compare equal to null, so they are skipped
		// rather than ticked.
		for(int i=0,count  = m_list.Count; i < count; i++){
			GameObject obj = (GameObject)m_list[i];
			if(obj != null){
				Built built = obj.GetComponent<Built>();
				built.Tick();
			}
		}
	}

	void Awake(){

	}

	void OnDestory(){
		m_selfStance = null;
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


}
