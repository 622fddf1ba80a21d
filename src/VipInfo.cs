/*
 * Holds one VIP tier's settings as plain serializable fields, so Unity can store and edit a list
 * of them on VipConfig; VipConfig and VipUI compare gold totals against needGold.
 */
using UnityEngine;

[System.Serializable]
public class VipInfo
{
	public int vipIndex;
	public string vipName;
	public int needGold;
	public int runQueue;
	public int waitQueue;
	public int buyEnergyNum;
	public int buildingNum;
	public int battleTroops;
	public int resetLevelNum;
	public int buyMilitaryNum;
	public int addLevelExp;
	public int strengthenSuccessRate;
	public int createTankSpeed;
	public int refitTankSpeed;
	public int researchRate;
	public int commandSuccessRate;
	public int marchSpeed;
	public int resourceStorage;
	public string other1;
	public string other2;
}
