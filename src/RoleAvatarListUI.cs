/*
 * Runs a horizontally dragged carousel of avatar cards that never runs out. While a drag or a
 * spring move is in progress, LateUpdate adds a card just beyond any clip edge about to show a gap
 * and destroys a card that has slid fully out on the far side. Names are cycled by index with
 * wraparound. Cards are children of the centering object, tracked in mAvatarObjList in
 * left-to-right order. The card nearest the panel center is scaled to 1 and the others to 0.85.
 * mInDraging gates both the recycling and new click moves.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoleAvatarListUI : MonoBehaviour
{
    private const float KXSpacing = 300.0f;//热区和卡牌X方向的位置间隔距离
    /// <summary>
    /// This is the card width. The code uses 0.425 of it, which is 108.8, as half the width of a
    /// card scaled to 0.85 when testing edges.
    /// </summary>
    private const float KAvatarWeight = 256.0f;

    public UIScrollView m_scrollView;
    public UICenterOnChild m_centerOnChild;


    public GameObject m_roleAvatarFab;


    public int m_sex;

    /// <summary>
    /// Raised after the centering component finishes and the centered card has been scaled to full
    /// size.
    /// </summary>
    public VoidDelegate onMoveFinished;

    /// <summary>
    /// Cards ordered left to right by local x. Inserting only at the two ends keeps that order.
    /// </summary>
    private List<GameObject> mAvatarObjList;
    private Transform mTransform;
    private GameObject mCenteredObject;
    private List<string> mAvatarList;
    /// <summary>
    /// The card targeted by a click move, cleared when that move finishes.
    /// </summary>
    private GameObject mMoveItem;
    private bool mInDraging;

    private bool mStarted = false;

    void Awake()
    {
        // These are created in Awake so they exist before Start or any avatarList assignment. The
        // children of mTransform are the cards.
        mAvatarObjList = new List<GameObject>();
        mTransform = m_centerOnChild.transform;
    }
    // Use this for initialization
    void Start()
    {
        if (!mStarted)
        {
            m_scrollView.onDragStarted = OnPanelDragStarted;
            m_centerOnChild.onFinished = OnCenterOnChildFinished;

            // Registers the cards already placed in the scene. All later cards are made from the
            // prefab in LateUpdate.
            for (int i = 0; i < mTransform.childCount; i++)
            {
                Transform _child = mTransform.GetChild(i);
                UIEventListener.Get(_child.gameObject).onClick = OnRoleItemClick;
                mAvatarObjList.Add(_child.gameObject);
            }

            //初始化位置重复矫正
            for (int i = 0; i < mAvatarObjList.Count - 1; i++)
            {
                // Bubble sort by local x, so index 0 is the leftmost card. Hierarchy order need
                // not match screen order, and the edge tests rely on the two ends of the list.
                for (int j = 0; j < mAvatarObjList.Count - 1 - i; j++)
                {
                    if (mAvatarObjList[j].transform.localPosition.x > mAvatarObjList[j + 1].transform.localPosition.x)
                    {
                        GameObject _temp = mAvatarObjList[j];
                        mAvatarObjList[j] = mAvatarObjList[j + 1];
                        mAvatarObjList[j + 1] = _temp;
                    }
                }
            }


            // Marks the starting centered card so selectedAvatar works before any drag.
            // UpdateAvatarData fills names only if avatarList was already set; otherwise the
            // setter does it later.
            FouscClosestObj();
            UpdateAvatarData();

            mStarted = true;
        }
    }

    void LateUpdate()
    {

        if (mInDraging)
        {
            // The nearest card may change each frame, so scales are refreshed before the edge
            // checks.
            ResetTransForm();

            if (mAvatarObjList.Count > 1)
            {
                bool _isCreate = false;
                bool _isRemove = false;


                // The clip region holds center x, center y, width and height. For example, center
                // 0 with width 1280 gives edges at -640 and 640.
                float _minX = m_scrollView.panel.finalClipRegion.x - m_scrollView.panel.finalClipRegion.z / 2;
                float _maxX = m_scrollView.panel.finalClipRegion.x + m_scrollView.panel.finalClipRegion.z / 2;
                // This is the right edge a card placed one spacing left of the first card would
                // have. With the first card at -600: -600 - 300 + 108.8 = -791.2, which is left of
                // -640, so nothing is created. With the first card at -400 the result is -591.2,
                // so a card is added at -700.
                float _firstObjCenterPos = mAvatarObjList[0].transform.localPosition.x - KXSpacing + KAvatarWeight * 0.425f;
                float _lastObjCenterPos = mAvatarObjList[mAvatarObjList.Count - 1].transform.localPosition.x + KXSpacing - KAvatarWeight * 0.425f;

                // 创建的判断逻辑
                if (_firstObjCenterPos>_minX)
                {
                    _isCreate = true;

                    RoleAvatar _firstAvatar = mAvatarObjList[0].GetComponent<RoleAvatar>();

                    GameObject _newObj = NGUITools.AddChild(m_centerOnChild.gameObject, m_roleAvatarFab);
                    _newObj.transform.localPosition = new Vector3(mAvatarObjList[0].transform.localPosition.x - KXSpacing, 0, 0);
                    _newObj.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
                    // Both the card and its texture get the scroll view, so a drag that starts on
                    // either one moves the panel.
                    _newObj.GetComponent<UIDragScrollView>().scrollView = m_scrollView;

                    RoleAvatar _avatar = _newObj.GetComponent<RoleAvatar>();
                    // Takes the index before the old first card's index, wrapping around. For
                    // example, with 5 names, index 0 gives 4.
                    _avatar.avatarIndex = GetPreAvatarIndex(_firstAvatar.avatarIndex);
                    _avatar.avatarName = mAvatarList[_avatar.avatarIndex];
                    _avatar.onClick = OnRoleItemClick;
                    _avatar.mAvatarTexture.GetComponent<UIDragScrollView>().scrollView = m_scrollView; 
                    mAvatarObjList.Insert(0, _newObj);
                }

                // Mirror of the left-edge check. Fires when a card placed one spacing past the
                // last card would leave a gap before the right clip edge.
                if (_lastObjCenterPos < _maxX)
                {
                    _isRemove = true;

                    RoleAvatar _lastAvatar = mAvatarObjList[mAvatarObjList.Count - 1].GetComponent<RoleAvatar>();

                    GameObject _newObj = NGUITools.AddChild(m_centerOnChild.gameObject, m_roleAvatarFab);
                    _newObj.transform.localPosition = new Vector3(mAvatarObjList[mAvatarObjList.Count - 1].transform.localPosition.x + KXSpacing, 0, 0);
                    _newObj.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
                    _newObj.GetComponent<UIDragScrollView>().scrollView = m_scrollView;

                    RoleAvatar _avatar = _newObj.GetComponent<RoleAvatar>();
                    // For example, with 5 names, index 4 gives 0.
                    _avatar.avatarIndex = GetNextAvatarIndex(_lastAvatar.avatarIndex);
                    _avatar.avatarName = mAvatarList[_avatar.avatarIndex];
                    _avatar.onClick = OnRoleItemClick;
                    _avatar.mAvatarTexture.GetComponent<UIDragScrollView>().scrollView = m_scrollView; 

                    mAvatarObjList.Insert(mAvatarObjList.Count, _newObj);
                }

                

                // 有创建表示可能有两个物体超出屏幕显示范围，要先前面的超出边界，再判断后面的超出边界
                if (_isCreate)
                {
                    // If a card was also appended this frame, it is the one tested here. Its left
                    // edge equals the value that just tested below _maxX, so it stays.
                    GameObject _lastObj = mAvatarObjList[mAvatarObjList.Count-1];
                    // A card is dropped only once its left edge, x minus 108.8, is beyond the
                    // right clip edge, so it is fully out of view. At most one card per side is
                    // destroyed per frame.
                    if (_lastObj.transform.localPosition.x-KAvatarWeight*0.425f > _maxX)
                    {
                        mAvatarObjList.Remove(_lastObj);
                        Destroy(_lastObj);
                    }
                }

                // 另一侧边界的物体销毁的判断
                if (_isRemove)
                {
                    GameObject _firstObj = mAvatarObjList[0];
                    // Same test on the left side, using the card's right edge, x plus 108.8.
                    if (_firstObj.transform.localPosition.x+KAvatarWeight*0.425f < _minX)
                    {
                        mAvatarObjList.Remove(_firstObj);
                        Destroy(_firstObj);
                    }
                }
            }
        }
    }


    public string selectedAvatar
    {
        // Returns an empty string until a card has been centered.
        get { if (mCenteredObject != null)
              return mCenteredObject.GetComponent<RoleAvatar>().avatarName;
            return string.Empty;
        }
    }

    /// <summary>
    /// Cards without a name take the name at their list position. Named cards keep their index and
    /// refresh from the current list. The list therefore needs at least as many names as there are
    /// cards, and more names than any stored index.
    /// </summary>
    void UpdateAvatarData()
    {
        if (mAvatarList != null)
        {
            for (int i = 0; i < mAvatarObjList.Count; i++)
            {
                RoleAvatar _avatar = mAvatarObjList[i].GetComponent<RoleAvatar>();
                if (string.IsNullOrEmpty(_avatar.avatarName))
                {
                    _avatar.avatarIndex = i;
                    _avatar.avatarName = mAvatarList[i];
                }
                else
                {
                    _avatar.avatarName = mAvatarList[_avatar.avatarIndex];
                }
            }
        }
    }

    /// <summary>
    /// Returns 0 when no list is set. For example, with 3 names, 2 wraps to 0.
    /// </summary>
    private int GetNextAvatarIndex(int avatarIndex)
    {
        int _avatarIndex = 0;
        if (mAvatarList != null)
        {
            _avatarIndex = avatarIndex + 1;
            if (_avatarIndex >= mAvatarList.Count)
            {
                _avatarIndex = 0;
            }
        }
        return _avatarIndex;
    }

    /// <summary>
    /// Returns 0 when no list is set. For example, with 3 names, 0 wraps to 2.
    /// </summary>
    private int GetPreAvatarIndex(int avatarIndex)
    {
        int _avatarIndex = 0;
        if (mAvatarList != null)
        {
            _avatarIndex = avatarIndex - 1;
            if (_avatarIndex < 0)
            {
                _avatarIndex = mAvatarList.Count-1;
            }
        }
        return _avatarIndex;
    }
    public List<string> avatarList
    {
        set
        {
            // Before Start the list is only stored, and Start applies it through UpdateAvatarData.
            mAvatarList = value;
            if (mStarted)
            {
                UpdateAvatarData();
            }

        }
    }


    void OnCenterOnChildFinished()
    {
        mInDraging = false;
        // Ends the moving state and adopts the card the centering component settled on as the
        // selection.
        mCenteredObject = m_centerOnChild.centeredObject;

        mCenteredObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			
        if (onMoveFinished != null)
        {
            onMoveFinished ();
        }

    }

    void OnPanelDragStarted()
    {
        mInDraging = true;
    }
    void ResetTransForm()
    {
       
        // The previous card is shrunk only when the nearest card has changed, so the same card is
        // not resized back and forth.
        Transform first = FindClosestObj();
        
        if (mCenteredObject != null && first.gameObject != mCenteredObject)
        {
            mCenteredObject.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
        }
        
        mCenteredObject = first.gameObject;
        first.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        // When a click move's target has become the nearest card, the move ends early here instead
        // of waiting for the spring.
        if (mMoveItem != null && mCenteredObject == mMoveItem)
        {
            OnRoleMoveFinished();
        }
    }

    void FouscClosestObj()
    {
        Transform first = FindClosestObj();

        mCenteredObject = first.gameObject;
        first.localScale = new Vector3(1.0f, 1.0f, 1.0f);
    }

    /// <summary>
    /// Converts the clip center to world space and subtracts a tenth of momentumAmount times the
    /// current momentum as a predicted stopping point. It then returns the centering object's child
    /// nearest to that point. The scroll view's momentum is zeroed on every call. With no children
    /// it returns null, which callers dereference, so at least one card must exist.
    /// </summary>
    Transform FindClosestObj()
    {
        Vector4 _finalClipRegion = m_scrollView.panel.finalClipRegion;
        Transform _panelTransform = m_scrollView.panel.cachedTransform;
        Vector3 _panelCenter = _panelTransform.localPosition;
        _panelCenter.x += _finalClipRegion.x;
        _panelCenter.y += _finalClipRegion.y;
        _panelCenter = _panelTransform.parent.TransformPoint(_panelCenter);
        Vector3 _panelWorldCenterPosition = _panelCenter - m_scrollView.currentMomentum * (m_scrollView.momentumAmount * 0.1f);
        m_scrollView.currentMomentum = Vector3.zero;
      

        float _minDist = float.MaxValue;
        Transform _closestObject = null;
        Transform _parent = m_centerOnChild.transform;
        for (int i = 0, imax = _parent.childCount; i < imax; i++)
        {
            Transform _child = _parent.GetChild(i);
                
            // Squared distances give the same ordering as true distances, with no square root.
            float _sqrDist = Vector3.SqrMagnitude(_child.position - _panelWorldCenterPosition);

            if (_sqrDist < _minDist)
            {
                _minDist = _sqrDist;
                _closestObject = _child;
            }
        }
        return _closestObject;
    }


    void OnRoleItemClick(GameObject roleItem)
    {
        MoveToRoleItem(roleItem);
    }

    void MoveToRoleItem(GameObject roleItem)
    {
        // Ignored while a drag or move is running. The spring sends the panel to minus the card's
        // local position, which puts that card at the panel center. For example, a card at x = 300
        // moves the panel to -300.
        if (!mInDraging)
        {
            mMoveItem = roleItem;
            SpringPanel _springPanel = SpringPanel.Begin(m_scrollView.gameObject, -roleItem.transform.localPosition, 13f);
            _springPanel.onFinished = OnRoleMoveFinished;
            mInDraging = true;
        }
    }

    void OnRoleMoveFinished()
    {
        // Runs either when the spring ends or early from ResetTransForm, and hands final centering
        // back to the centering component.
        m_centerOnChild.Recenter();
        mMoveItem = null;
        mInDraging = false;
    }


    /// <summary>
    /// Steps to the neighbouring card in list order, which matches screen order. For example, with
    /// the centered card at index 2, Left targets index 1. At either end of the list nothing moves.
    /// </summary>
    public void MoveRole(MoveDirection direction)
    {
        if (mAvatarObjList != null&&mAvatarObjList.Count>0&& mCenteredObject!=null)
        {
            if (mAvatarObjList.Contains(mCenteredObject))
            {
                int _itemIndex = mAvatarObjList.IndexOf(mCenteredObject);
                int _moveIndex = -1;
                if (direction == MoveDirection.Left)
                {
                    _moveIndex = _itemIndex - 1;
                }
                else
                {
                    _moveIndex = _itemIndex + 1;
                }

                if (_moveIndex >= 0 && _moveIndex < mAvatarObjList.Count)
                {
                    GameObject _moveItem = mAvatarObjList[_moveIndex];
                    MoveToRoleItem(_moveItem);
                }
            }
        }
    }
}
