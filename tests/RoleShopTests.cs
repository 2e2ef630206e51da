/*
 * Drives the role shop (buy_role_mangs) through its owned-role list, role switching, the female
 * and male for-sale lists, code redemption and the purchase panel. It checks both the HTTP
 * requests in the server's log and the socket lines the server receives. Each test calls Build
 * first, which lays out the canvases, the card template and the room socket, then runs two frames
 * so the owned list is drawn. The helpers find cards by name under per_tr_cp, so they work only
 * after a list is drawn. Loads counts list fetches, which is how the tests tell that a reload
 * happened.
 */
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoleShopTests : SceneTest
{
    /// <summary>
    /// Set by Build; every helper below reads cards through it.
    /// </summary>
    buy_role_mangs shop;

    /// <summary>The role shop on its canvas with the card template, and the room socket; its list loaded.</summary>
    void Build()
    {
        // Created hidden; it is the canvas back_button is expected to switch to, checked at the
        // end of the first test.
        Canvas("Canvas_centon", false);
        var canvas = Canvas("Canvas_play_game_buy");
        // The user id prefixes every socket line, as in "1001-0|ROLERUN|3".
        user_data.userid = 1001;
        // Switching, redeeming and buying are checked through the lines the server receives over
        // this room socket.
        Obj("room").AddComponent<load_show_sock>();
        var go = Obj("buy_role", canvas);
        shop = go.AddComponent<buy_role_mangs>();
        shop.back_button = Btn("back_button", go);
        shop.me_button = Btn("me_button", go);
        shop.boy_button = Btn("boy_button", go);
        shop.gril_button = Btn("gril_button", go);
        shop.per_tr_cp = Obj("per_tr_cp", go).transform;
        // Image_role stays under per_tr_cp beside the drawn cards, which is why Cards leaves it
        // out.
        Obj("Image_role", shop.per_tr_cp.gameObject);
        shop.obj_show = Obj("obj_show", go);
        Label("Text_role_info", shop.obj_show);
        // The four action buttons start hidden; Shows checks which of them each drawn card turned
        // on.
        foreach (var n in new[] { "Button_run_role", "Button_norun_role", "Button_buy", "Button_skin" }) Btn(n, shop.obj_show).gameObject.SetActive(false);
        shop.on_check_duihuang = Btn("on_check_duihuang", go);
        shop.inputField = Ui<InputField>("inputField", go);
        // Two frames give the shop time to load and draw the owned list before a test reads it.
        EngineHost.Frames(2);
    }

    /// <summary>
    /// Owned cards are named by user_role_id (501, 502, 503) and for-sale cards by role_id (1 to
    /// 4).
    /// </summary>
    Transform Card(string name) => shop.per_tr_cp.Find(name);

    string Info(string card) => Card(card).Find("Text_role_info").GetComponent<Text>().text;

    bool Shows(string card, string child) => Card(card).Find(child).gameObject.activeSelf;

    void Tap(string card, string button) => Card(card).Find(button).GetComponent<Button>().onClick.Invoke();

    /// <summary>
    /// Build makes the first fetch, so a count of 2 means one reload.
    /// </summary>
    int Loads() => server.HttpLog.FindAll(l => l.StartsWith("GET /game_user_have_role")).Count;

    string[] Cards()
    {
        var l = new System.Collections.Generic.List<string>();
        // The result keeps sibling order, so it can be compared with an expected array.
        foreach (Transform t in shop.per_tr_cp) if (t.name != "Image_role") l.Add(t.name);
        return l.ToArray();
    }

    [Fact]
    public void RoleShopListsOwnedAndForSaleRolesSwitchesAndRedeems()
    {
        Build();
        Assert.False(shop.obj_show.activeSelf);
        // obj_show stays hidden while there are owned roles; the second test shows it once the
        // list comes back empty.
        Assert.Equal(new[] { "501", "502" }, Cards());
        Assert.Equal("小红\r\n移动速度:2\r\n跳跃高度:3.5\r\n性别:女\r\n有效期:永久", Info("501"));
        // The second role's term is a day count computed from its end time, so it is matched by
        // pattern rather than compared.
        Assert.Matches(@"^小刚\r\n移动速度:2\.5\r\n跳跃高度:3\r\n性别:男\r\n有效期:\d+天$", Info("502"));
        Assert.NotNull(Card("501").Find("1"));
        // 501 shows Button_run_role and 502 Button_norun_role, the button tapped below to switch.
        Assert.True(Shows("501", "Button_run_role") && !Shows("501", "Button_norun_role"));
        Assert.True(Shows("502", "Button_norun_role") && !Shows("502", "Button_run_role"));

        // switch: ROLERUN, whose "200" reloads the list
        Tap("502", "Button_norun_role");
        // Loads reaching 2 shows that the 200 reply to ROLERUN fetched the list again; the line
        // carries 3, not the card name 502.
        Until(() => Loads() == 2);
        Assert.Contains("1001-0|ROLERUN|3", server.Received);
        // After the reload there are still two cards, so the old cards are replaced rather than
        // added to.
        EngineHost.Frames(2);
        Assert.Equal(new[] { "501", "502" }, Cards());

        // for sale: female then male lists, buy and skin buttons; buy opens the purchase panel
        shop.gril_button.onClick.Invoke();
        EngineHost.Frames(2);
        // gril_button fetches game_base_role with sex=0; boy_button, below, uses sex=1.
        Assert.Contains(server.HttpLog, l => l.StartsWith("GET /game_base_role") && l.Contains("sex=0"));
        Assert.Equal(new[] { "1", "2", "3", "4" }, Cards());
        // For-sale info has no term line, unlike owned cards.
        Assert.Equal("小美\r\n移动速度:1.8\r\n跳跃高度:4\r\n性别:女", Info("2"));
        // Role 1 offers Button_skin; role 2 offers only Button_buy.
        Assert.True(Shows("1", "Button_skin") && !Shows("2", "Button_skin") && Shows("2", "Button_buy"));
        shop.boy_button.onClick.Invoke();
        EngineHost.Frames(2);
        Assert.Contains(server.HttpLog, l => l.StartsWith("GET /game_base_role") && l.Contains("sex=1"));
        Tap("4", "Button_buy");
        // The buy tap queues the role in mainstart.buy_type_role and opens the purchase panel
        // under the shop; the third test reads that queue.
        Assert.Equal(4, mainstart.buy_type_role[0].role_id);
        Assert.NotNull(shop.GetComponentInChildren<button_biuyu_show>());

        // redeem: a 10-character code is sent and refused (list unchanged); a short one is not sent
        shop.me_button.onClick.Invoke();
        EngineHost.Frames(2);
        // Ten characters is a length that gets sent, and the field is cleared at once, before any
        // reply.
        shop.inputField.text = "ABCD123456";
        shop.on_check_duihuang.onClick.Invoke();
        Assert.Equal("", shop.inputField.text);
        Until(() => server.Received.Contains("1001-0|DUHUAN|ABCD123456"));
        // The sleep and frames let the refusal reply arrive and be handled before the fetch count
        // is read.
        Thread.Sleep(100);
        EngineHost.Frames(3);
        // Three fetches: Build, the ROLERUN reload and me_button; the refused code adds none.
        Assert.Equal(3, Loads());
        Assert.Equal(new[] { "501", "502" }, Cards());
        shop.inputField.text = "ABCD12345";
        shop.on_check_duihuang.onClick.Invoke();
        // Nine characters shows this prompt and sends nothing, so the DUHUAN count stays at one.
        Assert.Contains("请输入完整兑换码", Shown(shop.gameObject));
        Assert.Equal(1, server.Received.FindAll(r => r.Contains("|DUHUAN|")).Count);

        shop.back_button.onClick.Invoke();
        Assert.Equal("Canvas_centon", mainstart.ret_canvase_act_name());
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void RoleShopShowsHoursLeftAndTheTemplateOnAnotherCode()
    {
        // 5.2 hours rather than 5 keeps the time spent in the test from taking the term below 5
        // whole hours.
        string end = mainstart.ConvertDateTimeToInt(System.DateTime.Now.AddHours(5.2)).ToString();
        server.SetReply("game_user_have_role", "{\"code\":200,\"data\":[{\"user_role_id\":503,\"role_id\":2,\"role_name\":\"小美\",\"role_sex\":0," +
            "\"role_load_addres\":\"role/role_2\",\"role_jump_heiht\":4,\"role_move_speed\":1.8,\"have_int_time\":1,\"role_have_time\":\"" + end + "\"}]}");
        Build();
        Assert.EndsWith("\r\n有效期:5小时", Info("503"));
        // A code other than 200 with null data empties the list and shows obj_show without an
        // exception.
        server.SetReply("game_user_have_role", "{\"code\":300,\"data\":null}");
        shop.me_button.onClick.Invoke();
        EngineHost.Frames(2);
        Assert.True(shop.obj_show.activeSelf);
        Assert.Empty(Cards());
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void RolePurchasePanelOffersFourChoicesAndClosesOnlyWhenPaid()
    {
        Build();
        shop.gril_button.onClick.Invoke();
        EngineHost.Frames(2);
        Tap("1", "Button_buy");
        EngineHost.Frame();
        var panel = shop.GetComponentInChildren<button_biuyu_show>();
        var choices = panel.transform;
        // The panel's first four children are the choices, each with its term and price.
        Assert.Equal(new[] { "有效期:永久\r\n价格:1000金条", "有效期:30天\r\n价格:300金条", "有效期:15天\r\n价格:150金条", "有效期:7天\r\n价格:70金条" },
            new[] { 0, 1, 2, 3 }.Select(i => choices.GetChild(i).Find("Text").GetComponent<Text>().text).ToArray());
        Assert.False(choices.Find("Button_buy").gameObject.activeSelf);

        // unpaid by default: the panel stays
        choices.GetChild(3).GetComponent<Button>().onClick.Invoke();
        Until(() => server.Received.Contains("1001-0|BUYROLE|70-1"));
        choices.GetChild(2).GetComponent<Button>().onClick.Invoke();
        Until(() => server.Received.Contains("1001-0|BUYROLE|150-1"));
        Thread.Sleep(100);
        EngineHost.Frames(3);
        // The != uses Unity's comparison, which turns true-null once the object is destroyed;
        // Loads at 1 confirms no reload.
        Assert.True(panel != null);
        Assert.Equal(1, Loads());

        // the test's own call accepts: "200" closes the panel and the shop reloads
        server.AcceptPurchases = true;
        choices.GetChild(0).GetComponent<Button>().onClick.Invoke();
        // Once purchases are accepted, the 200 reply destroys the panel and fetches the list
        // again.
        Until(() => panel == null && Loads() == 2);
        Assert.Contains("1001-0|BUYROLE|1000-1", server.Received);

        // nothing queued: it closes, and "获取数据失败" stays on the shop
        mainstart.buy_type_role.Clear();
        // A fresh panel with an empty queue destroys itself within two frames and leaves the
        // failure text on the shop.
        var empty = Object.Instantiate(Resources.Load<GameObject>("sellp_room/Panel_show_buy_role"), shop.transform);
        EngineHost.Frames(2);
        Assert.True(empty == null);
        Assert.Contains("获取数据失败", Shown(shop.gameObject));
        Assert.Empty(EngineHost.Exceptions);
    }
}
