// Stand-in for the WebRTC call plug-in's Unity scripts (Byn.Awrtc.Unity) and its example classes ExampleGlobals and CallApp.
using System;
using System.Collections;
using System.Reflection;
using Byn.Awrtc;
using UnityEngine;
using UnityEngine.UI;

namespace Byn.Awrtc.Unity
{
    public class UnityCallFactory
    {
        public enum LogLevel { Debug, Info, Warning, ERROR, None }

        static readonly UnityCallFactory instance = new UnityCallFactory();
        public static UnityCallFactory Instance { get { return instance; } }

        /// <summary>Nothing to load here: ready at once.</summary>
        public static void EnsureInit(Action onSuccessCallback, Action<string> onFailureCallback)
        {
            if (onSuccessCallback != null) onSuccessCallback();
        }

        public ICall Create(NetworkConfig config = null)
        {
            return new InProcessCall(config);
        }

        public string GetDefaultVideoDevice() { return "camera0"; }

        public void RequestLogLevel(LogLevel requestedLevel) { }
    }

    public static class UnityMediaHelper
    {
        /// <summary>
        /// Shows the frame on the image: a frame carrying its own texture (a Texture property) as it
        /// is, any other frame as a texture of its size (the image's texture kept if it has that size).
        /// </summary>
        public static bool UpdateRawImage(RawImage target, IFrame frame)
        {
            if (target == null || frame == null) return false;
            PropertyInfo texProp = frame.GetType().GetProperty("Texture", BindingFlags.Public | BindingFlags.Instance);
            if (texProp != null && typeof(Texture).IsAssignableFrom(texProp.PropertyType))
            {
                Texture own = texProp.GetValue(frame) as Texture;
                if (own != null)
                {
                    target.texture = own;
                    return true;
                }
            }
            Texture2D tex = target.texture as Texture2D;
            if (tex == null || tex.width != frame.Width || tex.height != frame.Height)
                target.texture = new Texture2D(frame.Width, frame.Height);
            return true;
        }
    }
}

/// <summary>The call plug-in examples' shared settings. The STUN addresses are never contacted.</summary>
public static class ExampleGlobals
{
    public static readonly string StunUrl = "stun:stun.example.invalid:3478";
    public static readonly string BackupStunUrl = "stun:stun2.example.invalid:3478";

    public static IceServer DefaultIceServer { get { return new IceServer(StunUrl); } }

    /// <summary>No device permissions to ask for here: ends at once.</summary>
    public static IEnumerator RequestPermissions(bool audio = true, bool video = true)
    {
        yield break;
    }
}

/// <summary>The call plug-in's example app; only its name is used (in log messages).</summary>
public class CallApp
{
}
