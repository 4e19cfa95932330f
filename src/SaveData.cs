/*
 * Encrypts each value with AES-CBC under one key hashed from a fixed text, stores Base64 of a
 * fresh IV followed by the ciphertext, and saves PlayerPrefs at once. Reading splits the first 16
 * bytes back off as the IV. A key never set returns defaultValue, while a stored empty string
 * decrypts to an empty string.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// 加密存档，值加密后存入PlayerPrefs
/// </summary>
public class SaveData
{
    private static readonly byte[] _key = SHA256.HashData(Encoding.UTF8.GetBytes("SaveData"));

    public static string GetSecretString(string key, string defaultValue)
    {
        string value = PlayerPrefs.GetString(key, "");
        if (value == "")
        {
            return defaultValue;
        }

        byte[] data = Convert.FromBase64String(value);
        using (Aes aes = Aes.Create())
        {
            aes.Key = _key;
            return Encoding.UTF8.GetString(aes.DecryptCbc(data.AsSpan(16), data.AsSpan(0, 16)));
        }
    }

    public static void SetSecretString(string key, string value)
    {
        using (Aes aes = Aes.Create())
        {
            aes.Key = _key;
            byte[] encrypted = aes.EncryptCbc(Encoding.UTF8.GetBytes(value), aes.IV);
            PlayerPrefs.SetString(key, Convert.ToBase64String([.. aes.IV, .. encrypted]));
        }
        PlayerPrefs.Save();
    }
}
