/*
 * Tests BagWindow_monents_all_data, which fills one moment view from
 * mainstart.monents_all_data_one and handles its like, picture and author taps. View logs the room
 * socket in as user 100001, builds the named children the component looks up under
 * Canvas_monents_all next to a hidden Canvas_my_data, and runs one frame. Moment builds a
 * ConfigGoods whose time_data is now minus agoSeconds, so the relative time texts can be checked.
 * monents_all_data holds per-order counters that a like updates.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MomentTests : SceneTest
{
    GameObject list, my_data;
    BagWindow_monents_all_data view;
    Text time, body, order_id, love_count;
    RawImage raw, user_pic;
    Image love;

    /// <summary>
    /// user_id is 200000 plus id, so moment 7 has author 200007; that number ends the like message
    /// and is the user opened by the author tap. Example: agoSeconds 600 makes time_data ten
    /// minutes old, which is expected to show as the ten-minute text.
    /// </summary>
    static ConfigGoods Moment(int id, int state, int lovesum, long agoSeconds) => new ConfigGoods
    {
        id = id, name = "动态" + id, user_id = 200000 + id, state = state, lovesum = lovesum, accpet_send_pic_addres = "",
        time_data = (mainstart.ConvertDateTimeToInt(System.DateTime.Now) - agoSeconds).ToString()
    };

    /// <summary>The room socket logged in and the moment view (the children it reads) on Canvas_monents_all.</summary>
    GameObject View()
    {
        user_data.userid = 100001;
        Room();
        my_data = Canvas("Canvas_my_data", false);
        list = Obj("list", Canvas("Canvas_monents_all"));
        var v = Obj("moment", list);
        time = Label("Time", v);
        body = Label("body", Obj("top", v));
        order_id = Label("order_id", v);
        raw = Ui<RawImage>("Raw_img", v);
        user_pic = Ui<RawImage>("RawImage_user_pic", v);
        user_pic.gameObject.AddComponent<Button>();
        love = Ui<Image>("Button_love_bit", v);
        love.gameObject.AddComponent<Button>();
        love_count = Label("Text", love.gameObject);
        view = v.AddComponent<BagWindow_monents_all_data>();
        EngineHost.Frame();
        return v;
    }

    [Fact]
    public void MomentViewBindsFirstMomentLikesItAndOpensAuthorAndPicture()
    {
        // A state 0 moment starts with the sprite named images/1 (22) and is expected to switch to
        // images/1 (23) once liked. State 1 moments already show (23) and refuse another like.
        var first = Moment(7, 0, 12, 600);
        mainstart.monents_all_data_one.AddRange(new[] { first, Moment(8, 1, 5, 60) });
        mainstart.monents_all_data.Add(new monents_all_item { order_id = "7", look_number = "12", forward_number = "3" });
        mainstart.monents_all_data.Add(new monents_all_item { order_id = "8", look_number = "5", forward_number = "0" });
        View();
        Assert.Equal(("动态7", "10分钟前", "7", "12", "images/1 (22)"), (body.text, time.text, order_id.text, love_count.text, love.sprite.name));
        // Before the download flags are set, the view shows textures named images/rom and images/1
        // (20).
        Assert.Equal(("images/rom", "images/1 (20)"), (raw.texture.name, user_pic.texture.name));
        (first.sp, first.send_accpet_pic) = (new Texture2D(4, 2), new Texture2D(3, 3));
        (first.down_bool, first.down_bool_pic) = (true, true);
        // Once both down flags are true, the next frame must show exactly these texture objects.
        EngineHost.Frame();
        Assert.Same(first.sp, raw.texture);
        Assert.Same(first.send_accpet_pic, user_pic.texture);

        // The like goes out as user-0|G5|order-author. The reply must raise the label from 12 to
        // 13 and update order 7's entry in monents_all_data (look 12 to 13, forward 3 to 4), while
        // order 8 keeps 5.
        love.GetComponent<Button>().onClick.Invoke();
        Until(() => love_count.text == "13");
        Assert.Contains("100001-0|G5|7-200007", server.Received);
        Assert.Equal("images/1 (23)", love.sprite.name);
        Assert.Equal(("13", "4"), (mainstart.monents_all_data[0].look_number, mainstart.monents_all_data[0].forward_number));
        Assert.Equal("5", mainstart.monents_all_data[1].look_number);

        // The item carries a Mask button and a Raw_img; after InitSellItemClickEvent wires it, a
        // mask tap must add a Big_Photo button under list that shows the same texture.
        var item = Obj("item", list).AddComponent<DynamicInfinityItem>();
        var mask = Btn("Mask", item.gameObject);
        Ui<RawImage>("Raw_img", item.gameObject).texture = first.sp;
        view.InitSellItemClickEvent(item);
        mask.onClick.Invoke();
        var big = list.GetComponentsInChildren<Button>().Single(b => b.name.StartsWith("Big_Photo"));
        var pic = big.transform.Find("big_pic_team");
        Assert.Same(first.sp, pic.GetComponent<RawImage>().texture);
        // The expected ratio 2 matches the 4 by 2 texture's width divided by height.
        Assert.Equal(2f, pic.GetComponent<AspectRatioFitter>().aspectRatio);
        big.onClick.Invoke();
        EngineHost.Frame();
        // Tapping the big photo must destroy it by the next frame.
        Assert.True(big == null);

        // The author tap stores the author id in Jump_date_all, opens Canvas_my_data and hides the
        // moments canvas.
        user_pic.GetComponent<Button>().onClick.Invoke();
        Assert.Equal(200007, Jump_date_all.Instance_data.userid);
        Assert.True(my_data.activeSelf && !list.transform.parent.gameObject.activeSelf);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void MomentLikedAndNotLikedStatesTimeTextsAndNoMoment()
    {
        var v = View();
        // With no moments seeded, View's first frame must show a messbox_button_ok with the
        // fetch-failure text.
        Assert.Contains("获取数据失败", v.GetComponentInChildren<messbox_button_ok>().show_message.text);

        // Ages of 60 seconds, 5 hours and 3 days map to the three expected texts. A state 1 moment
        // always shows the liked sprite and its own like count.
        foreach (var (ago, text) in new[] { (60L, "刚刚"), (5 * 3600L, "5小时前"), (3 * 86400L, "3天前") })
        {
            view.InitSellCellDataEvent(v.transform, Moment(9, 1, 30, ago));
            Assert.Equal((text, "30", "images/1 (23)"), (time.text, love_count.text, love.sprite.name));
        }
        love.GetComponent<Button>().onClick.Invoke();
        Assert.Contains("已点过赞", Shown(v));

        view.InitSellCellDataEvent(v.transform, Moment(10, 0, 0, 240));
        Assert.Equal(("4分钟前", "0", "images/1 (22)"), (time.text, love_count.text, love.sprite.name));
        // Liking an unliked moment must send exactly one G5 message, built from order 10 and
        // author 200010.
        love.GetComponent<Button>().onClick.Invoke();
        Until(() => server.Received.Any(r => r.Contains("|G5|")));
        Assert.Equal(1, server.Received.Count(r => r.Contains("|G5|")));
        Assert.Contains("100001-0|G5|10-200010", server.Received);
    }
}
