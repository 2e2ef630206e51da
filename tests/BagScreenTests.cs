/*
 * Checks the bag list screen. Each enable shows its camera and adds one more child window,
 * disabling it hides the camera, and the back button shows the call canvas while hiding the bag
 * canvas.
 */
using UnityEngine;
using Xunit;

public class BagScreenTests : SceneTest
{
    [Fact]
    public void BagShowsCameraAndAddsWindowOnEachEnableAndBackOpensCallCanvas()
    {
        var bag = Canvas("Canvas_mybag_list");
        var call = Canvas("Canvas_Call_All_preempt", false);
        var list = Obj("mybag_list", bag);
        // Starting inactive lets the fields be wired before the component's enable code first runs
        // at SetActive(true). Re-enabling at 86 adds a second window.
        list.SetActive(false);
        var cam = Ui<Camera>("camera", bag);
        cam.gameObject.SetActive(false);
        var screen = list.AddComponent<mybag_list>();
        screen.back_button = Btn("back", bag);
        screen.show_bit = cam;
        list.SetActive(true);
        EngineHost.Frame();
        Assert.True(cam.gameObject.activeSelf);
        Assert.Equal(1, list.transform.childCount);
        Assert.StartsWith("BagWindow_mybag_list", list.transform.GetChild(0).name);
        list.SetActive(false);
        Assert.False(cam.gameObject.activeSelf);
        list.SetActive(true);
        Assert.True(cam.gameObject.activeSelf);
        Assert.Equal(2, list.transform.childCount);
        screen.back_button.onClick.Invoke();
        Assert.True(call.activeSelf);
        Assert.False(bag.activeSelf);
    }
}
