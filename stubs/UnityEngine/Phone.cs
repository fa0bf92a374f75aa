// Stands in for the phone's Android activity (UnityPlayer.currentActivity) that ExternalAndroid calls by method name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Phone
	{
		// Settings (the player sets them from its options).
		public static string Version = "1.2.0", Market = "G", DeviceId = "device_1", GlobalId = "KR", GlobalMarket = "";
		public static string CallType = "";     // an alarm call id waiting in the phone, handed out once by GetCallType
		public static bool LoggedIn = false;
		public static float PlaySeconds = 3f;   // how long the song player / video player plays before it returns

		// Every method handed to the phone, as "name arg" (just "name" when the argument is empty).
		public static List<string> Calls = new List<string>();

		internal static readonly AndroidJavaObject Activity = new AndroidJavaObject(Answer);

		const string Native = "NativeManager";
		static CancellationTokenSource download;   // the running download; only the main thread changes it

		static object Answer(string name, string arg)
		{
			Calls.Add(string.IsNullOrEmpty(arg) ? name : name + " " + arg);
			switch (name)
			{
				case "GetVersion": return Version;
				case "GetMarket": return Market;
				case "GetGlobalId": return GlobalId;
				case "GetDeviceID": return DeviceId;
				case "getGlobalMarket": return GlobalMarket;
				case "GetCallType": string call = CallType; CallType = ""; return call;
				case "localeInfo": return string.IsNullOrEmpty(arg) ? GlobalId : arg;
				case "isLogin": return LoggedIn;
				case "logOut": LoggedIn = false; break;
				case "loadLogin": LoggedIn = true; Send("LoginSuccessForPurchase", ""); break;   // the login screen, answered as signed in
				case "isDownloading": return download != null;
				case "Payment": Send("PurchaseCancel", ""); break;
				case "openDialog": Send("NativePopupOk", ""); break;
				case "restore": Send("PurchaseRestore", "{\"restore\":[]}"); break;
				case "cancelSubscription": Send("OnSuccessCancelSubs", ""); break;
				case "RegPush": Send("RegPushServer", "push_" + DeviceId); break;
				case "angelPlayerStart": Later("AngelPlayerEnd"); break;
				case "ShowVideo": Later("OnQuitVideo"); break;
				case "downloadStart": Download(arg); break;
				case "downloadCancel":
					if (download != null) { download.Cancel(); download = null; }
					Send("DownloadCancel", "");
					break;
			}
			return null;
		}

		static void Send(string method, string arg) { Engine.SendMessageTo(Native, method, arg); }

		static void Later(string method)
		{
			if (PlaySeconds <= 0) Send(method, "");
			else Task.Delay(TimeSpan.FromSeconds(PlaySeconds)).ContinueWith(t => Send(method, ""));
		}

		// info = "%id%url%size%file%folder"; the url may itself hold '%', so the fields are counted from both ends.
		static void Download(string info)
		{
			string[] p = info.Split('%');
			int n = p.Length;
			string url = string.Join("%", p, 2, n - 5), file = p[n - 2], path = Path.Combine(p[n - 1], file);
			long size;
			long.TryParse(p[n - 3], out size);
			CancellationTokenSource c = new CancellationTokenSource();
			download = c;
			Task.Run(async () =>
			{
				try
				{
					Directory.CreateDirectory(p[n - 1]);
					// A client per download, so it takes the proxy set at that time (tests start a server each).
					using (HttpClient http = new HttpClient())
					using (HttpResponseMessage r = await http.GetAsync(url, HttpCompletionOption.ResponseHeadersRead, c.Token))
					{
						r.EnsureSuccessStatusCode();
						long total = r.Content.Headers.ContentLength ?? size, got = 0;
						using (Stream s = await r.Content.ReadAsStreamAsync(c.Token))
						using (FileStream f = File.Create(path))
						{
							byte[] buf = new byte[81920];
							int k, last = 0;
							while ((k = await s.ReadAsync(buf, 0, buf.Length, c.Token)) > 0)
							{
								f.Write(buf, 0, k);
								got += k;
								int percent = total > 0 ? (int)Math.Min(100, got * 100 / total) : 0;
								if (percent != last) { last = percent; Report(c, "DownloadProgress", percent.ToString(), false); }
							}
						}
					}
					Report(c, "DownloadSuccess", file, true);
				}
				catch (Exception e)
				{
					if (File.Exists(path)) File.Delete(path);
					if (!c.IsCancellationRequested)
					{
						Debug.Log("Phone download failed: " + url + " " + e.Message);
						Report(c, "DownloadFail", "", true);
					}
				}
			});
		}

		// Delivered on the main thread next frame, unless that download was cancelled or replaced meanwhile.
		static void Report(CancellationTokenSource c, string method, string arg, bool end)
		{
			Engine.Post(() =>
			{
				if (download != c) return;
				if (end) download = null;
				GameObject go = GameObject.Find(Native);
				if (go != null) go.SendMessage(method, arg);
			});
		}
	}
}
