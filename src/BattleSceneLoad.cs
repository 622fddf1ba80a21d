/*
 * When networking is closed, additively loads BattleScene_N, taking N from BattleData unless
 * m_debug keeps the value set in the inspector.
 */
using UnityEngine;

public class BattleSceneLoad : MonoBehaviour
{
	
	public bool m_debug;
	public int m_sceneIndex = 1;
	
	
	void Awake ()
	{
		
		
		if(CONFIG.CLOSE_NET_WORK){
			
			if(m_debug){
				
			}else{
				m_sceneIndex = BattleData.GetInstance().GetBattleSceneId();
			}
			Application.LoadLevelAdditive("BattleScene_" + m_sceneIndex);
		}
	}

	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}
}
