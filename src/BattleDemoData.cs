/// <summary>
/// Maps a skill count to a story id using two parallel array pairs, one for before and one for
/// after the battle, chosen by end; the first match wins and -1 means no story.
/// </summary>
public class BattleDemoData :UnityEngine.MonoBehaviour{

	public int[] m_demoSkillOrder;
	public int[] m_beforStoryId;
	public int[] m_beforSkillCout;
	
	public int[] m_affertStoryId;
	public int[] m_affertSkillCout;
	
	public int GetStory(bool end , int skillCount){
		
		int storyId = -1;
		
		
		if(!end){
			for(int i = 0; i <	m_beforSkillCout.Length; i ++){
				if(skillCount == m_beforSkillCout[i]){
					storyId = m_beforStoryId[i];
					break;
				}
			}		
		}else{
			for(int i = 0; i < m_affertSkillCout.Length; i ++){
				if(skillCount == m_affertSkillCout[i]){
					storyId = m_affertStoryId[i];
					break;
				}
			}		
		}
		
		return storyId;
	}
}
