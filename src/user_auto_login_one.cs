using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reply of the messaging-app sign-in (web_api.regSDKwx).
/// </summary>
public class user_auto_login_one
{
    public int code;
    public user_auto_login_one_data data;
}

public class user_auto_login_one_data
{
    public int userid;
    public string username;
    public string userpassword;
    public int user_announcer;   //用户类型
    public int user_disabled;    //1、2 封禁
    public int state_login;      //登录状态
    public int isnew;            //1 新用户
}
