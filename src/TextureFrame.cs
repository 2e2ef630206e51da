using System;

/// <summary>
/// Interface to pass a raw texture along with a frame buffer through the
/// awrtc interface.
/// </summary>
public interface ITextureFrame : Byn.Awrtc.IFrame
{
    UnityEngine.Texture2D Texture { get; }
}

/// <summary>
/// This frame is only used on platform where we receive the frame as texture.
/// Buffer on the other hand will always be null and must never be accessed.
/// </summary>
public class TextureFrame : ITextureFrame
{
    UnityEngine.Texture2D tex;

    public byte[] Buffer { get { return null; } }
    public UnityEngine.Texture2D Texture { get { return tex; } }
    public bool Buffered { get { return false; } }
    /// <summary>
    /// Width and Height read the texture on every call, so a null texture passed to the constructor
    /// fails here rather than at construction.
    /// </summary>
    public int Height { get { return tex.height; } }
    public int Width { get { return tex.width; } }
    public int Rotation { get { return 0; } }
    public bool IsTopRowFirst { get { return true; } }
    public Byn.Awrtc.FramePixelFormat Format { get { return Byn.Awrtc.FramePixelFormat.ARGB; } }
    public TextureFrame(UnityEngine.Texture2D tex)
    {
        this.tex = tex;
    }

    /// <summary>
    /// Nothing to release here; the texture is not owned by this frame.
    /// </summary>
    public void Dispose()
    {
    }
}
