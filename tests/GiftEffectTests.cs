/*
 * Checks that gifts pushed over the room connection are queued in mainstart.play_face_gift_temp in
 * arrival order. It then checks that a load_Svga component loads the first queued gift's file into
 * its SvgaPlayer without starting playback, resets play_svga_bit and destroys itself. Two more
 * frames must drop the played entry, leaving only gift 8.
 */
using System.Collections.Generic;
using System.IO;
using Svga;
using UnityEngine;
using Xunit;

public class GiftEffectTests : SceneTest
{
    [Fact]
    public void PushedGiftQueuesItsEffectAndPlayerPlaysFirstOnceThenLeaves()
    {
        string svga = server.BaseUrl + "files/gift1.svga";
        // Both gift ids point at the same served file, so the byte count checked later matches the
        // file on disk whichever entry is loaded.
        mainstart.base_key_gift_date.Add(new base_gift_key_date
        {
            gift_value = new List<gift_value_date>
            {
                new gift_value_date { id = 7, gift_effects = svga },
                new gift_value_date { id = 8, gift_effects = svga },
            }
        });
        Room();
        server.Push("1001", "GIFTMACCPET", "7");
        Until(() => mainstart.play_face_gift_temp.Count == 1);
        server.Push("1001", "GIFTMACCPET", "8");
        Until(() => mainstart.play_face_gift_temp.Count == 2);
        Assert.Equal(new[] { 7, 8 }, mainstart.play_face_gift_temp.ConvertAll(g => g.files_id));

        // The flag is set to 1 before the component exists, and after one frame it is expected
        // back at 0.
        mainstart.play_svga_bit = 1;
        var go = Obj("svga");
        var effect = go.AddComponent<load_Svga>();
        effect.Player = go.AddComponent<SvgaPlayer>();
        var player = effect.Player;
        EngineHost.Frame();
        Assert.False(player.IsPlaying);
        // LoadedBytes must equal the size of the copy under the test output's data/files folder,
        // so the served file and that copy have to be identical.
        Assert.Equal(new FileInfo(Path.Combine(System.AppContext.BaseDirectory, "data", "files", "gift1.svga")).Length, player.LoadedBytes);
        Assert.Equal(0, mainstart.play_svga_bit);
        // Unity's overloaded == reports a destroyed component as null, so this passes only if
        // load_Svga removed itself during that one frame.
        Assert.True(effect == null);
        EngineHost.Frames(2);
        Assert.Equal(8, Assert.Single(mainstart.play_face_gift_temp).files_id);
        Assert.Empty(EngineHost.Exceptions);
    }
}
