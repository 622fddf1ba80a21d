/*
 * Provides reversible DES encryption of strings with a fixed key and IV, and a short MD5 digest
 * string. EncryptDES turns UTF-8 text into Base64 ciphertext. DecryptDES reverses exactly that, so
 * it can decode only strings made with the same key and IV. GetMd5_16 hashes the UTF-8 bytes and
 * keeps half of the digest as lowercase hex.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

/// <summary>
/// 字符串工具：本地保存账号密码用的DES加解密，图片缓存文件名用的MD5
/// </summary>
public class StringUtil
{
    //DES密钥和向量，都是8个字节
    private const string DES_KEY = "Qk7#mZ2p";
    /// <summary>
    /// DES takes exactly 8 key bytes and 8 IV bytes after UTF-8 encoding; changing either makes
    /// strings encrypted earlier unreadable by DecryptDES.
    /// </summary>
    private const string DES_IV = "x9Lw$4Rt";

    /// <summary>
    /// DES加密，返回Base64字符串
    /// </summary>
    public static string EncryptDES(string encryptString)
    {
        byte[] keyBytes = Encoding.UTF8.GetBytes(DES_KEY);
        byte[] ivBytes = Encoding.UTF8.GetBytes(DES_IV);
        byte[] inputBytes = Encoding.UTF8.GetBytes(encryptString);

        DES des = DES.Create();
        MemoryStream ms = new MemoryStream();
        CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(keyBytes, ivBytes), CryptoStreamMode.Write);
        cs.Write(inputBytes, 0, inputBytes.Length);
        // FlushFinalBlock writes the last padded block; reading ms before this call would lose
        // that block.
        cs.FlushFinalBlock();
        string result = Convert.ToBase64String(ms.ToArray());
        cs.Close();
        des.Clear();
        return result;
    }

    /// <summary>
    /// DES解密，输入为EncryptDES得到的Base64字符串
    /// </summary>
    public static string DecryptDES(string decryptString)
    {
        byte[] keyBytes = Encoding.UTF8.GetBytes(DES_KEY);
        byte[] ivBytes = Encoding.UTF8.GetBytes(DES_IV);
        // Input that is not valid Base64 throws FormatException here; a wrong key or damaged data
        // fails at FlushFinalBlock below with a CryptographicException.
        byte[] inputBytes = Convert.FromBase64String(decryptString);

        DES des = DES.Create();
        MemoryStream ms = new MemoryStream();
        CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(keyBytes, ivBytes), CryptoStreamMode.Write);
        cs.Write(inputBytes, 0, inputBytes.Length);
        cs.FlushFinalBlock();
        string result = Encoding.UTF8.GetString(ms.ToArray());
        cs.Close();
        des.Clear();
        return result;
    }

    /// <summary>
    /// 16位MD5：32位MD5十六进制串的中间16位（第8到第23位）
    /// </summary>
    public static string GetMd5_16(string str)
    {
        MD5 md5 = MD5.Create();
        byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(str));
        md5.Clear();
        // Bytes 4 through 11 of the 16-byte hash give eight dash-separated pairs; with the dashes
        // removed that is 16 hex characters, the same as characters 8 to 23 of the full
        // 32-character hex. BitConverter writes uppercase, hence the lowercasing.
        string result = BitConverter.ToString(hash, 4, 8);
        result = result.Replace("-", "");
        return result.ToLower();
    }
}
