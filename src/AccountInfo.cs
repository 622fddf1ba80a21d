/*
 * Holds one account's login details in four properties that store and return values unchanged,
 * with no checks.
 */
using System.Security.Cryptography;

/// <summary>
/// Account info.
/// </summary>
public class AccountInfo
{

    private int m_useType;

    private string m_userName;

    private string m_pwd;

    private string m_token;

    /// <summary>
    /// These numbers are the values meant for userType.
    /// </summary>
    public enum USE_TYPE
    {
        NOMAL = 0,
        QUICKY = 1
    }

    /// <summary>
    /// Typed as int rather than USE_TYPE, so callers cast, and any int is accepted, not only 0 or
    /// 1.
    /// </summary>
    public int userType
    {
        set
        {
            m_useType = value;
        }
        get
        {
            return m_useType;
        }
    }

    public string userName
    {
        set
        {
            m_userName = value;
        }
        get
        {
            return m_userName;
        }
    }

    public string pwd
    {
        set
        {
            m_pwd = value;
        }
        get
        {
            return m_pwd;
        }
    }

    public string token
    {
        set
        {
            m_token = value;
        }
        get
        {
            return m_token;
        }
    }


}
