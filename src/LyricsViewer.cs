using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class LyricsViewer : MonoBehaviour {

	public UILabel label;
	List<LyricsItem> lyricsList = new List<LyricsItem>();
	
	/// <summary>
	/// Only a file named lyrics.txt in dir is read. Without it the list stays empty and ShowLyrics
	/// shows nothing.
	/// </summary>
	public void SetLyrics(DirectoryInfo dir)
	{
		lyricsList.Clear();
		
		FileInfo[] files = dir.GetFiles("lyrics.txt");

		if ( files == null || files.Length == 0 ) return;
		
		string str = string.Empty;
		using (StreamReader sr =files[0].OpenText())
		{
			// Each line becomes one item. A malformed line throws inside LyricsItem and stops loading
			// at that point.
			while ((str = sr.ReadLine()) != null)
			{
				lyricsList.Add(new LyricsItem(str));
			}
		}
	}

	public void StartLyricsPlay()
	{
		label.enabled = true;
		StartCoroutine("ShowLyrics");
	}
	public void StopLyricsPlay()
	{
		label.enabled = false;
		StopCoroutine("ShowLyrics");
	}

	IEnumerator ShowLyrics()
	{

		foreach(LyricsItem item in lyricsList)
		{
			label.text = item.lyrics;
			
			// Each line stays up for its own delay before the next one, so total playback is the
			// sum of all delays.
			yield return new WaitForSeconds(item.delay);
		}
		label.enabled = false;
	}
}

public class LyricsItem
{
	public float delay;
	public string lyrics;
	public SongBGPattern bgPattern;
	
	public LyricsItem(string infos)
	{
		// The line format is delay^text with an optional third field. For example, "2.5^Hello"
		// shows Hello for 2.5 s. At least one '^' is required or info[1] throws, and the delay
		// always takes a dot as its decimal point, whatever the phone's language.
		string[] info = infos.Split('^');
		delay = float.Parse(info[0], System.Globalization.CultureInfo.InvariantCulture);
		lyrics = info[1];
		if ( info.Length == 2 ) return;
		// Every case sets None, so the third field has no effect on bgPattern.
		switch(info[2])
		{
		case "1":
			bgPattern = SongBGPattern.None;
			break;
		case "2":
			bgPattern = SongBGPattern.None;
			break;
		case "3":
			bgPattern = SongBGPattern.None;
			break;
		default:
			bgPattern = SongBGPattern.None;
			break;
		}
	}
}
