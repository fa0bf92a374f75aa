using UnityEngine;
using System.Collections;

/// <summary>
/// A MonoBehaviour only so that it can run coroutines. Every static helper below runs on the shared
/// Instance.
/// </summary>
public class HttpInstance : MonoBehaviour
{
    static HttpInstance _instance;
    public HttpInstance() { }
    public static HttpInstance Instance
    {
        get
        {
            // Created lazily on first access. After that the cached component is returned.
            if (_instance == null)
            {
                _instance = MakeHttpInstance();
            }

            return _instance;
        }
    }
    /// <summary>
    /// 인스턴스 생성
    /// </summary>
    /// <returns></returns>
    static HttpInstance MakeHttpInstance()
    {
        // An existing "Instances" object is reused, so the component is added there rather than on
        // a new object.
        GameObject go = GameObject.Find("Instances");
        if (go == null)
        {
            go = new GameObject("Instances");
        }
        return go.AddComponent<HttpInstance>();
    }
    /// <summary>
    /// 네트웍 연결 가능 여부 확인
    /// </summary>
    /// <param name="result"></param>
    /// <returns></returns>
    static IEnumerator CheckAvailabilityNow(System.Action<bool> result)
    {
        bool foundURL = false;

        string checkThisURL = "http://www.melrelia.example";

        yield return Instance.StartCoroutine(WebAsync.CheckForMissingURL(checkThisURL, (value) =>
        {
            // CheckForMissingURL reports true when the URL is missing, so the value is inverted:
            // true means reachable.
            foundURL = !value;
        }));

        result(foundURL);
    }
    /// <summary>
    /// Get방식 데이터 전송
    /// </summary>
    /// <param name="str"></param>
    /// <param name="result"></param>
    /// <returns></returns>
    static IEnumerator HttpGet(string str, bool isSsl, System.Action<string> result)
    {
        string webResult = string.Empty;
        // Up to 3 attempts. A result of "error" or empty counts as a failure. After three failures
        // the last failing value is passed on.
        for (int i = 0; i < 3; ++i)
        {
            yield return Instance.StartCoroutine(WebAsync.GetHttp(str, isSsl, (value) =>
            {
                webResult = value;
            }));
            if (webResult == "error" || webResult == string.Empty)
            {
                // This also runs after the third failed attempt, so a full failure adds 3 × 0.5 =
                // 1.5 s of waiting before result is called.
                yield return new WaitForSeconds(0.5f);
                continue;
            }
            else { break; }
        }

        // result is called exactly once, whether the attempts succeeded or not.
        result(webResult);
    }
    /// <summary>
    /// Del방식 데이터 전송
    /// </summary>
    /// <param name="str"></param>
    /// <param name="result"></param>
    /// <returns></returns>
    static IEnumerator HttpDel(string str, bool isSsl, System.Action<string> result)
    {
        string webResult = string.Empty;
        // A delete is sent once with no retry, and its value is passed on as returned.
        yield return Instance.StartCoroutine(WebAsync.DelHttp(str, isSsl, (value) =>
        {
            webResult = value;
        }));

        result(webResult);
    }
    /// <summary>
    /// Put방식 데이터 전송
    /// </summary>
    /// <param name="str"></param>
    /// <param name="param"></param>
    /// <param name="result"></param>
    /// <returns></returns>
    static IEnumerator HttpPut(string str, string param, bool isSsl, System.Action<string> result, bool loadingbar)
    {
        string webResult = string.Empty;
        // A put is sent once with no retry. loadingbar has no effect here.
        yield return Instance.StartCoroutine(WebAsync.PutHttp(str, param, isSsl, (value) =>
        {
            webResult = value;
        }));

        result(webResult);
    }
    /// <summary>
    /// Post방식 데이터 전송
    /// </summary>
    /// <param name="str"></param>
    /// <param name="param"></param>
    /// <param name="result"></param>
    /// <returns></returns>
    static IEnumerator HttpPost(string str, string param, bool isSsl, System.Action<string> result, bool loadingbar)
    {
        string webResult = string.Empty;
        // When both the URL and param are empty, a single attempt is made with no retry.
        if (str == string.Empty && param == string.Empty)
        {
            yield return Instance.StartCoroutine(WebAsync.PostHttp(str, param, isSsl, (value) =>
            {
                webResult = value;
            }));
        }
        else
        {
            
            // Otherwise up to 3 attempts are made, pausing 1 s after each failure, which adds up
            // to 3 s before result is called.
            for (int i = 0; i < 3; ++i)
            {
                yield return Instance.StartCoroutine(WebAsync.PostHttp(str, param, isSsl, (value) =>
                {
                    webResult = value;
                }));
                if (webResult == "error" || webResult == string.Empty)
                {
                    yield return new WaitForSeconds(1.0f);
                    continue;
                }
                else { break; }
            }
        }
        result(webResult);
    }
    /// <summary>
    /// Json방식 데이터 전송
    /// </summary>
    /// <param name="str"></param>
    /// <param name="param"></param>
    /// <param name="result"></param>
    /// <returns></returns>
    static IEnumerator HttpPostJson(string str, string param, bool isSsl, System.Action<string> result, bool loadingbar, bool isJson)
    {
        string webResult = string.Empty;

        // A JSON post is sent once. isJson is passed through to WebAsync unchanged.
        yield return Instance.StartCoroutine(WebAsync.JsonPostHttp(str, param, isSsl, isJson, (value) =>
        {
            webResult = value;
        }));
        result(webResult);
    }
    /// <summary>
    /// 네트웍 연결 가능 여부 확인
    /// </summary>
    /// <param name="result"></param>
    /// <returns></returns>
    public void CheckNet(System.Action<bool> result)
    {
        StartCoroutine(CheckAvailabilityNow(result));
    }
    /// <summary>
    /// Get방식 데이터 전송
    /// </summary>
    /// <param name="str"></param>
    /// <param name="result"></param>
    /// <returns></returns>
    public void GetHttpContent(string str, bool isSsl, System.Action<string> result)
    {
        StartCoroutine(HttpGet(str, isSsl, result));
    }
    /// <summary>
    /// Del방식 데이터 전송
    /// </summary>
    /// <param name="str"></param>
    /// <param name="result"></param>
    /// <returns></returns>
    public void GetDelContent(string str, bool isSsl, System.Action<string> result)
    {
        StartCoroutine(HttpDel(str, isSsl, result));
    }
    /// <summary>
    /// Put방식 데이터 전송
    /// </summary>
    /// <param name="str"></param>
    /// <param name="param"></param>
    /// <param name="result"></param>
    /// <returns></returns>
    public void GetPutHttpContent(string str, string param, bool isSsl, bool loadingbar, System.Action<string> result)
    {
        StartCoroutine(HttpPut(str, param, isSsl, result, loadingbar));
    }
    /// <summary>
    /// Post방식 데이터 전송
    /// </summary>
    /// <param name="str"></param>
    /// <param name="param"></param>
    /// <param name="result"></param>
    /// <returns></returns>
    public void GetPostHttpContent(string str, string param, bool isSsl, bool loadingbar, System.Action<string> result)
    {
        StartCoroutine(HttpPost(str, param, isSsl, result, loadingbar));
    }
    /// <summary>
    /// Json방식 데이터 전송
    /// </summary>
    /// <param name="str"></param>
    /// <param name="param"></param>
    /// <param name="result"></param>
    /// <returns></returns>
    public void GetPostJsonHttpContent(string str, string param, bool isSsl, bool loadingbar, System.Action<string> result, bool isJson)
    {
        StartCoroutine(HttpPostJson(str, param, isSsl, result, loadingbar, isJson));
    }
}
