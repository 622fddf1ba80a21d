/*
 * Loads a localized string table and serves its lines by index: InitStr picks the Chinese or
 * English file, ReadFileStr loads it through ResManager and splits it into lines, and GetString
 * loads the current language on first use. The table lives in static fields shared by every
 * caller.
 */
using System.IO;
using UnityEngine;

public class ResStrData : MonoBehaviour
{
    public static string[] s_allStr;

    public static int s_strLength;

    public const int CHINA = 0;

    public const int EN = 1;

    public static int m_lang = CHINA;

    public const string STR_PATH = "/Editor/AssetBoundDatas/android/";

    /// <summary>
    /// Text keys by number: STR_n is key n of ResStr_Index.
    /// </summary>
    public class Key
    {
        public const int STR_7 = ResStr_Index.ST_REGISTER_TITLE;
        public const int STR_8 = ResStr_Index.ST_REGISTER_CONTENT;
        public const int STR_9 = ResStr_Index.ST_USER_USERNAME;
        public const int STR_10 = ResStr_Index.ST_USER_PASSWORD;
        public const int STR_11 = ResStr_Index.ST_USER_CONFIRMPASSWORD;
        public const int STR_17 = ResStr_Index.ST_LOGIN_TILTE;
        public const int STR_18 = ResStr_Index.ST_LOGIN_CONTENT;
        public const int STR_19 = ResStr_Index.ST_LOGIN_REMEMBERPASSWORD;
        public const int STR_21 = ResStr_Index.ST_WAITING_CONNECTING;
        public const int STR_30 = ResStr_Index.ST_MESSAGE_PASSWORDNOTMATCH_TITLE;
        public const int STR_31 = ResStr_Index.ST_MESSAGE_PASSWORDNOTMATCH_MESSAGE;
        public const int STR_42 = ResStr_Index.ST_MESSAGE_NETERROR_LOGIN;
        public const int STR_138 = ResStr_Index.ST_UPDATE_TITLE;
        public const int STR_139 = ResStr_Index.ST_UPDATE_MESSAGE_TITLE;
        public const int STR_140 = ResStr_Index.ST_UPDATE_MUST_UPDATE_TITLE;
        public const int STR_141 = ResStr_Index.ST_UPDATE_MUST_UPDATE_TEXT;
        public const int STR_142 = ResStr_Index.ST_UPDATE_MESSAGE_TEXT;
    }


    /// <summary>
    /// Loads the table for m_lang on first call; an index past the last line throws
    /// IndexOutOfRangeException, and a later InitStr swaps the whole table.
    /// </summary>
    public static string GetString(int index)
    {
        string val = null;
        if(s_allStr == null)
        {
            InitStr(m_lang);
        }
        val = s_allStr[index];

        return val;
    }

    public static void InitStr(int lange)
    {
        m_lang = lange;
        string path = string.Empty;
        switch(m_lang)
        {
            case CHINA:
                path = "text_cn";
                break;
            case EN:
                path = "text_en";
                 break;
        }
        ReadFileStr(path);
   }

    private static void ReadFileStr( string fileName)
    {
        // Resolves to "data/tools/text_cn" or "data/tools/text_en", so line n of the file is
        // string n.
        TextAsset strText = ResManager.GetInstance().LoadResToObj(RES_FUNC_TYPE.TOOLS, RES_TYPE.TEXT, fileName) as TextAsset;
        if(strText != null)
        {
            // Splitting only on '\n' keeps any '\r' from Windows line endings at the end of each
            // entry.
            s_allStr = strText.text.Split('\n');
        }
        else
        {
            Debug.LogError(fileName + " File not Exist!!!");
        }
        s_strLength = s_allStr.Length;

        for( int i = 0;i < s_strLength;i++)
        {
            // Turns the two-character sequence backslash-n written in the file into a real
            // newline, so one entry can hold multi-line text.
            s_allStr[i] = s_allStr[i].Replace("\\n", "\n");
        }
    }
}
