/*
 * Two response envelopes. show_box returns a list of show_box_data_list rows, and show_box_set
 * returns one show_box_set_data whose datadt list nests a second level of rows.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class show_box
{
    public int code;
    public string msg;
    public List<show_box_data_list> data;
}

public class show_box_data_list
{
    public int id;
    public string box_username;
    /// <summary>
    /// box_money is the only float in these classes; box_jintiao, box_yuangbao and the group values
    /// are strings.
    /// </summary>
    public float box_money;
    public string box_pic;
    public string box_effects;
    public string box_items_name;
    public string box_items_pic;
    public string box_items_effects;
    public int type_items_int;
    public int type_item_id;
    public bool one_data_state;
    public int base_type;
    public int base_type_min;
}

public class show_box_set
{
    public int code;
    public string msg;
    public show_box_set_data data;
}

public class show_box_set_data
{
    public string box_xieyi;
    public string box_jintiao;
    public string box_yuangbao;
    public string box_close_open;
    public string box_gz;
    public List<show_box_set_data_list> datadt;
}

public class show_box_set_data_list
{
    public int id;
    public string group_name;
    public string group_key;
    public string group_values;
    /// <summary>
    /// create_sys here is a list of show_box_set_data_list_gl rows, not a string as it is in
    /// base_key_date_all.
    /// </summary>
    public List<show_box_set_data_list_gl> create_sys;
}

public class show_box_set_data_list_gl
{
    public int id;
    public string group_key;
    public string group_values;
    public string group_values_two;
}
