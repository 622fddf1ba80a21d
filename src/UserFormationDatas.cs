/*
 * Keeps user formations in a list that Init creates. The list is filled once from prefabs under
 * Resources/Formation/User or through AddUserFormation, and searched by formation id or by
 * formation index. It also holds the current battle and guard formations as plain references.
 * Removing a tank rewrites the battleGroup string of each formation whose battleTankIds contain
 * it. Init must run before loading, adding or index lookups, and again after ClearData, which
 * leaves the list null.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
public class UserFormationDatas {

    IList<UserFormation> mUserFormationList;
    UserFormation mCurrentBattleFormation;
    UserFormation mGuardBattleFormation;
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        mUserFormationList = new List<UserFormation>();
    }
    /// <summary>
    /// 加载本地方阵数据
    /// </summary>
    public void LoadLocalUserFormationData()
    {
        // Loading happens only while the list is empty, so repeated calls add no duplicates, but
        // entries added earlier by AddUserFormation make it skip loading entirely.
        if (mUserFormationList.Count <= 0)
        {
            //加载本地的方阵文件
            Object[] objs = Resources.LoadAll("Formation/User");
            if (objs != null && objs.Length > 0)
            {
                for (int i = 0; i < objs.Length; i++)
                {
                    GameObject obj = objs[i] as GameObject;
                    // Only the formation id is copied from each prefab's TestUserFormation
                    // component; every other UserFormation field keeps its default.
                    TestUserFormation testUserFormation = obj.GetComponent<TestUserFormation>();

                    UserFormation userFormation = new UserFormation();

                    userFormation.formationId = testUserFormation.mFormationId;

                    mUserFormationList.Add(userFormation);
                }
            }
        }
    }
    /// <summary>
    /// 清除数据
    /// </summary>
    public void ClearData()
    {
        if (mUserFormationList != null)
        {
            mUserFormationList.Clear();
            mUserFormationList = null;
        }
    }

    public IList<UserFormation> userFormationList
    {
        // Null after ClearData until Init runs again.
        get { return mUserFormationList; }
    }

    /// <summary>
    /// Linear search that returns the first entry with a matching formationId, or null when the
    /// list is null or nothing matches.
    /// </summary>
    public UserFormation GetUserFormation(int formationId)
    {
        if (userFormationList != null)
        {
            foreach (UserFormation item in userFormationList)
            {
                if (item.formationId == formationId)
                {
                    return item;
                }
            }
        }

        return null;
    }
    /// <summary>
    /// 当前战斗方阵
    /// </summary>
    public UserFormation currentBattleFormation
    {
        get { return mCurrentBattleFormation; }
        set { mCurrentBattleFormation = value; }
    }
    /// <summary>
    /// 当前防守战斗方阵
    /// </summary>
    public UserFormation guardBattleFormation
    {
        get { return mGuardBattleFormation; }
        set { mGuardBattleFormation = value; }
    }
    /// <summary>
    /// 根据编队索引添加编队信息
    /// </summary>
    /// <param name="formationInfo"></param>
    public void AddUserFormation(FormationInfo formationInfo)
    {
        // Entries without a formationInfo are ignored by this duplicate check; for example, with
        // one stored entry at index 2, adding info with index 2 counts 1 and nothing is added.
        int totalIndex = userFormationList.Where<UserFormation>(f => (f.formationInfo != null && f.formationInfo.formationIndex == formationInfo.formationIndex)).Count<UserFormation>();

        if (totalIndex <= 0)
        {
            UserFormation userFormation = new UserFormation();
            userFormation.formationId = formationInfo.formationId;
            userFormationList.Add(userFormation);
        }
    }
    /// <summary>
    /// 根据编队索引获取编队信息
    /// </summary>
    /// <param name="formationIndex"></param>
    /// <returns></returns>
    public UserFormation GetUserFormationByIndex(int formationIndex)
    {
        // Returns the first entry whose formationInfo has this index, or null; unlike
        // GetUserFormation it does not check the list for null.
        List<UserFormation> list = userFormationList.Where<UserFormation>(f => (f.formationInfo != null && f.formationInfo.formationIndex == formationIndex)).ToList<UserFormation>();

        if (list != null && list.Count > 0)
            return list[0];

        return null;
    }


    public void RemoveTankFromFormation(long tankId)
    {
        if (userFormationList != null && userFormationList.Count > 0)
        {
            foreach (var item in userFormationList)
            {
                // The array is cast to IList<long> so Contains can be used without a loop.
                if (item.battleTankIds != null && item.battleTankIds.Length > 0 && ((IList<long>)item.battleTankIds).Contains(tankId))
                {
                    // Rebuilds the group string keeping every slot; the removed tank and the
                    // empty slots (-1) leave empty entries, so the other tanks keep their positions.
                    string tankIds = string.Empty;
                    for (int j = 0; j < item.battleTankIds.Length; j++)
                    {
                        
                        // Example: battleTankIds {5, -1, 7} with tankId 7 gives "5;" then "5;;"
                        // then "5;;;", so the string always holds one separator per slot.
                        if (item.battleTankIds[j] != tankId && item.battleTankIds[j] != -1)
                        {
                            tankIds += item.battleTankIds[j] + ";";
                        }
                        else
                        {
                            tankIds += ";";
                        }
                    }
                    // The loop continues after a match, so a tank placed in several formations is
                    // removed from each of them.
                    item.battleGroup = tankIds;
                }
            }
        }
    }
}
