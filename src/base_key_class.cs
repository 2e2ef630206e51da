/*
 * Data shapes for three server responses. Each is an envelope of an integer code, a text msg and a
 * data payload. base_json_key carries one base_json_key_date, whose named lists hold
 * base_key_date_all rows except rep_man_body, which is a list of strings. base_gift_key carries
 * gift groups that each nest a list of gift_value_date items, and base_sysface_key carries named
 * groups of base_sysface_key_data_info rows. The classes hold public fields only and contain no
 * logic.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using UnityEngine.UI;
public class base_json_key {
    public int code;
    public string msg;
    public base_json_key_date data;
}

public class base_json_key_date {
    public System.Collections.Generic.List<base_key_date_all> login_state;               //登录状态
    public System.Collections.Generic.List<base_key_date_all> order_state;               //订单状态
    public System.Collections.Generic.List<base_key_date_all> skill_lev_state;           //技能等级
    public System.Collections.Generic.List<base_key_date_all> tag_all;                   //标签
    public System.Collections.Generic.List<base_key_date_all> user_man_woman;           //用户性别
    public System.Collections.Generic.List<base_key_date_all> gift_exp;                 //消费等级
    public System.Collections.Generic.List<base_key_date_all> rep_man;
    /// <summary>
    /// rep_man_body is the one list of bare strings in this class, so its entries have no group_key
    /// or group_values, unlike every other list here.
    /// </summary>
    public System.Collections.Generic.List<string> rep_man_body;
    public System.Collections.Generic.List<base_key_date_all> medal;
    public System.Collections.Generic.List<base_key_date_all> game_gift;                 //游戏礼物
    public System.Collections.Generic.List<base_key_date_all> game_baoxian;
    public System.Collections.Generic.List<base_key_date_all> lables_text;
    public System.Collections.Generic.List<base_key_date_all> m_c_v_icon;
    public System.Collections.Generic.List<base_key_date_all> sound_p_m;
    public System.Collections.Generic.List<base_key_date_all> sound_exp;
    public System.Collections.Generic.List<base_key_date_all> user_relations;                 //用户情感状态;
    public System.Collections.Generic.List<base_key_date_all> user_relations_icon;                 //用户情感状态图标;
    public System.Collections.Generic.List<base_key_date_all> user_relations_pic;                 //用户情感状态图标;
    public System.Collections.Generic.List<base_key_date_all> iosmomey;
    public System.Collections.Generic.List<base_key_date_all> exchangegift;
    public System.Collections.Generic.List<base_key_date_all> user_zfbmoney;
    public System.Collections.Generic.List<base_key_date_all> user_weiximoney;
    public System.Collections.Generic.List<base_key_date_all> user_marriage;
    public System.Collections.Generic.List<base_key_date_all> user_education;
    public System.Collections.Generic.List<base_key_date_all> soundactivity_text;
    public System.Collections.Generic.List<base_key_date_all> sys_index_set;     //系统设置           
    public System.Collections.Generic.List<base_key_date_all> plan_mac_base;     //包计划设置           
}

/// <summary>
/// One generic row, repeated across all the lists in base_json_key_date, pairs a group_key with up
/// to three text values in group_values, group_values_one and group_values_two.
/// </summary>
public class base_key_date_all {
    public int id;
    public string group_name;
    public string group_key;
    public string group_values;
    public string group_values_one;
    public string group_values_two;
    /// <summary>
    /// group_order is text here, so sorting by it compares characters, and "10" sorts before "9"
    /// unless it is parsed to a number first; base_sysface_key_data_info stores the same field as
    /// an int.
    /// </summary>
    public string group_order;
    public string create_sys;
}


public class base_gift_key
{
    public int code;
    public string msg;
    public List<base_gift_key_date> data;
}

public class base_gift_key_date
{
    public string gift_group_id;
    public string gift_type_name;
    public string gift_show;
    public List<gift_value_date> gift_value;
}

public class gift_value_date
{
    public int id;
    public string gift_name;
    public string gfit_pic;
    public string gift_iocn;
    public string gift_hint;
    public string gift_describe;
    /// <summary>
    /// Money, count, odds and multiplier fields are all strings, so gift_money,
    /// Draw_probability_one or Draw_multiple_one must be converted before any arithmetic or numeric
    /// comparison.
    /// </summary>
    public string gift_money;
    public string gift_type;
    public string gift_effects;
    public string gift_divide;
    public string gift_order;
    public string base_number;
    public string gift_Draw_number;   //中奖数量
    public string Draw_probability_one;  //几率概率
    public string Draw_multiple_one;  //倍数
    public string Draw_multiple_two; //倍数
    public string Draw_multiple_three; //倍数

}



public class base_sysface_key {
    public int code;
    public string msg;
    public List<base_sysface_key_data> data;
}

public class base_sysface_key_data {
    public string face_type_name;
    /// <summary>
    /// Despite sharing the gift_value name with base_gift_key_date, this list holds
    /// base_sysface_key_data_info rows, not gift_value_date items.
    /// </summary>
    public List<base_sysface_key_data_info> gift_value;
}

public class base_sysface_key_data_info {
    public int id;
    public string group_key;
    public string group_values;
    public string group_values_one;
    public string group_values_two;
    /// <summary>
    /// Unlike base_key_date_all, group_order is an int here, so it orders numerically without
    /// parsing.
    /// </summary>
    public int group_order;
}
