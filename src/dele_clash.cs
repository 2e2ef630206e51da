/*
 * Three response shapes that share one layout: an integer code, a message and a plain string
 * payload.
 */
using LitJson;
using UnityEngine;
using UnityEngine.UI;
public class dele_blank
{
    public int code;
    public string msg;
    public string data;
}

public class loginsucc {
    public int code;
    public string msg;
    public string data;
}

public class uploadtime {
    public int code;
    public string msg;
    public string data;
}
