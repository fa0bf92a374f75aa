using UnityEngine;
using System.Collections;
using System.Net;
using System;
using System.IO;
using System.Collections.Generic;
using System.Threading;
using System.Net.Security;
using System.Text;
using SimpleJSON;
using System.Security.Cryptography.X509Certificates;
using System.Security;

public class WebAsync {
	private const int CONNECTION_TIMEOUT = 10 * 1000;

	public static bool islocaleLoaded = false;

	class TrustAllCert
	{
		public TrustAllCert()
		{
		}

		public bool OnValidationCallback(object sender,
			X509Certificate cert,
			X509Chain chain,
			SslPolicyErrors errors)
		{
			if (errors == SslPolicyErrors.None)
				return true;

			if (cert == null || Util.cert == null)
				return false;

			X509Certificate known = new X509Certificate();
			known.Import(Util.cert.bytes);
			return string.Equals(cert.GetCertHashString(), known.GetCertHashString(), StringComparison.OrdinalIgnoreCase);
		}
	}

	#region Url Setting

	private static string devSsl = string.Empty;
	private static string devNoSsl = string.Empty;
	private static string releaseSsl = string.Empty;
	private static string releaseNoSsl = string.Empty;
    private static string DEV_SSL = "dev_ssl";
    private static string DEV_NO_SSL = "dev_no_ssl";
    private static string RELEASE_SSL = "release_ssl";
    private static string RELEASE_NO_SSL = "release_no_ssl";

    private static void LoadUrl()
    {
        foreach(string info in Util.GetTableInfos("UrlInfo"))
        {
            string[] data = info.Split(",".ToCharArray());

            if (AppData.Instance.LocaleInfo == data[0])
            {
                if (data[1] == "D") //Dev  or Release
                {
                    if (data[2] == "S") // Ssl or No Ssl
                    {
                        devSsl = data[3];
                        PlayerPrefs.SetString(DEV_SSL, devSsl);
                        PlayerPrefs.GetString(DEV_SSL);
                    }
                    else
                    {
                        devNoSsl = data[3];
                        PlayerPrefs.SetString(DEV_NO_SSL, devNoSsl);
                        PlayerPrefs.GetString(DEV_NO_SSL);
                    }
                }
                else if (data[1] == "R") //Dev  or Release
                {
                    if (data[2] == "S") // Ssl or No Ssl
                    {
                        releaseSsl = data[3];
                        PlayerPrefs.SetString(RELEASE_SSL, releaseSsl);
                        PlayerPrefs.GetString(RELEASE_SSL);
                    }
                    else
                    {
                        releaseNoSsl = data[3];
                        PlayerPrefs.SetString(RELEASE_NO_SSL, releaseNoSsl);
                        PlayerPrefs.GetString(RELEASE_NO_SSL);
                    }
                }
            }
        }
    }
	#endregion

	#region UrlValidation check

	public static IEnumerator CheckForMissingURL(string url, Action<bool> result)
	{
		Uri httpSite = new Uri(url);
		
		WebRequest webRequest = WebRequest.Create(httpSite);
		webRequest.Method = "HEAD"; // just return header rather than whole XML or whatever file
		
		RequestState requestState = new RequestState();
		requestState.webRequest = webRequest;
		
		// Asynchronously get a Response from the webRequest
		IAsyncResult asyncResult = webRequest.BeginGetResponse(new AsyncCallback(RespCallback), requestState);
		
		// wait for asyncResult to become true (or time out)
		ThreadPool.RegisterWaitForSingleObject(asyncResult.AsyncWaitHandle, ScanTimeoutCallback, requestState, CONNECTION_TIMEOUT, true);
		
		// waiting for asyncResult to become true (or time out)
		while (!asyncResult.IsCompleted)
			yield return null;
		
		if(requestState.errorMessage != null)
		{
            if (requestState.errorMessage.Contains("404") ||
                requestState.errorMessage.Contains("NameResolutionFailure"))
			{
				result(true);
			}
			else
				Debug.LogWarning("[WebAsync] Error trying to verify if URL '" + url + "' exists: " + requestState.errorMessage + ":" + DateTime.Now.ToString());
		}
		else
			result(false);
	}
	#endregion

	///////////////////////////////////////////////////
	//             request information code
	///////////////////////////////////////////////////


	#region GET PUT DEL POST Method
	public static string GetUrl(bool isSsl, string url)
	{
		if (url.StartsWith("http://"))
			return url;

		if (devSsl == string.Empty && releaseSsl == string.Empty)
            LoadUrl();

		string urlpath = devSsl;

		if (Config.Instance.IsDevMode)
		{
			if (isSsl)
				urlpath = devSsl;
			else
				urlpath = devNoSsl;
		}
		else
		{
			if (isSsl)
				urlpath = releaseSsl;
			else
				urlpath = releaseNoSsl;
		}
		
		return urlpath + url;
	}
    public static IEnumerator GetHttp(string url, bool isSsl, Action<string> result)
    {
        StringBuilder sb = new StringBuilder();
        byte[] buf = new byte[8192];
        HttpWebRequest request = null;

	    string fullpath = GetUrl(isSsl, url);

        try
        {
            Uri httpSite = new Uri(fullpath);
            request = (HttpWebRequest)WebRequest.Create(httpSite);
        }
        catch (Exception e)
        {
            Debug.Log("URL : " + e.ToString());
            result("error");
            yield break;
        }

        Util.Log(fullpath);

#if (UNITY_IOS || UNITY_ANDROID) && !UNITY_EDITOR
        if (isSsl)
        {
            TextAsset taa = Util.cert;
            X509Certificate cert = new X509Certificate();
            cert.Import(taa.bytes);
            request.ClientCertificates.Add(cert);

            TrustAllCert ValCallback = null;

            ValCallback = new TrustAllCert();

            ServicePointManager.ServerCertificateValidationCallback = ValCallback.OnValidationCallback;
        }
#endif

        request.Method = "GET";

        RequestState requestState = new RequestState();
        requestState.webRequest = request;

        // Asynchronously get a Response from the webRequest
        IAsyncResult asyncResult = request.BeginGetResponse(new AsyncCallback(RespCallback), requestState);

        // wait for asyncResult to become true (or time out)
        ThreadPool.RegisterWaitForSingleObject(asyncResult.AsyncWaitHandle, ScanTimeoutCallback, requestState, CONNECTION_TIMEOUT, true);

        // waiting for asyncResult to become true (or time out)
        while (!asyncResult.IsCompleted)
            yield return null;

        if (requestState.errorMessage != null)
        {
            if (requestState.errorMessage.Contains("404") ||
                requestState.errorMessage.Contains("NameResolutionFailure"))
            {

            }
            else
                Debug.LogWarning("[WebAsync] Error trying to verify if URL '" + url + "' exists: " + requestState.errorMessage + ":" + DateTime.Now.ToString() + " : " + fullpath);
            result("error");
        }
        else
        {
            try
            {
                HttpWebRequest res = (HttpWebRequest)requestState.webRequest;
                HttpWebResponse response = (HttpWebResponse)res.GetResponse();

                Stream resStream = response.GetResponseStream();
                string tempString = null;
                int count = 0;

                do
                {
                    count = resStream.Read(buf, 0, buf.Length);
                    if (count != 0)
                    {
                        tempString = Encoding.UTF8.GetString(buf, 0, count);
                        sb.Append(tempString);
                    }
                }
                while (count > 0);

                resStream.Dispose();
                resStream.Close();
                response.Close();
                res.Abort();

                result(sb.ToString());
            }
            catch
            {
                result("error");
            }
        }
    }

	public static IEnumerator PutHttp(string url, string param, bool isSsl, Action<string> result)
	{
		StringBuilder sb = new StringBuilder();
		byte[] buf = new byte[8192];
		HttpWebRequest request = null;

		try
		{
			string fullpath = GetUrl(isSsl, url);

			Uri httpSite = new Uri(fullpath);
			request = (HttpWebRequest)WebRequest.Create(httpSite);
		}
		catch (Exception e)
		{
            Debug.Log("abc" + e.ToString());
            result("error");
            yield break;
		}

#if (UNITY_IOS || UNITY_ANDROID) && !UNITY_EDITOR
        if (isSsl)
        {
            TextAsset taa = Util.cert;
            X509Certificate cert = new X509Certificate();
            cert.Import(taa.bytes);
            request.ClientCertificates.Add(cert);

            TrustAllCert ValCallback = null;

            ValCallback = new TrustAllCert();

            ServicePointManager.ServerCertificateValidationCallback = ValCallback.OnValidationCallback;
        }
#endif

        request.Method = "PUT";

		RequestState requestState = new RequestState();

		StreamWriter sw = new StreamWriter(request.GetRequestStream());
		sw.Write(param);
		sw.Close();

		requestState.webRequest = request;

		// Asynchronously get a Response from the webRequest
		IAsyncResult asyncResult = request.BeginGetResponse(new AsyncCallback(RespCallback), requestState);

		// wait for asyncResult to become true (or time out)
		ThreadPool.RegisterWaitForSingleObject(asyncResult.AsyncWaitHandle, ScanTimeoutCallback, requestState, CONNECTION_TIMEOUT, true);

		// waiting for asyncResult to become true (or time out)
		while (!asyncResult.IsCompleted)
			yield return null;

		if (requestState.errorMessage != null)
		{
            if (requestState.errorMessage.Contains("404") ||
                requestState.errorMessage.Contains("NameResolutionFailure"))
            {
            }
            else
                Debug.LogWarning("[WebAsync] Error trying to verify if URL '" + url + "' exists: " + requestState.errorMessage + ":" + DateTime.Now.ToString());
            result("error");
		}
		else
		{
			try
			{
				HttpWebRequest res = (HttpWebRequest)requestState.webRequest;
				HttpWebResponse response = (HttpWebResponse)res.GetResponse();

				Stream resStream = response.GetResponseStream();
				string tempString = null;
				int count = 0;

				do
				{
					count = resStream.Read(buf, 0, buf.Length);
					if (count != 0)
					{
						tempString = Encoding.UTF8.GetString(buf, 0, count);
						sb.Append(tempString);
					}
				}
				while (count > 0); // any more data to read?

				resStream.Close();
				response.Close();

				result(sb.ToString());
			}
			catch
			{
				result("error");
			}
		}
	}

	public static IEnumerator PostHttp(string url, string param, bool isSsl, Action<string> result)
    {
        bool isMail = url == "mailto";
        StringBuilder sb = new StringBuilder();
        byte[] buf = new byte[8192];
        HttpWebRequest request = null;

        try
        {
            string fullpath = GetUrl(isSsl, url);

            if (isMail)
            {
                fullpath = GetUrl(isSsl, CalnovexConfig.GetApiMail(param));
                param = string.Empty;
            }
			Debug.Log(fullpath);
			Uri httpSite = new Uri(fullpath);
			request = (HttpWebRequest)WebRequest.Create(httpSite);
		}
		catch (Exception e)
		{
			Debug.Log("abc" + e.ToString());
			result("error");
			yield break;
		}

#if (UNITY_IOS || UNITY_ANDROID) && !UNITY_EDITOR
        if (isSsl)
        {
            TextAsset taa = Util.cert;
            X509Certificate cert = new X509Certificate();
            cert.Import(taa.bytes);
            request.ClientCertificates.Add(cert);

            TrustAllCert ValCallback = null;

            ValCallback = new TrustAllCert();

            ServicePointManager.ServerCertificateValidationCallback = ValCallback.OnValidationCallback;
        }
#endif
        if (isMail)
        {
            request.ContentType = "application/x-www-form-urlencoded";
        }

		request.Method = "POST";
		
		RequestState requestState = new RequestState();

		StreamWriter sw = new StreamWriter(request.GetRequestStream());
		sw.Write(param);
		sw.Close();

		requestState.webRequest = request;

		// Asynchronously get a Response from the webRequest
		IAsyncResult asyncResult = request.BeginGetResponse(new AsyncCallback(RespCallback), requestState);

		// wait for asyncResult to become true (or time out)
        ThreadPool.RegisterWaitForSingleObject(asyncResult.AsyncWaitHandle, ScanTimeoutCallback, requestState, 100000, true);

		// waiting for asyncResult to become true (or time out)
		while (!asyncResult.IsCompleted)
			yield return null;

		if (requestState.errorMessage != null)
		{
            if (requestState.errorMessage.Contains("404") ||
                requestState.errorMessage.Contains("NameResolutionFailure"))
            {
            }
            else
                Debug.LogWarning("[WebAsync] Error trying to verify if URL '" + url + "' exists: " + requestState.errorMessage + ":" + DateTime.Now.ToString());
            result("error");
		}
		else
		{
			try
			{
				HttpWebRequest res = (HttpWebRequest)requestState.webRequest;
				HttpWebResponse response = (HttpWebResponse)res.GetResponse();

				Stream resStream = response.GetResponseStream();
				string tempString = null;
				int count = 0;

				do
				{
					count = resStream.Read(buf, 0, buf.Length);
					if (count != 0)
					{
						tempString = Encoding.UTF8.GetString(buf, 0, count);
						sb.Append(tempString);
					}
				}
				while (count > 0); // any more data to read?

				resStream.Close();
				response.Close();

				Debug.Log("this.result(sb.ToString())::" + sb.ToString());
				result(sb.ToString());
			}
			catch
			{
				result("error");
			}
		}
	}

    public static IEnumerator JsonPostHttp(string url, string param, bool isSsl, bool isJson, Action<string> result)
    {
        StringBuilder sb = new StringBuilder();
        byte[] buf = new byte[8192];
        HttpWebRequest request = null;

        try
        {
            string fullpath = GetUrl(isSsl, url);

            Uri httpSite = new Uri(fullpath);
            request = (HttpWebRequest)WebRequest.Create(httpSite);
        }
        catch (Exception e)
        {
            Debug.Log("abc" + e.ToString());
            result("error");
            yield break;
        }

#if (UNITY_IOS || UNITY_ANDROID) && !UNITY_EDITOR
        if (isSsl)
        {
            TextAsset taa = Util.cert;
            X509Certificate cert = new X509Certificate();
            cert.Import(taa.bytes);
            request.ClientCertificates.Add(cert);

            TrustAllCert ValCallback = null;

            ValCallback = new TrustAllCert();

            ServicePointManager.ServerCertificateValidationCallback = ValCallback.OnValidationCallback;
        }
#endif

        request.Method = "POST";

        RequestState requestState = new RequestState();

        if (isJson)
        {
            request.ContentType = "application/json";
        }

        StreamWriter sw = new StreamWriter(request.GetRequestStream());
        sw.Write(param);
        sw.Close();

        requestState.webRequest = request;

        // Asynchronously get a Response from the webRequest
        IAsyncResult asyncResult = request.BeginGetResponse(new AsyncCallback(RespCallback), requestState);

        // wait for asyncResult to become true (or time out)
        ThreadPool.RegisterWaitForSingleObject(asyncResult.AsyncWaitHandle, ScanTimeoutCallback, requestState, CONNECTION_TIMEOUT, true);

        // waiting for asyncResult to become true (or time out)
        while (!asyncResult.IsCompleted)
            yield return null;

        if (requestState.errorMessage != null)
        {
            if (requestState.errorMessage.Contains("404") ||
                requestState.errorMessage.Contains("NameResolutionFailure"))
            {
            }
            else
                Debug.LogWarning("[WebAsync] Error trying to verify if URL '" + url + "' exists: " + requestState.errorMessage + ":" + DateTime.Now.ToString());
            result("error");
        }
        else
        {
            try
            {
                HttpWebRequest res = (HttpWebRequest)requestState.webRequest;
                HttpWebResponse response = (HttpWebResponse)res.GetResponse();

                Stream resStream = response.GetResponseStream();
                string tempString = null;
                int count = 0;

                do
                {
                    count = resStream.Read(buf, 0, buf.Length);
                    if (count != 0)
                    {
                        tempString = Encoding.UTF8.GetString(buf, 0, count);
                        sb.Append(tempString);
                    }
                }
                while (count > 0); // any more data to read?

                resStream.Close();
                response.Close();

                Debug.Log("this.result(sb.ToString())::" + sb.ToString());
                result(sb.ToString());
            }
            catch
            {
                result("error");
            }
        }
    }

	public static IEnumerator DelHttp(string url, bool isSsl, Action<string> result)
	{
		StringBuilder sb = new StringBuilder();
		byte[] buf = new byte[8192];
		HttpWebRequest request = null;

		try
		{
			string fullpath = GetUrl(isSsl, url);

			Uri httpSite = new Uri(fullpath);
			request = (HttpWebRequest)WebRequest.Create(httpSite);
		}
		catch (Exception e)
		{
			Debug.Log("abc" + e.ToString());
			result("error");
			yield break;
		}

#if (UNITY_IOS || UNITY_ANDROID) && !UNITY_EDITOR
        if (isSsl)
        {
            TextAsset taa = Util.cert;
            X509Certificate cert = new X509Certificate();
            cert.Import(taa.bytes);
            request.ClientCertificates.Add(cert);

            TrustAllCert ValCallback = null;

            ValCallback = new TrustAllCert();

            ServicePointManager.ServerCertificateValidationCallback = ValCallback.OnValidationCallback;
        }
#endif
        request.Method = "DELETE";

		RequestState requestState = new RequestState();
		requestState.webRequest = request;

		// Asynchronously get a Response from the webRequest
		IAsyncResult asyncResult = request.BeginGetResponse(new AsyncCallback(RespCallback), requestState);

		// wait for asyncResult to become true (or time out)
		ThreadPool.RegisterWaitForSingleObject(asyncResult.AsyncWaitHandle, ScanTimeoutCallback, requestState, CONNECTION_TIMEOUT, true);

		// waiting for asyncResult to become true (or time out)
		while (!asyncResult.IsCompleted)
			yield return null;

		if (requestState.errorMessage != null)
		{
            result("error");
            if (requestState.errorMessage.Contains("404") ||
                requestState.errorMessage.Contains("NameResolutionFailure"))
            {
            }
            else
                Debug.LogWarning("[WebAsync] Error trying to verify if URL '" + url + "' exists: " + requestState.errorMessage + ":" + DateTime.Now.ToString());
		}
		else
		{
			try
			{
				HttpWebRequest res = (HttpWebRequest)requestState.webRequest;
				HttpWebResponse response = (HttpWebResponse)res.GetResponse();

				Stream resStream = response.GetResponseStream();
				string tempString = null;
				int count = 0;

				do
				{
					count = resStream.Read(buf, 0, buf.Length);
					if (count != 0)
					{
						tempString = Encoding.UTF8.GetString(buf, 0, count);
						sb.Append(tempString);
					}
				}
				while (count > 0); // any more data to read?

				resStream.Close();
				response.Close();

				Debug.Log("this.result(sb.ToString())::" + sb.ToString());
				result(sb.ToString());
			}
			catch
			{
				result("error");
			}
		}
	}
	#endregion

	///////////////////////////////////////////////////
	//             support functions
	///////////////////////////////////////////////////
	#region

	private static void RespCallback(IAsyncResult asyncResult)
	{
		// State of request is asnchronous
		RequestState requestState = (RequestState)asyncResult.AsyncState;
		WebRequest webRequest = requestState.webRequest;
		
		try
		{
			webRequest.EndGetResponse(asyncResult);
		}
		catch (WebException webException)
		{
			requestState.errorMessage = webException.Message;
		}
	}
	
	private static void ScanTimeoutCallback(object state, bool timedOut)
	{
		if (timedOut)
		{
			RequestState request = state as RequestState;
			if (request != null)
				request.webRequest.Abort();
		}
		else
		{
			RegisteredWaitHandle handle = state as RegisteredWaitHandle;
			if (handle != null)
				handle.Unregister(null);
		}
	}
	#endregion

	#region Getlocale
	public static IEnumerator GetLocaleInfo()
	{
		Debug.Log("GETLOCALEINFO");
		HttpInstance.Instance.GetHttpContent("http://api.service.example:7010/" + CalnovexConfig.GetApiLocaleInfo(), false, delegate(string value)
		{
			Debug.Log(value);
			if (value == null || value == string.Empty || value == "error")
			{
				Util.Log("Network Failed");
                isLoadedUrlInfo();
                LoadUrl();
			}
			else
			{
				Util.Log(value);
				JSONObject json = new JSONObject(value);
				JSONObject ret = json.GetField("ret");

				if (Util.ToIntJSon(ret, "code") == 0)
				{
					AppData.Instance.LocaleInfo = Util.ToStringJSon(json, "country");
					if(AppData.Instance.LocaleInfo == "SG")
					{
						AppData.Instance.LocaleInfo = "EN";
					}
					Debug.Log("POROROTV JAPAN NO DISPLAY = " + AppData.Instance.LocaleInfo);
					PlayerPrefs.SetString("country", AppData.Instance.LocaleInfo);
					PlayerPrefs.Save();

					AppData.Instance.CdnUrl = Util.ToStringJSon(json, "cdnurl");

					if (Config.Instance.IsDevMode)
					{
						bool isBeforeSave = PlayerPrefs.GetString(DEV_SSL, string.Empty).Equals(string.Empty) &&
						                   PlayerPrefs.GetString(DEV_NO_SSL, string.Empty).Equals(string.Empty);

						if (isBeforeSave || Application.isEditor )
						{
							devSsl = GetHttpUrl(Util.ToStringJSon(json, "https"));
							devNoSsl = GetHttpUrl(Util.ToStringJSon(json, "http"));
						
							PlayerPrefs.SetString(DEV_SSL, devSsl);
							PlayerPrefs.Save();
							PlayerPrefs.SetString(DEV_NO_SSL, devNoSsl);
							PlayerPrefs.Save();
						}
						else
						{
							devSsl = PlayerPrefs.GetString(DEV_SSL);
							devNoSsl = PlayerPrefs.GetString(DEV_NO_SSL);
						}
					}
					else
					{
						bool isBeforeSave = PlayerPrefs.GetString(RELEASE_SSL, string.Empty).Equals(string.Empty) &&
						                    PlayerPrefs.GetString(RELEASE_NO_SSL, string.Empty).Equals(string.Empty);
						
						if (isBeforeSave || Application.isEditor)
						{
							releaseSsl = GetHttpUrl(Util.ToStringJSon(json, "https"));
							releaseNoSsl = GetHttpUrl(Util.ToStringJSon(json, "http"));

							PlayerPrefs.SetString(RELEASE_SSL, releaseSsl);
							PlayerPrefs.Save();
							PlayerPrefs.SetString(RELEASE_NO_SSL, releaseNoSsl);
							PlayerPrefs.Save();
						}
						else
						{
							releaseSsl = PlayerPrefs.GetString(RELEASE_SSL);
							releaseNoSsl = PlayerPrefs.GetString(RELEASE_NO_SSL);
						}
					}
				}
				else
				{
                    LoadUrl();
				}
			}

			islocaleLoaded = true;
		});
		
		yield return null;
	}

	private static string GetHttpUrl(string url)
	{
		return url.EndsWith("/") ? url : url + "/";
	}
	#endregion

	public static bool isLoadedUrlInfo()
	{
		int check1 = 0;
		int check2 = 0;

		devSsl = PlayerPrefs.GetString(DEV_SSL, string.Empty);
		devNoSsl = PlayerPrefs.GetString(DEV_NO_SSL, string.Empty);
		releaseSsl = PlayerPrefs.GetString(RELEASE_SSL, string.Empty);
		releaseNoSsl = PlayerPrefs.GetString(RELEASE_NO_SSL, string.Empty);
        AppData.Instance.LocaleInfo = PlayerPrefs.GetString("country", string.Empty);

        if (devSsl != string.Empty)
            check1++;
        if (devNoSsl != string.Empty)
            check1++;
        if (releaseSsl != string.Empty)
            check1++;
        if (releaseNoSsl != string.Empty)
            check1++;
        if (AppData.Instance.LocaleInfo != string.Empty)
            check2++;

        if (check1 == 0 || check2 == 0)
        {
            return false;
        }
        else
            return true;
    }
}
