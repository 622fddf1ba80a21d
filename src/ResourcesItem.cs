/*
 * Shows one resource line of a battle report: the name and amount, with a sign chosen by the
 * battle's vict_type, plus an icon for the resource type.
 */
using UnityEngine;

public class ResourcesItem : MonoBehaviour {

    public UISprite m_SpriteIcon;
    public UILabel m_NameCount;
    

	// Use this for initialization
	void Start () {
	
	}
    
    MailResouces _mailRes;
    int _result;

    public void InitData(int result,MailResouces mailRes)
    {
        _result = result;
        _mailRes = mailRes;
        Init();
    }

    void Init()
    {
        // Outpost results format the amount with a plus sign and garrison results with a minus
        // sign, each behind its own NGUI colour tag. Any other value leaves the label as it was.
        switch (_result)
        {
            case MailMap.VIC_INFO_OUTPOST_WIN:
            case MailMap.VIC_INFO_OUTPOST_LOSE:
                m_NameCount.text = string.Format("[FFFFFF]{0} [31F805]+{1}", TGConfig.GetResNameByType(_mailRes.resType), _mailRes.value);
                break;
            case MailMap.VIC_INFO_GARRISON_WIN:
            case MailMap.VIC_INFO_GARRISON_LOSE:
                m_NameCount.text = string.Format("[FFFFFF]{0} [E31116]-{1}", TGConfig.GetResNameByType(_mailRes.resType), _mailRes.value);
                break;
        }

        // The icon is set for every result value, including values that left the text unchanged.
        NGUIAltasManager.Instance.SetSprite(ref m_SpriteIcon, NGUIAltasManager.IconType.Resources, UITools.GetNguiAtlasResourecsSpriteName(_mailRes.resType));
    }
}
