// Replacement for the outside EncryptedPlayerPrefs script: saved ints kept through PlayerPrefs.
using UnityEngine;

public static class EncryptedPlayerPrefs
{
	public static int GetInt(string key) => PlayerPrefs.GetInt(key);

	public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
}
