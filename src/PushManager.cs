/*
 * Lazily created singleton that handles push registration. RegPush asks native code to register,
 * and the native RegPushServer message arrives here. That call sends the id to the server and
 * stores pushRegist = 1 when the JSON reply has status 0.
 */
using UnityEngine;
using LitJson;
using ICSharpCode.SharpZipLib.Zip;

public class PushManager
{ 
	 
	private static PushManager inst;	
	
	public static PushManager Instance
	{
			get
			{						
					if(null == inst)	     
			    { inst = new PushManager(); }		
					return inst;			  
		  }
  }
	
	public void RegPush() {
		ExternalInterface.Instance.RegPush ();
	}
	
	public void RegPushServer(string str)
	{
		
		string regpushserver = CalnovexConfig.GetApiRegPush(str);
		Debug.Log("REGPUSHSERVER : " + regpushserver);
		
		HttpInstance.Instance.GetPutHttpContent(regpushserver, "", false, true, delegate (string value) {
			// A reply of "error" or an empty reply skips parsing, and pushRegist keeps its earlier
			// value.
			if(value != "error" && value != string.Empty)
			{
				JSONObject json = new JSONObject(value);
				int status = Util.ToIntJSon(json, "status");
				if(status == 0)
				{
					PlayerPrefs.SetInt("pushRegist", 1);
					int regpush = PlayerPrefs.GetInt("pushRegist");
				}
			}
		
		    Debug.Log ("RegPushServer : " + value);
		} );
	}

	
	public void DeletePush()
	{
		HttpInstance.Instance.GetDelContent(CalnovexConfig.GetApiDeletePush(), false, delegate(string value) {
			return;
		});
	}
	
	public void SetRegistry(bool isUse)
	{
		// Stores the user's push choice as 1 or 0 under PushOnOff.
		PlayerPrefs.SetInt ("PushOnOff", isUse ? 1 : 0);
		int test = PlayerPrefs.GetInt ("PushOnOff");
	}
	
}
