/*
 * Plain data holders with public fields and no methods. They cover chat messages, message and
 * friend lists, push notices, send acknowledgements, gift records, pop-up text and call billing.
 * Several fields start with defaults, so a freshly built object already holds a definite state.
 * The same field name can have different types in different classes, so copying values between
 * classes needs care.
 */
using System.Collections.Generic;
using UnityEngine;



/// <summary>
/// 右面发送的数据
/// </summary>
public class sele_box_info
{
    /// <summary>
    /// Holds a reference to a live scene object, alongside the same box_pic and type_int that
    /// sele_box_info_open carries without it.
    /// </summary>
    public GameObject obj;
    public string box_pic;
    public int type_int;
}
/// <summary>
/// 右面需要打开的资料
/// </summary>
public class sele_box_info_open
{
    public string box_pic;

    public int type_int;
}

/// <summary>
/// 链接数据解析
/// </summary>
public  class Message_Format
{
    public int message_state = 1;//0未爆开红包1已爆开红包
    public string code;
    public int userid;
    public string username;
    public string user_pic;
    public int user_sex ;
    public string sex_pic_addres ;
    public string user_lev;
    public string user_lev_pic_addres;
    public int accpet_userid;
    public string accpet_username;
    public string accpet_user_pic;
    public int accpet_user_sex;
    public string accpet_sex_pic_addres;
    public string accpet_user_lev;
    public string accpet_user_lev_pic_addres;
    public string message_text;//内容
    public string message_pic;//图片地址
    public string message_video;//视频地址
    public string message_app_jump;//跳转动地址
    public string message_brow_jump;//外部跳转地址
    public string message_order_id;//订单标识
    public string time_data;//结识时间戳代表时间
    public int gift_id;//礼物标识id
    /// <summary>
    /// gift_number is text here, while send_face_gift_svga_info keeps it as an int.
    /// </summary>
    public string gift_number;//礼物数量
    public string message_sound_addres;//语音地址
    public string gif_message_id;//获取的文件传输标识加密
    public string red_bag_text;
    public string red_id;//传送id

    public string message_uid;
}
/// <summary>
/// 消息列表
/// </summary>
public class Message_List
{
    public int userid;
    public string username;
    public string user_pic;
    public string time_accpet;
    public string last_message;
}

/// <summary>
/// 系统酒吧推送
/// </summary>
public class send_push_sys_message_unity
{
    public string send_userid;
    public string send_sub;
    public string send_body;
    public string time;
}

/// <summary>
/// 好友列表
/// </summary>
public class firend_Format_list
{
    public int see_userid;
    /// <summary>
    /// Sex is a bool here but an int in Message_Format, so moving a value between the two needs an
    /// explicit mapping.
    /// </summary>
    public bool user_sex;
    public string userloginid;
    public string name_nike;
    public string user_pic;
    public string user_vip_pic_addres;
    public int name_color;
    public string user_sex_addres;
    public string user_employ_icon;
    public string user_employ_frame;
    public string user_charm_lev_addres;
    public string user_treasure_lev_addres;
    public string user_Signature;
    public string user_login_state;
}

/// <summary>
/// 单聊已读等sock
/// </summary>
public class fire_yes_or_NO
{
    public string userid;//发送
    public string send_body;
    public string time;
}

/// <summary>
/// 发送sock返回确认返回
/// </summary>
public class send_back_sock_info
{
    public bool send_bit;
    /// <summary>
    /// A new object starts with a preset status text and an empty code, while send_bit starts
    /// false.
    /// </summary>
    public string accpet_info = "发送成功";
    public string message_id;
    public string code = "";
}
/// <summary>
/// 礼物发送返回
/// </summary>
public  class send_face_gift_svga_info
{
    /// <summary>
    /// Raw file bytes travel with numeric ids here; even gift_name is an int in this class.
    /// </summary>
    public byte[] file_data;
    public int files_id;
    public int type_face_gift;
    public int gift_number;
    public int gift_name;
    public bool down_bool;
}

/// <summary>
/// 发送礼物回传接受
/// </summary>
public class send_accpet_gift
{
    public string gift_id;
    public string back_service_state;
    public string message_uid;
}

/// <summary>
/// 发送礼物表情回传接受
/// </summary>
public class send_accpet_face
{
    public string face_id;
    public string back_service_state;
    public string message_uid;
}
/// <summary>
/// 发送文字回传接受
/// </summary>
public class send_accpet_text
{
    public string userid;
    public string back_service_state;
    public string message_uid;
}

/// <summary>
/// 发送同端登陆
/// </summary>
public class diff_user_code
{
    public string userid;
    public string timesend;
}
public  class goods_item
{
    public string gift_name = "";
    /// <summary>
    /// Every numeric-looking value is a string, with "0" as the default so it reads as zero before
    /// being filled.
    /// </summary>
    public string gift_id = "0";
    public string gift_pic = "";
    public string gift_number = "0";
    public string gift_money = "0";
}

public class item_chiqang
{
    public string username = "";
    public string userid = "";
    public string user_pic = "";

    public string accept_username = "";
    public string accept_userid = "";
    public string accept_user_pic = "";

    /// <summary>
    /// Starts as an empty list of goods_item entries, so items can be added without a null check.
    /// </summary>
    public List<goods_item> show_goods = new List<goods_item>();

    /// <summary>
    /// money_all is text defaulting to "0" and is not computed from show_goods.
    /// </summary>
    public string money_all = "0";
    /// <summary>
    /// type_exp starts with a preset text label rather than empty.
    /// </summary>
    public string type_exp = "送给";

}
/// <summary>
/// 弹框
/// </summary>
public class Y7_class {

    public string title_text;
    public string text_body;
}

/// <summary>
/// 通话计时，扣费
/// </summary>
public class call_tel_money 
{
    public string sessionid;
    public string userid_see;
    public string see_userid;
    public string typeid;//通话类型 
    /// <summary>
    /// type_call is text defaulting to "0", while Message_Format_preempt keeps type_call as an int.
    /// </summary>
    public string type_call = "0";
}

/// <summary>
/// 请求抢红包的结构解析
/// </summary>
public class Message_Format_preempt
{
    public string code;
    public int userid;
    public string username;
    public string user_pic;
    public int user_sex;
    public string message_text;
    public int type_call;
    /// <summary>
    /// ret_code starts at 201 and accpet_usrid at "0", so an object that is never given values
    /// still carries these.
    /// </summary>
    public int ret_code = 201;
    public string accpet_usrid = "0";
}

/// <summary>
/// 红包解析
/// </summary>
public class math_info_message
{
    public int userid;
    /// <summary>
    /// Starts at the same 201 as ret_code in Message_Format_preempt.
    /// </summary>
    public int ret_code = 201;
}

public class re_video_work_list
{
    /// <summary>
    /// Both amounts are doubles, unlike the string money fields in goods_item and item_chiqang.
    /// </summary>
    public double ret_fei;
    public double ret_fei_pervice;
    public string sys_exp;
}
public class video_work_list_accpet
{
    /// <summary>
    /// send_userid is an int here but a string in send_push_sys_message_unity.
    /// </summary>
    public int send_userid;
    public int load_state;
    public string sdk_session;
   
}
