/*
 * Response shapes for user lists, settings and money records. Most are envelopes of an integer
 * code, a text msg and a data field that is a list of rows, one object or a plain string.
 * sys_set_exec and Financial have only code and msg, and browse_data appears in no envelope in
 * this file. The row classes repeat one set of user display fields and differ in their id key and
 * in a few extra columns.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// browse_data, attention_data and blanklist_data name the user key see_userid, while commbrow_data
/// and fans_data use userid_see. A row copied between these types has to map that field by hand.
/// </summary>
public class browse_data {
    public string see_userid;
    public string name_nike;
    public string user_pic;
    public string user_vip_pic_addres;
    public string name_color;
    public string user_sex_addres;
    public string user_employ_icon;
    public string user_employ_frame;
    public string user_charm_lev_addres;
    public string user_treasure_lev_addres;
    public string createtime;
}

public class commbrow {
    public int code;
    public string msg;
    public List<commbrow_data> data;
}

public class commbrow_data {
    public string userid_see;
    public string name_nike;
    public string user_pic;
    public string user_vip_pic_addres;
    public string name_color;
    public string user_sex_addres;
    public string user_employ_icon;
    public string user_employ_frame;
    public string user_charm_lev_addres;
    public string user_treasure_lev_addres;
    public string createtime;
}

public class attention {
    public int code;
    public string msg;
    public List<attention_data> data;
}
/// <summary>
/// attention_data and fans_data add user_Signature, user_login_state and fans_number to the shared
/// display fields. fans_number is text, so counts need parsing before they are compared or summed.
/// </summary>
public class attention_data {
    public string see_userid;
    public string name_nike;
    public string user_pic;
    public string user_vip_pic_addres;
    public string name_color;
    public string user_sex_addres;
    public string user_employ_icon;
    public string user_employ_frame;
    public string user_charm_lev_addres;
    public string user_treasure_lev_addres;
    public string user_Signature;
    public string user_login_state;
    public string fans_number;
}

public class fans {
    public int code;
    public string msg;
    public List<fans_data> data;
}
public class fans_data {
    public string userid_see;
    public string name_nike;
    public string user_pic;
    public string user_vip_pic_addres;
    public string name_color;
    public string user_sex_addres;
    public string user_employ_icon;
    public string user_employ_frame;
    public string user_charm_lev_addres;
    public string user_treasure_lev_addres;
    public string user_Signature;
    public string user_login_state;
    public string fans_number;
}

public class sys_set_exec {
    public int code;
    public string msg;
}

public class sys_set_get {
    public int code;
    public string msg;
    public sys_set_get_data data;
}
/// <summary>
/// This is the only class in the file that types its settings as bool; userid and user_announcer
/// stay text.
/// </summary>
public class sys_set_get_data {
    public string userid;
    public string user_announcer;
    public bool user_close_message;
    public bool user_message_send_money;
    public bool user_service_state;
    public bool send_location_addres;
    public bool user_order_state;
}

public class blanklist {
    public int code;
    public string msg;
    public List<blanklist_data> data;
}

public class blanklist_data {
    public string see_userid;
    public string name_nike;
    public string user_pic;
    public string user_vip_pic_addres;
    public string name_color;
    public string user_sex_addres;
    public string user_employ_icon;
    public string user_employ_frame;
    public string user_charm_lev_addres;
    public string user_treasure_lev_addres;
    public string user_Signature;
}

public class blanklist_set {
    public int code;
    public string msg;
    /// <summary>
    /// data is a single string here, unlike the list payloads of blanklist and drawmoney.
    /// </summary>
    public string data;
}

public class drawmoney {
    public int code;
    public string msg;
    public List<drawmoney_data> data;
}

/// <summary>
/// drawmoney_data and assessmoney_data share m_id, userid, moneyall, king_money, createtime and
/// explain. The first adds date_state and the second adds typemoney, and every amount is a string.
/// </summary>
public class drawmoney_data {
    public string m_id;
    public string userid;
    public string moneyall;
    public string date_state;
    public string king_money;
    public string createtime;
    public string explain;
}

public class assessmoney {
    public int code;
    public string msg;
    public List<assessmoney_data> data;
}
public class assessmoney_data {
    public string m_id;
    public string userid;
    public string moneyall;
    public string king_money;
    public string typemoney;
    public string createtime;
    public string explain;
}

public class drawmoney_add {
    public int code;
    public string msg;
    public string data;
}

public class money_exp {
    public int code;
    public string msg;
    public money_exp_data data;
}
public class money_exp_data {
    public string moneyallday;
    public string moneyall;
    public string user_message_money_divide;
    public string money_levnumber;
    public string get_money_jl;
    /// <summary>
    /// exp_type rows keep only group_key, group_values and group_values_one from the generic row
    /// layout of base_key_date_all.
    /// </summary>
    public List<exp_type_data> exp_type;
}

public class exp_type_data {
    public string group_key;
    public string group_values;
    public string group_values_one;
}

public class Financial {
    public int code;
    public string msg;
}
