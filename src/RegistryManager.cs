/*
 * Static wrapper over PlayerPrefs that stores song, VOD and situation counts as integers under
 * fixed keys; each getter returns 0 when its key was never written.
 */
using System.Text;
using pororo;
public class RegistryManager
{
	private const string SONG_COUNT = "song_count";
	private const string VOD_COUNT = "vod_count";
	private const string SITUATION_COUNT = "situation_count";
	
	public RegistryManager ()
	{
	}
	
	public static int GetSongCount ()
	{
		return GetInt (SONG_COUNT);
	}
	
	public static void SetSongCount (int number)
	{
		SetInt (SONG_COUNT, number);
	}
	
	public static int GetVodCount ()
	{
		return GetInt (VOD_COUNT);
	}
	
	public static void SetVodCount (int number)
	{
		SetInt (VOD_COUNT, number);
	}
	
	public static int GetSituationCount ()
	{
		return GetInt (SITUATION_COUNT);
	}
	
	public static void SetSituationCount (int number)
	{
		SetInt (SITUATION_COUNT, number);
	}
	
	private static int GetInt (string key)
	{
		return GetInt (key, 0);
	}
	
	private static int GetInt (string key, int defValue)
	{
		return UnityEngine.PlayerPrefs.GetInt (key, defValue);
	}
	
	/// <summary>
	/// Writes through PlayerPrefs at once; saving to disk follows PlayerPrefs rules, which happens
	/// on application quit or on PlayerPrefs.Save.
	/// </summary>
	private static void SetInt (string key, int number)
	{
		UnityEngine.PlayerPrefs.SetInt (key, number);
		UnityEngine.PlayerPrefs.GetInt (key);
	}
	
	private static string GetString (string key)
	{
		return UnityEngine.PlayerPrefs.GetString (key, string.Empty);
	}
	
	private static void SetString (string key, string text)
	{
		UnityEngine.PlayerPrefs.SetString (key, text);
		UnityEngine.PlayerPrefs.GetString (key);
	}
}
