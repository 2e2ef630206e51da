/*
 * Tests playonclickjump's recharge option list. Open builds Canvas_PayMoney with a list that holds
 * one inactive Image_showcode template row of three labels, and sets sele_code_number to pick
 * which key list is shown. Rows are cloned as show_a_w_code_child0, 1 and so on, so Text and Row
 * find them by index. The tests check that /basekey is fetched only while mainstart.base_key_date
 * is unset, the row texts built from the keys and the fisthead_z reply, and that only the tapped
 * row is green.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RechargeTests : SceneTest
{
    GameObject canvas, list;

    void Open(int sele)
    {
        canvas = Canvas("Canvas_PayMoney");
        list = Obj("list", canvas);
        var row = Obj("Image_showcode", list);
        row.AddComponent<Image>();
        row.AddComponent<Button>();
        foreach (var n in new[] { "Text_get_mm", "Text_shijiget", "Text_mmexp" }) Label(n, row);
        row.SetActive(false);
        var screen = canvas.AddComponent<playonclickjump>();
        screen.add_plan_per = list;
        screen.sele_code_number = sele;
    }

    /// <summary>
    /// The template stays as an extra child, so a childCount of 4 means three option rows.
    /// </summary>
    string Text(int i, string child) => list.transform.Find("show_a_w_code_child" + i + "/" + child).GetComponent<Text>().text;
    Image Row(int i) => list.transform.Find("show_a_w_code_child" + i).GetComponent<Image>();

    [Fact]
    public void AlipayListFetchesKeysShowsOptionsAndMarksTheTappedOne()
    {
        Open(1);
        Until(() => list.transform.childCount == 4);
        Assert.Contains(server.HttpLog, l => l.Contains("/basekey"));
        Assert.Equal(new[] { "￥6", "60金条", "首冲加100%" }, new[] { Text(0, "Text_get_mm"), Text(0, "Text_shijiget"), Text(0, "Text_mmexp") });
        Assert.Equal("￥30", Text(1, "Text_get_mm"));
        Assert.Equal("首冲加50%,再赠送：30金条\r\n免费游戏:1次", Text(1, "Text_mmexp"));
        Assert.Equal("首冲加20%,再赠送：120金条\r\n免费游戏:3次", Text(2, "Text_mmexp"));
        // A tap turns that row green and every other row white, even one given another colour
        // elsewhere. code_ccc takes the tapped row's price text.
        list.transform.Find("show_a_w_code_child1").GetComponent<Button>().onClick.Invoke();
        Assert.Equal(Color.green, Row(1).color);
        Row(0).color = Color.red;
        list.transform.Find("show_a_w_code_child2").GetComponent<Button>().onClick.Invoke();
        Assert.Equal(new[] { Color.white, Color.white, Color.green }, new[] { Row(0).color, Row(1).color, Row(2).color });
        Assert.Equal("￥98", canvas.GetComponent<playonclickjump>().code_ccc);
    }

    [Fact]
    public void WeChatListWithKeysPresentShowsFirstChargeTexts()
    {
        // group_values is the key with a 0 appended, so key 12 is expected to show 120 in the
        // second label. create_sys 2 adds a two-free-games line, and group_values_one 60 adds a
        // bonus of 60.
        base_key_date_all Key(string k, string one, string sys) => new base_key_date_all { group_key = k, group_values = k + "0", group_values_one = one, group_values_two = "10", create_sys = sys };
        mainstart.base_key_date = new base_json_key_date
        {
            user_zfbmoney = new List<base_key_date_all> { Key("1", "0", "0") },
            user_weiximoney = new List<base_key_date_all> { Key("12", "0", "2"), Key("68", "60", "0") }
        };
        // With this reply, the expected texts carry no first-charge percentage.
        server.SetReply("fisthead_z", "{\"code\":200,\"data\":\"1\"}");
        Open(2);
        Until(() => list.transform.childCount == 3);
        Assert.DoesNotContain(server.HttpLog, l => l.Contains("/basekey"));
        Assert.Equal(new[] { "￥12", "120金条", "\r\n免费游戏:2次" }, new[] { Text(0, "Text_get_mm"), Text(0, "Text_shijiget"), Text(0, "Text_mmexp") });
        Assert.Equal(new[] { "￥68", "赠送：60金条" }, new[] { Text(1, "Text_get_mm"), Text(1, "Text_mmexp") });
    }

    [Fact]
    public void FailedFirstChargeRequestAsksToRetry()
    {
        // A code 500 reply must show the retry message and add no rows beyond the template.
        server.SetReply("fisthead_z", "{\"code\":500,\"data\":\"\"}");
        Open(1);
        Until(() => Shown(canvas).Contains("获取数据失败，请重试"));
        Assert.Equal(1, list.transform.childCount);
    }
}
