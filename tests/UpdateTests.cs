/*
 * Tests the update window (update_appdown). On Android the update button downloads the file named
 * in mainstart.results, shows progress and saves it as downapk/newapk.apk under
 * persistentDataPath. It then makes one installAPK call and the window closes. A failed download
 * writes nothing and the window stays; on other platforms the button does nothing. Window first
 * loads the config from web_api.str into mainstart.results, since the window's text and download
 * address come from there.
 */
using System.IO;
using System.Net.Http;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UpdateTests : SceneTest
{
    update_appdown Window()
    {
        using (var http = new HttpClient())
            mainstart.results = JsonConvert.DeserializeObject<Base_key>(http.GetStringAsync(web_api.str).Result);
        var go = Obj("update", Canvas("Canvas_login"));
        go.SetActive(false);
        var w = go.AddComponent<update_appdown>();
        w.close_button = Btn("close", go);
        w.update_button = Btn("update", go);
        w.update_exp = Label("exp", go);
        w.Progressimage = Ui<Image>("progress", go);
        w.ProgressText = Label("progress_text", go);
        go.SetActive(true);
        EngineHost.Frame();
        return w;
    }

    [Fact]
    public void AndroidDownloadsUpdateWithProgressThenInstallsAndCloses()
    {
        Application.platform = RuntimePlatform.Android;
        var w = Window();
        Assert.Equal("新版本 1.0.2：修复已知问题，优化房间语音", w.update_exp.text);
        Assert.False(w.Progressimage.gameObject.activeSelf);
        w.update_button.onClick.Invoke();
        Assert.True(w.Progressimage.gameObject.activeSelf);
        EngineHost.Frame();
        Assert.StartsWith("下载进度:", w.ProgressText.text);
        // The window's destruction makes w == null true through Unity's comparison.
        Until(() => w == null, 5f);
        string apk = Path.Combine(Application.persistentDataPath, "downapk", "newapk.apk");
        // The saved file must match the served bytes exactly.
        Assert.Equal(File.ReadAllBytes(Path.Combine(System.AppContext.BaseDirectory, "data", "files", "newapk.apk")), File.ReadAllBytes(apk));
        Assert.Contains(server.HttpLog, l => l.StartsWith("GET /files/newapk.apk"));
        Assert.EndsWith(".installAPK", Assert.Single(AndroidJavaClass.calls));
    }

    [Fact]
    public void FailedDownloadIsNeitherWrittenNorInstalled()
    {
        Application.platform = RuntimePlatform.Android;
        var w = Window();
        // Changed after the window opened, yet still used, so the address is read at the click.
        mainstart.results.data.DownAddress = server.BaseUrl + "files/none.apk";
        w.update_button.onClick.Invoke();
        Until(() => server.HttpLog.Exists(l => l.StartsWith("GET /files/none.apk")));
        EngineHost.Frames(3);
        Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "downapk", "newapk.apk")));
        Assert.Empty(AndroidJavaClass.calls);
        Assert.False(w == null);
    }

    [Fact]
    public void UpdateElsewhereDoesNothingAndCloseRemovesWindow()
    {
        // Each other platform is checked in turn on a fresh window.
        foreach (var platform in new[] { RuntimePlatform.IPhonePlayer, RuntimePlatform.LinuxPlayer })
        {
            Application.platform = platform;
            var w = Window();
            w.update_button.onClick.Invoke();
            EngineHost.Frames(3);
            Assert.False(w.Progressimage.gameObject.activeSelf);
            Assert.DoesNotContain(server.HttpLog, l => l.Contains("newapk"));
            Assert.Empty(AndroidJavaClass.calls);
            Assert.False(Directory.Exists(Path.Combine(Application.persistentDataPath, "downapk")));
            w.close_button.onClick.Invoke();
            EngineHost.Frame();
            Assert.True(w == null);
        }
    }
}
