// Replacement for ZPlayerPrefs: every value goes straight through PlayerPrefs under the same key.
// Its secure (encrypted) mode is not rebuilt: the project turns it off (useSecure = false).
using UnityEngine;

public static class ZPlayerPrefs
{
    public static bool useSecure;

    public static void Initialize(string newPassword, string newSalt)
    {
    }

    public static int GetInt(string key, int defaultValue = 0, bool isDecrypt = true) => PlayerPrefs.GetInt(key, defaultValue);
    public static float GetFloat(string key, float defaultValue = 0) => PlayerPrefs.GetFloat(key, defaultValue);
    public static string GetString(string key) => PlayerPrefs.GetString(key);
    public static void SetInt(string key, int value) => PlayerPrefs.SetInt(key, value);
    public static void SetFloat(string key, float value) => PlayerPrefs.SetFloat(key, value);
    public static void Save() => PlayerPrefs.Save();
}
