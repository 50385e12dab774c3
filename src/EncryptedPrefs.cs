using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// Keeps ints in PlayerPrefs encrypted with AES, so a saved coin count isn't plain text.
/// </summary>
public static class EncryptedPrefs
{
    static readonly byte[] Key = Encoding.UTF8.GetBytes("MenuPrefsKeyOf32BytesForAes256!!");

    static Aes Cipher()
    {
        Aes aes = Aes.Create();
        aes.Key = Key;
        return aes;
    }

    // 0 where nothing is saved under key.
    public static int GetInt(string key)
    {
        string saved = PlayerPrefs.GetString(key, "");
        if (saved == "")
        {
            return 0;
        }
        byte[] plain = Cipher().DecryptEcb(Convert.FromBase64String(saved), PaddingMode.PKCS7);
        return BitConverter.ToInt32(plain);
    }

    public static void SetInt(string key, int value)
    {
        byte[] cipher = Cipher().EncryptEcb(BitConverter.GetBytes(value), PaddingMode.PKCS7);
        PlayerPrefs.SetString(key, Convert.ToBase64String(cipher));
    }
}
