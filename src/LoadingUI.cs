/*
 * Shows loading text in a label, but only from Start on. Earlier assignments are stored and
 * applied once Start runs, and later ones update the label at once.
 */
using UnityEngine;

public class LoadingUI : MonoBehaviour
{
	public UILabel m_loadingLabel;
	
	LoadingConfig mLoadingConfig;
	string mLoadingText;
	private bool mStarted = false;
	
	void Start ()
	{
		if (!mStarted)
		{
			UpdateContent();
			mStarted = true;
		}
	}
	
	public LoadingConfig loadingConfig
	{
		get
		{
			return mLoadingConfig;
		}
		set
		{
			mLoadingConfig = value;
			// Assigning a config only refreshes the text.
			if (mStarted)
			{
				UpdateContent();
			}
		}
	}
	
	private void UpdateContent()
	{
		if(string.IsNullOrEmpty(mLoadingText))
		{
			m_loadingLabel.text = string.Empty;
		}
		else
		{
			m_loadingLabel.text = mLoadingText;
		}
	}
	
	public string loadingText
	{
		set
		{
			mLoadingText = value;
			if (mStarted)
			{
				m_loadingLabel.text = mLoadingText;
			}
		}
	}
}
