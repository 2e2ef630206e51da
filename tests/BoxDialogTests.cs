/*
 * Tests two dialogs built on the same controls: one opens blind boxes from the bag, the other
 * gives them to another user. Dialog builds the controls and queues two box stacks in
 * mainstart.send_one_box_fire, and the first stack is what each dialog shows. OpenDialog and
 * GiveDialog attach the matching component, wire the controls and run a frame. The tests then
 * check the slider labels, the frame sent, the opened-box list and the emptied queue after the
 * dialog closes.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BoxDialogTests : SceneTest
{
    GameObject canvas;
    Slider slider;
    Text number, yuaang, boxname;
    RawImage pic;
    Button send, close;

    /// <summary>The room socket logged in, two box stacks queued (ids 11–14 first) and the dialog's controls under canvas/panel.</summary>
    GameObject Dialog()
    {
        // The login and canvas are made once per test, so a second dialog in the same test reuses
        // them, while the stacks are queued again on every call.
        if (canvas == null)
        {
            user_data.userid = 100001;
            mainstart.show_exp_app.AddRange(Enumerable.Range(0, 221).Select(i => "提示" + i));
            Room();
            canvas = Canvas("Canvas_mybag_list");
        }
        // The sends take ids from the front of this first stack: a slider value of 2 sends 11,12,
        // and a value of 4 sends all four ids.
        mainstart.send_one_box_fire.Add(new get_box_info_send { dataidal = "11,12,13,14", number = 4, food_name = "黄金盲盒", food_pic = server.BaseUrl + "files/item1.png", type_int = 2 });
        mainstart.send_one_box_fire.Add(new get_box_info_send { dataidal = "21", number = 1, food_name = "白银盲盒", type_int = 1 });
        var dialog = Obj("dialog", Obj("panel", canvas));
        send = Btn("send", dialog);
        close = Btn("close", dialog);
        pic = Ui<RawImage>("pic", dialog);
        number = Label("number", dialog);
        yuaang = Label("yuaang", dialog);
        boxname = Label("name", dialog);
        slider = Ui<Slider>("slider", dialog);
        return dialog;
    }

    GameObject OpenDialog()
    {
        var d = Dialog();
        var s = d.AddComponent<open_box_bag_number>();
        (s.send_button, s.close_button, s.send_pic, s.number, s.yuaang_number, s.boxname, s.slider) = (send, close, pic, number, yuaang, boxname, slider);
        EngineHost.Frame();
        return d;
    }

    GameObject GiveDialog(Text target)
    {
        var d = Dialog();
        var s = d.AddComponent<plan_firesend_box_bag>();
        (s.send_button, s.close_button, s.send_pic, s.number, s.yuaang_number, s.boxname, s.slider) = (send, close, pic, number, yuaang, boxname, slider);
        s.send_userid = target;
        EngineHost.Frame();
        return d;
    }

    [Fact]
    public void OpenBoxesSendsM665AndShowsOneEntryPerOpenedBox()
    {
        var dialog = OpenDialog();
        Assert.Equal(("黄金盲盒", "×4"), (boxname.text, number.text));
        Until(() => pic.texture != null);
        // The count label shows the stack count minus the slider value (4 − 4 gives ×0), and
        // yuaang_number shows the slider value itself.
        slider.value = 4;
        Assert.Equal(("×0", "4"), (number.text, yuaang.text));
        send.onClick.Invoke();
        Until(() => dialog == null);
        // The open frame carries the chosen ids and their count as ids-count. Each opened box
        // becomes one entry in sele_box_number_view with the stack's type and picture.
        Assert.Contains("100001-0|M665|11,12,13,14-4", server.Received);
        Assert.Equal(4, mainstart.sele_box_number_view.Count);
        Assert.All(mainstart.sele_box_number_view, v => Assert.Equal((2, server.BaseUrl + "files/item1.png"), (v.type_int, v.box_pic)));
        Assert.NotNull(canvas.transform.Find("Panel_sele_box_click_open"));
        Assert.True(mainstart.ag_mybag_list);
        Assert.Empty(mainstart.send_one_box_fire);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void OpenBoxesZeroCountFailedReplyCloseAndPartialCount()
    {
        var dialog = OpenDialog();
        // With the slider still at 0, the send is refused with hint 173 and no frame goes out. The
        // pushed 300 reply then shows hint 174.
        send.onClick.Invoke();
        Assert.Contains("提示173", Shown(dialog));
        server.Push("100001-0", "M665", "300");
        Until(() => Shown(dialog).Contains("提示174"));
        Assert.Empty(mainstart.sele_box_number_view);
        close.onClick.Invoke();
        EngineHost.Frame();
        // Closing without sending still sets ag_mybag_list and empties the queued stacks.
        Assert.True(dialog == null && mainstart.ag_mybag_list);
        Assert.Empty(mainstart.send_one_box_fire);
        Assert.DoesNotContain(server.Received, r => r.Contains("|M665|"));

        dialog = OpenDialog();
        slider.value = 2;
        Assert.Equal(("×2", "2"), (number.text, yuaang.text));
        send.onClick.Invoke();
        Until(() => dialog == null);
        Assert.Contains("100001-0|M665|11,12-2", server.Received);
        Assert.Equal(2, mainstart.sele_box_number_view.Count);
    }

    [Fact]
    public void GiveBoxesSendsM668AndSuccessBoxOkClosesDialog()
    {
        var target = Label("target", Obj("input"));
        var dialog = GiveDialog(target);
        // In the give dialog the two labels swap roles: yuaang_number shows the remaining count
        // and number shows the slider value.
        Assert.Equal(("黄金盲盒", "×4"), (boxname.text, yuaang.text));
        Until(() => pic.texture != null);
        target.text = "200002";
        slider.value = 4;
        Assert.Equal(("×0", "4"), (yuaang.text, number.text));
        send.onClick.Invoke();
        Until(() => Shown(dialog).Contains("赠送成功"));
        // The target id appears both in the header and at the front of the body, followed by the
        // chosen ids with no count.
        Assert.Contains("100001-200002|M668|200002-11,12,13,14", server.Received);
        Assert.True(mainstart.ag_mybag_list);
        // The success box has its own OK button, and clicking it destroys the whole dialog.
        dialog.GetComponentInChildren<messbox_button_ok>().on_click_dele.onClick.Invoke();
        EngineHost.Frame();
        Assert.True(dialog == null);
        Assert.Empty(mainstart.send_one_box_fire);
    }

    [Fact]
    public void GiveBoxesShortIdZeroCountSelfGiftFailedReplyAndPartialCount()
    {
        var target = Label("target", Obj("input"));
        var dialog = GiveDialog(target);
        // A five-digit id, then a zero count, then the sender's own id are each refused in turn.
        // The later check confirms that none of them sent an M668 frame.
        target.text = "20000";
        send.onClick.Invoke();
        Assert.Contains("用户ID不正确", Shown(dialog));
        target.text = "200002";
        send.onClick.Invoke();
        Assert.Contains("赠送数量不能为0", Shown(dialog));
        target.text = "100001";
        slider.value = 2;
        send.onClick.Invoke();
        Assert.Contains("不能自己赠送自己", Shown(dialog));
        server.Push("100001-0", "M668", "300");
        Until(() => Shown(dialog).Contains("赠送失败"));
        Assert.DoesNotContain(server.Received, r => r.Contains("|M668|"));

        target.text = "200002";
        send.onClick.Invoke();
        Until(() => Shown(dialog).Contains("赠送成功"));
        Assert.Contains("100001-200002|M668|200002-11,12", server.Received);
    }
}
