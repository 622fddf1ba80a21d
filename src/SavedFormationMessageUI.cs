/*
 * Shows the saved-formation popup: InitData activates it and wires the close button, and clicking
 * close deactivates it so a later InitData can show it again.
 */
using UnityEngine;
using System.Collections.Generic;

public class SavedFormationMessageUI : MonoBehaviour {
    public SavedFormationItem m_SavedFormationItemPrefab;
    public UILabel m_LabelTitle;
    public UIButton m_ButtonClose;
    public UIScrollView m_ScrollView;
    public UITable m_Table;

    private List<SavedFormationItem> _savedFormationItemList;

    void Start() {
    }

    /// <summary>
    /// 初始化显示数据
    /// </summary>
    public void InitData()
    {
        NGUITools.SetActive(gameObject, true);

        // UIEventListener.Get returns the button's listener, and assigning onClick with = replaces
        // the handler, so repeated InitData calls do not stack handlers.
        UIEventListener lis = UIEventListener.Get(m_ButtonClose.gameObject);
        lis.onClick = OnClose;
    }

    private void OnClose(GameObject gobj)
    {
        NGUITools.SetActive(gameObject, false);
    }
}
