/*
 * Keeps building notices in a list owned by a lazily created singleton. Notices are added one at a
 * time or parsed from a JSON array. Each element's template_id, level and type fields become one
 * Notice_Building. The list only grows until ClearBuildingNotice empties it. The property returns
 * the live list itself, not a copy.
 */
using System.Collections.Generic;
using LitJson;

public class Notice_Building
{
    public int template_id;
    public int level;
    public int status;
}
    
public class MessageUtil
{
    private List<Notice_Building> _NoticeBuildingList = new List<Notice_Building>();

    private static MessageUtil instance = null;
    public static MessageUtil Instance
    {      
        get
        {
            if( instance == null )
            {
                instance = new MessageUtil();
            }
            return instance;
        }
    }

    public List<Notice_Building> NoticeBuildingList
    {
        get { return _NoticeBuildingList; }
    }
    
    #region Buiding
    public void AddBuildingNotice( Notice_Building notice )
    {
        _NoticeBuildingList.Add( notice );
    }

    public void ClearBuildingNotice()
    {
        _NoticeBuildingList.Clear();
    }
    
    public void AnaylizeNoticeBuildingJsonData( JsonData data )
    {
        // Appends without removing earlier entries or duplicates, so parsing the same data twice
        // lists each notice twice.
        for( int i = 0; i < data.Count; i++ )
        {
            int template_id = JsonUtil.GetKeyToInt( data[i], "template_id" );
            int level = JsonUtil.GetKeyToInt( data[i], "level" );
            // The JSON key "type" is stored in the status field.
            int status = JsonUtil.GetKeyToInt( data[i], "type" );

            Notice_Building notice = new Notice_Building();
            notice.template_id = template_id;
            notice.level = level;
            notice.status = status;

            _NoticeBuildingList.Add( notice );  
        }
    }
    #endregion


}
