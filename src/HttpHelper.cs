using System;
using System.Collections;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// HTTP 请求: runs as a coroutine on the calling screen. The callback gets the reply's text only
/// when the request worked; a failed request is logged and no callback comes.
/// </summary>
public static class HttpHelper
{
    public enum MethodType
    {
        GET,
        POST
    }

    public static void Request(MonoBehaviour owner, string url, MethodType method, WWWForm form, Action<object> callback, string type)
    {
        owner.StartCoroutine(send(url, method, form, callback, type));
    }

    private static IEnumerator send(string url, MethodType method, WWWForm form, Action<object> callback, string type)
    {
        UnityWebRequest uwr;
        if (method == MethodType.GET)
        {
            // GET: the form's fields as the query string
            string query = form == null ? "" : Encoding.UTF8.GetString(form.data);
            uwr = UnityWebRequest.Get(query.Length > 0 ? url + "?" + query : url);
        }
        else
        {
            uwr = UnityWebRequest.Post(url, form);
        }
        yield return uwr.SendWebRequest();
        if (!string.IsNullOrEmpty(uwr.error))
        {
            Debug.Log("请求失败: " + url + " " + uwr.error);
            uwr.Dispose();
            yield break;
        }
        string text = uwr.downloadHandler.text;
        uwr.Dispose();
        // "TEXT" is the only reply type the screens ask for.
        if (callback != null)
        {
            callback(text);
        }
    }
}
