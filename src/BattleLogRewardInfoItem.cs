/*
 * Lists the rewards of a battle report, with one instantiated row per RewardBaseData. Each Init
 * destroys earlier rows before building new ones, and OnDisable destroys them as well. A null or
 * empty array shows a no-awards title instead of rows.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleLogRewardInfoItem : MonoBehaviour {

    public RewardItem m_RewardItemPrefab;

	public UILabel m_Title;

    public UITable m_Table;

    private List<RewardItem> _rewardItemList;

	// Use this for initialization
	void Start () {

	}

    RewardBaseData[] _mailReward;
    void OnDisable()
    {

        ClearItem();
    }

    public void InitData(RewardBaseData[] mailReward)
    {
        _mailReward = mailReward;
        Init();
    }

    void Init()
    {
        // This title is replaced below when there are no rewards.
        m_Title.text = ResStrData.GetString(objStr.GLOBAL_CONST_REWARD);
        ClearItem();
        // Null and empty arrays are treated alike. No row list is created in that case, so the
        // next ClearItem has nothing to destroy.
        if (_mailReward == null || _mailReward.Length == 0)
        {
            m_Title.text = ResStrData.GetString(objStr.MAIL_DETAIL_NO_AWARDS);
        }
        else
        {
            _rewardItemList = new List<RewardItem>();
            for (int i = 0; i < _mailReward.Length; i++)
            {
                GameObject reward = (GameObject)Instantiate(m_RewardItemPrefab.gameObject);
                reward.transform.parent = m_Table.transform;
                reward.transform.localPosition = Vector3.zero;
                reward.transform.localScale = Vector3.one;
                RewardItem rewardItem = reward.GetComponent<RewardItem>();
                rewardItem.InitData(_mailReward[i]);
                _rewardItemList.Add(rewardItem);
            }
        }

        // Runs in both branches, so the table lays out whatever rows remain.
        m_Table.Reposition();
    }

    void ClearItem()
    {
        if (_rewardItemList != null)
        {
            for (int i = 0; i < _rewardItemList.Count; i++)
            {
                if (_rewardItemList[i] != null)
                {
                    NGUITools.Destroy(_rewardItemList[i].gameObject);
                }
            }
            // Nulling the list marks that no rows exist.
            _rewardItemList = null;
        }
    }
}
