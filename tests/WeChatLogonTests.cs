/*
 * Tests the messaging-app sign-in screen (WeChatLogonTest). The button checks the agreement flag,
 * the platform, the app's install and the returned user before posting to regSDKwx. It then saves
 * the profile and loads Home_Hot for a known user or the sex choice scene for a new one, or shows
 * why not. Scene sets bit_ok and run_system_platform to passing values after its frame, and SignIn
 * sets the user and taps. Reply builds a regSDKwx body whose code, disabled, state and isnew
 * fields choose each outcome.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WeChatLogonTests : SceneTest
{
    WeChatComponent wx;
    WeChatLogonTest screen;

    /// <summary>The sign-in scene: the messaging app's component and the screen with its button.</summary>
    void Scene()
    {
        wx = Obj("WeChatComponent").AddComponent<WeChatComponent>();
        var canvas = Canvas("Canvas_regedit");
        screen = canvas.AddComponent<WeChatLogonTest>();
        screen.reg_load_button = Btn("reg_load_button", canvas);
        EngineHost.Frame();
        mainstart.bit_ok = true;
        mainstart.run_system_platform = 1;
    }

    void SignIn(int sex)
    {
        wx.user = new WeChatUserData { openid = "ox1001", nickname = "小明", sex = sex, headimgurl = "http://127.0.0.1/h.png" };
        screen.reg_load_button.onClick.Invoke();
    }

    /// <summary>The newest message box's text.</summary>
    string LastShown() => Shown(screen.gameObject).TrimEnd('\n').Split('\n').Last();

    static string Reply(int code = 200, int disabled = 0, int state = 1, int isnew = 0) =>
        "{\"code\":" + code + ",\"data\":{\"userid\":1001,\"username\":\"小明\",\"userpassword\":\"pw1001\",\"user_announcer\":1," +
        "\"user_disabled\":" + disabled + ",\"state_login\":" + state + ",\"isnew\":" + isnew + "}}";

    [Fact]
    public void SignInSavesProfileAndRoutesKnownAndNewUsers()
    {
        Scene();
        new GameData_head().read_xml(); // as the login scene did
        // The tap with the app not installed is refused, so only the second tap posts, which is
        // why a single regSDKwx is asserted.
        wx.installed = false;
        SignIn(1);
        wx.installed = true;
        SignIn(1);
        Until(() => EngineHost.LoadedScene != null);
        EngineHost.Frames(2);
        Assert.Equal("Scenes/Home_Hot", EngineHost.LoadedScene);
        Assert.Single(server.HttpLog, r => r.StartsWith("POST /regSDKwx") && r.Contains("ox1001"));
        // The stored token is the openid, and sex 1 is kept as sent.
        Assert.Equal((1001, "小明", "pw1001", "ox1001", 1), (user_data.userid, user_data.username, user_data.password, user_data.user_toke, user_data.user_sex));
        string xml = File.ReadAllText(mainstart.PathForFile("userdata.xml", "xml"));
        Assert.Contains("<userid>1001</userid>", xml);
        Assert.Contains("<user_toke>ox1001</user_toke>", xml);
        // Both keys are set only after a successful sign-in; the refusal test checks fist_add is
        // absent.
        Assert.Equal(1, PlayerPrefs.GetInt("fist_add"));
        Assert.Equal(1, PlayerPrefs.GetInt("user_xy_love_bit"));

        // a new user whose sex comes as 0 (stored as 2, not chosen) picks it next
        server.SetReply("regSDKwx", Reply(isnew: 1));
        Scene();
        SignIn(0);
        Until(() => EngineHost.LoadedScene == "Scenes/regedit/sele_sex");
        Assert.Equal(2, user_data.user_sex);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void SignInRefusedOnDeviceOrCancelledShowsWhy()
    {
        Scene();
        // Each case changes one condition from the one before, so their order matters: later cases
        // keep the earlier settings.
        var cases = new (System.Action set, string text)[]
        {
            (() => mainstart.bit_ok = false, "请先阅读协议且同意协议"),
            (() => { mainstart.bit_ok = true; mainstart.run_system_platform = 0; }, "平台不支持"),
            (() => { mainstart.run_system_platform = 1; wx.installed = false; }, "请先安装微信"),
            (() => { wx.installed = true; wx.user = null; }, "取消登录"),
        };
        foreach (var (set, text) in cases)
        {
            set();
            screen.reg_load_button.onClick.Invoke();
            Assert.Equal(text, LastShown());
        }
        // None of the refusals reaches the server or loads a scene.
        EngineHost.Frames(5);
        Assert.DoesNotContain(server.HttpLog, r => r.Contains("/regSDKwx"));
        Assert.Null(EngineHost.LoadedScene);
    }

    [Fact]
    public void SignInRefusedByServerShowsWhy()
    {
        Scene();
        var cases = new (string reply, string text)[]
        {
            (Reply(disabled: 1), "帐号被禁用"),
            (Reply(disabled: 2), "帐号已注销"),
            (Reply(state: 3), "设备号被禁"),
            (Reply(state: 4), "ip禁止登陆"),
            (Reply(state: 5), "此设备已登陆或注册过"),
            (Reply(state: 2), "登陆失败"),
            (Reply(code: 500), "平台登陆失败"),
        };
        foreach (var (reply, text) in cases)
        {
            server.SetReply("regSDKwx", reply);
            SignIn(1);
            // Each refusal waits for its own text; the post count then shows exactly one request
            // per case.
            Until(() => LastShown() == text);
        }
        Assert.Equal(cases.Length, server.HttpLog.Count(r => r.StartsWith("POST /regSDKwx")));
        Assert.Null(EngineHost.LoadedScene);
        Assert.False(PlayerPrefs.HasKey("fist_add"));
    }
}
