/*
 * Shows a popup listing the player's tanks that are not already in the given formation, lets the
 * player pick one tank type and a count, and reports the choice through a callback. InitData
 * stores the callback and formation, computes the count cap from three troop limits, then calls
 * Init and wires the buttons. Init rebuilds the list: it clones the user's tank counts, subtracts
 * what the formation already holds, creates one item per nonzero entry and selects the first. The
 * confirm, cancel and close buttons all end in OnClose, which destroys the items and hides the
 * popup, so each opening needs a fresh InitData.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArmyTankSelectMessageUI : MonoBehaviour {

    public ArmyTankItem m_ArmyTankItemPrefab;
    public UILabel m_LabelTitle;
    public UIScrollView m_ArmyScrollView;
    public UITable m_ArmyTable;
    public ProgressUI m_ProgressUI;
    public UIButton m_ButtonConfirm;
    public UIButton m_buttonCancel;
    public UILabel m_LabelConfirml;
    public UILabel m_LabelCancel;
    public UIButton m_ButtonClose;

    private List<TankCountData> _tankCountDataList;        //使用深度克隆，解决战报界面，送入一个空列表
    private TankFormationData[] _formationDataList;
    private List<ArmyTankItem> _armyTankItemList = new List<ArmyTankItem>();
    private ArmyTankItem _selectTankItem;
    /// <summary>
    /// Overwritten in InitData by the sum of the level, command and rank troop limits, then passed
    /// as the cap to each item's Select.
    /// </summary>
    private int _maxCount = 99;     //最大数量
    /// <summary>
    /// Set only after the first InitData, so RefreshUI does nothing until the popup has been opened
    /// with data.
    /// </summary>
    private bool _isStart = false;

    /// <summary>
    /// Called with the selected tank id and count, then cleared, so it fires at most once per
    /// InitData.
    /// </summary>
    public IntArgsDelegate onConfirmDelegate;
    
	void Start () {
	
	}
    /// <summary>
    /// API 界面跳转打开界面
    /// </summary>
    /// <param name="onDelegate"></param>
    /// <param name="listFormationData"></param>
    public void InitData( IntArgsDelegate onDelegate, TankFormationData[] listFormationData )
    {
        onConfirmDelegate = onDelegate;
        _formationDataList = listFormationData;
        _selectTankItem = null;

        NGUITools.SetActive( this.gameObject, true );  

        //计算其它上限的坦克总数量
        int armyCount = UserLevelConfig.Instance.GetLevelTroopsNum( User.m_playerInfo.level );
        int commCount = CommandUpgradeConfig.Instance.GetCommandTroopsNum( User.m_playerInfo.commandLevel );
        int upCount = RankUpgradeConfig.Instance.GetRankUpgrade( User.m_resource.military ).troopsNum;
        _maxCount = armyCount + commCount + upCount;

        // Init must run after _maxCount is set, because it passes the cap to the first item's
        // Select.
        Init();
        _isStart = true;
        
        // The handlers are assigned, not added, so calling InitData again replaces them instead of
        // stacking them.
        UIEventListener listener = UIEventListener.Get( m_ButtonConfirm.gameObject );
        listener.onClick = OnConfirmClick;
        listener = UIEventListener.Get( m_buttonCancel.gameObject );
        listener.onClick = OnCancelClick;
        listener = UIEventListener.Get( m_ButtonClose.gameObject );
        listener.onClick = OnCloseClick;
    }
    
    /// <summary>
    /// For each formation entry, subtracts its count from every cloned entry with the same tank id.
    /// Example: 20 owned of one id with 8 in the formation leaves 12 to show. Only the clone
    /// changes.
    /// </summary>
    private void RefreshTankCountData()
    {
        for( int i = 0; i < _formationDataList.Length; i++ )
        {
            for( int j = 0; j < _tankCountDataList.Count; j++ )
            {
                if( _formationDataList[i].TankId == _tankCountDataList[j].TankId )
                {
                    _tankCountDataList[j].Count -= _formationDataList[i].Count;
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds the list from current user data while the popup is visible. The selection goes back
    /// to the first item.
    /// </summary>
    public void RefreshUI()
    {
        if( this.gameObject.activeSelf && _isStart )
        {
            Init();
        }
    }

    private void Init()
    {
        ClearTankItem();
        
        _tankCountDataList = User.m_userTankData.GetTankCountDataClone();

        RefreshTankCountData();

        _armyTankItemList = new List<ArmyTankItem>();
        int index = 0;
        for( int i = 0; i < _tankCountDataList.Count; i++ )
        {
            //数量等于0的不显示
            if( _tankCountDataList[i].Count == 0 )
            {
                continue;
            }
            
            GameObject go = (GameObject)Instantiate( m_ArmyTankItemPrefab.gameObject );
            go.transform.parent = m_ArmyTable.transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;

            ArmyTankItem item = go.GetComponent<ArmyTankItem>();
            item.InitData( _tankCountDataList[i] );
            _armyTankItemList.Add( item );

            UIEventListener listener = UIEventListener.Get( go );
            // The index counts only shown items, so it matches the position in _armyTankItemList,
            // not in _tankCountDataList.
            listener.parameter = index;
            listener.onClick = OnArmyTankItemClick;

            index++;
        }
        m_ArmyTable.repositionNow = true;

        //默认选中第一个
        if( _armyTankItemList.Count > 0 )
        {
            _selectTankItem = _armyTankItemList[0];
            _selectTankItem.Select( _maxCount );
        }

        //默认选中第一个
        if( _selectTankItem != null )
        {
            m_ProgressUI.InitData( ( _selectTankItem.m_MaxCount ) );
            m_ProgressUI.onValueChange = OnProgressUIChange;
        }
        else
        {
            // With no items there is no change handler either, so moving the progress control
            // changes nothing.
            m_ProgressUI.InitData( 1 ); //预防0 产生无穷大
            m_ProgressUI.onValueChange = null;
        }
    }

    private void OnProgressUIChange()
    {
        if( _selectTankItem != null )
        {
            _selectTankItem.SetSelectCount( m_ProgressUI.m_CurrentValue );
        }
    }

    private void OnArmyTankItemClick( GameObject gobj )
    {
        UIEventListener listener = UIEventListener.Get( gobj );
        int index = (int)listener.parameter;

        // Comparing game objects means a click on the selected item skips UnSelect but still
        // reselects it and resets the progress range.
        if( _selectTankItem.gameObject != _armyTankItemList[index].gameObject )
        {
            _selectTankItem.UnSelect();
            _selectTankItem = _armyTankItemList[index];
        }

        _selectTankItem.Select( _maxCount );

        // The change handler from Init is kept. It reads _selectTankItem on each call, so it
        // follows the new selection.
        m_ProgressUI.InitData( (_selectTankItem.m_MaxCount) );
    }
    
    private void OnCancelClick( GameObject gobj )
    {
        OnClose();
    }
    
    private void OnConfirmClick( GameObject gobj )
    {
        
        // With no selected item the delegate is cleared without being called.
        if( onConfirmDelegate != null )
        {
            if( _selectTankItem != null )
            {
                onConfirmDelegate( _selectTankItem._tankCountData.TankId, _selectTankItem.SelectCount );
            }
            
            onConfirmDelegate = null;
        }
        
        OnClose();
    }

    private void OnCloseClick( GameObject gobj )
    {
        OnClose();
    }

    /// <summary>
    /// Drops the formation and tank references, so the next opening must go through InitData.
    /// </summary>
    private void OnClose()
    {
        ClearTankItem();
        _tankCountDataList = null;
        _selectTankItem = null;
        _formationDataList = null;

        NGUITools.SetActive( this.gameObject, false );
    }

    private void ClearTankItem()
    {
        for( int i = 0; i < _armyTankItemList.Count; i++ )
        {
            // Unity's overloaded null check also skips items whose objects were already destroyed.
            if( _armyTankItemList[i] != null )
            {
                NGUITools.Destroy( _armyTankItemList[i].gameObject );
            }
        }

        _armyTankItemList.Clear();
    }
}
