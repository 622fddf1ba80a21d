/*
 * Plays a repeating two-part animation. PlayOneAnimation starts m_Animation1; ChangeAnimation
 * waits m_intervalTime, plays m_Animation2 and calls MakeObject.Make when one is present; Update
 * starts the next cycle once m_Animation2 stops playing. m_index marks the phase: 0 for the first
 * clip and 1 for the second.
 */
using UnityEngine;
using System.Collections;

public class RepeatAnimation : MonoBehaviour {

	public string m_Animation1;
   
	public string m_Animation2;

	public float m_intervalTime;

	public bool m_isAutoPlay;

	public string m_endAnimationName;

	private Animation m_thisAnimation;

	private int m_count;

	public int m_maxCount = 99;

	public GameObject m_redayPaitcal;

	private int m_index;

	private MakeObject m_make;
	// Use this for initialization
	void Start () {
		m_thisAnimation = animation; 
		if( m_isAutoPlay )
		{
			PlayAnimaiton();
		}
		m_make = GetComponent<MakeObject>();
	}
	
	// Update is called once per frame
	void Update () {
		if( m_index == 1 && !m_thisAnimation.IsPlaying( m_Animation2 ) )
		{
			PlayOneAnimation();
		}
	}

	public void PlayAnimaiton()
	{
		m_count = 0;
		PlayOneAnimation();
	}

	private void PlayOneAnimation()
	{
		m_thisAnimation.Play( m_Animation1 );
		m_index = 0;
		StartCoroutine("ChangeAnimation" ,m_intervalTime );

		if( m_redayPaitcal != null )
		{
			m_redayPaitcal.SetActive( true );
		}
	}

	//停止播放动画
	public void  StopAnimation()
	{
		StopAllCoroutines();
		m_thisAnimation.Stop();
		m_index = 0;
	}

	IEnumerator ChangeAnimation( float time )
	{
		// m_count rises by one each cycle. With m_maxCount 99, calls 1 to 99 play the normal cycle
		// and the 100th call plays m_endAnimationName instead.
		m_count ++;
		if( m_count <= m_maxCount )
		{
			yield return new WaitForSeconds( time );
			m_thisAnimation.Play( m_Animation2 );
			
			m_index = 1;
			if( m_make != null )
			{
				m_make.Make();
			}

			if( m_redayPaitcal != null )
			{
				m_redayPaitcal.SetActive( false );
			}
		}
		else
		{	
			// StopAnimation resets m_index to 0, so Update does not loop again once Stop ends
			// m_Animation2.
			StopAnimation();
			m_thisAnimation.Play( m_endAnimationName );
		}
	}

}
