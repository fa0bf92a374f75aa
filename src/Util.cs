using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// Shared helpers: JSON field readers, widget setters, cached images, tables and files.
/// </summary>
public class Util {
	/// <summary>
	/// The server certificate set by the scenes, used by WebAsync for SSL requests.
	/// </summary>
	public static TextAsset cert;

	public static void Log(string message) {
		Debug.Log(message);
	}

	#region JSON
	/// <summary>
	/// A string field as its text, any other value as its JSON text; a missing key, a null value
	/// or a null json give "".
	/// </summary>
	public static string ToStringJSon(JSONObject json, string key) {
		return ToString(json == null ? null : json.GetField(key));
	}

	private static string ToString(JSONObject value) {
		if (value == null) {
			return string.Empty;
		}
		if (value.str != null) {
			return value.str;
		}
		string text = value.ToString();
		return text == "null" ? string.Empty : text;
	}

	/// <summary>
	/// Numbers may come as JSON numbers or as numeric strings; anything else gives 0.
	/// </summary>
	public static long ToLongJSon(JSONObject json, string key) {
		double value;
		double.TryParse(ToStringJSon(json, key), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
		return (long)value;
	}

	public static int ToIntJSon(JSONObject json, string key) {
		return (int)ToLongJSon(json, key);
	}

	public static bool ToBoolJSon(JSONObject json, string key) {
		bool value;
		return bool.TryParse(ToStringJSon(json, key), out value) && value;
	}

	public static List<string> ToStringListJSon(JSONObject json, string key) {
		List<string> result = new List<string>();
		JSONObject array = json == null ? null : json.GetField(key);
		if (array != null && array.list != null) {
			foreach (JSONObject item in array.list) {
				result.Add(ToString(item));
			}
		}
		return result;
	}
	#endregion

	#region Widgets
	public static void SetSprite(UIAtlas atlas, UISprite sprite, string spriteName) {
		sprite.atlas = atlas;
		sprite.spriteName = spriteName;
	}

	/// <summary>
	/// Shows or hides the component's object; a missing component is ignored.
	/// </summary>
	public static void SetActive(Component component, bool isActive) {
		if (component != null) {
			component.gameObject.SetActive(isActive);
		}
	}

	/// <summary>
	/// Makes a texture visible once its image is set; callers hide it with alpha 0 while loading.
	/// </summary>
	public static void SetImage(UITexture texture) {
		texture.alpha = 1f;
	}

	/// <summary>
	/// Loads an image of the cache folder into the texture.
	/// </summary>
	public static void SetTexture(UITexture texture, string fileName) {
		GetCacheImage(fileName, value => {
			texture.mainTexture = value;
			SetImage(texture);
			texture.MakePixelPerfect();
		});
	}

	/// <summary>
	/// Loads an image from the web once and keeps it in the cache folder under the last segment of
	/// its URL (the name InstanceDB deletes when a cache URL changes); later calls read that file.
	/// </summary>
	public static void SetWebTexture(UITexture texture, string url) {
		HttpInstance.Instance.StartCoroutine(LoadWebTexture(texture, url));
	}

	private static IEnumerator LoadWebTexture(UITexture texture, string url) {
		string cacheFile = CalnovexConfig.CacheFolder + url.Substring(url.LastIndexOf('/') + 1);
		bool isCached = File.Exists(cacheFile);
		using (WWW www = new WWW(isCached ? "file://" + cacheFile : url)) {
			yield return www;
			if (!isCached && string.IsNullOrEmpty(www.error)) {
				Directory.CreateDirectory(CalnovexConfig.CacheFolder);
				File.WriteAllBytes(cacheFile, www.bytes);
			}
			texture.mainTexture = www.texture;
			SetImage(texture);
			texture.MakePixelPerfect();
		}
	}

	/// <summary>
	/// Loads an image asynchronously and hands it to callback. A bare file name is read from the
	/// cache folder, an absolute path as a file, and a URL ("file://", "http://") as it is.
	/// </summary>
	public static void GetCacheImage(string path, Action<Texture> callback) {
		if (!path.Contains("://")) {
			path = "file://" + (Path.IsPathRooted(path) ? path : CalnovexConfig.CacheFolder + path);
		}
		HttpInstance.Instance.StartCoroutine(ImageLoader.GetFileCacheImage(path, callback));
	}

	/// <summary>
	/// The typed text, trimmed and cut to maxLength characters.
	/// </summary>
	public static string GetInputText(UIInput input, int maxLength) {
		string text = input.label.text.Trim();
		return text.Length > maxLength ? text.Substring(0, maxLength) : text;
	}

	public static void DestroyGameObjects(GameObject go) {
		UnityEngine.Object.Destroy(go);
	}
	#endregion

	#region Data and files
	/// <summary>
	/// The lines of the table Resources/&lt;tableName&gt;.txt, without empty and "#" comment lines.
	/// </summary>
	public static List<string> GetTableInfos(string tableName) {
		List<string> result = new List<string>();
		TextAsset table = Resources.Load<TextAsset>(tableName);
		if (table == null || table.text == null) {
			return result;
		}
		foreach (string line in table.text.Split('\n')) {
			string info = line.Trim();
			if (info != string.Empty && !info.StartsWith("#")) {
				result.Add(info);
			}
		}
		return result;
	}

	/// <summary>
	/// Three floats from infos[startIdx], infos[startIdx + 1] and infos[startIdx + 2].
	/// </summary>
	public static Vector3 GetPosition(string[] infos, int startIdx) {
		return new Vector3(ParseFloat(infos[startIdx]), ParseFloat(infos[startIdx + 1]), ParseFloat(infos[startIdx + 2]));
	}

	/// <summary>
	/// Invariant culture; text that is not a number gives 0.
	/// </summary>
	public static float ParseFloat(string s) {
		float value;
		float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
		return value;
	}

	/// <summary>
	/// "yyyyMMdd" as "yyyy.MM.dd"; other text is returned unchanged.
	/// </summary>
	public static string ToDateString(string date) {
		if (date.Length < 8) {
			return date;
		}
		return date.Substring(0, 4) + "." + date.Substring(4, 2) + "." + date.Substring(6, 2);
	}

	public static bool ExistFile(string path) {
		return File.Exists(path);
	}

	public static void DeleteFolder(string path) {
		if (Directory.Exists(path)) {
			Directory.Delete(path, true);
		}
	}

	/// <summary>
	/// Text files of the data folder; a file never written reads as "".
	/// </summary>
	public static void WriteTextInfos(string fileName, string value) {
		Directory.CreateDirectory(CalnovexConfig.DataFileFolder);
		File.WriteAllText(CalnovexConfig.DataFileFolder + fileName, value);
	}

	public static string ReadTextInfos(string fileName) {
		string path = CalnovexConfig.DataFileFolder + fileName;
		return File.Exists(path) ? File.ReadAllText(path) : string.Empty;
	}
	#endregion

	#region Market
	public static bool IsGoogleMarket() {
		return ExternalInterface.Instance.GetMarket() == "G";
	}

	public static bool IsTMarket() {
		return ExternalInterface.Instance.GetMarket() == "T";
	}

	public static bool IsAppleMarket() {
		return ExternalInterface.Instance.GetMarket() == "A";
	}
	#endregion
}
