using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LoginTests : SceneTest
{
    [Fact]
    public void FirstRunYesLogsInAndLoadsRegedit()
    {
        var canvas = Canvas("Canvas_login");
        var prompt = Obj("obj_show", canvas);
        var screen = canvas.AddComponent<login>();
        screen.image_load = Ui<RawImage>("image_load", canvas);
        screen.buton_yes = Btn("yes", prompt);
        screen.buton_no = Btn("no", prompt);
        screen.obj_show = prompt;
        EngineHost.Frame();
        Assert.True(prompt.activeSelf);
        screen.buton_yes.onClick.Invoke();
        Until(() => EngineHost.LoadedScene != null);
        Assert.Equal("Scenes/regedit/regedit", EngineHost.LoadedScene);
        Assert.Equal(221, mainstart.show_exp_app.Count);
        Assert.Equal("查无此用户", mainstart.show_exp_app[34]);
    }
}
