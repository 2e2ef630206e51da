/*
 * Drives the address form against the test server. OpenForm logs the room socket in, seeds the
 * stored address, builds the form's controls under a canvas and runs one frame. One test sends two
 * addresses in turn and waits for each to become the stored one. The other checks that a too-short
 * entry is refused, that a failed reply leaves the stored address unchanged, and that closing
 * destroys the form.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AddressTests : SceneTest
{
    plan_write_addres form;

    /// <summary>The room socket logged in and the address form open over a canvas.</summary>
    GameObject OpenForm(string stored)
    {
        user_data.userid = 100001;
        // The numbered strings let assertions tell which entry the form displayed: for example,
        // "提示209" means entry 209 of show_exp_app.
        mainstart.show_exp_app.AddRange(Enumerable.Range(0, 221).Select(i => "提示" + i));
        mainstart.user_send_addres_food = stored;
        Room();
        var dialog = Obj("Panel_addres", Canvas("Canvas_my_address"));
        form = dialog.AddComponent<plan_write_addres>();
        form.buton_ok = Btn("ok", dialog);
        form.buton_close = Btn("close", dialog);
        form.addres_text = Label("addres_text", dialog);
        form.addres_text_info = Label("info", dialog);
        form.Input_txt = Ui<InputField>("Input_txt", dialog);
        // One frame runs the component's start-up, after which the input holds the stored address
        // and the info label holds hint 209.
        EngineHost.Frame();
        return dialog;
    }

    [Fact]
    public void AddressFormSendsM660AndStoresTheConfirmedAddress()
    {
        var dialog = OpenForm("张三 13800001001 北京市朝阳区");
        Assert.Equal("张三 13800001001 北京市朝阳区", form.Input_txt.text);
        Assert.Equal("提示209", form.addres_text_info.text);
        foreach (string addres in new[] { "李四 13900002002 上海市浦东新区", "王五 13700003003 广州市天河区" })
        {
            form.addres_text.text = addres;
            form.buton_ok.onClick.Invoke();
            // The reply arrives asynchronously, so the loop waits for the stored address to change
            // before checking the frame, which has the form userid-0|M660|address.
            Until(() => mainstart.user_send_addres_food == addres);
            Assert.Contains("100001-0|M660|" + addres, server.Received);
            Assert.Contains("填写成功", Shown(dialog));
        }
    }

    [Fact]
    public void AddressUnderFiveCharsRefusedFailedReplyKeepsStoredAndCloseRemovesForm()
    {
        var dialog = OpenForm("旧地址一二三四");
        form.addres_text.text = "北京市";
        form.buton_ok.onClick.Invoke();
        Assert.Contains("不完整", Shown(dialog));
        // A pushed 300 reply is shown even though no M660 frame went out, and the stored address
        // stays as it was.
        server.Push("100001-0", "M660", "300");
        Until(() => Shown(dialog).Contains("填写失败"));
        Assert.DoesNotContain(server.Received, r => r.Contains("|M660|"));
        Assert.Equal("旧地址一二三四", mainstart.user_send_addres_food);
        form.buton_close.onClick.Invoke();
        EngineHost.Frame();
        // Unity's overloaded == reports a destroyed object as null, so this confirms that the
        // close button destroyed the dialog.
        Assert.True(dialog == null);
    }
}
