/*
 * Tests the user search screen (load_pop_au). A found id opens the hidden Canvas_my_data profile
 * and sets Jump_date_all to that user and this canvas, whether searched by button or by ending the
 * edit; an unknown id shows a notice instead. Open builds both canvases, wires the input and
 * button, and runs one frame so the screen has started.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SearchTests : SceneTest
{
    GameObject canvas, profile;
    load_pop_au screen;

    void Open()
    {
        canvas = Canvas("Canvas_Call_All_preempt");
        profile = Canvas("Canvas_my_data", false);
        screen = canvas.AddComponent<load_pop_au>();
        screen.UserSearchInput = Ui<InputField>("input", canvas);
        screen.SearchButton = Btn("search", canvas);
        EngineHost.Frame();
    }

    [Fact]
    public void FoundUserOpensTheirProfileByButtonOrEnter()
    {
        Open();
        screen.UserSearchInput.text = "1002";
        screen.SearchButton.onClick.Invoke();
        // The profile shows once the findpop reply arrives, and the search canvas is hidden.
        Until(() => profile.activeSelf);
        Assert.Equal(1002, Jump_date_all.Instance_data.userid);
        Assert.Equal(Canvas_def.Canvas_Call_All_preempt, Jump_date_all.Instance_data.scenes_name);
        Assert.False(canvas.activeSelf);
        Assert.Contains(server.HttpLog, l => l.Contains("/findpop") && l.Contains("search_id=1002"));
        // Switch back to the search canvas before each further search.
        mainstart.swich_canvase_data(Canvas_def.Canvas_Call_All_preempt);
        screen.UserSearchInput.text = "1001";
        screen.UserSearchInput.onEndEdit.Invoke("1001");
        // Ending the edit searches by itself and clears the field at once.
        Assert.Equal("", screen.UserSearchInput.text);
        Until(() => profile.activeSelf);
        Assert.Equal(1001, Jump_date_all.Instance_data.userid);

        // the button tapped while typing: the edit ends first, and one search goes out
        mainstart.swich_canvase_data(Canvas_def.Canvas_Call_All_preempt);
        screen.UserSearchInput.text = "1002";
        screen.UserSearchInput.onEndEdit.Invoke("1002");
        screen.SearchButton.onClick.Invoke();
        Until(() => profile.activeSelf);
        EngineHost.Frames(3);
        // Three findpop calls in all, so the tap right after the ended edit adds no second search.
        Assert.Equal(3, server.HttpLog.FindAll(l => l.Contains("/findpop")).Count);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void UnknownUserShowsNotFoundText()
    {
        // The list is padded to 221 entries so that the text placed at index 34 is the one the
        // screen shows.
        for (int i = 0; i < 221; i++) mainstart.show_exp_app.Add("t" + i);
        mainstart.show_exp_app[34] = "查无此用户";
        server.SetReply("findpop", "{\"code\":300,\"msg\":\"none\"}");
        Open();
        screen.UserSearchInput.text = "9999";
        screen.SearchButton.onClick.Invoke();
        Until(() => Shown(canvas).Contains("查无此用户"));
        Assert.False(profile.activeSelf);
        Assert.Equal(0, Jump_date_all.Instance_data.userid);
    }
}
