/*
 * Tests ImgFitter's sizing of a video RawImage within its parent, and
 * UnityMediaHelper.UpdateRawImage with texture frames. Fitted builds a parent of the given size, a
 * texture, an optional named material and a z turn, then after one frame returns the image's size
 * with its pivot centred.
 */
using Byn.Awrtc.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class VideoImageTests : SceneTest
{
    /// <summary>A video image with ImgFitter in a parent of the given size, after one frame.</summary>
    static Vector2 Fitted(float parentW, float parentH, int texW, int texH, float turn = 0, string material = null)
    {
        var parent = Obj("video");
        ((RectTransform)parent.transform).sizeDelta = new Vector2(parentW, parentH);
        var raw = Ui<RawImage>("image", parent);
        raw.texture = new Texture2D(texW, texH);
        if (material != null) raw.material = new Material((Shader)null) { name = material };
        raw.transform.localRotation = Quaternion.Euler(0, 0, turn);
        raw.gameObject.AddComponent<ImgFitter>();
        EngineHost.Frame();
        Assert.Equal(new Vector2(0.5f, 0.5f), raw.rectTransform.pivot);
        return raw.rectTransform.sizeDelta;
    }

    static void Near(float x, float y, Vector2 v)
    {
        Assert.Equal(x, v.x, 2);
        Assert.Equal(y, v.y, 2);
    }

    [Fact]
    public void VideoImageFitsItsParentKeepingAspectAndSwapsSidesWhenTurned()
    {
        // 640x360 in 400x400: the width fills and the height is 400*360/640=225.
        Near(400, 225, Fitted(400, 400, 640, 360));
        Near(225, 400, Fitted(400, 400, 360, 640));
        // At 90 degrees the rect's width lies along the screen's height, so it is capped at the
        // parent's 200; the other side is 200*360/640=112.5.
        Near(200, 112.5f, Fitted(400, 200, 640, 360, 90));
    }

    [Fact]
    public void I420OneBufferMaterialUsesTwoThirdsOfTheHeight()
    {
        // With this material only two thirds of 480, so 320 rows, is picture: 640x320 at 400 wide
        // gives 200 high.
        Near(400, 200, Fitted(400, 400, 640, 480, 0, "I420_one_buffer"));
    }

    [Fact]
    public void TextureFramesShowTheirOwnTextureOnARawImage()
    {
        var image = Ui<RawImage>("remote", Obj("call"));
        foreach (var tex in new[] { new Texture2D(64, 32), new Texture2D(1280, 720) })
        {
            Assert.True(UnityMediaHelper.UpdateRawImage(image, new TextureFrame(tex)));
            Assert.Same(tex, image.texture);
        }
    }
}
