/*
 * A read-only notice entry filled from the JSON fields "id", "title" and "body", with Contents
 * taken from "body". ToString formats all three values into one line.
 */
using UnityEngine;
using System;

public class NoticeInfo
{
    string title;
    string contents;
    int id;

    public NoticeInfo(JSONObject json)
    {
        id = Util.ToIntJSon(json, "id");
        title = Util.ToStringJSon(json, "title");
        contents = Util.ToStringJSon(json, "body");
    }

    public int Id
    {
        get { return id; }
    }

    public string Title
    {
        get { return title; }
    }

    public string Contents
    {
        get { return contents; }
    }

    public override string ToString()
    {
        return String.Format("[NoticeInfo: Id={0}, Title={1}, Contents={2}]", Id, Title, Contents);
    }
}
