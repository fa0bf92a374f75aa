/*
 * Holds one downloaded content item (id, title, folder path and image URL). It can be built from a
 * CTPororoPhone record, from separate values, or from a '^'-joined string; GetInfos produces that
 * string form.
 */
using UnityEngine;
using System;

public class ContentsManageInfo
{	
	private const char SPLIT_CHARACTER = '^';
    private string id;
    private string title;
    private string path;
    private string url;

    public ContentsManageInfo(string info)
    {
        // Only the first three fields are read: "a^b^c^d" gives id a, title b and path c, and
        // leaves url unset. Input with fewer than three fields throws IndexOutOfRangeException.
        string[] split = info.Split(SPLIT_CHARACTER);

        id = split[0];
        title = split[1];
        path = split[2];
    }
    
    public ContentsManageInfo(string id, string title, string path)
    {
        this.id = id;
        this.title = title;
        this.path = path;
    }
    
    public ContentsManageInfo(CTPororoPhone pororoPhone)
    {
        id = pororoPhone.Id;
        title = pororoPhone.Title;
		path =  CalnovexConfig.GetFolder(pororoPhone);
        url = pororoPhone.ColorImage;
    }

    public string Id
    {
        get { return id; }
    }

    public string Title
    {
        get { return title; }
    }

    public string Path
    {
        get { return path; }
    }

    public string Url
    {
        get { return url; }
    }

    public string GetInfos()
    {
        return id + SPLIT_CHARACTER + title + SPLIT_CHARACTER + path + SPLIT_CHARACTER + url;
    }
}
