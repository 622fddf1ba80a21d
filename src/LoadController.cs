/*
 * Drives the loading screen between scenes. Start takes the target scene from GameControl, then a
 * repeating invoke advances a step counter until it reaches m_loadBeginStep, at which point
 * WaitLoadNewScene begins an asynchronous load held back from activation. OnGUI pulls the counter
 * up to the real progress, and Update, once the load reaches 0.9, counts on to m_loadMaxStep
 * before loading any additive scene and allowing activation. m_currentStep is the state that all
 * three stages advance.
 */
using UnityEngine;
using System.Collections;

public class LoadController : MonoBehaviour {

	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it is null whenever no loader is alive.
	/// </summary>
	public static LoadController s_instance = null;
	public LoadingUI m_loadingUI;
	public float m_maxTime;
	public int m_loadMaxStep;
	public int m_loadBeginStep;

	public UISlider m_loadSlider;
	public AudioClip audio_Load1;
	public AudioClip audio_Load2;
	public AudioSource loadingAudioSource;
	
	float m_stepTime;
	int m_currentStep;
	int m_stepPencet;
	string m_loadLevelName;
	AsyncOperation m_loadAsync;
	string m_progressLabel;
	bool m_isBeginLoad;
	string m_pakgeLevelPath;
	/// <summary>
	/// Static so the bundle outlives one loader. The next package load unloads it with false, which
	/// keeps objects already taken from it.
	/// </summary>
	static AssetBundle s_pakgeBundle;
	// Use this for initialization
	void Awake()
	{
		s_instance = this;
	}
	
	void OnDestroy()
	{
		s_instance = null;
	}
	
	void Start () {
		
		m_loadLevelName = GameControl.m_self.LoadSceneName;
		m_loadAsync = null;
		
		int config_index = 1;
		GameObject loadingObj = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.LOAD, RES_TYPE.DATA, "config/LoadingConfig_" + config_index);
		if (loadingObj != null)
		{
			m_loadingUI.loadingConfig = loadingObj.GetComponent<LoadingConfig>();
		}
		
		if (!string.IsNullOrEmpty(m_loadLevelName)) {
			SetLoadLevel (m_maxTime);
		} else {
			// With no scene name to load, states SYNC_DATA and SYNC_BATTLEDATA create a SyncData object instead.
			if(GameControl.m_self.GetState() == (int)GameControl.STATE.SYNC_DATA || 
				GameControl.m_self.GetState() == (int)GameControl.STATE.SYNC_BATTLEDATA)
			{
				GameObject obj = new GameObject();
				obj.name = "SyncData";
				obj.AddComponent<SyncData>();
			}
		}
	
		// Random.Range on ints excludes the upper bound, so this yields 0 or 1, an even pick
		// between the two clips.
		int soundIndex = Random.Range(0,2);
	
		if (soundIndex == 0) {
			loadingAudioSource.clip = audio_Load1;
		} else {
			loadingAudioSource.clip = audio_Load2;
		}
		
		loadingAudioSource.Play();
	}
	
	void OnGUI()
	{
		if (m_loadAsync != null && m_isBeginLoad && !m_loadAsync.isDone)
		{
			m_progressLabel = "progress:" + m_loadAsync.progress * 100 + "%";
			int percent = (int)(m_loadAsync.progress * 100);
			if(m_currentStep < percent)
			{
				m_currentStep = percent;

				m_loadSlider.value = m_loadAsync.progress;
			}
			GUILayout.Label(m_progressLabel);
			GUILayout.Label(string.Empty + m_currentStep);
		}
	}
	
	void Update()
	{
		// An async load held with allowSceneActivation false stops reporting progress at 0.9, so
		// reaching that value signals that loading has finished. From there the counter rises one
		// step per frame until m_loadMaxStep.
		if(m_loadAsync != null && m_isBeginLoad && !m_loadAsync.allowSceneActivation && m_loadAsync.progress >= 0.9f)
		{
			if(m_currentStep < m_loadMaxStep)
			{
				m_currentStep ++;
			}
			else
			{
				if(!string.IsNullOrEmpty(GameControl.m_self.m_loadLevelAdditiveSceneName))
				{
					Application.LoadLevelAdditive(GameControl.m_self.m_loadLevelAdditiveSceneName);
					// Cleared after use so the additive scene is loaded only once.
					GameControl.m_self.m_loadLevelAdditiveSceneName = null;
				}
				
				m_loadAsync.allowSceneActivation = true;
			}
		}
	}
	
	void SetLoadLevel(float maxTime)
	{
		// This is integer division, so m_loadMaxStep must be nonzero. With maxTime 3, each tick is
		// 0.03 s, so an m_loadBeginStep of 10 is reached after about 0.3 s.
		m_stepPencet = 100 / m_loadMaxStep;
		m_stepTime = maxTime / 100;
		StartLoadNewScene();
	}
	
	void StartLoadNewScene()
	{
		// Earlier timers are cancelled first so that a repeated call cannot run two counters at
		// once.
		StopAllCoroutines();
		CancelInvoke();
		m_loadSlider.value = 0;
		InvokeRepeating("CountTimeVoke", m_stepTime, m_stepTime);
	}
	
	IEnumerator WaitLoadNewScene()
	{
		m_isBeginLoad = true;
		if(GameControl.m_self.m_isLoadPagkgeScene)
		{
			m_pakgeLevelPath = GameControl.m_self.m_loadPakgeScenePath;
			Debug.Log("load asset bound : " + m_pakgeLevelPath);
			if(s_pakgeBundle != null)
			{
				s_pakgeBundle.Unload(false);
			}
			AssetBundle bundle = AssetBundle.CreateFromFile(m_pakgeLevelPath);
			s_pakgeBundle = bundle;
			Object obj = bundle.mainAsset;
			m_loadAsync = Application.LoadLevelAsync(m_loadLevelName);
			
			m_loadAsync.allowSceneActivation = false;
			
			yield return m_loadAsync;
		}
		else
		{
			m_loadAsync = Application.LoadLevelAsync(m_loadLevelName);
			
			m_loadAsync.allowSceneActivation = false;
			
			yield return m_loadAsync;
		}
	}
	
	IEnumerator CountTime()
	{
		yield return new WaitForSeconds(m_stepTime);
		if(m_currentStep < m_loadMaxStep)
		{
			m_currentStep++;
			m_loadSlider.value = m_currentStep * 1f / m_loadMaxStep;
			if(m_currentStep == m_loadBeginStep)
			{
				StartCoroutine("WaitLoadNewScene");
			}
			StartCoroutine("CountTime");
			
		}
		else
		{
			if(!string.IsNullOrEmpty(GameControl.m_self.m_loadLevelAdditiveSceneName))
			{
				Application.LoadLevelAdditive(GameControl.m_self.m_loadLevelAdditiveSceneName);
				GameControl.m_self.m_loadLevelAdditiveSceneName = null;
			}
			
			m_loadAsync.allowSceneActivation = true;
		}
	}
	
	void CountTimeVoke()
	{
		if(m_currentStep < m_loadBeginStep)
		{
			m_currentStep++;
			// Here the slider is scaled by 100, not by m_loadMaxStep; for example, step 10 shows
			// 0.1.
			m_loadSlider.value = m_currentStep * 1f / 100;
			if(m_currentStep == m_loadBeginStep)
			{
				StartCoroutine("WaitLoadNewScene");
			}
		}
		else
		{
			CancelInvoke();
		}
	}
	
	public void UpdateLoadingText(string loadingText, float propgess)
	{
		m_loadingUI.loadingText = loadingText;
		// A negative progress hides the slider and leaves only the text visible.
		if(propgess < 0)
		{
			m_loadSlider.gameObject.SetActive(false);
		}
		else
		{
			m_loadSlider.gameObject.SetActive(true);
			m_loadSlider.value = propgess;
		}
	}
}
