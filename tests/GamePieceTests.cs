/*
 * Tests the pieces that move on the game board. Bombs fly to a target and report what they hit,
 * plane pieces fly two legs and land, and walkers arrive, turn, wait and leave. Helpers build box
 * colliders, a ground box on layer 8, plane pieces with parts beneath them and bombs with a
 * trigger collider, while SeatedRoom logs in and waits for the seat list. The tests read the
 * frames sent to the server and the lists and flags the pieces fill on mainstart.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GamePieceTests : SceneTest
{
    static GameObject Box(string name, Vector3 at, GameObject parent = null, string tag = "Untagged")
    {
        var go = Obj(name, parent);
        go.transform.localPosition = at;
        go.tag = tag;
        go.AddComponent<BoxCollider>();
        return go;
    }

    /// <summary>The ground box on the "ground" layer that plane pieces land on.</summary>
    static void Ground()
    {
        // Naming layer 8 "ground" lets Plane's LayerMask.GetMask("ground") find it, and the 40×40
        // scale covers the area the pieces use.
        LayerMask.layerNames[8] = "ground";
        var g = Box("ground", Vector3.zero);
        g.transform.localScale = new Vector3(40f, 1f, 40f);
        g.layer = 8;
    }

    /// <summary>A plane piece as the game places it: parts two (wing three) levels under it.</summary>
    static plane_dirwag Plane(int userid, string tag, Vector3 at, Vector3 leg1, Vector3 leg2)
    {
        var go = Obj("plane" + userid);
        go.tag = tag;
        go.transform.position = at;
        var body = Obj("body", go);
        // The four parts lie in a row along x at −4.5, −1.5, 1.5 and 4.5. The wing part sits one
        // level deeper, under body/wing.
        Box("cockpit1", new Vector3(-4.5f, 0.5f, 0f), body);
        Box("Container2", new Vector3(-1.5f, 0.5f, 0f), body);
        Box("Container3", new Vector3(1.5f, 0.5f, 0f), body);
        Box("airfoil_BR4", new Vector3(4.5f, 0.5f, 0f), Obj("wing", body));
        var p = go.AddComponent<plane_dirwag>();
        p.userid = userid;
        p.mTargetPos = leg1;
        p.mTargetPos_point = leg2;
        p.groundcheck = Obj("groundcheck", go).transform;
        p.groundcheck.localPosition = new Vector3(0f, -0.5f, 0f);
        p.layerMask = LayerMask.GetMask("ground");
        p.drawg = Obj("propeller", go).transform;
        p.pland_show_bit = Obj("marker", go);
        p.show_reads = go.AddComponent<MeshRenderer>();
        // The four fire objects start hidden. The plane test expects all four shown on the own
        // piece, whose fire_one through fire_four are set to 1.
        GameObject[] fires = { p.one = Obj("fire1", go), p.two = Obj("fire2", go), p.three = Obj("fire3", go), p.four = Obj("fire4", go) };
        foreach (var f in fires) f.SetActive(false);
        return p;
    }

    static bullet_bao_tianjiang Bomb(string name, int dir, Vector3 at, Vector3 target)
    {
        var go = Obj(name);
        go.transform.position = at;
        // A trigger collider means hits come through trigger contacts with the target's box
        // collider.
        go.AddComponent<BoxCollider>().isTrigger = true;
        var b = go.AddComponent<bullet_bao_tianjiang>();
        b.dir_fow = dir;
        b.target = target;
        b.show_no = Obj("show_no", go);
        return b;
    }

    /// <summary>The room socket, logged in as user 1001, with its seat list in.</summary>
    void SeatedRoom()
    {
        user_data.userid = 1001;
        Room();
        // The seat list arrives from the server after login, so the test waits for it before
        // building pieces.
        Until(() => mainstart.mac_disp_zuowei_list.Count > 0);
    }

    int Sent(string type) => server.Received.Count(s => s.Contains("|" + type + "|"));

    [Fact]
    public void BombOnPlanePartsSendsPlanfireWithPartKind()
    {
        SeatedRoom();
        Ground();
        var plane = Plane(1002, "me_play", new Vector3(0f, 1f, 0f), new Vector3(0f, 1f, 0f), new Vector3(0f, 1f, 0f));
        mainstart.sound_clip_daodan = AudioClip.Create("daodan", 100, 1, 44100, false);
        EngineHost.Frame();
        Vector3 Part(string path) => plane.transform.Find(path).position;
        var bombs = new[] {
            Bomb("1001-9-1", 2, Vector3.zero, Part("body/cockpit1")),
            Bomb("1001-9-2", 1, Vector3.zero, Part("body/Container2")),
            Bomb("1001-9-3", 4, Vector3.zero, Part("body/Container3")),
            Bomb("1001-9-4", 3, Vector3.zero, Part("body/wing/airfoil_BR4")) };
        // After one frame each bomb has jumped to a start point chosen by dir_fow: for example,
        // dir 2 lands near (−13, 5, 6) and dir 3 near (13, 5, 6).
        EngineHost.Frame();
        Assert.True(Vector3.Distance(bombs[0].transform.position, new Vector3(-13f, 5f, 6f)) < 0.2f);
        Assert.True(Vector3.Distance(bombs[3].transform.position, new Vector3(13f, 5f, 6f)) < 0.2f);
        Assert.True(bombs[0].GetComponent<AudioSource>().isPlaying);

        Until(() => Sent("PLANFIRE") == 4);
        // Each frame reads kind-plane owner-bomb name, where kind 1 to 4 follows the part hit,
        // from cockpit1 to airfoil_BR4. Sorting makes the check independent of arrival order.
        Assert.Equal(new[] { "1001-0|PLANFIRE|1-1002-1001-9-1", "1001-0|PLANFIRE|2-1002-1001-9-2",
            "1001-0|PLANFIRE|3-1002-1001-9-3", "1001-0|PLANFIRE|4-1002-1001-9-4" },
            server.Received.Where(s => s.Contains("PLANFIRE")).OrderBy(s => s));
        Assert.All(bombs, b => Assert.True(b.gameObject == null));
        // Every plane hit adds one point to tag_duizh, and none of them sends DELEFFSHOW.
        Assert.Equal(4, mainstart.tag_duizh.Count);
        Assert.Equal(0, Sent("DELEFFSHOW"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void BombOnOpposingRoleGrassAndRoom84()
    {
        // The A19 reply seats 1001 at 2, 1002 at 5 and 1004 at 6, and room type 84 is set before
        // login.
        server.SetReply("A19", "[{\"weizi\":\"2\",\"userid\":\"1001\"},{\"weizi\":\"5\",\"userid\":\"1002\"},{\"weizi\":\"6\",\"userid\":\"1004\"}]");
        Jump_date_all.Instance_data.room_type = "84";
        SeatedRoom();
        var role1 = Box("1002-r-1", new Vector3(-4f, 1f, 0f), null, "me_play");
        var role2 = Box("1004", new Vector3(4f, 1f, 0f), null, "you_play");
        Box("grass_patch", new Vector3(0f, 0f, -8f), null, "grass").transform.localScale = new Vector3(4f, 1f, 4f);
        var b1 = Bomb("1001-5-1", 5, new Vector3(-4f, 5f, 10f), role1.transform.position);
        var b2 = Bomb("1001-6-2", 6, new Vector3(4f, 5f, 10f), role2.transform.position);
        var b3 = Bomb("1001-7-3", 0, new Vector3(0f, 5f, 0f), new Vector3(0f, 0.5f, -8f));
        b1.send_userid = b2.send_userid = 1001;
        b1.eff_id = 5; b1.number = 1;
        b2.eff_id = 6; b2.number = 2;
        EngineHost.Frame();
        // After one frame, the grass bomb's show_no object is hidden.
        Assert.False(b3.show_no.activeSelf);

        Until(() => Sent("DELEFFSHOW") == 2 && b3.gameObject == null);
        // The two role hits differ: the bomb on 1002-r-1 sends only 1002-1001, while the one on
        // 1004 also appends its own name, 1001-6-2.
        Assert.Contains("1001-0|DIANROLEPLAN|1002-1001", server.Received);
        Assert.Contains("1001-0|DIANROLEPLAN|1004-1001-6-2", server.Received);
        Assert.Contains("1001-0|DELEFFSHOW|1001-5-1", server.Received);
        Assert.Contains("1001-0|DELEFFSHOW|1001-6-2", server.Received);
        Assert.Equal(2, Sent("DIANROLEPLAN"));
        Assert.Equal(new[] { "1001-5-1", "1001-6-2" }, mainstart.tag_point_bo.Select(v => v.name).OrderBy(s => s));
        Assert.Equal(new[] { "1001-5-1", "1001-6-2" }, mainstart.dele_eff_all.OrderBy(s => s));
        // Only the grass hit adds to tag_duizh, at about (0, 1, −8) above the grass box.
        Assert.Single(mainstart.tag_duizh);
        Assert.True(Vector3.Distance(mainstart.tag_duizh[0], new Vector3(0f, 1f, -8f)) < 1f);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void PlanePiecesFlyLandHideOwnSideMarkerAndRaisePlanState()
    {
        user_data.userid = 1001;
        // Seats are set by hand with no login, and plan_state goes from 1 to 3 within the first
        // two frames.
        mainstart.mac_disp_zuowei_list.Add(new mac_disp_zuowei { userid = "1001", weizi = "2", game_type = 1 });
        mainstart.mac_disp_zuowei_list.Add(new mac_disp_zuowei { userid = "1002", weizi = "5", game_type = 1 });
        mainstart.plan_state = 1;
        mainstart.sound_clip_plan = AudioClip.Create("plan", 100, 1, 44100, false);
        var guide = Obj("start_stop");
        var arrowStart = Obj("GuideArrow_start", guide);
        var arrowStop = Obj("GuideArrow_stop", guide);
        mainstart.start_point_stop.Add(guide);
        Ground();
        // The own piece, 1001, flies to (0,1,0) and then to (4,1,0). The other piece moves along x
        // from −6 to −14.
        var own = Plane(1001, "you_play", new Vector3(0f, 2f, -4f), new Vector3(0f, 1f, 0f), new Vector3(4f, 1f, 0f));
        var other = Plane(1002, "me_play", new Vector3(-6f, 2f, -4f), new Vector3(-6f, 1f, 0f), new Vector3(-14f, 1f, 0f));
        own.fire_one = own.fire_two = own.fire_three = own.fire_four = 1;
        EngineHost.Frames(2);
        Assert.Equal(3, mainstart.plan_state);
        Assert.True(own.GetComponent<AudioSource>().isPlaying);

        // The start arrow hides first while the stop arrow stays. Once buy_role_two is set, the
        // guide is destroyed and removed from start_point_stop.
        Until(() => !arrowStart.activeSelf);
        Assert.True(arrowStop.activeSelf);
        Until(() => mainstart.buy_role_two);
        EngineHost.Frame();
        Assert.True(guide == null);
        Assert.Empty(mainstart.start_point_stop);
        // both legs flown; the landing height (the piece touching the ground box) is kept
        Until(() => other.transform.position.x == other.mTargetPos_point.x);
        Assert.Equal(4f, own.transform.position.x);
        // The leg targets put y at 1, yet the height kept after landing lies between 1.5 and 1.6,
        // and the flying sound has stopped.
        Assert.InRange(own.transform.position.y, 1.5f, 1.6f);
        Assert.False(own.GetComponent<AudioSource>().isPlaying);

        // The own side hides its marker and renderer, the other side keeps both, and only the own
        // piece shows its four fires.
        Assert.False(own.pland_show_bit.activeSelf);
        Assert.False(own.show_reads.enabled);
        Assert.True(other.pland_show_bit.activeSelf);
        Assert.True(other.show_reads.enabled);
        Assert.True(own.one.activeSelf && own.two.activeSelf && own.three.activeSelf && own.four.activeSelf);
        Assert.False(other.one.activeSelf);
        float z = own.drawg.localEulerAngles.z;
        EngineHost.Frame();
        // The propeller turns by about 30° on each frame.
        Assert.InRange(Mathf.DeltaAngle(z, own.drawg.localEulerAngles.z), 29.5f, 30.5f);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void WalkersArriveTurnWaitAndGoWithNameLabels()
    {
        var cam = Obj("Camera_gameplay").AddComponent<Camera>();
        cam.transform.position = new Vector3(0f, 8f, -5f);
        mainstart.sound_clip_wecolw = AudioClip.Create("wecolw", 100, 1, 44100, false);
        // Near starts 6 units back from this target on z, and far starts 9 units to the side on x.
        var target = new Vector3(0.24f, 5.86f, 7.38f);
        com_in_dele_show Walker(string name, Vector3 at)
        {
            var go = Obj("walker");
            go.transform.position = at;
            go.AddComponent<Animator>();
            go.AddComponent<CharacterController>();
            var w = go.AddComponent<com_in_dele_show>();
            w.role_name = name;
            return w;
        }
        var near = Walker("欢迎 小明", target - new Vector3(0f, 0f, 6f));
        var far = Walker("欢迎 小芳", target - new Vector3(9f, 0f, 0f));
        var goNear = near.gameObject;
        var goFar = far.gameObject;
        EngineHost.Frames(2);
        // While walking, each walker sets the Animator's Speed to 0.1 and plays the welcome sound.
        Assert.Equal(0.1f, near.roleAni.GetFloat("Speed"));
        Assert.True(near.GetComponent<AudioSource>().isPlaying);

        // Speed drops to 0 once near is within 0.1 of the target, while far is still walking. Near
        // then turns to 50° about y and is destroyed about one second after the turn ends.
        Until(() => near.roleAni.GetFloat("Speed") == 0f);
        Assert.True(Vector3.Distance(near.transform.position, target) < 0.1f);
        Assert.Equal(0.1f, far.roleAni.GetFloat("Speed"));
        Until(() => Mathf.Abs(near.transform.eulerAngles.y - 50f) < 0.01f);
        float turned = Time.time;
        Until(() => goNear == null);
        Assert.InRange(Time.time - turned, 0.9f, 1.1f);
        Until(() => goFar == null);
        // Both names were drawn as labels by the time the walkers are gone.
        Assert.Contains("欢迎 小明", GUI.drawnLabels);
        Assert.Contains("欢迎 小芳", GUI.drawnLabels);
        Assert.Empty(EngineHost.Exceptions);
    }
}
