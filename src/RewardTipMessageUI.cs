/*
 * Shows a self-closing reward list. InitData stores the rewards and title, activates the object,
 * and adds one "name: count" label per reward to the table. Two seconds later it plays the close
 * tween, and when the tween finishes it destroys the whole object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RewardTipMessageUI : MonoBehaviour {
    public UILabel m_TipTitleLabel;
    public UITable m_Table;
    public UILabel m_TipLabelPrefab;
    public UISprite m_BgSprite;
    public UIPlayTween m_PlayTween;

    private List<RewardBaseData> _rewardList;
    private string _titleStr;

    void Start() {
    }

    /// <summary>
    /// 初始化显示数据
    /// </summary>
    public void InitData(List<RewardBaseData> rewardList, string title)
    {
        _rewardList = rewardList;
        _titleStr = title;
        NGUITools.SetActive(gameObject, true);
        Init();

        // The coroutine is started by name with a 2-second delay, after which CloseUI runs.
        StartCoroutine("WaitCloseUI", 2f);
    }

    private void Init()
    {
        m_TipTitleLabel.text = _titleStr;
        for (int i = 0; i < _rewardList.Count;i++ )
        {
            GameObject go = NGUITools.AddChild(m_Table.gameObject, m_TipLabelPrefab.gameObject);
            NGUITools.SetActive(go, true);
            UILabel nameLabel = go.GetComponent<UILabel>();
            string iconStr;
            int count;
            RewardUIType ruType = RewardUIType.Normal;
            object parm = null;
            // Only the display string and count are used; the UI type and extra parameter are
            // discarded.
            UITools.GetRewardInfo(_rewardList[i], out iconStr, out count,out ruType ,out parm);
            nameLabel.text = string.Format("{0}: {1}",iconStr,count);
        }
        m_Table.repositionNow = true;
        // Background height grows by 30 for every two rewards, rounded up: 3 rewards give
        // ceil(1.5)=2, so 95+60=155. An empty list gives 95.
        m_BgSprite.height = 95 + Mathf.CeilToInt(_rewardList.Count*0.5f) * 30;
    }

    private void ClearItem()
    {
        for (int i = 0; i < m_Table.transform.childCount; i++)
        {
            GameObject go = m_Table.transform.GetChild(i).gameObject;
            if (go != null)
            {
                NGUITools.Destroy(go);
            }
        }
    }

    IEnumerator WaitCloseUI(float time) {
        yield return new WaitForSeconds(time);
        CloseUI();
    }

    private void CloseUI()
    {
        // Adds a finish handler that destroys this clone, so the object is gone once the tween
        // ends.
        m_PlayTween.onFinished.Add(new EventDelegate(OnCloseFinished));
        m_PlayTween.Play(true);
    }

    private void OnCloseFinished()
    {
        NGUITools.Destroy(gameObject);
    }
}
