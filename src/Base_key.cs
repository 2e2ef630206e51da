using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reply of the login request (web_api.str); code is a string here ("200"), unlike the other replies.
/// </summary>
public class Base_key
{
    public string code;
    public Base_key_data data;
}

public class Base_key_data
{
    /// <summary>
    /// "1": the display texts come from key_show, otherwise key_values; the call screen also reads it.
    /// </summary>
    public string mainstart;
    public string Describe;        //更新描述
    public string DownAddress;     //更新下载地址
}
