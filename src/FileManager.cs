/*
 * Persists string settings as flat XML files, one element per key under a Config root, in a Config
 * folder. There is a shared GlobalConfig.xml and one file per account name. Each dictionary is
 * read on first use and cached, and every Set call updates the cache and rewrites the whole file.
 * The user cache is reloaded whenever the account name changes the file path. The Des variants
 * store values passed through StringUtil.EncryptDES and decrypt them on read.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using System.Collections.Generic;

public class FileManager
{
    private static string CONFIG_DIR = "Config";

    private static string GLOBAL_CONFIG_FILEPATH = "GlobalConfig.xml";

    private static string CONFIG_NODE = "Config";

    //global数据
    private static Dictionary<string, string> mGlobalConfigDic = null;
    //用户数据
    private static Dictionary<string, string> mUserConfigDic = null;

    private static string mConfigDir = null;
    private static string mGlobalConfigPath = null;
    private static string mUserConfigPath = null;

    private static Dictionary<string, string> ReadConfigXmlToDictionary(string filePath)
    {
        // Any failure yields an empty dictionary: a missing file, no Config root, malformed XML,
        // or a repeated element name that makes Add throw. A damaged file therefore reads as no
        // settings, and the next Set overwrites it.
        if (!File.Exists(filePath)) return new Dictionary<string, string>();

        try
        {
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, external references in the file are not fetched while loading.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(filePath);
            XmlNode configNode = xmlDoc.SelectSingleNode(CONFIG_NODE);
            if (configNode == null) return new Dictionary<string, string>();
            Dictionary<string, string> configDic = new Dictionary<string, string>();
            foreach (XmlNode ele in configNode.ChildNodes)
            {
                configDic.Add(ele.Name, ele.InnerText);
            }
            return configDic;
        }
        catch
        {
            return new Dictionary<string, string>();
        }
    }

    private static string GetConfigPath()
    {
        // The folder is chosen once and cached. Code 3 (non-mobile) uses the data folder, and any
        // other value, including an unset -1, uses the persistent data folder. CONFIG.PLATFORM
        // must therefore be filled before the first config access.
        if (mConfigDir == null)
        {
            if (CONFIG.PLATFORM == 3)
            {
                mConfigDir = Application.dataPath;
            }
            else
            {
                mConfigDir = Application.persistentDataPath;
            }
            mConfigDir = Path.Combine(mConfigDir, CONFIG_DIR);
            if(!Directory.Exists(mConfigDir))
            {
                Directory.CreateDirectory(mConfigDir);
            }

        }
        return mConfigDir;
    }

    private static string GetGlobalConfigDataPath()
    {
        if (mGlobalConfigPath == null)
        {
            mGlobalConfigPath = Path.Combine(GetConfigPath(), GLOBAL_CONFIG_FILEPATH);
        }
        return mGlobalConfigPath;
    }

    /// <summary>
    /// The path is built each call from the current user name, and mUserConfigDic is reloaded
    /// whenever that path differs from the one it was loaded from.
    /// </summary>
    private static string GetUserConfigDataPath()
    {
        // An empty name is only logged; string.Format then yields ".xml", and that file is used.
        if(string.IsNullOrEmpty(User.m_accountInfo.userName)){
            Debug.LogError("no user");
        }
		string filePath = Path.Combine(GetConfigPath(), string.Format("{0}.{1}", User.m_accountInfo.userName, "xml"));
        return filePath;
    }

    private static void SaveConfigXml(string filePath, Dictionary<string, string> configDic)
    {
        try
        {
            // Values are escaped by WriteString and read back unescaped through InnerText, so
            // markup characters in values survive the round trip.
            XmlTextWriter textWriter = new XmlTextWriter(filePath, System.Text.Encoding.UTF8);
            textWriter.Formatting = Formatting.Indented;
            textWriter.WriteStartDocument();
            textWriter.WriteStartElement(CONFIG_NODE);
            foreach (KeyValuePair<string, string> ele in configDic)
            {
                textWriter.WriteStartElement(ele.Key);
                textWriter.WriteString(ele.Value);
                textWriter.WriteEndElement();
            }
            textWriter.WriteEndElement();
            textWriter.WriteEndDocument();
            textWriter.Flush();
            textWriter.Close();
        }
        catch
        {
            // Errors are only logged. The cached dictionary keeps the new value even if the file
            // was not written, so reads in this session still see it.
            Debug.LogWarning("SaveConfigXml path = " + filePath + " error");
        }
    }

    /// <summary>
    /// Note the argument order: value first, then key. An existing key is overwritten, a new one is
    /// added, and then the full dictionary is saved.
    /// </summary>
    public static void SetGlobalConfig(string value, string key)
    {
        string dataPath = GetGlobalConfigDataPath();
        if (mGlobalConfigDic == null)
        {
            mGlobalConfigDic = ReadConfigXmlToDictionary(dataPath);
        }
        if (mGlobalConfigDic.ContainsKey(key))
        {
            mGlobalConfigDic[key] = value;
        }
        else
        {
            mGlobalConfigDic.Add(key, value);
        }
        SaveConfigXml(dataPath, mGlobalConfigDic);
    }

    /// <summary>
    /// Returns null for a missing key; CONFIG.GetVersiton relies on this to detect an unset
    /// version.
    /// </summary>
    public static string GetGlobalConfig(string key)
    {
        if (mGlobalConfigDic == null)
        {
            mGlobalConfigDic = ReadConfigXmlToDictionary(GetGlobalConfigDataPath());
        }
        if (mGlobalConfigDic.ContainsKey(key))
        {
            return mGlobalConfigDic[key];
        }
        else
        {
            return null;
        }
    }

    public static void SetUserConfig(string value, string key)
    {
        string dataPath = GetUserConfigDataPath();
        // Reloads when nothing is cached or the cache came from another account's file, so
        // settings cached for one account are not saved under another.
        if (mUserConfigDic == null || mUserConfigPath != dataPath)
        {
            mUserConfigDic = ReadConfigXmlToDictionary(dataPath);
            mUserConfigPath = dataPath;
        }
        if (mUserConfigDic.ContainsKey(key))
        {
            mUserConfigDic[key] = value;
        }
        else
        {
            mUserConfigDic.Add(key, value);
        }
        SaveConfigXml(dataPath, mUserConfigDic);
    }

    public static string GetUserConfig(string key)
    {
        string dataPath = GetUserConfigDataPath();
        if (mUserConfigDic == null || mUserConfigPath != dataPath)
        {
            mUserConfigDic = ReadConfigXmlToDictionary(dataPath);
            mUserConfigPath = dataPath;
        }
        if (mUserConfigDic.ContainsKey(key))
        {
            return mUserConfigDic[key];
        }
        else
        {
            return null;
        }
    }

    public static void SetDesGlobalConfig(string value, string key)
    {
        // Only the value is encrypted; the key is still written in plain form as the element name.
        SetGlobalConfig(StringUtil.EncryptDES(value), key);
    }

    public static string GetDesGlobalConfig(string key)
    {
        string str = GetGlobalConfig(key);
        // A missing key returns null without attempting decryption.
        if (str != null)
        {
            return StringUtil.DecryptDES(str);
        }
        else
        {
            return null;
        }
    }

}
