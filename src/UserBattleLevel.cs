/*
 * Tracks campaign progress: the newest unlocked level id, a star count per level, and the level
 * currently being fought. Levels are numbered from 1, sixteen per chapter, so id = (chapter - 1) *
 * 16 + index and starList[id - 1] holds that level's stars. SetBattleLevelFlag marks a fight,
 * UpdateBattleLevel records its result and BattleLevelFinished clears the mark. Init must run
 * first, because LoadLevelStar and UpdateBattleLevel use starList without a null check.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UserBattleLevel{

	public const int ChaptetLevelNum = 16;

	public int		currentLevelId;		// 玩家当前战役关卡解锁ID
	public List<int>	starList;	// 各个关卡获得的星级
	public List<string>	rewardFlagList;
	public bool		isBattle;		// 是否在战斗中
	public int		battleLevelId;	// 正在战斗的关卡ID

	public bool m_IsTaskOpen;

	public UserBattleLevel(){
	}

	public void Init(){
		currentLevelId = 0;
		starList = new List<int>();
		rewardFlagList = new List<string>();
		isBattle = false;
		battleLevelId = 0;
	}

	// 加载各关卡的星级
	public void LoadLevelStar(string[] starArray){
		starList.Clear();
		if (starArray != null && starArray.Length > 0)
		{
			for (int i = 0; i < starArray.Length; ++i)
				starList.Add (int.Parse(starArray[i]));
		}
	}

	// 计算各个章节的星级
	public int GetChapterStar(int chapterId){
		int chapterStarTotal = 0;
		if (starList != null && starList.Count > 0)
		{
			// Example: chapter 2 sums list indexes 16 to 31, which are level ids 17 to 32. Indexes
			// past the end of the list are skipped, so a partly played chapter sums only the
			// entries that exist.
			int startLevelIndex = (chapterId - 1) * ChaptetLevelNum;
			int maxLevelIndex = chapterId*ChaptetLevelNum;
			for (int i = startLevelIndex; i < maxLevelIndex; ++i)
			{
				if (i < starList.Count)
					chapterStarTotal += starList[i];
			}
		}

		return chapterStarTotal;
	}

	// 章节是否解锁
	public bool CheckChapterLock(int chapterId){
		// Returns true for locked. Chapter 2 opens once currentLevelId is above 16, that is, once
		// level 17 is unlocked.
		if ((chapterId - 1) * ChaptetLevelNum < currentLevelId)
			return false;
		return true;
	}

	// 获取关卡的星级
	public int GetLevelStar(int chapterId, int levelIndex){
		// Example: chapter 1, index 3 gives id 3, which reads starList[2]. The method returns 0
		// when the list holds fewer than id entries.
		int levelId = (chapterId - 1)*ChaptetLevelNum + levelIndex;
		if (starList != null && starList.Count >= levelId)
			return starList[levelId - 1];
		return 0;
	}

	// 检测关卡是否解锁
	public bool CheckLevelLock(int chapterId, int levelIndex){
		int levelId = (chapterId - 1)*ChaptetLevelNum + levelIndex;
		// Returns true for locked. Every id up to and including currentLevelId is open, so
		// currentLevelId is the newest playable level.
		if (levelId <= currentLevelId)
			return false;
		return true;
	}

	// 设置战斗中的关卡
	public void SetBattleLevelFlag(bool battleFlag, int levelId){
		isBattle = battleFlag;
		battleLevelId = levelId;
	}

	// 战斗结束，清空战斗中的关卡
	public void BattleLevelFinished(){
		isBattle = false;
		battleLevelId = 0;
	}

	// 战斗结果，更新挑战状态
	public void UpdateBattleLevel(int star){
		if (isBattle)
		{
			// The frontier moves only when the fought level is the current one and at least one
			// star was earned. Replaying an older level never moves it.
			if (battleLevelId == currentLevelId)
			{
				if (star > 0)
					currentLevelId ++;
			}
			// An existing entry is overwritten, even with a lower star count. Otherwise the value
			// is appended, which lands at index battleLevelId - 1 only if the list is exactly
			// battleLevelId - 1 long.
			if (starList.Count >= battleLevelId)
				starList[battleLevelId - 1] = star;
			else
				starList.Add(star);
		}

	}
}
