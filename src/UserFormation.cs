/*
 * Holds a user's formation choice: its id, a semicolon-separated battle group of tank ids and a
 * cost time. It parses the battle group into a long array the first time that array is read and
 * counts the filled slots.
 */
using System;
using UnityEngine;

public class UserFormation
{
	private int mFormationId;
	
	// Don't Serializ
	private FormationInfo mFormationInfo;
	
	private string mBattleGroup;
	private int[] mActiveSequence;
	private long[] mBattleTankIds;
	private int mBattleTankCount;
    private int m_costTime;
	
	public UserFormation ()
	{
	}

	public int formationId
	{
		get
		{
			return mFormationId;
		}
		set 
		{
			mFormationId = value;
			// Clear Cache if formationId changed
			mFormationInfo = null;
		}
	}
	
	public FormationInfo formationInfo
	{
		get
		{
			if (mFormationInfo != null)
			{
				if (mFormationInfo.formationId != formationId)
				{
				}
			}
			return mFormationInfo;
		}
	}
	
	public string battleGroup
	{
		get 
		{
			return mBattleGroup;
		}
		set 
		{
			mBattleGroup = value;
			// Clear Cache
			mBattleTankIds = null;
		}
	}

    public int costTime
    {
        get
        {
            return m_costTime;
        }
        set
        {
            m_costTime = value;
        }
    }
	
	public long[] battleTankIds
	{
		get
		{
			if (mBattleTankIds == null || mBattleTankIds.Length == 0)
			{
				if (string.IsNullOrEmpty(battleGroup))
				{
					return null;
				}
				int cnt = 0;
				string bg = battleGroup;
				if (bg.Substring(bg.Length - 1) == ";")
				{
					bg = bg.Substring(0, bg.Length - 1);
				}
				// Split string array
				string[] bgStr = bg.Split(new Char[]{';'});
				// Empty slots become -1 and are not counted. For example, "11;;12;" gives
				// {11,-1,12} with a count of 2.
				mBattleTankIds = new long[bgStr.Length];
				for (int m=0; m < bgStr.Length; m++)
				{
					if (string.IsNullOrEmpty(bgStr[m]))
					{
						mBattleTankIds[m] = -1;
					}
					else
					{
						++cnt;
						mBattleTankIds[m] = System.Convert.ToInt64(bgStr[m]);
					}
				}
				mBattleTankCount = cnt;
			}
			return mBattleTankIds;
		}
	}
	
	/// <summary>
	/// Set only while battleTankIds parses, so it is 0 until that property has been read.
	/// </summary>
	public int battleTankCount
	{
		get
		{
			return mBattleTankCount;
		}
	}
}
