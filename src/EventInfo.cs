/*
 * Event record built from one JSON object. Each field is read under its own name through Util's
 * JSON helpers: the three times as longs, id as an int and the rest as strings.
 */
using UnityEngine;

public class EventInfo {

    public int id;
    public string type;
    public string title;
    public string image;

    public long modifiedData;
    public long startDate;
    public long endDate;

    public string link;
    
    public EventInfo(JSONObject json) {
        id = Util.ToIntJSon(json, "id");
        type = Util.ToStringJSon(json, "type");
        title = Util.ToStringJSon(json, "title");
        image = Util.ToStringJSon(json, "image");

        modifiedData = Util.ToLongJSon(json, "modifiedData");
        startDate = Util.ToLongJSon(json, "startDate");
        endDate = Util.ToLongJSon(json, "endDate");

        link = Util.ToStringJSon(json, "link");

    }
}
