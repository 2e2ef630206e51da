/*
 * Mutable row record shared by many list views such as chat, gifts, rooms, moments, footprints and
 * blind boxes. Each fill method sets only the fields its view reads and returns this, so it can be
 * chained onto new ConfigGoods(). Fields a method does not set keep their defaults (0, null,
 * false), apart from user_line_exp "" and message_state 1. Several fields carry different meanings
 * depending on which method filled them, most of all name and accpet_send_pic_addres.
 */
using UnityEngine;
using System;

/// <summary>
/// 配置商品数据
/// </summary>
public class ConfigGoods {
    /// <summary>
    /// Not assigned by any method here.
    /// </summary>
    public int _index;
    public int id;              //编号
    public string name;         //名称
    public int user_id;
    public int type;
    public bool run_bool;
    public string userage;
    /// <summary>
    /// Downloaded post picture. Together with down_bool it decides, in BagWindow_monents_all_data,
    /// whether this texture or a placeholder is shown.
    /// </summary>
    public Texture2D sp;
    /// <summary>
    /// Downloaded avatar texture, paired with the down_bool_pic flag the same way.
    /// </summary>
    public Texture2D send_accpet_pic;
    public bool down_bool;
    public bool down_bool_pic;
    public bool run_pic_bool;
    public bool user_recommend;
    public int lovebit;
    public int user_integral;
    public int nearby;
    /// <summary>
    /// Read by BagWindow_monents_all_data: a value above zero means already liked.
    /// </summary>
    public int state;
    /// <summary>
    /// Shown as the like count when a moment is first bound.
    /// </summary>
    public int lovesum;
    public string user_city;
    public string user_pic;
    public string mess_text;
    /// <summary>
    /// A time string parsed by mainstart.ToDateTime to compute a relative age. Some methods put
    /// other text here instead.
    /// </summary>
    public string time_data;
    public bool sex;
    public DateTime time_data_show;
    //图片口儿
    public byte[] file_byte;
    /// <summary>
    /// Holds a picture address, a sex-icon address or a sound address, depending on the fill
    /// method.
    /// </summary>
    public string accpet_send_pic_addres;
    public int accpet_send_pic_dataid;
    public string code;
    public string user_line_exp = "";//最新状态
    public int message_state = 1; //消息窗状态
    public string sound_addres;

    //SV类
    public string mm_exp_gift;

    //附近类 
    public string giftsummoney;
    public string price_number;
    public string accept_userid;
    public string send_userid;
    public string gift_name;
    public string gift_iocn;
    public string createtime;
    public string accpet_name_color;
    public string accpet_name_nike;
    public string accpet_user_pic;
    public string accpet_user_sex_addres;
    public string send_name_nike;
    public string send_name_color;
    public string send_user_pic;
    public string send_user_sex_addres;

    //盲盒
    public string box_username;
    public float box_money;
    public string box_pic;
    public string box_effects;

    public string box_items_name;
    public string box_items_pic;
    public string box_items_effects;
    public int type_items_int;
    public int type_item_id;
    public int base_type;
    public int base_type_min;

    public ConfigGoods()
    {
    }

    /// <summary>
    /// Fills the blind-box fields and id only. It leaves type at 0, unlike most fill methods.
    /// </summary>
    public ConfigGoods ConfigGoods_box(int ids /*编号*/, string box_usernames /*名称*/, float box_moneys /*金钱*/,
        string box_pics /*图片*/,string box_effectss,
        string box_items_names, string box_items_pics, string box_items_effectss, int type_items_ints , int type_item_ids, int base_types, int base_type_mins)
    {
        id = ids;
        box_username = box_usernames;
        box_money = box_moneys;
        box_pic = box_pics;
        box_effects = box_effectss;
        box_items_name = box_items_names;
        box_items_pic = box_items_pics;
        box_items_effects = box_items_effectss;
        type_items_int = type_items_ints;
        type_item_id = type_item_ids;
        base_type_min = base_type_mins;
        base_type = base_types;
        return this;
    }


    //聊天信息
    public ConfigGoods ConfigGoods_char(int _id, string _name, string ms_text, string time_long,int userid,string sendcode)
    {
        id = _id;
        type = 1;
        name = _name;
        mess_text = ms_text;
        time_data = time_long;
        user_id = userid;
        code = sendcode;
        return this;
    }
    //聊天信息有照片
    public ConfigGoods ConfigGoods_char_PIC(int _id, string _name, string ms_text, string time_long, int userid, string sendcode ,  string PIC_ADDRES, string sound_data_addres)
    {
        id = _id;
        type = 1;
        name = _name;
        accpet_send_pic_addres = PIC_ADDRES;
        mess_text = ms_text;
        time_data = time_long;
        user_id = userid;
        code = sendcode;
        sound_addres = sound_data_addres;
        return this;
    }

    /// <summary>
    /// The DateTime goes into time_data_show, not time_data, so no parsing is needed later.
    /// </summary>
    public ConfigGoods ConfigGoods_message_list(int _id, string _name, string ms_text, DateTime time_long)
    {
        id = _id;
        type = 1;
        name = _name;
        mess_text = ms_text;
        time_data_show = time_long;
        return this;
    }

    /// <summary>
    /// Keeps the picture address and its data id.
    /// </summary>
    public ConfigGoods ConfigGoods_icon_list(int _id, string _name, string send_pic, int send_pic_dataid)
    {
        id = _id;
        type = 1;
        name = _name;
        accpet_send_pic_addres = send_pic;
        accpet_send_pic_dataid = send_pic_dataid;
        return this;
    }

    //礼物
    public ConfigGoods ConfigGoods_gift_list(int _id, string _name, string send_pic, string gift_mess_text , int send_pic_dataid , string mm_mm_exp_gift)
    {
        id = _id;
        type = 1;
        name = _name;
        accpet_send_pic_addres = send_pic;
        mess_text = gift_mess_text;
        accpet_send_pic_dataid = send_pic_dataid;
        mm_exp_gift = mm_mm_exp_gift;
        return this;
    }
    //房间
    public ConfigGoods ConfigGoods_userline_list(int _id, string _name, string user_pic_str, string usersex_pic)
    {
        id = _id;
        type = 1;
        name = _name;
        user_pic = user_pic_str;
        accpet_send_pic_addres = usersex_pic;
        return this;
    }

    //传入性别oyuser_id
    public ConfigGoods ConfigGoods_userline_list_room(int _id, string _name, string user_pic_str, bool sex_bit,string bodystr, int userids)
    {
        id = _id;
        type = 1;
        name = _name;
        user_id = userids;
        user_pic = user_pic_str;
        sex = sex_bit;
        mess_text = bodystr;
        return this;
    }
    //Firend
    public ConfigGoods ConfigGoods_firend_list (int _id, string _name, string ms_text, bool usersex)
    {
        id = _id;
        type = 1;
        name = _name;
        mess_text = ms_text;
        sex = usersex;
        return this;
    }

    //通知类 系统通知
    public ConfigGoods ConfigGoods_message_syspush_list(int _id, int rou_userid,  string _name, string ms_text, DateTime time_long)
    {
        id = _id;
        user_id = rou_userid;
        type = 1;
        name = _name;
        mess_text = ms_text;
        time_data_show = time_long;
        return this;
    }
    /// <summary>
    /// Unlike the fill methods, the caller chooses type here.
    /// </summary>
    public ConfigGoods(int _type, int _id, string _name, string _userage, string _user_line_exp, int _lovebit, int _lovesum)
    {
        id = _id;
        type = _type;
        name = _name;
        userage = _userage;
        user_line_exp = _user_line_exp;
        lovebit = _lovebit;
        lovesum = _lovesum;
    }

    /// <summary>
    /// Same as the constructor above, plus the avatar address.
    /// </summary>
    public ConfigGoods(int _type, int _id, string _name, string _userage, string _user_line_exp, int _lovebit, int _lovesum , string user_pic_addres)
    {
        id = _id;
        type = _type;
        name = _name;
        userage = _userage;
        user_line_exp = _user_line_exp;
        lovebit = _lovebit;
        lovesum = _lovesum;
        user_pic = user_pic_addres;
    }

    /// <summary>
    /// Fills the full profile row, including the nearby value.
    /// </summary>
    public ConfigGoods ConfigGoods_Hotwindows(int _id, string _name, string _userage, string _user_line_exp, bool _user_recommend, int _lovebit  ,
                                              int _user_integral, int _lovesum, string _user_city, string user_get_pic_addres , int _nearby)
    {
        id = _id;
        type = 1;
        name = _name;
        userage = _userage;
        user_line_exp = _user_line_exp;
        user_recommend = _user_recommend;
        lovebit = _lovebit;
        user_integral = _user_integral;
        lovesum = _lovesum;
        user_city = _user_city;
        user_pic = user_get_pic_addres;
        nearby  = _nearby;
        return this;
    }


    /// <summary>
    /// Gift-record overload. It sets neither type nor name, and it leaves accpet_user_pic and
    /// send_user_pic unset.
    /// </summary>
    public ConfigGoods ConfigGoods_Nearbywindows(int _id, string _giftsummoney, string _price_number, string _accept_userid, string _send_userid, string _gift_name,
                                                       string _gift_iocn,string _createtime, string _accpet_name_color,string _accpet_name_nike, 
                                                       string _accpet_user_sex_addres,string _send_name_nike,string _send_name_color,string _send_user_sex_addres)
    {
                 
        id  =_id;
        giftsummoney =_giftsummoney;
        price_number =_price_number;
        accept_userid =_accept_userid;
        send_userid =_send_userid;
        gift_name =_gift_name;
        gift_iocn =_gift_iocn;
        createtime =_createtime;
        accpet_name_color =_accpet_name_color;
        accpet_name_nike =_accpet_name_nike;
        accpet_user_sex_addres =_accpet_user_sex_addres;
        send_name_nike =_send_name_nike;
        send_name_color =_send_name_color;
        send_user_sex_addres =_send_user_sex_addres;
        return this;
    }

    /// <summary>
    /// Profile overload. It is the same as ConfigGoods_Hotwindows except that nearby is not set.
    /// </summary>
    public ConfigGoods ConfigGoods_Nearbywindows(int _id , string _name, string _userage, string _user_line_exp, bool _user_recommend, int _lovebit  ,
                                           int _user_integral, int _lovesum, string _user_city, string user_get_pic_addres )
    {
        id = _id;
        type = 1;
        name = _name;
        userage = _userage;
        user_line_exp = _user_line_exp;
        user_recommend = _user_recommend;
        lovebit = _lovebit;
        user_integral = _user_integral;
        lovesum = _lovesum;
        user_city = _user_city;
        user_pic = user_get_pic_addres;
        return this;
    }

    /// <summary>
    /// Profile row without city, recommend or integral fields.
    /// </summary>
    public ConfigGoods ConfigGoods_NewPeopleWindow(int _id, string _name, string _userage, string _user_line_exp, int _lovebit, int _lovesum, string user_get_pic_addres)
    {
        id = _id;
        type = 1;
        name = _name;
        userage = _userage;
        user_line_exp = _user_line_exp;
        lovebit = _lovebit;
        lovesum = _lovesum;
        user_pic = user_get_pic_addres;
        return this;
    }
    /// <summary>
    /// The body text goes into name.
    /// </summary>
    public ConfigGoods ConfigGoods_Mydata_Windows(int _id, string body, string _time, string user_get_pic_addres)
    {
        id = _id;
        type = 1;
        name = body;
        time_data = _time;
        user_pic = user_get_pic_addres;
        return this;
    }
    //动态类
    public ConfigGoods ConfigGoods_My_monents_Windows(int _id, int _state, string body, string _time, string user_get_pic_addres)
    {
        id = _id;
        state = _state;
        type = 1;
        name = body;
        time_data = _time;
        user_pic = user_get_pic_addres;
        return this;
    }

    /// <summary>
    /// Moment row from string data. _state, user_all_id and look_number are converted with
    /// Convert.ToInt32, so "3" gives state 3 and counts as liked. A null value gives 0 and
    /// non-numeric text throws, after id is already set. user_pics fills user_pic and
    /// user_get_pic_addres fills send_user_pic. name_nick goes into box_username, and sound_addres
    /// goes into accpet_send_pic_addres.
    /// </summary>
    public ConfigGoods ConfigGoods_My_monents_Windows(int _id, string _state, string body, string _time, string user_get_pic_addres,string look_number, string user_pics ,
                                                     string name_nick,string user_all_id , string sound_addres)
    {
        id = _id;
        state = Convert.ToInt32(_state);
        type = 1;
        name = body;
        time_data = _time;
        user_pic = user_pics;
        user_id = Convert.ToInt32(user_all_id);
        box_username = name_nick;
        lovesum = Convert.ToInt32(look_number);
        send_user_pic = user_get_pic_addres;
        accpet_send_pic_addres = sound_addres;
        return this;
    }

    //足迹类
    public ConfigGoods ConfigGoods_Lookme (int _id, string _name, string _time, string user_get_pic_addres,int userids , string datetimediff)
    {
        id = _id;
        type = 1;
        name = _name;
        time_data = _time;
        user_pic = user_get_pic_addres;
        user_id = userids;
        time_data = datetimediff;
        return this;
    }
    /// <summary>
    /// Keeps the avatar address and the lovebit value.
    /// </summary>
    public ConfigGoods ConfigGoods_Likeme(int _id, string _name, string user_get_pic_addres,int _lovebit)
    {
        id = _id;
        type = 1;
        name = _name;
        user_pic = user_get_pic_addres;
        lovebit = _lovebit;
        return this;
    }
    /// <summary>
    /// Same fields as ConfigGoods_Likeme.
    /// </summary>
    public ConfigGoods ConfigGoods_ILike(int _id, string _name, string user_get_pic_addres,int _lovebit)
    {
        id = _id;
        type = 1;
        name = _name;
        user_pic = user_get_pic_addres;
        lovebit = _lovebit;
        return this;
    }
    /// <summary>
    /// The string overload puts fenpop into mm_exp_gift instead of setting lovebit.
    /// </summary>
    public ConfigGoods ConfigGoods_ILike(int _id, string _name, string user_get_pic_addres, string fenpop)
    {
        id = _id;
        type = 1;
        name = _name;
        user_pic = user_get_pic_addres;
        mm_exp_gift = fenpop;
        return this;
    }
}
