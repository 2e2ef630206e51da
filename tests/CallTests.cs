/*
 * Tests the call screens against the in-process call transport and the room socket. CallRoom logs
 * in as 1001 with peer 1002 on a session id, and Open wires a screen's image and sound fields by
 * reflection. The tests check the frames the screens send: CALLVIDEO, CALLSOUND, and the M76
 * status with typeid 2 for video and 1 for voice. They also check video textures and their
 * rotation, mute following mainstart.mac_mute, keep-alive timing, and that ending or failing a
 * call sets shutdown_call.
 */
using System;
using System.Linq;
using System.Reflection;
using Byn.Awrtc;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CallTests : SceneTest
{
    static Jump_date_all J => Jump_date_all.Instance_data;

    /// <summary>The room socket logged in, and the session and peer set as the app does before a call screen opens.</summary>
    void CallRoom(string session = "s1")
    {
        user_data.userid = 1001;
        J.user_id_call = "1002";
        J.call_sock_sessionid = session;
        Room();
    }

    /// <summary>
    /// Counts received frames whose header carries the type and whose text contains part. An empty
    /// part matches every frame of that type.
    /// </summary>
    int Sent(string type, string part = "") => server.Received.FindAll(m => m.Contains("|" + type + "|") && m.Contains(part)).Count;

    /// <summary>Waits for n such frames to reach the server (it reads on its own thread), then checks there are exactly n.</summary>
    void Expect(int n, string type, string part)
    {
        // Asserting equality after the wait catches duplicates as well as missing frames. With n =
        // 0 the wait ends at once, so it only checks that none has arrived yet.
        EngineHost.RunUntil(() => Sent(type, part) >= n, 5);
        Assert.Equal(n, Sent(type, part));
    }

    /// <summary>
    /// For example, Status("2", "0") gives "typeid":"2","type_call":"0", which is matched as a
    /// fragment of the JSON body.
    /// </summary>
    static string Status(string typeid, string state) => "\"typeid\":\"" + typeid + "\",\"type_call\":\"" + state + "\"";

    /// <summary>A video call screen with its images (and ringing sound) as the scene gives them.</summary>
    static T Open<T>(string name) where T : MonoBehaviour
    {
        var go = Obj(name);
        var s = go.AddComponent<T>();
        // Only public fields are filled. Each RawImage gets a child named after the field, and
        // each AudioSource gets a source already playing the call sound, so a test can see the
        // screen stop it.
        foreach (FieldInfo f in typeof(T).GetFields())
            if (f.FieldType == typeof(RawImage)) f.SetValue(s, Ui<RawImage>(f.Name, go));
            else if (f.FieldType == typeof(AudioSource))
            {
                var a = Ui<AudioSource>(f.Name, go);
                a.clip = Resources.Load<AudioClip>("sound/call");
                a.Play();
                f.SetValue(s, a);
            }
        return s;
    }

    static object Field(object o, string name) =>
        o.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

    static InProcessCall CallOf(object screen, string field = "mCall") => (InProcessCall)Field(screen, field);

    /// <summary>The screens time their keep-alive by the wall clock: move their last send that far back.</summary>
    static void Elapse(object screen, double seconds) =>
        screen.GetType().GetField("dt_start", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(screen, DateTime.Now.AddSeconds(-seconds));

    [Fact]
    public void VideoCallConnectsBothSidesShowsFramesFollowsMuteKeepsAliveAndEndsOnHangUp()
    {
        CallRoom();
        var send = Open<SimpleCall_send>("send");
        // The sender's single frame is 1001-1002|CALLVIDEO|s1, and the accepting screen then opens
        // on the same session.
        Until(() => Sent("CALLVIDEO", "1001-1002|CALLVIDEO|s1") == 1);
        var accept = Open<SimpleCall_accept>("accept");
        Until(() => send._RemoteImage.texture != null && accept._RemoteImage.texture != null);

        Assert.True(J.call_OK_line);
        // Once connected, the ringing stops and all four placeholder images are hidden.
        Assert.False(send.audi.isPlaying);
        foreach (var pic in new[] { send.show_me_pic, send.show_you_pic, accept.show_me_pic, accept.show_you_pic })
            Assert.False(pic.gameObject.activeSelf);
        // Each side reports status 0 once, naming itself as userid_see and the other side as
        // see_userid.
        Expect(1, "M76", "\"userid_see\":\"1001\",\"see_userid\":\"1002\"," + Status("2", "0"));
        Expect(1, "M76", "\"userid_see\":\"1002\",\"see_userid\":\"1001\"," + Status("2", "0"));
        // Frames of 750×1334 reach both sides, and both local images are turned 270° about z.
        Assert.Equal((750, 1334), (send._LocalImage.texture.width, send._LocalImage.texture.height));
        Assert.Equal(750, accept._RemoteImage.texture.width);
        Assert.Equal(270f, send._LocalImage.transform.localEulerAngles.z, 1);
        Assert.Equal(270f, accept._LocalImage.transform.localEulerAngles.z, 1);

        mainstart.mac_mute = true;
        EngineHost.Frame();
        Assert.True(CallOf(send).IsMute && CallOf(accept).IsMute);
        mainstart.mac_mute = false;
        EngineHost.Frame();
        Assert.False(CallOf(send).IsMute || CallOf(accept).IsMute);

        EngineHost.RunSeconds(40);   // the keep-alive follows the wall clock, not frame time
        // Forty seconds of frame time bring no status 2 frame. Moving both screens' dt_start back
        // 40 seconds then brings one from each, two in all, and sets show_return_code_run.
        Expect(0, "M76", Status("2", "2"));
        Elapse(send, 40);
        Elapse(accept, 40);
        EngineHost.Frame();
        Expect(2, "M76", Status("2", "2"));
        Assert.True(mainstart.show_return_code_run);

        Assert.False(J.shutdown_call);
        // Destroying either screen ends the call and sets shutdown_call; the voice test does the
        // same from the accepting side.
        UnityEngine.Object.Destroy(send.gameObject);
        EngineHost.Frames(2);
        Assert.True(J.shutdown_call);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ScreenSizedCallUnderFlag2CarriesNoMediaKeepsPlaceholderAndKeepsAliveEvery30s()
    {
        CallRoom();
        // With key "2" on Android, the play screen asks for screen-sized video (1080×1920, device
        // "1") with audio and video both off. No frames flow, so the local placeholder stays shown
        // and the sender's remote image stays empty.
        mainstart.results = new Base_key { data = new Base_key_data { mainstart = "2" } };
        Application.platform = RuntimePlatform.Android;
        Screen.width = 1080;
        Screen.height = 1920;
        var send = Open<SimpleCall_send>("send");
        Until(() => Sent("CALLVIDEO") == 1);
        var play = Open<SimpleCall_accept_play>("play");
        Until(() => play._RemoteImage.texture != null);
        EngineHost.Frames(2);

        var conf = play.mediaConfig;
        Assert.Equal((1080, 1920, "1"), (conf.IdealWidth.Value, conf.IdealHeight.Value, conf.VideoDeviceName));
        Assert.False(conf.Audio || conf.Video);
        Assert.True(play.show_me_pic.gameObject.activeSelf);
        Assert.False(play.show_you_pic.gameObject.activeSelf);
        Assert.Null(play._LocalImage.texture);
        Assert.Null(send._RemoteImage.texture);
        // The remote image is mirrored by a 180° turn about y.
        Assert.Equal(new Vector3(0, 180, 0), play._RemoteImage.transform.localEulerAngles);
        Expect(2, "M76", Status("2", "0"));

        // Moving dt_start back thirty seconds is already enough for this screen to send a
        // keep-alive from 1002 to 1001.
        Elapse(play, 30);
        EngineHost.Frame();
        Expect(1, "M76", "\"userid_see\":\"1002\",\"see_userid\":\"1001\"," + Status("2", "2"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void VideoOnElsewhereShowsLocalFramesTurnedByTheirRotationNotByPlatform()
    {
        CallRoom();
        // With key "1" and run_system_platform 1, the device is camera0. Local frames are
        // screen-sized at 1080×1920 and reach the sender, and neither local image is rotated.
        mainstart.results = new Base_key { data = new Base_key_data { mainstart = "1" } };
        mainstart.run_system_platform = 1;
        Screen.width = 1080;
        Screen.height = 1920;
        var send = Open<SimpleCall_send>("send");
        Until(() => Sent("CALLVIDEO") == 1);
        var play = Open<SimpleCall_accept_play>("play");
        Until(() => send._RemoteImage.texture != null && play._LocalImage.texture != null);

        Assert.Equal("camera0", play.mediaConfig.VideoDeviceName);
        Assert.False(play.show_me_pic.gameObject.activeSelf);
        Assert.Equal((1080, 1920), (play._LocalImage.texture.width, play._LocalImage.texture.height));
        Assert.Equal(1080, send._RemoteImage.texture.width);
        Assert.Equal(Vector3.zero, play._LocalImage.transform.localEulerAngles);
        Assert.Equal(Vector3.zero, send._LocalImage.transform.localEulerAngles);
    }

    [Fact]
    public void VoiceCallRingsUntilAcceptedThenSendsStatusKeepsAliveFollowsMuteAndEndsOnHangUp()
    {
        CallRoom();
        // Calling_load starts the ring tone, and it stops once the voice call connects.
        Obj("calling").AddComponent<Calling_load>();
        EngineHost.Frame();
        Assert.True(Calling.Instance_Calling.audi_call.isPlaying);
        var send = Obj("send").AddComponent<SoundCall_Send>();
        Until(() => Sent("CALLSOUND", "1001-1002|CALLSOUND|s1") == 1);
        var accept = Obj("accept").AddComponent<SoundCall_Accept>();
        Until(() => Sent("M76") == 2);

        Assert.True(J.call_OK_line);
        Assert.False(Calling.Instance_Calling.audi_call.isPlaying);
        Expect(1, "M76", "\"userid_see\":\"1001\",\"see_userid\":\"1002\"," + Status("1", "0"));
        Expect(1, "M76", "\"userid_see\":\"1002\",\"see_userid\":\"1001\"," + Status("1", "0"));

        mainstart.mac_mute = true;
        EngineHost.Frame();
        // The voice screens keep their call in fields named sender and receiver rather than mCall.
        Assert.True(CallOf(send, "sender").IsMute && CallOf(accept, "receiver").IsMute);

        Elapse(send, 40);
        Elapse(accept, 40);
        EngineHost.Frame();
        Expect(2, "M76", Status("1", "2"));

        UnityEngine.Object.Destroy(accept.gameObject);
        EngineHost.Frames(2);
        Assert.True(J.shutdown_call);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void RoomVoiceMembersJoinOneConferenceMuted()
    {
        J.call_sock_sessionid = "r9";
        // Three members join session r9, and the last one created becomes Call_data_list.Instance.
        // Each member's call then sees the other two members and is muted.
        var members = new[] { "m1", "m2", "m3" }.Select(n => Obj(n).AddComponent<Call_data_list>()).ToArray();
        Assert.Same(members[2], Call_data_list.Instance);
        EngineHost.Frames(2);
        foreach (var m in members)
        {
            var call = (InProcessCall)m.mCall;
            Assert.Equal(2, call.PeerCount);
            Assert.True(call.IsMute);
        }
        // one call object a member, none left over
        Assert.Equal(3, ((System.Collections.IList)typeof(InProcessCall).GetField("Live", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Count);
    }

    [Fact]
    public void CallFailuresAskForShutdown()
    {
        CallRoom();
        Open<SimpleCall_accept>("accept");   // nobody listens on the session
        Until(() => J.shutdown_call);
        // Clearing the flag between cases makes each wait depend only on the failure that follows
        // it.
        J.shutdown_call = false;
        Open<SimpleCall_send>("send1");
        Until(() => Sent("CALLVIDEO") == 1);
        Open<SimpleCall_send>("send2"); // the session's address is taken
        Until(() => J.shutdown_call);

        // A new session id keeps the voice cases apart from the video ones above.
        J.call_sock_sessionid = "s2";
        J.shutdown_call = false;
        Obj("voice_accept").AddComponent<SoundCall_Accept>();   // nobody listens
        Until(() => J.shutdown_call);
        J.shutdown_call = false;
        Obj("voice_send1").AddComponent<SoundCall_Send>();
        Until(() => Sent("CALLSOUND") == 1);
        Obj("voice_send2").AddComponent<SoundCall_Send>();   // the address is taken
        Until(() => J.shutdown_call);
    }
}
