using System.Threading;
using UnityEngine;
using Xunit;

public class RoomSocketTests : SceneTest
{
    bool Sent(string type) => server.Received.Exists(r => r.Split('|')[1] == type);

    [Fact]
    public void RoomSocketLogsInAppliesFramesAndBeatsAfter30s()
    {
        var hot = Canvas("Canvas_Hot");
        for (int i = 0; i < 45; i++) mainstart.show_exp_app.Add("提示" + i);
        mainstart.show_exp_app[40] = "金条不足，请先充值";
        user_data.userid = 1001;
        Obj("room").AddComponent<load_show_sock>();

        // L1 → S8 → A19 and QUPLAY: the seats, their empty template and the track
        Until(() => mainstart.accpet_mac_json && mainstart.play_room_bit_url);
        Assert.Equal(new[] { "L1", "S8", "A19", "QUPLAY" }, server.Received.ConvertAll(r => r.Split('|')[1]));
        Assert.Equal(new[] { "小明", "小芳", "" }, mainstart.mac_disp_zuowei_list.ConvertAll(s => s.usernmae));
        Assert.Equal(5, mainstart.mac_disp_zuowei_list[1].love_int);
        Assert.All(mainstart.mac_disp_zuowei_list_temp, s => Assert.True(s.userid == "0" && s.usernmae == "" && s.love_int == 0 && s.at_type == 0));
        Assert.Equal(new[] { "1", "2", "3" }, mainstart.mac_disp_zuowei_list_temp.ConvertAll(s => s.weizi));
        Assert.Equal("晴天", mainstart.play_music_name);
        Assert.Equal(server.BaseUrl + "files/song1.mp3", mainstart.play_music_url);
        Assert.Equal(0.8f, mainstart.play_music_soumd_number);

        // one frame split over two reads, inside its end marker; then frames in one read, the
        // first two of which fail to parse and are passed over
        byte[] frame = System.Text.Encoding.UTF8.GetBytes("α|1001|M13|250|γ");
        server.PushRaw(frame[..^1]);
        EngineHost.Frames(3);
        Thread.Sleep(100);
        server.PushRaw(frame[^1..]);
        Until(() => user_data.user_money == 250);
        server.PushRaw("α|1001|M1|γα|1001|M13|x|γα|1001|M14|7|γα|1001|GIFTM|316-m9|γ");
        Until(() => mainstart.send_sock_info.Count == 1);
        Assert.Equal(7, user_data.user_diamond_money);
        var info = mainstart.send_sock_info[0];
        Assert.False(info.send_bit);
        Assert.Equal("m9", info.message_id);
        EngineHost.Frame();
        Assert.Contains("金条不足，请先充值", Shown(hot));
        server.PushRaw("α|1001|GIFTM|300-m8|γα|1001|GIFTM|307-m7|γ");
        Until(() => mainstart.send_sock_info.Count == 3);
        Assert.True(mainstart.send_sock_info[1].send_bit);
        Assert.Equal("提示43", mainstart.send_sock_info[2].accpet_info);

        // heartbeat: none before 30 s, T0 at 30 s, the next 10 s later
        EngineHost.RunSeconds(29.5f - Time.time);
        Thread.Sleep(100);
        Assert.False(Sent("T0"));
        Until(() => Sent("T0"), 2f);
        Assert.Contains("1001-0|T0|777", server.Received);
        Until(() => server.Received.FindAll(r => r.Contains("|T0|")).Count == 2, 11f);

        // the link gone: the next beat fails and marks the socket
        server.Dispose();
        Until(() => mainstart.login_sock_bool == 2, 25f);
        Assert.Empty(EngineHost.Exceptions);
    }
}
