/*
 * Wraps PlayerPrefs so that each value is read with a caller-supplied fallback and written under a
 * string key. Writes stay pending in PlayerPrefs until Save is called, and DeleteAll persists at
 * once.
 */
using UnityEngine;

/// <summary>
/// セーブデータの読み書き. PlayerPrefsに保存する.
/// boolは0/1のint、longは文字列で保存する. キーが無ければdefaultValueを返す.
/// </summary>
public static class AppSaveData
{
	public static int GetInt(string key, int defaultValue)
	{
		return PlayerPrefs.GetInt(key, defaultValue);
	}

	public static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
	}

	public static bool GetBool(string key, bool defaultValue)
	{
		// Any stored nonzero int reads as true, so a stored 2 also gives true.
		return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;
	}

	public static void SetBool(string key, bool value)
	{
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}

	public static long GetLong(string key, long defaultValue)
	{
		long value;
		// A missing key yields the empty string, which fails to parse, so defaultValue is
		// returned; a stored non-numeric string falls back the same way.
		if (long.TryParse(PlayerPrefs.GetString(key, string.Empty), out value)) {
			return value;
		}
		return defaultValue;
	}

	public static void SetLong(string key, long value)
	{
		PlayerPrefs.SetString(key, value.ToString());
	}

	public static string GetString(string key, string defaultValue)
	{
		return PlayerPrefs.GetString(key, defaultValue);
	}

	public static void SetString(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
	}

	// 書き込む
	public static void Save()
	{
		PlayerPrefs.Save();
	}

	// 全て削除する
	public static void DeleteAll()
	{
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
	}
}
