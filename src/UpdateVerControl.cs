/*
 * Checks the client version with the login server on Start, then downloads and installs any
 * patches the server lists. The response handler reads an array of version entries, each with its
 * own list of patch URLs and hashes. If any entry has force_update set to 1, a message is shown
 * whose buttons only log. Otherwise the total patch size is shown, and either button starts
 * downloading. Downloads run one URL at a time, across versions in array order, with each file's
 * MD5 checked before it is saved and unzipped. After the last version, the new version is stored
 * and login moves on to its Welcome state.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using LitJson;

using System;
using System.Security.Cryptography;

public class UpdateVerControl : MonoBehaviour {

	private const string m_testUrl = "http://203.0.113.10:8000/Resource_pakge.zip";

	public UILabel m_title;
	public UILabel m_progressText;

	/// <summary>
	/// Index bounds into m_versionData; each entry is one patch version.
	/// </summary>
	private int m_maxDownVerNumber;
	private int m_curDownVerNumber;
	private string m_curDownVersion;
	private JsonData m_versionData;
	private string[] m_curVerdownUrl;
	private string[] m_curVerMd5;
	private string[] m_curVerSize;

	/// <summary>
	/// Index into the current version's URL arrays; it is reset for every version.
	/// </summary>
	private int m_curVerDownUrlIndex;
	/// <summary>
	/// Total URLs across all versions, used as the progress denominator.
	/// </summary>
	private int m_maxDownUrlNumber;
	/// <summary>
	/// URLs finished across all versions. It never resets between versions, so progress reads as
	/// one sequence.
	/// </summary>
	private int m_coutDownUrlNumber;

	/// <summary>
	/// Set when a download starts and cleared only in GotoNext; Update reads m_downWWW only while
	/// this is true.
	/// </summary>
	private bool m_isDownState;
	private WWW m_downWWW;

	/// <summary>
	/// All update package size.
	/// </summary>
	private string m_allPkgSize;


	/// <summary>
	/// Response version info
	/// </summary>
	/// <param name="data">Data.</param>
	public void ResponseUpdateVersion(JsonData data){
		// A code of 1 carries a version array, and 0 means no update and goes straight on. Any
		// other code only logs and leaves this screen waiting.
		int _rescode = NetworkUtil.GetResCode (data);
		if (_rescode == 1) {
			m_versionData = JsonUtil.GetKeyToJsondata(data, "version");
			if(m_versionData.IsArray){
				if(CheckIsMustUpdate()){
					// Confirm and cancel share one handler, so either button has the same effect.
					CommonUIManager.Instance.m_messageTip.onConfirm = GotoMustUpdate;
					CommonUIManager.Instance.m_messageTip.onCancel = GotoMustUpdate;
					CommonUIManager.Instance.m_messageTip.Show(ResStrData.GetString(ResStrData.Key.STR_140), ResStrData.GetString(ResStrData.Key.STR_141));
				}else{
					string _str = ResStrData.GetString(ResStrData.Key.STR_142);
					// For example, patch_size values "1.5" and "2" give "3.5m".
					m_allPkgSize = ContAllUpdateSize();
					if(string.IsNullOrEmpty(m_allPkgSize)){
						_str = string.Format(_str, string.Empty);
					}else{
						_str = string.Format(_str, m_allPkgSize);
					}
					CommonUIManager.Instance.m_messageTip.onConfirm = StartUpdateVersion;
					CommonUIManager.Instance.m_messageTip.onCancel = StartUpdateVersion;
					CommonUIManager.Instance.m_messageTip.Show(ResStrData.GetString(ResStrData.Key.STR_139), _str);
				}
			}else{
				Debug.LogError("Update version DATA Error!");
			}
		} else if (_rescode == 0) {
			GotoNext();
		} else {
			Debug.LogError("Update version rescode Error!");
		}
	}



	#region Unity Method

	/// <summary>
	/// Registers the net INF.
	/// </summary>
	void Start () {
		NetworkUtil.RegisterResponseMethod(NET_COMMAND.VERSION_VERIFY_RESPONSE,this,"ResponseUpdateVersion");

		StartSendUpdateVerNetCmd();
	}

	void Update () {
		if(m_isDownState){
			// For example, while the third of five URLs is at 0.42 progress this shows "42%(2/5)",
			// because the counter holds only completed downloads.
			string _index = "(" + m_coutDownUrlNumber + "/" + m_maxDownUrlNumber + ")";
			int _percent = (int)(m_downWWW.progress * 100);
			string _showString = _percent + "%";
			m_progressText.text = _showString + _index;
		}
	}
	#endregion


	private void StartSendUpdateVerNetCmd(){
		NetCmd_version _cmd = new NetCmd_version();
		_cmd.chanl = CONFIG.CHANL;
		_cmd.ver = CONFIG.VERSION;
		NetworkUtil.SendData(new NetworkRequestData(
			NET_COMMAND.VERSION_VERIFY,SERVER_TYPE.LOGIN,_cmd, 3,ResStrData.GetString(ResStrData.Key.STR_21),ResStrData.GetString(ResStrData.Key.STR_42)));
	}



	private void StartUpdateVersion(){
		// Every version's URL count is summed up front, so the "(k/n)" total covers the whole
		// update rather than one version.
		m_maxDownVerNumber = m_versionData.Count;
		m_curDownVerNumber = 0;

		m_maxDownUrlNumber = 0;
		m_coutDownUrlNumber = 0;

		for(int i = 0; i < m_maxDownVerNumber; i ++){
			JsonData _curData = m_versionData[i];

			JsonData _urlData = JsonUtil.GetKeyToJsondata(_curData, "patch_url");
			m_maxDownUrlNumber += _urlData.Count;

		}
		m_title.text =  ResStrData.GetString(ResStrData.Key.STR_138);
		m_title.gameObject.SetActive(true);
		StartDownVersion(m_curDownVerNumber);
	}


	private void StartDownVersion(int number){
		JsonData _curData = m_versionData[number];
		
		string _curVersion = JsonUtil.GetKeyToString(_curData, "patch_ver");
		// Inside a version entry, patch_url holds an array of objects, and each object has its own
		// patch_url string and patch_hash.
		JsonData _urlData = JsonUtil.GetKeyToJsondata(_curData, "patch_url");
		
		m_curVerDownUrlIndex = 0;
		m_curVerdownUrl = new string[_urlData.Count];
		m_curVerMd5 = new string[_urlData.Count];
		for(int j = 0; j < m_curVerdownUrl.Length; j ++){
			string _url = JsonUtil.GetKeyToString(_urlData[j], "patch_url");
			m_curVerdownUrl[j] = _url;
			m_curVerMd5[j] = JsonUtil.GetKeyToString(_urlData[j], "patch_hash");
		}
		m_curDownVersion = _curVersion;

		StartCoroutine(StartDownUrl(m_curVerdownUrl[m_curVerDownUrlIndex]));
		
	}


	private void DownFinishUrl(){
		string _url = m_curVerdownUrl [m_curVerDownUrlIndex];
		// The substring keeps the leading slash, so appending it to the Down folder forms a valid
		// path.
		int _startPos = _url.LastIndexOf ("/");
		string _fileName = _url.Substring (_startPos);

		// The index advances only after the URL is read, and only after the coroutine has checked
		// the hash at the old index.
		m_curVerDownUrlIndex ++;
		m_coutDownUrlNumber ++;


		string _savePath = Application.persistentDataPath + "/Down";
		string _unzipPath = Application.persistentDataPath;

		if (!Directory.Exists(_savePath)){ 
			Directory.CreateDirectory(_savePath);
		}
		_savePath += _fileName;
		
		Debug.Log (@"filePath : " + _savePath);
		if (File.Exists (_savePath)) {
			File.Delete (_savePath);
		}

		File.WriteAllBytes(_savePath, m_downWWW.bytes);

		// Archives extract into the persistentDataPath root, not into the Down folder that holds
		// the zips.
		UnZipTools.UnzipFile (_savePath, _unzipPath);

		if (m_curVerDownUrlIndex >= m_curVerdownUrl.Length) {
			DownFinishVersion();
		} else {
			StartCoroutine(StartDownUrl(m_curVerdownUrl[m_curVerDownUrlIndex]));
		}
	}

	private void DownFinishVersion(){
		m_curDownVerNumber ++;
		if (m_curDownVerNumber >= m_maxDownVerNumber) {
			// The stored version is the patch_ver of the last array entry.
			CONFIG.VERSION = m_curDownVersion;
			FileManager.SetGlobalConfig (CONFIG.VERSION, "UpdateVersion");

			GotoNext();
		} else {
			StartDownVersion(m_curDownVerNumber);
		}

	}

	private void GotoNext(){
		// Stops Update from refreshing the progress label.
		m_isDownState = false;
		this.gameObject.SetActive (false);
		LoginControl.currentControl.SetState (LoginControl.LoginState.Welcome);
		// Auto-login runs only here, after the update finishes or is skipped.
		if (User.IsAutoLogin) {
			Debug.Log("User AutoLogin Start");
			LoginControl.currentControl.AutoLogin (User.AutoLoginUserName, User.AutoLoginPassword);
		}

	}

	IEnumerator StartDownUrl(string url)  
	{  
		m_isDownState = true;
		Debug.Log (@"Down url : " + url);
		m_downWWW = new WWW(url);    
		yield return m_downWWW;  
		// On a download error or a hash mismatch, the failure is only logged. DownFinishUrl is not
		// called, so no further download starts.
		if (m_downWWW.error != null)  {
			Debug.LogError (@"Down error : " + m_downWWW.error);
		} else if (!string.Equals(BitConverter.ToString(MD5.Create().ComputeHash(m_downWWW.bytes)).Replace("-", ""), m_curVerMd5[m_curVerDownUrlIndex], StringComparison.OrdinalIgnoreCase)) {
			Debug.LogError (@"Down md5 error : " + url);
		} else {
			Debug.Log (@"Down url suncess!");
			DownFinishUrl();
		}
	}    



	/// <summary>
	/// Conts all update size.
	/// </summary>
	/// <returns>The all update size.</returns>
	private string ContAllUpdateSize(){
		// Sizes add up in whatever unit patch_size uses, and "m" is only appended as text.
		double _allSize = 0.0f;

		for(int i = 0 ; i < m_versionData.Count; i ++){
			_allSize += CountCurVerUpdateSize(i);
		}

		return _allSize + "m";
	}


	/// <summary>
	/// Counts the size of the current ver update.
	/// </summary>
	/// <returns>The current ver update size.</returns>
	/// <param name="number">Number.</param>
	private double CountCurVerUpdateSize(int number){
		JsonData _curData = m_versionData[number];
		
		string _curVersion = JsonUtil.GetKeyToString(_curData, "patch_ver");
		JsonData _urlData = JsonUtil.GetKeyToJsondata(_curData, "patch_url");

		double _curCount = 0.0f;

		for(int j = 0; j < _urlData.Count; j ++){
			string _size = JsonUtil.GetKeyToString(_urlData[j], "patch_size");
			// Each patch_size must be a numeric string for double.Parse.
			_curCount += double.Parse(_size);
		}
		
		return _curCount;
		
	}


	private bool CheckIsMustUpdate(){
		bool _ret = false;
		for(int i = 0 ; i < m_versionData.Count; i ++){
			
			JsonData _curData = m_versionData[i];
			// The loop stops at the first entry that forces an update.
			int _forceNumber = JsonUtil.GetKeyToInt(_curData, "force_update");
			
			if (_forceNumber == 1){
				_ret = true;
				break;
			}
		}
		return _ret;
	}


	private void GotoMustUpdate(){
		// Only logs; this screen stays shown.
		Debug.Log ("User must Update Client pakge");
	}

}
