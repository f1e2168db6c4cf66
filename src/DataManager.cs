/*
 * Stores integers in PlayerPrefs shifted by a fixed offset; GetInt removes it, so missing keys
 * read zero.
 */
using UnityEngine;
public class DataManager {
	public DataManager()
	{
	}

	public static void SetInt(string key , int value )
	{
		value += 45643;
		PlayerPrefs.SetInt(key , value);
	}

	public static int GetInt(string key)
	{
		int value = PlayerPrefs.GetInt(key, 45643);
		value -= 45643;
		return value;
	}
}
