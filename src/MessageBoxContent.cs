/*
 * Turns server result codes and in-game situations into prompt text and shows it through the
 * single message tip held by CommonUIManager. Every Show method writes _title and _message,
 * assigns the tip's onConfirm (and in one case onCancel), then calls Show, so whichever method ran
 * last decides what the buttons do. The int overload of AnalyzeErrorResCode converts to
 * SERVER_RESCODE and falls into the enum switch. That switch routes each code either to a plain
 * sentence notice or to a "{0}不足" resource notice. The energy flow chains two prompts: confirming
 * the shortage prompt waits one frame, then opens the purchase prompt, whose confirm sends the buy
 * request.
 */
using UnityEngine;
using System.Collections;

// 公用的消息窗体
public class MessageBoxContent : MonoBehaviour {
    /// <summary>
    /// Holds only the text of the latest call; each Show method overwrites both fields before
    /// passing them to the tip, so nothing carries over between prompts.
    /// </summary>
    private string _title = string.Empty;
    private string _message = string.Empty;

    /// <summary>
    /// 分析报错消息
    /// </summary>
    public void AnalyzeErrorResCode(SERVER_RESCODE type, VoidDelegate onDelegate = null) {
        string title = string.Empty;
        // Every case sets the text and picks one of two helpers: resource codes go to
        // ShowResNotEnoughMessage with a bare resource name, and all others go to
        // ShowNotEnoughMessage with a full sentence. onDelegate is forwarded unchanged, so null
        // keeps the helper's empty confirm handler.
        switch (type) {
            case SERVER_RESCODE.RE_DB_ERR:
                title = "数据错误！";
                ShowNotEnoughMessage(title, onDelegate);
                break;
            case SERVER_RESCODE.RE_DB_CLIENT_ERR:
                title = "客户端数据错误！";
                ShowNotEnoughMessage(title, onDelegate);
                break;
            case SERVER_RESCODE.RE_DB_SERVER_ERR:
                title = "服务器数据错误！";
                ShowNotEnoughMessage(title, onDelegate);
                break;
            case SERVER_RESCODE.RE_CRYSTAL_NO_ENOUTH:
                // The resource names for crystal to titanium come from the string table, while diamonds and
                // energy use literals. Changing a table entry changes the prompt text.
                title = ResStrData.GetString(ResStr_Index.ST_RES_CRYSTAL);
                ShowResNotEnoughMessage(title, onDelegate);
                break;
            case SERVER_RESCODE.RE_IRONORE_NO_ENOUTH:
                title = ResStrData.GetString(ResStr_Index.ST_RES_IRON);
                ShowResNotEnoughMessage(title, onDelegate);
                break;
            case SERVER_RESCODE.RE_OIL_NO_ENOUTH:
                title = ResStrData.GetString(ResStr_Index.ST_RES_OIL);
                ShowResNotEnoughMessage(title, onDelegate);
                break;
            case SERVER_RESCODE.RE_LEADORE_NO_ENOUTH:
                title = ResStrData.GetString(ResStr_Index.ST_RES_LEAD);
                ShowResNotEnoughMessage(title, onDelegate);
                break;
            case SERVER_RESCODE.RE_TITANIUM_NO_ENOUTH:
                title = ResStrData.GetString(ResStr_Index.ST_RES_TITANIUM);
                ShowResNotEnoughMessage(title, onDelegate);
                break;
            case SERVER_RESCODE.RE_GOLD_NO_ENOUTH:
                title = "钻石";
                ShowResNotEnoughMessage(title, onDelegate);
                break;
            case SERVER_RESCODE.RE_ENERGY_NO_ENOUTH:
                title = "能量";
                ShowResNotEnoughMessage(title, onDelegate);
                break;
            case SERVER_RESCODE.RE_ROLE_RANK_NO_ENOUTH:
                title = "角色等级不够！";
                ShowNotEnoughMessage(title, onDelegate);
                break;
            case SERVER_RESCODE.RE_ROLE_EXP_NO_ENOUTH:
                title = "角色经验不够！";
                ShowNotEnoughMessage(title, onDelegate);
                break;
            case SERVER_RESCODE.RE_VIP_NO_ENOUTH:
                title = "VIP等级不够！";
                ShowNotEnoughMessage(title, onDelegate);
                break;
            case SERVER_RESCODE.RE_FC_NO_ENOUTH:
                title = "战斗力不够！";
                ShowNotEnoughMessage(title, onDelegate);
                break;
            case SERVER_RESCODE.RE_TROOPS_NO_ENOUTH:
                title = "带兵数量不够！";
                ShowNotEnoughMessage(title, onDelegate);
                break;
            case SERVER_RESCODE.RE_UPGRADE_UNFINISHED:
                title = "升级时间未到！";
                ShowNotEnoughMessage(title, onDelegate);
                break;
            case SERVER_RESCODE.RE_CONTROL_CENTER_NO_ENOUTH:
                title = "指挥中心等级不够！";
                ShowNotEnoughMessage(title, onDelegate);
                break;
            case SERVER_RESCODE.RE_SCIENTIFIC_CENTER_NO_ENOUTH:
                title = "科研中心等级不够！";
                ShowNotEnoughMessage(title, onDelegate);
                break;
            case SERVER_RESCODE.RE_WAREHOUSE_NO_ENOUTH:
                title = "仓库等级不够！";
                ShowNotEnoughMessage(title, onDelegate);
                break;
            case SERVER_RESCODE.RE_TANK_FACTORY_NO_ENOUTH:
                title = "坦克工厂等级不够！";
                ShowNotEnoughMessage(title, onDelegate);
                break;
            case SERVER_RESCODE.RE_RESEARCH_ON_PRO:
                title = "科技中心科技正在升级中！";
                ShowNotEnoughMessage(title, onDelegate);
                break;
            case SERVER_RESCODE.RE_CONF_ERROR:
                title = "数据表错误！";
                ShowNotEnoughMessage(title, onDelegate);
                break;
            case SERVER_RESCODE.RE_TIME_NOT_ARRIVE:
                title = "时间未达到！";
                ShowNotEnoughMessage(title, onDelegate);
                break;
            case SERVER_RESCODE.RE_NO_PRO_GROUP:
                title = "没有处理队列！";
                ShowNotEnoughMessage(title, onDelegate);
                break;
            case SERVER_RESCODE.RE_PRO_GROUP_NOT_BEGIN:
                title = "处理队列尚未开始！";
                ShowNotEnoughMessage(title, onDelegate);
                break;
            case SERVER_RESCODE.RE_TROOPS_OUT:
                title = "队列不存在！";
                ShowNotEnoughMessage(title, onDelegate);
                break;
            case SERVER_RESCODE.RE_USER_NO_ONLINE:
                title = "角色不在线！";
                ShowNotEnoughMessage(title, onDelegate);
                break;
            case SERVER_RESCODE.RE_PHYSICAL_NO_ENOUTH:
                title = "体力不够！";
                ShowNotEnoughMessage(title, onDelegate);
                break;
            case SERVER_RESCODE.RE_ITEMS_SPECIFIED_NOT_EXIST:
                title = "指定物品不存在！";
                ShowNotEnoughMessage(title, onDelegate);
                break;
            case SERVER_RESCODE.RE_ITEMS_SPECIFIED_LESS_THAN:
                title = "指定物品数量不足！";
                ShowNotEnoughMessage(title, onDelegate);
                break;
            case SERVER_RESCODE.RE_ITEMS_SPECIFIED_EXCEEDS_LIMIT:
                title = "指定物品超过上限！";
                ShowNotEnoughMessage(title, onDelegate);
                break;
            case SERVER_RESCODE.RE_ITEMS_USE_UNABLE:
                title = "物品不能使用！";
                ShowNotEnoughMessage(title, onDelegate);
                break;
            case SERVER_RESCODE.RE_ITEMS_USE_FAIL:
                title = "物品使用失败！";
                ShowNotEnoughMessage(title, onDelegate);
                break;

            case SERVER_RESCODE.RE_MAP_COORDINATE_INVALID:
                title = "坐标点无效！";
                ShowNotEnoughMessage(title, onDelegate);
                break;
            case SERVER_RESCODE.RE_MAP_COORDINATE_OCCUPIED:
                title = "坐标点被占用！";
                ShowNotEnoughMessage(title, onDelegate);
                break;
            case SERVER_RESCODE.RE_MAP_NO_SPACE:
                title = "服务器地图无空闲坐标！";
                ShowNotEnoughMessage(title, onDelegate);
                break;
            case SERVER_RESCODE.RE_LEADORE_UP_FALSE:
                title = "统帅书升级失败！";
                ShowNotEnoughMessage(title, onDelegate);
                break;
            case SERVER_RESCODE.RE_PLAYER_DEFEND:
                title = "玩家处于保护状态！";
                ShowNotEnoughMessage(title, onDelegate);
                break;
            case SERVER_RESCODE.RE_RESOURCE_OCCUPIED:
                title = "资源点被占领！";
                ShowNotEnoughMessage(title, onDelegate);
                break;
            case SERVER_RESCODE.RE_LEGION_HAVE:
                title = "已经有军团！";
                ShowNotEnoughMessage(title, onDelegate);
                break;
            case SERVER_RESCODE.RE_LEGION_NOTHAVE:
                title = "没有军团！";
                ShowNotEnoughMessage(title, onDelegate);
                break;
            case SERVER_RESCODE.RE_LEGION_NOTAPPLIST:
                title = "没有军团申请列表！";
                ShowNotEnoughMessage(title, onDelegate);
                break;
            case SERVER_RESCODE.RE_LEGION_COND_NOTEP:
                title = "军团申请条件不满足！";
                ShowNotEnoughMessage(title, onDelegate);
                break;
            case SERVER_RESCODE.RE_LEGION_NOT_AUTHORITY:
                title = "没有军团相应的权限！";
                ShowNotEnoughMessage(title, onDelegate);
                break;
            case SERVER_RESCODE.RE_LEGION_NO_LEADER:
                title = "不是军团长！";
                ShowNotEnoughMessage(title, onDelegate);
                break;
            case SERVER_RESCODE.RE_LEGION_HAVE_PROMOTION:
                title = "已经提拔，重复提拔！";
                ShowNotEnoughMessage(title, onDelegate);
                break;
            case SERVER_RESCODE.RE_LEGION_NO_USERID:
                title = "没有那个玩家！";
                ShowNotEnoughMessage(title, onDelegate);
                break;
            case SERVER_RESCODE.RE_USER_ONLOAD:
                title = "玩家在加载中！";
                ShowNotEnoughMessage(title, onDelegate);
                break;
            case SERVER_RESCODE.RE_USER_NAME_REPEART:
                title = "名字重复！";
                ShowNotEnoughMessage(title, onDelegate);
                break;
            case SERVER_RESCODE.RE_NO_ROLENAME:
                title = "没有这个角色名字！";
                ShowNotEnoughMessage(title, onDelegate);
                break;
            // Codes without a case show their integer value after the prefix, e.g. a code whose
            // value is 57 shows "错误码：57", so new server codes still produce a visible notice.
            default:
                title = "错误码：" + (int)type;
                ShowNotEnoughMessage(title, onDelegate);
                break;
        }
    }

    /// <summary>
    /// Entry point for raw integers. The conversion is done by Util.ConvertIntToSERVER_RESCODE; any
    /// value that ends up without a case lands in the default branch above.
    /// </summary>
    public void AnalyzeErrorResCode(int rescode, VoidDelegate onDelegate = null) {
        SERVER_RESCODE resCode = Util.ConvertIntToSERVER_RESCODE(rescode);
        AnalyzeErrorResCode(resCode, onDelegate);
    }

    /// <summary>
    /// One-button notice whose body is the given sentence under a fixed heading. A null delegate is
    /// replaced by the empty handler, so a callback left on the shared tip by an earlier prompt is
    /// not run again.
    /// </summary>
    public void ShowNotEnoughMessage(string title, VoidDelegate onDelegate = null) {
        _title = "提  示";
        _message = title;

        if (onDelegate == null) {
            CommonUIManager.Instance.m_messageTip.onConfirm = OnShowNotEnoughMessageConfirm;
        } else {
            CommonUIManager.Instance.m_messageTip.onConfirm = onDelegate;
        }

        // One-button notices pass an empty second label; two-button prompts elsewhere pass a
        // cancel label instead.
        CommonUIManager.Instance.m_messageTip.Show(_title, _message, "确  定", string.Empty, true);
    }

    /// <summary>
    /// Does nothing; serves as the default confirm for plain notices and for the troop-return
    /// notice, so confirming only closes the tip.
    /// </summary>
    private void OnShowNotEnoughMessageConfirm() {
    }

    /// <summary>
    /// Both delegates are assigned exactly as given, null included. This is the only method here
    /// that assigns onCancel; the others leave whatever cancel handler the tip already holds.
    /// </summary>
    public void ShowNorlmalTipMessage(string title, VoidDelegate onConfirm, VoidDelegate onCancel) {
        _title = "提  示";
        _message = title;

        CommonUIManager.Instance.m_messageTip.onConfirm = onConfirm;
        CommonUIManager.Instance.m_messageTip.onCancel = onCancel;
        CommonUIManager.Instance.m_messageTip.Show(_title, _message, "确  定", "取  消", true);
    }

    /// <summary>
    /// Unlike ShowNotEnoughMessage, onDelegate has no default and must be passed, though null is
    /// still handled.
    /// </summary>
    public void ShowResNotEnoughMessage(string title, VoidDelegate onDelegate) {
        _title = "提  示";
        // Appends 不足 to the resource name, e.g. "能量" becomes "能量不足".
        _message = string.Format("{0}不足", title);

        if (onDelegate == null) {
            CommonUIManager.Instance.m_messageTip.onConfirm = OnShowResNotEnoughMessageConfirm;
        } else {
            CommonUIManager.Instance.m_messageTip.onConfirm = onDelegate;
        }

        CommonUIManager.Instance.m_messageTip.Show(_title, _message, "确  定", string.Empty, true);
    }

    /// <summary>
    /// Empty default confirm for resource notices.
    /// </summary>
    private void OnShowResNotEnoughMessageConfirm() {
    }

    /// <summary>
    /// Two-button prompt; confirm is assigned directly with no null substitution.
    /// </summary>
    public void ShowBuildCancel(VoidDelegate confirm) {
        _title = "提  示";
        _message = "取消队列只返回部分资源，确定取消吗？";

        CommonUIManager.Instance.m_messageTip.onConfirm = confirm;
        CommonUIManager.Instance.m_messageTip.Show(_title, _message, "确 定", "取 消", true);
    }

    public void ShowNoneTankInFormation(VoidDelegate confirm = null) {
        _title = "提  示";
        _message = "没有坦克上阵，请上阵坦克！";

        // A null confirm is stored as is here, unlike ShowNotEnoughMessage, which swaps in an
        // empty handler.
        CommonUIManager.Instance.m_messageTip.onConfirm = confirm;
        CommonUIManager.Instance.m_messageTip.Show(_title, _message, "确 定", string.Empty, true);
    }

    public void ShowQueueOver(VoidDelegate confirm = null) {
        _title = "提  示";
        _message = "等级队列已满请升级vip等级";

        CommonUIManager.Instance.m_messageTip.onConfirm = confirm;
        CommonUIManager.Instance.m_messageTip.Show(_title, _message, "确 定", string.Empty, true);
    }

    /// <summary>
    /// onConfirm is set to an empty handler, so pressing confirm does nothing beyond closing the
    /// notice.
    /// </summary>
    public void ShowTankQueueBackMessage() {
        _title = "提  示";
        _message = "部队已经返回！";

        CommonUIManager.Instance.m_messageTip.onConfirm = OnShowNotEnoughMessageConfirm;
        CommonUIManager.Instance.m_messageTip.Show(_title, _message, "确 定", string.Empty, true);
    }

    public void ShowTankCollectOverMessage(VoidDelegate confirm) {
        _title = "提  示";
        _message = "资源尚未采集结束是否直接返回！";

        CommonUIManager.Instance.m_messageTip.onConfirm = confirm;
        CommonUIManager.Instance.m_messageTip.Show(_title, _message, "确 定", "取 消", true);
    }

    /// <summary>
    /// Compares the current diamond count (read from gold) with needGold. With enough diamonds it
    /// asks for confirmation. Otherwise it opens MenuUIControl's buy tip with both numbers, and
    /// confirm is neither assigned nor called. Example: need 30, hold 50 gives "花费30钻石加速？"; need
    /// 30, hold 20 opens the buy tip. Equal amounts take the prompt branch.
    /// </summary>
    public void ShowGoldSpeedUpAutoCheck(int needGold, VoidDelegate confirm) {
        long goldCount = User.m_resource.gold.currentValue;

        if (goldCount >= needGold) {
            _title = "提  示";
            _message = string.Format("花费{0}钻石加速？", needGold);
            CommonUIManager.Instance.m_messageTip.onConfirm = confirm;
            CommonUIManager.Instance.m_messageTip.Show(_title, _message, "确 定", "取 消", true);
        } else {
            MenuUIControl.Instance.ShowBuyGoldTip(needGold, goldCount);
        }
    }

    /// <summary>
    /// 时间加速确认
    /// </summary>
    public void ShowGoldSpeedUpMessage(int remainTime, VoidDelegate confirm) {
        // Cost is derived from the remaining time by ConvertUtil.ConvertTimeToGold. There is no
        // balance check here, unlike ShowGoldSpeedUpAutoCheck.
        int needGold = ConvertUtil.ConvertTimeToGold(remainTime);
        _title = "提  示";
        _message = string.Format("花费{0}钻石加速？", needGold);

        CommonUIManager.Instance.m_messageTip.onConfirm = confirm;
        CommonUIManager.Instance.m_messageTip.Show(_title, _message, "确 定", "取 消", true);
    }

    /// <summary>
    /// 钻石不足提示
    /// </summary>
    public void ShowGoldNotEnoughMessage(int needGold) {
        _title = "提  示";
        // Shortfall is needGold minus the current count, e.g. needing 100 while holding 40 shows
        // 40 owned and 60 to buy. If the player already holds enough, the second number is zero or
        // negative.
        _message = string.Format("您拥有{0}个钻石，还需要购买{1}个钻石，是否购买？", User.m_resource.gold.currentValue, (needGold - User.m_resource.gold.currentValue));

        // Confirm uses the empty handler, so accepting only closes the tip.
        CommonUIManager.Instance.m_messageTip.onConfirm = OnShowGoldNotEnoughConfirm;
        CommonUIManager.Instance.m_messageTip.Show(_title, _message, "确 定", "取 消", true);
    }

    private void OnShowGoldNotEnoughConfirm() {
    }

    public void ShowNoneTankMessage() {
        _title = "提  示";
        _message = string.Format("您没有坦克了，请尝试维修坦克或生产坦克！");

        CommonUIManager.Instance.m_messageTip.onConfirm = OnShowGoldNotEnoughConfirm;
        // Reuses the empty gold handler as its confirm and calls a Show overload without a cancel
        // label.
        CommonUIManager.Instance.m_messageTip.Show(_title, _message, "确 定", true);
    }

    #region 能量系统
    public void ShowEneryBuyMessage(VoidDelegate ondele) {
        // Price rises by 5 for each purchase already made: buyPhysical 0 costs 5, and 2 costs 15.
        // The price is fixed when the prompt opens, not when it is confirmed.
        int needGold = 5 * (User.m_playerInfo.buyPhysical + 1);
        _title = "提  示";
        _message = string.Format("是否花费{0}钻石购买5点能量?", needGold);

        CommonUIManager.Instance.m_messageTip.onConfirm = ondele;
        CommonUIManager.Instance.m_messageTip.Show(_title, _message, "确 定", "取 消", true);
    }

    public void ShowEnegyEnoughMessage() {
        _title = "提  示";
        _message = "能量不足，是否购买能量?";

        // Confirming leads on to the purchase prompt instead of closing the flow.
        CommonUIManager.Instance.m_messageTip.onConfirm = OnEnegyConfirm;
        CommonUIManager.Instance.m_messageTip.Show(_title, _message, "确  定", "取  消", true);
    }

    private void OnEnegyConfirm() {
        // Started by name, so it runs on this component and can be stopped with
        // StopCoroutine("DelayFuction"). The purchase prompt then reassigns onConfirm and calls
        // Show after this confirm callback has returned, not inside it.
        StartCoroutine("DelayFuction");
    }

    IEnumerator DelayFuction() {
        yield return null;
        ShowEneryBuyMessage(OnEnegyNetConfirm);
    }

    private void OnEnegyNetConfirm() {
        // Only this second confirm sends the buy request.
        NetManager.Instance.TaskArmyNet.BuyPhysical();
    }
    #endregion
}
