/*
 * Per-user battle options (camera mode and auto skill use) kept as ints under user config keys.
 * Init zeroes them. LoadSetting overrides them only when "BattleCamera" is non-empty, and then
 * "BattleAutoSkill" must parse as an int too.
 */
using UnityEngine;

public class UserBattleConfigData {


	public int m_cameraConfig;
	public int m_autoUseSkill;

	public void Init(){
		m_cameraConfig = 0;
		m_autoUseSkill = 0;
	}

	public void SaveSetting(){
		FileManager.SetUserConfig("" +  m_cameraConfig,"BattleCamera");
		FileManager.SetUserConfig("" +  m_autoUseSkill,"BattleAutoSkill");
	}
	
	public void LoadSetting(){
		string battleCamera = FileManager.GetUserConfig("BattleCamera");
		if(!string.IsNullOrEmpty(battleCamera))
		{
			string battleAutoUseSkill = FileManager.GetUserConfig("BattleAutoSkill");
			
			m_cameraConfig = int.Parse(battleCamera);
			m_autoUseSkill = int.Parse(battleAutoUseSkill);
			
		}
	}
	

	


}
