/*
 * Covers three pop-ups: rightonline online notices, mainstart.show_images_all picture pop-ups and
 * the Calling_load overlay. Notice builds an inactive rightonline at x=400 with its button, name,
 * picture and CanvasGroup wired and dele_y 100, then activates it. A notice is expected to slide
 * left, hold, then rise and fade, destroy itself and clear mainstart.gondaon_onlien; tapping it
 * opens Canvas_my_data for that user and hides the room UI.
 */
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class NoticeTests : SceneTest
{
    static rightonline Notice(string userid, GameObject layer)
    {
        var go = Obj("online_" + userid, layer);
        go.SetActive(false);
        var n = go.AddComponent<rightonline>();
        n.userid = userid;
        n.user_jump_data = Btn("jump", go);
        n.user_jump_username = Label("name", go);
        n.user_pic = Ui<RawImage>("pic", go);
        n.show_dele = go.AddComponent<CanvasGroup>();
        n.dele_y = 100f;
        // Starting at x=400 gives the slide-in a measurable distance before it settles around 240
        // to 258.
        go.transform.localPosition = new Vector3(400f, 0f, 0f);
        go.SetActive(true);
        return n;
    }

    [Fact]
    public void OnlineNoticeSlidesInRisesFadesAndOpensProfileOnTap()
    {
        var room = Canvas("Canvas_play_room_ui");
        var profile = Canvas("Canvas_my_data", false);
        var layer = Obj("notices");
        var tapped = Notice("1002", layer);
        var notice = Notice("1001", layer);
        // The shared flag is set before the first frame, as it would be while a notice is on
        // screen.
        mainstart.gondaon_onlien = true;
        EngineHost.Frame();
        tapped.user_jump_data.onClick.Invoke();
        Assert.Equal(1002, Jump_date_all.Instance_data.userid);
        Assert.Equal("Canvas_play_room_ui", Jump_date_all.Instance_data.scenes_name);
        Assert.True(profile.activeSelf);
        Assert.False(room.activeSelf);
        mainstart.gondaon_onlien = true;   // the other notice still shows
        Until(() => notice.transform.localPosition.x < 258f);
        EngineHost.Frames(5);
        // Five frames after crossing 258, x must still lie between 240 and 258, so the slide has
        // stopped there; y and alpha are unchanged during this phase.
        float x = notice.transform.localPosition.x;
        Assert.True(x < 258f && x > 240f);
        Assert.Equal(0f, notice.transform.localPosition.y);
        Assert.Equal(1f, notice.show_dele.alpha);
        // The tapped notice is expected to have destroyed itself after its tap.
        Assert.True(tapped == null);
        // The rise and fade are expected only after just over two seconds of wall-clock time. The
        // flag stays set until the notice is gone, which must happen within three more seconds.
        Thread.Sleep(2100);
        EngineHost.Frame();
        Assert.True(notice.transform.localPosition.y > 0f);
        Assert.True(notice.show_dele.alpha < 1f);
        Assert.True(mainstart.gondaon_onlien);
        Until(() => notice == null, 3f);
        Assert.False(mainstart.gondaon_onlien);
    }

    [Fact]
    public void PicturePopupShowsPictureAndCloseRemovesIt()
    {
        var parent = Obj("moments");
        // Two calls on the same parent must create two separate pop-ups, and the log must show one
        // download each.
        mainstart.show_images_all(parent, server.BaseUrl + "files/p1.png");
        mainstart.show_images_all(parent, server.BaseUrl + "files/p2.png");
        Until(() => server.HttpLog.Count == 2);
        EngineHost.Frames(2);
        var popups = parent.GetComponentsInChildren<rawimgaw_manghe_pu>();
        Assert.Equal(2, popups.Length);
        Assert.NotNull(popups[0].show_image.texture);
        // Closing a pop-up removes only that one; after both close, the parent has no children.
        popups[0].close_this.onClick.Invoke();
        EngineHost.Frame();
        Assert.Single(parent.GetComponentsInChildren<rawimgaw_manghe_pu>());
        popups[1].close_this.onClick.Invoke();
        EngineHost.Frame();
        Assert.Equal(0, parent.transform.childCount);
    }

    [Fact]
    public void CallingOverlayIsAddedOnEachEnable()
    {
        var call = Canvas("Canvas_Call_sound");
        var holder = Obj("calling", call);
        holder.SetActive(false);
        // The component is added while the holder is inactive, so each SetActive(true) enables it.
        holder.AddComponent<Calling_load>();
        holder.SetActive(true);
        EngineHost.Frame();
        Assert.Equal(1, holder.transform.childCount);
        var overlay = holder.transform.GetChild(0);
        Assert.StartsWith("Calling_group_show", overlay.name);
        Assert.True(overlay.GetComponent<AudioSource>().isPlaying);
        holder.SetActive(false);
        holder.SetActive(true);
        EngineHost.Frame();
        Assert.Equal(1, holder.transform.childCount);
        // Each enable must add a fresh Calling_group_show child with a playing AudioSource and
        // remove the previous one, keeping the count at one.
        Assert.NotSame(overlay, holder.transform.GetChild(0));
    }
}
