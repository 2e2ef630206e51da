/*
 * Fetches textures, sprites and audio clips from URLs and keeps a copy of each on disk, so a later
 * request with the same id reads the local file instead. GetCache lazily builds a single
 * GameObject that carries the component. Each DownLoad overload starts Load as a coroutine with
 * only its own callback set. Load works out a folder for the file extension and a file name from
 * the id, and checks that this path stays under the cache root. It then either downloads the file
 * and writes the bytes, or reads the cached file, in both cases through DownLoadByUnityWebRequest.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;

public class CacheManager : MonoBehaviour
{
    /// <summary>
    /// Shared instance handed out by GetCache; it stays null until the first call, and a component
    /// added any other way is not stored here.
    /// </summary>
    private static CacheManager cache;
    /// <summary>
    /// Empty until Awake runs; IsInsideCache treats an empty value as the working directory.
    /// </summary>
    private string cachePath = "";
    private void Awake()
    {
        cachePath = Application.persistentDataPath + "/Cache";
    }
    public static CacheManager GetCache()
    {
        if (cache == null)
        {
            // AddComponent runs Awake at once on the new active object, so cachePath is already
            // set when the instance is returned.
            GameObject cacheObj = new GameObject("CacheManager");
            cache = cacheObj.AddComponent<CacheManager>();
        }
        return cache;
    }
    public void DownLoad(string url, string identifyId, UnityAction<Texture2D> callback)
    {
        StartCoroutine(Load(url, identifyId, callback, null, null));
    }
    public void DownLoad(string url, string identifyId, UnityAction<Sprite> callback)
    {
        StartCoroutine(Load(url, identifyId, null, callback, null));
    }
    public void DownLoad(string url, string identifyId, UnityAction<AudioClip> callback)
    {
        StartCoroutine(Load(url, identifyId, null, null, callback));
    }
    /// <summary>
    /// Each download carries its own callback, so downloads running together do not take each
    /// other's.
    /// </summary>
    IEnumerator Load(string url, string identifyId, UnityAction<Texture2D> textureCacheEvent, UnityAction<Sprite> spriteCacheEvent, UnityAction<AudioClip> clipCacheEvent)
    {
        // A null or empty url ends the coroutine without calling any callback.
        if (!string.IsNullOrEmpty(url))
        {
            string[] strs = url.Split('.');
            string _suffix = strs[strs.Length - 1];
            // The file name is identifyId plus that extension, so id "u42" becomes
            // cachePath/png/u42.png; the same id with another extension is a separate entry.
            string _name = "{0}." + _suffix;
            // A path that leaves the cache root, e.g. from an identifyId of "../../x", ends the
            // coroutine with no callback.
            if (!IsInsideCache(Path.Combine(Path.Combine(cachePath, _suffix), string.Format(_name, identifyId))))
            {
                yield break;
            }
            if (!File.Exists(Path.Combine(Path.Combine(cachePath, _suffix), string.Format(_name, identifyId))))
            {
                // The Uri constructor throws on a relative or malformed url before any request is
                // made.
                yield return DownLoadByUnityWebRequest(new System.Uri(url).AbsoluteUri, textureCacheEvent, spriteCacheEvent, clipCacheEvent, (data) =>
                {
                    // The folder is created only inside the write callback, which runs just for a
                    // download with no error.
                    if (!Directory.Exists(Path.Combine(cachePath, _suffix)))
                    {
                        Directory.CreateDirectory(Path.Combine(cachePath, _suffix));
                    }
                    File.WriteAllBytes(Path.Combine(Path.Combine(cachePath, _suffix), string.Format(_name, identifyId)), data);
                });
            }
            else
            {
                string path = "file:///" + Path.Combine(Path.Combine(cachePath, _suffix), string.Format(_name, identifyId));
                yield return DownLoadByUnityWebRequest(path, textureCacheEvent, spriteCacheEvent, clipCacheEvent);
            }
        }
    }

    private bool IsInsideCache(string path)
    {
        // The root gets exactly one trailing separator, so "/data/Cache" matches
        // "/data/Cache/png/a.png" but not "/data/CacheOld/a.png". Both sides are made absolute, so
        // ".." segments are resolved before the ordinal prefix test.
        string root = Path.GetFullPath(string.IsNullOrEmpty(cachePath) ? "." : cachePath)
            .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        return Path.GetFullPath(path).StartsWith(root, StringComparison.Ordinal);
    }

    /// <summary>
    /// 使用UnityWebRequest 方法来请求数据
    /// </summary>
    IEnumerator DownLoadByUnityWebRequest(string url, UnityAction<Texture2D> textureCacheEvent, UnityAction<Sprite> spriteCacheEvent, UnityAction<AudioClip> clipCacheEvent, System.Action<byte[]> callback = null)
    {
        // The request defaults to GET; each branch below attaches its handler, sends, and waits
        // for completion.
        UnityWebRequest uwr = new UnityWebRequest(url);
        // Only the caller's own callback is set, so the request is sent once, with its handler.
        if (textureCacheEvent != null)
        {
            // Passing true keeps the texture readable, so its pixels stay accessible from scripts.
            DownloadHandlerTexture downloadTexture = new DownloadHandlerTexture(true);
            uwr.downloadHandler = downloadTexture;
            yield return uwr.SendWebRequest();
            Texture2D texture2d = null;
            if (uwr.isDone)
            {
                texture2d = downloadTexture.texture;
            }
            textureCacheEvent(texture2d);
        }
        if (spriteCacheEvent != null)
        {
            DownloadHandlerTexture downloadTexture = new DownloadHandlerTexture(true);
            uwr.downloadHandler = downloadTexture;
            yield return uwr.SendWebRequest();
            Texture2D texture2d = null;
            if (uwr.isDone)
            {
                texture2d = downloadTexture.texture;
            }
            // Sprite pivot is the centre; the whole texture is used as the rect.
            // A failed download has no texture and hands on no sprite.
            Sprite sprite = texture2d == null ? null : Sprite.Create(texture2d, new Rect(0, 0, texture2d.width, texture2d.height), Vector2.one * 0.5f);
            spriteCacheEvent(sprite);
        }
        if (clipCacheEvent != null)
        {
            // The clip is decoded as MPEG audio, whatever the file extension was.
            DownloadHandlerAudioClip downloadAudioClip = new DownloadHandlerAudioClip(url, AudioType.MPEG);
            uwr.downloadHandler = downloadAudioClip;
            yield return uwr.SendWebRequest();
            AudioClip audioCilp = null;
            if (uwr.isDone)
            {
                audioCilp = downloadAudioClip.audioClip;
            }
            clipCacheEvent(audioCilp);
        }
        // callback receives the downloaded bytes, which are what get cached; a failed download
        // is not cached.
        if (callback != null && string.IsNullOrEmpty(uwr.error))
        {
            callback(uwr.downloadHandler.data);
        }
        // The request is released only after the write callback has taken its bytes.
        uwr.Dispose();
    }
}
