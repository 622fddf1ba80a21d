/*
 * Turns an integer star count into up to three visible star objects. The write-only star property
 * stores the count and redraws at once after Start, and Start draws any count set before it ran.
 */
using UnityEngine;

public class BattleStarUI : MonoBehaviour
{
    public GameObject m_star1;
    public GameObject m_star2;
    public GameObject m_star3;

    private int mStar;
    private bool mStarted;

	// Use this for initialization
    void Start()
    {
        if (!mStarted)
        {
            UpdateContent();

            mStarted = true;
        }
    }

    /// <summary>
    /// Every star is hidden first, so a lower count clears stars left by a higher one. Counts above
    /// 3 show three stars, and zero or negative counts show none.
    /// </summary>
    private void UpdateContent()
    {
        m_star1.SetActive(false);
        m_star2.SetActive(false);
        m_star3.SetActive(false);

        if (mStar >= 1)
        {
            m_star1.SetActive(true);
        }

        if (mStar >= 2)
        {
            m_star2.SetActive(true);
        }

        if (mStar >= 3)
        {
            m_star3.SetActive(true);
        }
    }

    public int star
    {
        set
        {
            mStar = value;
            if (mStarted)
            {
                UpdateContent();
            }
        }
    }
}
