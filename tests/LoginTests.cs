/*
 * Covers the login scene's first-run prompt and its login request. Scene builds Canvas_login with
 * an obj_show prompt that holds yes and no buttons, attaches login and runs one frame so Start
 * executes. StrRequests counts GET requests whose path starts with /str. The tests cover: yes
 * reaching the regedit scene with the texts table loaded, no deleting two PlayerPrefs keys and
 * quitting, offline retries every two seconds, and a returning user skipping the prompt.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LoginTests : SceneTest
{
    [Fact]
    public void FirstRunYesLogsInAndLoadsRegedit()
    {
        var screen = Scene();
        Assert.True(screen.obj_show.activeSelf);
        screen.buton_yes.onClick.Invoke();
        Until(() => EngineHost.LoadedScene != null);
        Assert.Equal("Scenes/regedit/regedit", EngineHost.LoadedScene);
        // The texts table is expected to hold exactly 221 entries; other tests in this document
        // read indexes up to 220.
        Assert.Equal(221, mainstart.show_exp_app.Count);
        Assert.Equal("查无此用户", mainstart.show_exp_app[34]);
        Assert.Empty(EngineHost.Exceptions);
    }

    /// <summary>The login scene; its first frame runs Start.</summary>
    static login Scene()
    {
        var canvas = Canvas("Canvas_login");
        var prompt = Obj("obj_show", canvas);
        var screen = canvas.AddComponent<login>();
        screen.image_load = Ui<RawImage>("image_load", canvas);
        screen.buton_yes = Btn("yes", prompt);
        screen.buton_no = Btn("no", prompt);
        screen.obj_show = prompt;
        EngineHost.Frame();
        return screen;
    }

    /// <summary>
    /// The prefix match also counts any request whose path merely begins with /str.
    /// </summary>
    int StrRequests() => server.HttpLog.Count(r => r.StartsWith("GET /str"));

    [Fact]
    public void FirstRunNoForgetsBothKeysAndQuits()
    {
        var screen = Scene();
        // The keys are set only after Scene ran, so the asserts below show that the no button
        // deleted them, not that they were never there.
        PlayerPrefs.SetInt("fist_add", 1);
        PlayerPrefs.SetInt("user_xy_love_bit", 1);
        screen.buton_no.onClick.Invoke();
        Assert.False(PlayerPrefs.HasKey("fist_add"));
        Assert.False(PlayerPrefs.HasKey("user_xy_love_bit"));
        Assert.True(Application.quitCalled);
        // Declining must quit without sending a single login request.
        Assert.Equal(0, StrRequests());
    }

    [Fact]
    public void OfflineShowsNoticeAndRetriesLoginEveryTwoSeconds()
    {
        // Being offline together with a failing reply keeps every attempt from succeeding until
        // the test restores both.
        Application.internetReachability = NetworkReachability.NotReachable;
        server.SetReply("str", "{\"code\":\"500\"}");
        var screen = Scene();
        screen.buton_yes.onClick.Invoke();
        EngineHost.Frame();
        Assert.Contains("没有网络，正在重试", Shown(screen.gameObject));
        // After one second no request has gone out yet, and after three seconds exactly one has,
        // so the first retry waits for the two-second timer.
        EngineHost.RunSeconds(1);
        Assert.Equal(0, StrRequests());
        EngineHost.RunSeconds(2);
        Assert.Equal(1, StrRequests());
        EngineHost.RunSeconds(2);
        Assert.Equal(2, StrRequests());
        // back online, the server answers: the next retry logs in
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        // The next retry must both find the network reachable and get this success reply before
        // regedit loads.
        server.SetReply("str", "{\"code\":\"200\",\"data\":{\"mainstart\":\"1\"}}");
        EngineHost.RunSeconds(2);
        Assert.Equal(3, StrRequests());
        Assert.Equal("Scenes/regedit/regedit", EngineHost.LoadedScene);
    }

    [Fact]
    public void ReturningUserLogsInAtOnceAndBadTextsReplyFails()
    {
        // With fist_add already set, the prompt stays hidden and login begins during Scene's first
        // frame.
        PlayerPrefs.SetInt("fist_add", 1);
        // A code 500 reply for the texts table must end in the format-error message: no scene is
        // loaded and show_exp_app stays empty, even though /str was called once.
        server.SetReply("show_exp_app", "{\"code\":500,\"msg\":\"err\",\"data\":[]}");
        var screen = Scene();
        Assert.False(screen.obj_show.activeSelf);
        Until(() => Shown(screen.gameObject).Contains("格式错误，连接失败"));
        Assert.Equal(1, StrRequests());
        Assert.Null(EngineHost.LoadedScene);
        Assert.Empty(mainstart.show_exp_app);
    }
}
