/*
 * Tests the local save files through GameData_head. The profile in userdata.xml and the base keys
 * in base_key.xml are written and read back, while the gift and face caches are used only when
 * their reply has code 200. Memory is cleared or nulled between each write and read, so the values
 * checked must come from the file.
 */
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;
using Xunit;

public class GameDataTests : SceneTest
{
    static (int, int, string, string, string, int) Profile() =>
        (user_data.userid, user_data.user_sex, user_data.password, user_data.user_toke, user_data.login_tel, user_data.user_announcer);

    static void SetProfile(int id, int sex, string pw, string toke, string tel, int announcer)
    {
        user_data.userid = id; user_data.user_sex = sex; user_data.password = pw;
        user_data.user_toke = toke; user_data.login_tel = tel; user_data.user_announcer = announcer;
    }

    [Fact]
    public void ProfileAndBaseKeysSavedAndReadBack()
    {
        var head = new GameData_head();
        head.read_xml(); // first run: defaults written and read
        Assert.True(File.Exists(mainstart.PathForFile("userdata.xml", "xml")));
        // The first-run defaults, in Profile's order, are id 0, sex 2, password, token and phone
        // all "0", and announcer 3.
        Assert.Equal((0, 2, "0", "0", "0", 3), Profile());

        foreach (var who in new[] { (1001, 1, "pw1001", "ox1001", "13800001001", 1), (1002, 0, "pw1002", "ox1002", "13800001002", 2) })
        {
            SetProfile(who.Item1, who.Item2, who.Item3, who.Item4, who.Item5, who.Item6);
            head.wr_xml();
            // Blanking every field before reading proves the values come from the file, checked
            // for two different profiles in turn.
            SetProfile(0, 0, "", "", "", 0);
            head.read_xml();
            Assert.Equal(who, Profile());
        }

        mainstart.base_key_date = new base_json_key_date
        {
            user_zfbmoney = new List<base_key_date_all> { new base_key_date_all { id = 1, group_values = "6" }, new base_key_date_all { id = 2, group_values = "30" } },
            rep_man_body = new List<string> { "a", "b" },
        };
        head.read_xml_base_key(); // no file yet: made from what is in memory
        Assert.True(File.Exists(mainstart.PathForFile("base_key.xml", "xml")));
        // Nulling the in-memory keys makes the next read take them from the file that was just
        // made.
        mainstart.base_key_date = null;
        head.read_xml_base_key(); // read back from the file
        Assert.Equal(new[] { "6", "30" }, mainstart.base_key_date.user_zfbmoney.ConvertAll(r => r.group_values));
        Assert.Equal(new[] { "a", "b" }, mainstart.base_key_date.rep_man_body);
    }

    [Fact]
    public void GiftAndFaceCachesTakenOnlyWithCode200()
    {
        var head = new GameData_head();
        // The % placeholder is replaced by the reply code, so one template serves both the 500
        // case and the 200 case.
        string gift = "{\"code\":%,\"data\":[{\"gift_group_id\":\"1\",\"gift_type_name\":\"热门\",\"gift_value\":[{\"id\":7,\"gift_name\":\"玫瑰\"}]}]}";
        string face = "{\"code\":%,\"data\":[{\"face_type_name\":\"默认\",\"gift_value\":[{\"id\":3,\"group_key\":\"smile\"}]}]}";

        head.read_xml_base_gift_key(); // no cache yet: nothing changes
        head.read_xml_sysface_key();
        Assert.Empty(mainstart.base_key_gift_date);
        Assert.Empty(mainstart.base_key_sysface_date);

        // A 500 reply is not taken: reading afterwards still leaves both lists empty.
        head.wr_xml_base_gift_key(JObject.Parse(gift.Replace("%", "500")));
        head.wr_xml_base_sysface_key(JObject.Parse(face.Replace("%", "500")));
        head.read_xml_base_gift_key();
        head.read_xml_sysface_key();
        Assert.Empty(mainstart.base_key_gift_date);
        Assert.Empty(mainstart.base_key_sysface_date);

        head.wr_xml_base_gift_key(JObject.Parse(gift.Replace("%", "200")));
        head.wr_xml_base_sysface_key(JObject.Parse(face.Replace("%", "200")));
        // The gift cache file holds the JSON reply itself with code 200, despite its .xml name.
        Assert.Equal(200, (int)JObject.Parse(File.ReadAllText(mainstart.PathForFile("base_gift_key.xml", "xml")))["code"]);
        head.read_xml_base_gift_key();
        head.read_xml_sysface_key();
        Assert.Equal("玫瑰", mainstart.base_key_gift_date[0].gift_value[0].gift_name);
        Assert.Equal("smile", mainstart.base_key_sysface_date[0].gift_value[0].group_key);
    }
}
