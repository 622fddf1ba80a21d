/*
 * Shows the resources won or lost in a battle report as rows of a table. The first Init creates
 * five rows once and reuses them afterwards. Each later call refills the first entries from the
 * report and passes the vict_type, so each row picks its sign.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleLogResourcesInfoItem : MonoBehaviour {

    public ResourcesItem m_ResoucesItemPrefab;

	public UILabel m_Title;

	public UITable m_ResTable;

    List<ResourcesItem> m_ResourcesItemList;

	// Use this for initialization
	void Start () {
	
	}

    private MailResouces[] _mailRes;
    private int _result;

	public void InitData(int result,MailResouces[] mailRes)
    {
        _result = result;
        _mailRes = mailRes;
        Init();
    }

    void Init()
    {
        m_Title.text = ResStrData.GetString(objStr.GLOBAL_RESOURCE_TITLE);
        // ClearItem builds rows only when the list is null or empty; it never destroys rows.
        ClearItem();
        // Each entry is written to the row with the same index, so mailRes must hold at most five
        // entries. Rows beyond its length keep their earlier content.
        for (int i = 0; i < _mailRes.Length; i++)
        {
            m_ResourcesItemList[i].InitData(_result, _mailRes[i]);
        }
        m_ResTable.Reposition();
        
    }

    void ClearItem()
    {
        if (m_ResourcesItemList == null || m_ResourcesItemList.Count ==0)
        {
            m_ResourcesItemList = new List<ResourcesItem>();
            for (int i = 0; i < 5; i++)
            {
                GameObject resources = (GameObject)Instantiate(m_ResoucesItemPrefab.gameObject);
                resources.transform.parent = m_ResTable.transform;
                resources.transform.localPosition = Vector3.zero;
                resources.transform.localScale = Vector3.one;
                ResourcesItem resourcesItem = resources.GetComponent<ResourcesItem>();
                m_ResourcesItemList.Add(resourcesItem);
            }
        }


    }

}
