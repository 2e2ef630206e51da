/*
 * Two envelopes: ret_user_firend_format carries a list of firend_Format_list entries, and
 * inviter_mm carries a single inviter_mm_data row.
 */
using System.Collections.Generic;
using UnityEngine;


public class ret_user_firend_format
{
    public int code;
    public string msg;
    public List<firend_Format_list> data;
}

public class inviter_mm {
    public int code;

    public string msg;

    public inviter_mm_data data;
}

/// <summary>
/// Extends the group_* row layout with user_shuoqi, user_shuoyi, user_referrer, count_pop,
/// gonhui_exp and poprod, and types group_order as an integer.
/// </summary>
public class inviter_mm_data
{
    public int id;

    public string group_name;
    public string group_key;

    public string group_values;

    public string group_values_one;

    public string group_values_two;

    public int group_order;

    public string create_sys;

    public string user_shuoqi;

    public string user_shuoyi;

    public int user_referrer;

    public int count_pop;

    public string gonhui_exp;

    public string poprod;

}
