/*
 * Tests the RZ verification screen. Build creates the hidden canvases RZ switches to, an active
 * Canvas_RZ, 101 texts in show_exp_app, a load_show_sock room socket for user 1001, and an
 * inactive RZ object with every button, label and picture it references. Open re-enables RZ and
 * runs two frames so its status requests are answered. Check reads a row's text and colour, resets
 * the current canvas to Canvas_RZ, taps the row's image button and checks which canvas is current.
 * The first test uses the default replies; the second sweeps status values 0 to 3 and every
 * submission reply.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RZTests : SceneTest
{
    RZ rz;
    GameObject rzCanvas;
    Color on, off;

    /// <summary>
    /// Each row is a button with a Text child named Text, which Check reads for the state text and
    /// colour.
    /// </summary>
    static Button Row(string name, GameObject parent)
    {
        var b = Btn(name, parent);
        Label("Text", b.gameObject);
        return b;
    }

    /// <summary>The verification screen with its rows, the canvases it opens and the room socket.</summary>
    void Build()
    {
        ColorUtility.TryParseHtmlString("#FF3AA3", out on);
        ColorUtility.TryParseHtmlString("#37DB1E", out off);
        foreach (var n in new[] { "Canvas_centon", "Canvas_RZ_PhoneNumbers", "Canvas_RZ_Prove", "Canvas_RZ_Realy" }) Canvas(n, false);
        rzCanvas = Canvas("Canvas_RZ");
        // zhibo_body is expected to show entry 99, so the table needs at least 100 entries.
        for (int i = 0; i < 101; i++) mainstart.show_exp_app.Add("提示" + i);
        user_data.userid = 1001;
        Obj("room").AddComponent<load_show_sock>();
        var go = Obj("RZ");
        // RZ stays inactive while its fields are assigned, so it is first enabled by Open, with
        // every reference in place.
        go.SetActive(false);
        rz = go.AddComponent<RZ>();
        rz.BackBtn = Btn("BackBtn", go);
        rz.bindPhoneNumbers_btn = Row("bindPhoneNumbers_btn", go);
        rz.Image_bindPhoneNumbers = Btn("Image_bindPhoneNumbers", go);
        rz.udi_bank_btn = Row("udi_bank_btn", go);
        rz.Image_audi_bank = Btn("Image_audi_bank", go);
        rz.RZ_Realy_btn = Row("RZ_Realy_btn", go);
        rz.Image_RZ_Realy = Btn("Image_RZ_Realy", go);
        rz.RZ_love_btn = Row("RZ_love_btn", go);
        rz.Image_love_rz = Btn("Image_love_rz", go);
        rz.show_sub_love_rz = Obj("show_sub_love_rz", go);
        rz.show_sub_love_rz.SetActive(false);
        rz.RZ_love_btn_sub = Btn("RZ_love_btn_sub", rz.show_sub_love_rz);
        rz.Panel_exp_back_btn = Btn("Panel_exp_back_btn", rz.show_sub_love_rz);
        rz.zhibo_body = Label("zhibo_body", go);
        rz.zhibo_body_exp = Label("zhibo_body_exp", go);
        rz.wx_number = Btn("wx_number", go);
        rz.image_wx = Ui<RawImage>("image_wx", go);
        rz.wx_text = Label("wx_text", go);
    }

    void Open()
    {
        // Toggling off and on enables RZ again, so each Open refetches every status with the
        // current replies.
        rz.gameObject.SetActive(false);
        rz.gameObject.SetActive(true);
        EngineHost.Frames(2);
    }

    /// <summary>The row's label and colour, and the canvas its tap leads to from Canvas_RZ.</summary>
    void Check(Button row, Button tap, string text, Color color, string leadsTo)
    {
        Text label = row.transform.Find("Text").GetComponent<Text>();
        Assert.Equal(text, label.text);
        Assert.Equal(color, label.color);
        // Resetting to Canvas_RZ first means that an expected leadsTo of Canvas_RZ shows that the
        // tap did not navigate.
        mainstart.swich_canvase_data("Canvas_RZ");
        tap.onClick.Invoke();
        Assert.Equal(leadsTo, mainstart.ret_canvase_act_name());
    }

    [Fact]
    public void RZShowsTheRowsTheHostSubmissionAndTheOfficialAccount()
    {
        Build();
        Open();
        Check(rz.bindPhoneNumbers_btn, rz.Image_bindPhoneNumbers, "已绑定", off, "Canvas_RZ");
        Check(rz.udi_bank_btn, rz.Image_audi_bank, "审核中", on, "Canvas_RZ");
        Check(rz.RZ_Realy_btn, rz.Image_RZ_Realy, "审核通过", off, "Canvas_RZ");
        Check(rz.RZ_love_btn, rz.Image_love_rz, "未认证", on, "Canvas_RZ");
        Assert.Equal("提示99", rz.zhibo_body.text);

        // review flag 1: the host row opens the submission, whose reply "5" shows and closes it
        Assert.True(rz.show_sub_love_rz.activeSelf);
        // With the default replies, the submission must show the success text and hide its panel
        // within two frames.
        rz.RZ_love_btn_sub.onClick.Invoke();
        EngineHost.Frames(2);
        Assert.Contains("提交成功", Shown(rzCanvas));
        Assert.False(rz.show_sub_love_rz.activeSelf);

        // APPWXN reply redraws the number and picture; a tap copies the number
        Until(() => rz.image_wx.texture != null);
        // The socket message follows the user-0|command|argument pattern also seen in the G5 like
        // messages.
        Assert.Contains("1001-0|APPWXN|0", server.Received);
        Assert.Equal("官方微信号：game_kefu01", rz.wx_text.text);
        rz.wx_number.onClick.Invoke();
        Assert.Equal("game_kefu01", GUIUtility.systemCopyBuffer);
        Assert.Contains("复制微信号<game_kefu01>成功", Shown(rz.gameObject));

        // Both the back button and Escape must lead to Canvas_centon.
        rz.BackBtn.onClick.Invoke();
        Assert.Equal("Canvas_centon", mainstart.ret_canvase_act_name());
        mainstart.swich_canvase_data("Canvas_RZ");
        Input.SetKey(KeyCode.Escape, true);
        EngineHost.Frame();
        Assert.Equal("Canvas_centon", mainstart.ret_canvase_act_name());
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void RZRowsFollowEachStateAndTheHostRepliesWithReviewFlag0()
    {
        Build();
        // With audi_int 0, the submission panel must stay hidden in every state, and the
        // profile-not-reviewed message is expected to have been shown by the end.
        server.SetReply("personaleditget", "{\"code\":200,\"data\":{\"audi_int\":\"0\"}}");
        string[] bank = { "未提交", "审核中", "审核驳回", "审核通过" };
        string[] real = { "未绑定", "审核中", "审核驳回", "审核通过" };
        string[] host = { "审核中", "被驳回", "认证成功", "未认证" };
        // Example: s=1 expects the in-review texts with the on colour and no navigation. s=0 and
        // s=2 open Canvas_RZ_Prove and Canvas_RZ_Realy, s=3 shows approved in the off colour, and
        // an even s sends an empty phone number, which leads to Canvas_RZ_PhoneNumbers.
        for (int s = 0; s < 4; s++)
        {
            server.SetReply("bankconfirmation", "{\"code\":200,\"data\":{\"audi_bank\":" + s + "}}");
            server.SetReply("authentication_show", "{\"code\":200,\"data\":{\"audi_Authentication\":\"" + s + "\"}}");
            // For s=3 the host check gets code 300, which is expected to read as not certified.
            server.SetReply("audi_love_identity_check", s < 3 ? "{\"code\":200,\"data\":{\"love_audi\":" + s + "}}" : "{\"code\":300,\"data\":null}");
            server.SetReply("bindPhoneNumbers_get", "{\"code\":200,\"data\":{\"user_mobile_phone\":\"" + (s % 2 == 0 ? "" : "13800001001") + "\"}}");
            Open();
            bool again = s == 0 || s == 2;
            Check(rz.udi_bank_btn, rz.Image_audi_bank, bank[s], s == 3 ? off : on, again ? "Canvas_RZ_Prove" : "Canvas_RZ");
            Check(rz.RZ_Realy_btn, rz.Image_RZ_Realy, real[s], s == 3 ? off : on, again ? "Canvas_RZ_Realy" : "Canvas_RZ");
            Check(rz.bindPhoneNumbers_btn, rz.Image_bindPhoneNumbers, s % 2 == 0 ? "未绑定" : "已绑定", s % 2 == 0 ? on : off,
                s % 2 == 0 ? "Canvas_RZ_PhoneNumbers" : "Canvas_RZ");
            // Tapping the host row adds exactly one Text under RZ when s is 1 or 3, and none when
            // s is 0 or 2.
            int refusals = rz.GetComponentsInChildren<Text>().Length;
            Check(rz.RZ_love_btn, rz.Image_love_rz, host[s], s == 2 ? off : on, "Canvas_RZ");
            Assert.Equal(refusals + (s % 2 == 1 ? 1 : 0), rz.GetComponentsInChildren<Text>().Length);
            Assert.False(rz.show_sub_love_rz.activeSelf);
        }
        // At least one tap in the sweep must record Canvas_RZ as the scene to return to.
        Assert.Equal("Canvas_RZ", Jump_date_all.Instance_data.scenes_name);
        Assert.Contains("个人资料未通过审核", Shown(rz.gameObject));

        // Entry i is the message expected for reply data i+1. Reply 5 is the success case already
        // covered in the first test and is skipped here; the last entry pairs with a code 300
        // reply.
        string[] said = { "用户不存在", "个人资料不完整", "动态须发布一个", "手机号没有认证", "", "不能重复提交", "提交失败" };
        mainstart.swich_canvase_data("Canvas_RZ");
        for (int i = 0; i < said.Length; i++)
        {
            if (said[i] == "") continue;
            server.SetReply("audi_love_identity", i < 6 ? "{\"code\":200,\"data\":\"" + (i + 1) + "\"}" : "{\"code\":300,\"data\":null}");
            // Every reply hides the panel, so it is shown again before each submit.
            rz.show_sub_love_rz.SetActive(true);
            rz.RZ_love_btn_sub.onClick.Invoke();
            EngineHost.Frames(2);
            Assert.Contains(said[i], Shown(rzCanvas));
            Assert.False(rz.show_sub_love_rz.activeSelf);
        }
        Assert.Empty(EngineHost.Exceptions);
    }
}
