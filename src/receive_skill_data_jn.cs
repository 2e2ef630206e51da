/*
 * skill_list_user wraps a list of skill_data_list rows, each joining a skill's fields with its
 * owner's display fields.
 */
using System.Collections.Generic;
using UnityEngine;

public class skill_list_user {
    public int code;

    public string msg;

    public List<skill_data_list> data;
}

public class skill_data_list {
    public int skill_id;

    public int user_all_id;

    public int skill_base_id;

    public string skill_name;

    public string skill_arec;

    public string skill_account;

    public string skill_pic;

    /// <summary>
    /// skill_price, user_score and accpet_order_number are text and need parsing before arithmetic
    /// or numeric sorting; only the three ids are integers.
    /// </summary>
    public string skill_price;

    public string audit_state;

    public string start_bit;

    public string audi_state_exp;

    public string name_color;

    public string user_pic;

    public string name_nike;

    public string user_employ_icon;

    public string user_employ_frame;

    public string skill_base_id_exp;

    public string skill_lev_exp;

    public string user_login_state_exp;

    public string accpet_order_number;

    public string user_score;
}
