/*
 * Exercises the download cache. DownLoad fetches a URL into a file under persistentDataPath/Cache,
 * named from the id, and hands the callback an AudioClip, Sprite or Texture2D according to its
 * parameter type. The tests count requests in the server's HTTP log to tell a cached load from a
 * fetched one. They also check that failed loads leave no file, and that ids leading out of the
 * cache folder are refused before any request.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class CacheTests : SceneTest
{
    /// <summary>
    /// Files sit in a folder per type with the id as the name; for example, id u2 as a PNG is
    /// stored at Cache/png/u2.png.
    /// </summary>
    static string Cached(string path) => Path.Combine(Application.persistentDataPath, "Cache", path);

    int Requests(string file) => server.HttpLog.FindAll(l => l.StartsWith("GET /files/" + file)).Count;

    [Fact]
    public void FirstDownloadIsCachedAndHandedOnLaterOnesComeFromCache()
    {
        var cache = CacheManager.GetCache();
        AudioClip clip = null; Sprite sprite = null; Texture2D tex = null;
        cache.DownLoad(server.BaseUrl + "files/song1.mp3", "s1", (AudioClip c) => clip = c);
        Until(() => clip != null);
        Assert.Equal(File.ReadAllBytes(Path.Combine(System.AppContext.BaseDirectory, "data", "files", "song1.mp3")), File.ReadAllBytes(Cached("mp3/s1.mp3")));
        cache.DownLoad(server.BaseUrl + "files/p1.png", "u1", (Sprite s) => sprite = s);
        Until(() => sprite != null);
        Assert.NotNull(sprite.texture);
        cache.DownLoad(server.BaseUrl + "files/p2.png", "u2", (Texture2D t) => tex = t);
        // The file check is part of the wait rather than a later assert, because the texture can
        // arrive before the file exists.
        Until(() => tex != null && File.Exists(Cached("png/u2.png")));
        Assert.True(File.Exists(Cached("png/u1.png")));
        int p2 = Requests("p2.png");
        tex = null; clip = null;
        cache.DownLoad(server.BaseUrl + "files/p2.png", "u2", (Texture2D t) => tex = t);
        Until(() => tex != null);
        // Extra frames give a stray callback time to fire. The clip must stay null and the p2
        // request count unchanged, which shows the second load came from the cache.
        EngineHost.Frames(3);
        Assert.Null(clip);
        Assert.Equal(p2, Requests("p2.png"));
        Assert.Equal(1, Requests("song1.mp3"));

        // two downloads under way together each reach their own caller, once
        int first = 0, second = 0;
        cache.DownLoad(server.BaseUrl + "files/p3.png", "u3", (Texture2D t) => first++);
        cache.DownLoad(server.BaseUrl + "files/p4.png", "u4", (Texture2D t) => second++);
        Until(() => first + second == 2);
        EngineHost.Frames(3);
        Assert.Equal((1, 1), (first, second));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void FailedDownloadIsNotCachedAndHandsOnNoSprite()
    {
        var cache = CacheManager.GetCache();
        int clips = 0, sprites = 0; Sprite sprite = null;
        cache.DownLoad(server.BaseUrl + "files/none.mp3", "n1", (AudioClip c) => clips++);
        Until(() => clips == 1);
        Assert.False(File.Exists(Cached("mp3/n1.mp3")));
        // An unreachable URL still calls the Sprite callback exactly once, with null.
        cache.DownLoad("http://127.0.0.1:9/p.png", "n2", (Sprite s) => { sprites++; sprite = s; });
        Until(() => sprites == 1);
        Assert.Null(sprite);
        Assert.False(File.Exists(Cached("png/n2.png")));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void IdLeadingOutsideCacheIsRefused()
    {
        var cache = CacheManager.GetCache();
        bool called = false;
        string outside = Path.Combine(Application.persistentDataPath, "outside");
        // Relative climbs, an absolute path and a sibling folder whose name starts with Cache are
        // all refused: no callback fires, no request is made and nothing is written.
        foreach (string id in new[] { "../../x", outside, "../../Cache2/y" })
            cache.DownLoad(server.BaseUrl + "files/p1.png", id, (Texture2D t) => called = true);
        EngineHost.Frames(5);
        Assert.False(called);
        Assert.Empty(server.HttpLog);
        Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "x.png")));
        Assert.False(File.Exists(outside + ".png"));
        Assert.False(Directory.Exists(Path.Combine(Application.persistentDataPath, "Cache2")));
    }
}
