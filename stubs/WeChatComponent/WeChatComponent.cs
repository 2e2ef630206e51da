// Stand-in for the messaging app's sign-in component (WeChatComponent): answers with the user the host put on it.
using UnityEngine;

public delegate void WeChatLogonCallback(WeChatUserData userData);

public class WeChatComponent : MonoBehaviour
{
    public WeChatLogonCallback weChatLogonCallback;
    /// <summary>Whether the messaging app is on the device (the host sets it).</summary>
    public bool installed = true;
    /// <summary>The user the sign-in answers with; null answers as a cancelled sign-in.</summary>
    public WeChatUserData user;

    public bool IsWechatInstalled()
    {
        return installed;
    }

    public void WeChatLogon(string state)
    {
        WeChatLogonCallback callback = weChatLogonCallback;
        if (callback != null) callback(user);
    }
}
