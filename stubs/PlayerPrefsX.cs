// A stand-in for the PlayerPrefsX array helper: an array is saved as one PlayerPrefs string.
using UnityEngine;

public static class PlayerPrefsX {
    public static void SetStringArray(string key, string[] values) {
        PlayerPrefs.SetString(key, string.Join("|", values));
    }
}
