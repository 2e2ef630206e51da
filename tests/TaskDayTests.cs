/*
 * Tests the daily panel (Task_day) on Canvas_centon: its sign-in day rows, three daily tasks with
 * reward buttons, and the SignIn popup that reports a sign-in or a claim. Build stores the flag in
 * mainstart.results; as the two tests show, "1" and "2" make the panel request different data and
 * fill different texts. Build also pads show_exp_app with numbered texts and lays out the panel
 * with a hidden day template and the hidden popup. Open activates the panel and runs three frames
 * so replies are drawn; each Open rebuilds the rows from the template.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TaskDayTests : SceneTest
{
    Task_day panel;
    Transform days, signIn;

    /// <summary>
    /// The Image lets a test read which sprite the panel set on the reward button.
    /// </summary>
    static Button Slot(string name, GameObject parent)
    {
        var b = Btn(name, parent);
        b.gameObject.AddComponent<Image>();
        return b;
    }

    /// <summary>Canvas_centon holding the task panel (a day template in its list) and the SignIn popup.</summary>
    void Build(string flag)
    {
        // Flag "1" fetches /call; flag "2" fetches /order and /call_gift but not /cma.
        mainstart.results = new Base_key { code = "200", data = new Base_key_data { mainstart = flag } };
        // Numbered entries, so a text read by index shows which index it came from.
        for (int i = 0; i < 99; i++) mainstart.show_exp_app.Add("提示" + i);
        // Hidden canvas that the unfinished-task button switches to.
        Canvas("Canvas_Call_All_preempt", false);
        var centon = Canvas("Canvas_centon");
        var pop = Obj("SignIn", centon);
        Label("signln_tittle", pop);
        Label("group_values_one", pop);
        Btn("close_tishi", pop);
        pop.SetActive(false);
        signIn = pop.transform;

        var go = Obj("Task_day", centon);
        go.SetActive(false);
        panel = go.AddComponent<Task_day>();
        days = Obj("Content_Sign_day", go).transform;
        var team = Ui<Image>("Team", days.gameObject);
        Label("Text_time", team.gameObject);
        Label("Text_gold", team.gameObject);
        Btn("Button_sign_in", team.gameObject);
        foreach (var n in new[] { "Image_sign_on", "Image_sign_in", "Image_sign_off" }) Obj(n, team.gameObject).SetActive(false);
        // The template stays hidden as child 0, so a full list counts 8 children and a failed one
        // counts 1.
        team.gameObject.SetActive(false);
        panel.Team = team;
        panel.CloseBtn1 = Btn("CloseBtn1", go);
        panel.CloseBtn2 = Btn("CloseBtn2", go);
        panel.Text_task_name_1 = Label("n1", go); panel.Text_goods_number_1 = Label("g1", go); panel.Text_reward_type_1 = Label("r1", go);
        panel.Text_task_name_2 = Label("n2", go); panel.Text_goods_number_2 = Label("g2", go); panel.Text_reward_type_2 = Label("r2", go);
        panel.Text_task_name_3 = Label("n3", go); panel.Text_goods_number_3 = Label("g3", go); panel.Text_reward_type_3 = Label("r3", go);
        panel.RightBtn_mess = Slot("RightBtn_mess", go);
        panel.RightBtn_void = Slot("RightBtn_void", go);
        panel.RightBtn_video = Slot("RightBtn_video", go);
        panel.Text_reward_order = Label("Text_reward_order", go);
        panel.Text_reward_order_ok = Label("Text_reward_order_ok", go);
        panel.Text_reward_order_five = Label("Text_reward_order_five", go);
        panel.raw_reward_order_ok = Ui<RawImage>("raw_ok", go);
        panel.raw_reward_order_five = Ui<RawImage>("raw_five", go);
    }

    void Open()
    {
        panel.gameObject.SetActive(true);
        // Three frames for the day and task replies to arrive and be drawn.
        EngineHost.Frames(3);
    }

    string[] Texts(params Text[] t) => System.Array.ConvertAll(t, x => x.text);

    string Sprite(Button b) => b.GetComponent<Image>().sprite.name;

    bool On(Transform row, string child) => row.Find(child).gameObject.activeSelf;

    [Fact]
    public void TaskDayListsDaysSignsInAndClaimsTasks()
    {
        Build("1");
        Open();
        // The template plus seven day rows.
        Assert.Equal(8, days.childCount);
        Transform day1 = days.GetChild(1), day3 = days.GetChild(3), day4 = days.GetChild(4);
        Assert.Equal("第1天", day1.Find("Text_time").GetComponent<Text>().text);
        Assert.Equal("30", day3.Find("Text_gold").GetComponent<Text>().text);
        // Each row shows one marker: day 1 Image_sign_in, day 3 Image_sign_on and day 4
        // Image_sign_off; tapping day 3 later turns it to Image_sign_in.
        Assert.True(On(day1, "Image_sign_in") && On(day3, "Image_sign_on") && On(day4, "Image_sign_off"));
        Assert.False(On(day1, "Image_sign_on") || On(day3, "Image_sign_in") || On(day4, "Image_sign_in"));

        Assert.Equal(new[] { "发送10条消息", "语音通话5分钟", "视频通话5分钟" }, Texts(panel.Text_task_name_1, panel.Text_task_name_2, panel.Text_task_name_3));
        Assert.Equal(new[] { "10", "20", "30" }, Texts(panel.Text_goods_number_1, panel.Text_goods_number_2, panel.Text_goods_number_3));
        Assert.Equal(new[] { "元宝", "金条", "礼物" }, Texts(panel.Text_reward_type_1, panel.Text_reward_type_2, panel.Text_reward_type_3));
        // The sprite differs per task: get, geted and noget.
        Assert.Equal("Images/Centre/get", Sprite(panel.RightBtn_mess));
        Assert.Equal("Images/Centre/geted", Sprite(panel.RightBtn_void));
        Assert.Equal("Images/Centre/noget", Sprite(panel.RightBtn_video));
        Assert.NotNull(panel.raw_reward_order_ok.texture);
        Assert.Contains(server.HttpLog, l => l.StartsWith("GET /call "));

        // day 3: sign in → SignIn popup "金条 + 30", panel closes
        day3.Find("Button_sign_in").GetComponent<Button>().onClick.Invoke();
        // The marker changes at once, before the request is answered.
        Assert.True(On(day3, "Image_sign_in"));
        EngineHost.Frames(2);
        Assert.Contains(server.HttpLog, l => l.StartsWith("GET /user_exe_qiandao"));
        Assert.True(signIn.gameObject.activeSelf);
        // The popup shows day 3's gold, the 30 from its row, and the panel closes.
        Assert.Equal("金条 + 30", signIn.Find("group_values_one").GetComponent<Text>().text);
        Assert.False(panel.gameObject.activeSelf);
        signIn.Find("close_tishi").GetComponent<Button>().onClick.Invoke();
        Assert.False(signIn.gameObject.activeSelf);

        // opened again: the earlier rows go; the first task's claim
        Open();
        // Reopening removes the rows drawn before, so the count stays at 8 instead of growing.
        Assert.Equal(8, days.childCount);
        panel.RightBtn_mess.onClick.Invoke();
        EngineHost.Frames(2);
        // The first task's button claims task 19 and reports its reward of 10 in the popup.
        Assert.Contains(server.HttpLog, l => l.StartsWith("GET /user_task_day_exe") && l.Contains("task_id=19"));
        Assert.Equal("领取任务奖励成功", signIn.Find("signln_tittle").GetComponent<Text>().text);
        Assert.Equal("元宝 + 10", signIn.Find("group_values_one").GetComponent<Text>().text);
        Assert.False(panel.gameObject.activeSelf);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TaskDayFlag2TextsUnfinishedTaskAndFailures()
    {
        Build("2");
        mainstart.show_exp_app[93] = "完成任务可领取奖励";
        mainstart.show_exp_app[96] = "每日发送10条消息";
        mainstart.show_exp_app[98] = "每日视频通话5分钟";
        Open();
        // Flag 2 reads these texts from show_exp_app indices 93 to 98; indices not overwritten
        // show their padding, such as "提示94".
        Assert.Equal("完成任务可领取奖励", panel.Text_reward_order.text);
        Assert.Equal(new[] { "提示94", "提示95" }, Texts(panel.Text_reward_order_ok, panel.Text_reward_order_five));
        Assert.Equal(new[] { "每日发送10条消息", "提示97", "每日视频通话5分钟" }, Texts(panel.Text_task_name_1, panel.Text_task_name_2, panel.Text_task_name_3));
        Assert.Contains(server.HttpLog, l => l.StartsWith("GET /order "));
        Assert.Contains(server.HttpLog, l => l.StartsWith("GET /call_gift "));
        Assert.DoesNotContain(server.HttpLog, l => l.StartsWith("GET /cma "));

        // a failed claim shows the reply's msg
        server.SetReply("user_task_day_exe", "{\"code\":300,\"msg\":\"今日已领取\"}");
        // A claim refused with code 300 shows the reply's msg on the panel and leaves the popup
        // hidden.
        panel.RightBtn_mess.onClick.Invoke();
        EngineHost.Frames(2);
        Assert.Contains("今日已领取", Shown(panel.gameObject));
        Assert.False(signIn.gameObject.activeSelf);

        // unfinished → Canvas_Call_All_preempt
        panel.RightBtn_video.onClick.Invoke();
        Assert.False(panel.gameObject.activeSelf);
        Assert.Equal("Canvas_Call_All_preempt", mainstart.ret_canvase_act_name());

        // failed requests → "获取资料失败" twice
        server.SetReply("Sign_in_day", "{\"code\":300,\"data\":null}");
        server.SetReply("Task_day", "{\"code\":300,\"data\":null}");
        // The switch left Canvas_centon hidden, so it is shown again before reopening.
        panel.transform.parent.gameObject.SetActive(true);
        Open();
        Assert.Equal(1, days.childCount);
        // Both requests fail, so only the template remains and one failure notice appears per
        // request.
        Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(Shown(panel.gameObject), "获取资料失败").Count);
        Assert.Empty(EngineHost.Exceptions);
    }
}
