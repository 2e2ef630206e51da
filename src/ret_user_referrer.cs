/*
 * ret_user_referrer wraps a list of rows, each keyed by an integer userid; every other field,
 * including user_pop and money_shuoqi, is text.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ret_user_referrer
{
    public int code;
    public string msg;
    public List<ret_user_referrer_data> data;
}

public class ret_user_referrer_data {
    public int userid;
    public string username;
    public string user_pic;
    public string user_sex;
    public string user_pop;
    public string user_pop_me;
    public string money_shuoqi;
}
