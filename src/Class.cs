/*
 * Declares the data records that move between server replies, game logic and UI, plus a helper
 * that keeps the login profile and the cached key tables in local files. Most reply wrappers share
 * a code, msg and data layout, and the two JSON key readers below use data only when code is 200.
 * GameData_head moves values between the static user_data fields, the static mainstart caches and
 * files found through mainstart.PathForFile. For the profile, read_xml first calls wr_xml to
 * create userdata.xml when it does not exist, then loads the file and copies its fields into
 * user_data. scenes_def and Canvas_def hold scene paths and canvas name strings as static fields.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

#region  协议



/// <summary>
/// 
/// 检测用户是否在线
/// </summary>
public class user_line_show
{
    /// <summary>
    /// 
    /// 用户id
    /// </summary>
    public int userid;

    /// <summary>
    /// 
    /// 用户姓名
    /// </summary>
    public string username;

    /// <summary>
    /// 
    /// 用户头像
    /// </summary>
    public string user_pic;

    /// <summary>
    /// 
    /// 用户性别
    /// </summary>
    public string user_sex;

    /// <summary>
    /// 
    /// 用户类型
    /// </summary>
    public int user_announcer;

}


/// <summary>
/// 
/// 用户验证消息
/// </summary>
public class user_message_new_accpet
    {
    /// <summary>
    /// 
    /// 用户id
    /// </summary>
    public int userid;


    /// <summary>
    /// 
    /// 收到的消息数量
    /// </summary>
    public int newmessage_number;

}


/// <summary>
/// Holds one id and one flag, so a batch of online results needs one instance per user.
/// </summary>
public class user_online_data
{
    /// <summary>
    /// 
    /// 用户id
    /// </summary>
    public int userid;


    /// <summary>
    /// 
    /// 此id用户是否来线 ture在线 false 不在线
    /// </summary>
    public bool user_line_bit;

}

/// <summary>
/// 
/// 正在直播的
/// </summary>
public class video_zhibo
    {
    /// <summary>
    /// 
    /// 用户id
    /// </summary>
    public int userid;

    /// <summary>
    /// 
    /// 用户名字
    /// </summary>
    public string user_name;

    /// <summary>
    /// 
    /// 用户头像
    /// </summary>
    public string user_pic;

    /// <summary>
    /// 
    /// 用户标题
    /// </summary>
    public string user_singe;

    /// <summary>
    /// 
    /// 视频ID
    /// </summary>
    public string sdk_session;

}


#endregion



/// <summary>
/// Flat record for one room: host identity, server address parts, display texts and images,
/// password and settings. The port, server id, check flag and game-time setting are strings, so any
/// numeric use needs parsing. room_time_long starts as "1" until it is assigned.
/// </summary>
public class user_room_line 
{
    /// <summary>
    /// 房间编号
    /// </summary>
    public int id;

    /// <summary>
    /// 主持人编号
    /// </summary>
    public int userid;

    /// <summary>
    /// 房间主持人
    /// </summary>
    public string username;

    /// <summary>
    ///房间主持人
    /// </summary>
    public string user_pic;

   


    public string session_sdk;



    /// <summary>
    ///个性签名
    /// </summary>
    public string user_singe;

 


    /// <summary>
    /// 
    /// 服务器IP
    /// </summary>
    public string service_ip;


    /// <summary>
    /// 房间服务器端口
    /// </summary>
    public string service_prot;

    /// <summary>
    /// 服务器id
    /// </summary>
    public string service_id;


    /// <summary>
    /// 房间名字
    /// </summary>
    public string room_name;

    /// <summary>
    /// 房间公告
    /// </summary>
    public string room_notice;

    /// <summary>
    /// 房间到类型
    /// </summary>
    public string room_type;
    /// <summary>
    /// 
    /// 数据表编号没用的记录着吧
    /// </summary>
    public string root_service_number_id;

    /// <summary>
    /// 
    /// 房间展示图片
    /// </summary>
    public string room_pic;

    /// <summary>
    /// 
    /// 房间背景
    /// </summary>
    public string room_bg_pic;


    /// <summary>
    /// 房间密码
    /// </summary>
    public string room_passwrod;

    /// <summary>
    /// 
    /// 检查是房间否开启
    /// </summary>
    public string check_bit;

    /// <summary>
    /// 
    /// 房间推荐技巧
    /// </summary>
    public string room_pic_skill;

    /// <summary>
    /// 
    /// 游戏时间设置
    /// </summary>
    public string room_time_long = "1";



}



/// <summary>
/// Display record for one seat: the occupant's names and ids, a world position and rotation held as
/// separate floats, and movement settings. Ids and states are strings that default to "0", so an
/// unset seat reads as "0" rather than null. userpic and userid_show default to empty strings.
/// </summary>
public class mac_disp_zuowei
{
    //正座位麦显示
    //游戏麦
    public string usernmae;
    public string user_employ_frame;
    public int love_int;
    /// <summary>
    /// Position components are held separately; build new Vector3(point_x, point_y, point_z) where
    /// a vector is needed.
    /// </summary>
    public float point_x;
    public float point_y;
    public float point_z;
    public int game_type;
    public int at_type; 
    public string state = "0";
    public string macsound = "1";
    public string weizi = "0";
    public string userid = "0"; 
    public string userpic = ""; 
    public string userid_show = ""; 
    public string load_addres = "0"; 
    /// <summary>
    /// Rotation is also held as three floats, paired by axis with the point fields above.
    /// </summary>
    public float rota_x;
    public float rota_y;
    public float rota_z;
    /// <summary>
    /// speed 2.0 and jump 3.0 apply until a caller overwrites them.
    /// </summary>
    public float speed =2.0f;
    public float jump = 3.0f;

}





/// <summary>
/// The user id here is a string, unlike the int ids in mac_state and user_online_data, so matching
/// users across these records needs a conversion.
/// </summary>
public class room_in_calss
{
    //数据
    public string Userid;
    public string UserName;

    public string user_pic;

    public string user_in_room;
    public string user_sex;
}

/// <summary>
/// Reply wrapper for a user list. data stays null unless the reply sets it, so check it before
/// iterating.
/// </summary>
public class ret_User_All_line
{
    public int code;
    public string msg;
    public List<room_in_calss_listdate> data;
}

/// <summary>
/// List element for ret_User_All_line, with the user name stored in the field spelled usernmae.
/// </summary>
public class room_in_calss_listdate
{
    //数据
    public string userid;
    public string usernmae;
    public string user_pic;
    public string user_sex;

}

/// <summary>
/// Three int fields; userid is commented as the host's id.
/// </summary>
public class mac_state
{
    public int mac_int;
    public int talk_state;
    public int userid;//主持人
}

public class gonhuistr
{
    public string public_type;
    public string gonhui_exp;
}

/// <summary>
/// Reply wrapper whose data lists ret_User_bag_data items; data stays null unless set.
/// </summary>
public class ret_User_bag
{
    public int code;
    public string msg;
    public List<ret_User_bag_data> data; 
}


//游戏发送类
public class user_bag_number
{
    /// <summary>
    /// Gift id and count pair. No bound or sign is enforced on number here.
    /// </summary>
    public int giftid;
    public int number;
}


/// <summary>
/// Outgoing record for a box item. dataidal is a string, while the gift ids in user_bag_number and
/// get_box_info are ints. head_user is false until set.
/// </summary>
public class get_box_info_send
{
    public string dataidal;
    public int number;
    public int food_money;    
    public string food_name;
    public string food_pic;
    public int fireint;
    public int type_int;
    public bool head_user;
}






public class get_box_info
{
    public int giftid; 
    public int number; 
    public string food_name; 
    public string food_pic;
    /// <summary>
    /// Display text for the item, kept apart from food_name.
    /// </summary>
    public string food_mmmm;//显示的文字
}

 

    /// <summary>
    /// 
    /// 保函物品
    /// </summary>
    public class ret_User_bag_data
    {
     
        /// <summary>
        /// Each field maps one to one onto the matching field of ret_User_bag_data_have, which adds
        /// a row id and image state.
        /// </summary>
        public int userid;
        public int gift_id;
        public string gift_name;
        public int price_number;
        public int gift_money;
        public string gift_hint;
        public string gift_describe;
        public string gfit_pic;
        public string gift_iocn;
        public string gift_effects;


    }

    /// <summary>
    /// Bag item kept on the client, with an id and texture-loading state added to the
    /// ret_User_bag_data fields.
    /// </summary>
    public class ret_User_bag_data_have
{

    /// <summary>
    /// Copies each argument into the field with the same stem, in declaration order. For example,
    /// new ret_User_bag_data_have(1, 7, 3, ...) gives id 1, userid 7 and gift_id 3. The texture and
    /// both flags are not parameters, so a new item starts with gift_pic_sp null and both flags
    /// false.
    /// </summary>
    public ret_User_bag_data_have(int ids, int userids, int gift_ids, string gift_names, int price_numbers, int gift_moneys, string gift_hints, string gift_describes, string gfit_pics, string gift_iocns, string gift_effectss)
    {
        id = ids;
        userid = userids;
        gift_id = gift_ids;
        gift_name = gift_names;
        price_number = price_numbers;
        gift_money = gift_moneys;
        gift_hint = gift_hints;
        gift_describe = gift_describes;
        gfit_pic = gfit_pics;
        gift_iocn = gift_iocns;
        gift_effects = gift_effectss;
    }

    public int id;
    public int userid;
    public int gift_id;
    public string gift_name;
    public int price_number;
    public int gift_money;
    public string gift_hint;
    public string gift_describe;
    public string gfit_pic;
    public string gift_iocn;
    public string gift_effects;
    /// <summary>
    /// Stays null until a texture is assigned; check it before drawing.
    /// </summary>
    public Texture2D gift_pic_sp;//物品图片
    /// <summary>
    /// Both flags start false, so a fresh item reads as not yet handled until code sets them.
    /// </summary>
    public bool gift_pic_sp_down = false;//检查是否下载
    public bool gift_pic_run = false;//检查是否下载
}





//背包接受数据处理
public class ret_bag_gift_box
{
    /// <summary>
    /// Reply wrapper for bag box items; data stays null unless set.
    /// </summary>
    public int code;
    public string msg;
    public List<ret_bag_gift_box_data> data; 
}

/// <summary>
/// Every field except fire_int is a string, money and counts included, so arithmetic needs parsing
/// first.
/// </summary>
public class ret_bag_gift_box_data
{
    public string bag_gift_id;
    public string box_gift_name;
    public string box_gift_pic;
    public string box_gift_money;
    public string box_gift_number;
    public string box_gift_type;
    //背包的ID编号 
    public string boxid_all;
    public int fire_int;

}


/// <summary>
/// Client-side copy of ret_bag_gift_box_data with a texture added.
/// </summary>
public class ret_bag_gift_box_class
{
    //背包的ID编号 
    public string bag_gift_id;
    public string box_gift_name;
    public string box_gift_pic;
    public string box_gift_money;
    public string box_gift_number;
    public string box_gift_type;
    public string boxid_all;
    public Texture2D sp;//图片
    public int fire_int;
    /// <summary>
    /// Takes the eight values in declaration order and assigns each to its field. sp is not a
    /// parameter, so it stays null until a texture is assigned.
    /// </summary>
    public ret_bag_gift_box_class(string bag_gift_ids, string box_gift_names, string box_gift_pics, string box_gift_moneys, string box_gift_numbers, string box_gift_types, string boxid_alls,int fire_ints)
    {
        bag_gift_id = bag_gift_ids;
        box_gift_name = box_gift_names;
        box_gift_pic = box_gift_pics;
        box_gift_money = box_gift_moneys;
        box_gift_number = box_gift_numbers;
        box_gift_type = box_gift_types;
        boxid_all = boxid_alls;
        fire_int = fire_ints;
    }

}

/// <summary>
/// Reply wrapper for address and order records; data stays null unless set.
/// </summary>
public class ret_addres_list
{
    public int code;
    public string msg;
    public List<ret_addres_list_data> data;
}

public class ret_addres_list_data
{
    public int id;
    /// <summary>
    /// food_number is a float and foodnumber an int; they are separate fields, and nothing here
    /// keeps them in step.
    /// </summary>
    public float food_number;
    public int foodnumber;
    public string foodpic;
    public string foodname;
    public string order_id;
    public string type_send_name;
    public string number_code_send;
    public string addres_all;
    /// <summary>
    /// send_state is an int and send_reck_bit a bool that starts false; the code here does not tie
    /// them together.
    /// </summary>
    public int send_state;
    public bool send_reck_bit;
    /// <summary>
    /// Texture slot for the item image; null until assigned.
    /// </summary>
    public Texture2D sp;//物品图片

}



/// <summary>
/// Every field of this room-creation payload is a string, including the state, type and counts.
/// </summary>
public class room_create
{
    public string room_name;
    public string room_state;
    public string room_type;
    public string room_number_pop;
    public string room_notice;
    public string service_number;
    public string room_compere;
    public string room_pic; 
    public string room_passwrod; 
}


/// <summary>
/// Reply wrapper for the music list; data stays null unless set.
/// </summary>
public class music_mang
{
    public int code;
    public string msg;
    public List<music_mang_data> data;
}


public class music_mang_data
{
//歌曲ID
    public int ID;
//歌曲名称
    public string MusicName;
//歌手名称
    public string UserName;
//歌曲地址
    public string MusicUrl;
//歌曲词
    public string MusicText; 
//歌曲状态
    public int LabelID;
//歌曲状态
    public bool sele_on;
}



/// <summary>
/// Unlike the list wrappers, data here is a single room_base_data object.
/// </summary>
public class room_base
{
    public int code;
    public string msg;
    public room_base_data data;
}

public class room_base_data
{
    /// <summary>
    /// Each category is a separate list of base_key_date_all entries, and each list stays null
    /// unless set.
    /// </summary>
    public List<base_key_date_all> room_type;
    public List<base_key_date_all> room_state;
    public List<base_key_date_all> room_pic;
    public List<base_key_date_all> room_skill;

}

//游戏开始音乐
public class muse_game_start
{
    /// <summary>
    /// Pairs a clip with an int and a float, which are named as a data index and a play time.
    /// </summary>
    public AudioClip clip;
    public int data_int;
    public float time_play;
}


public class lev_win_run
{
//ID编号
    public int food_id;
//食物名称
    public string food_name;
//在土豆中节点收入多少
    public int ms_show = -1;
    /// <summary>
    /// point_y starts at 0.8 while x and z start at 0, so a record that is never positioned still
    /// sits at height 0.8. ms_show starts at -1.
    /// </summary>
    public float point_x;
    public float point_y= 0.8f;
    public float point_z;

    public int at_type;
    public string load_file;

//摆森林，执行的时候判定，每次摆满了就回归执行部分。
    public int zhangyon;

//每个食物的子节点数据
    public List<child_nodes> child_s;
}

/// <summary>
/// point_y defaults to 0.8, the same as lev_win_run, and pengzhuang starts false.
/// </summary>
public class child_nodes
{
//坐标位置
    public float point_x;
    public float point_y = 0.8f;
    public float point_z;
    public string load_file;
    public bool pengzhuang;
}


/// <summary>
/// lev is created with the record, so it is an empty list rather than null until replaced.
/// </summary>
public class game_win
{
    public int userid;
    public string username;
    public string user_pic;
//读取等级
    public int lev_int;
//获胜等级的食物数据
    public List<lev_win> lev = new List<lev_win>();
}
public class lev_win
{
//ID编号  
    public int food_id;
    public string food_name;
    /// <summary>
    /// win_bit starts false for each level entry until set.
    /// </summary>
    public int food_number;
    public bool win_bit;
}



//游戏内容

public class food_check_item
{
    //体积比例
    public int food_id;
    //父物体组
    public GameObject food_user;
    //读取母体物体
    public GameObject food_top;
    //子物体数据，用于查看的角柱碰撞检查
    public List<pengd_obj> pengd_obj = new List<pengd_obj>();
}



//碰撞检查
public class pengd_obj
{
    //父物体检查
    public GameObject jian_tou;
    //受到碰撞的次数
    public int pend_int;
}

//子节点在父节点数据
public class nodes_food
{
    //体积比例
    public int food_id;
    //接受碰撞数据的用户ID编号
    public int userid;
    //父物体的名字
    public string nodes_name;
    //子物体碰到父物体的次数
    public int pend_int;

}



/// <summary>
/// tag_point starts at Vector3.zero, so an unset target reads as the world origin.
/// </summary>
public class move_obj
{
    //体积比例
    public int food_id;
    public GameObject food_user;
    public GameObject food_top;
    public GameObject jian_xia_nods;
    public Vector3 tag_point = Vector3.zero;
}


/// <summary>
/// 
/// 删除按时特效
/// </summary>
public class fire_dele
{
    /// <summary>
    /// Pairs a user id with an effect id.
    /// </summary>
    public int userid;
    public int eff_id;

}

/// <summary>
/// 
/// 角色商店的角色数据类
/// </summary>
public class role_base_have
{
    /// <summary>
    /// Reply wrapper whose data lists role_user entries.
    /// </summary>
    public int code;
    public string msg;
    public List<role_user> data;
}
public class role_user
{
    public int user_role_id;
    public int userid;
    public string role_have_time;
    public int have_int_time;
    public int run_role;
    //角色
    public int role_id;
    //角色名字 
    public string role_name;
    //角色描述
    public string role_exp;
    //性别
    public int role_sex;
    //角色模型路径
    public string role_load_addres;
    //角色的默认技能组
    public int default_sk_int;
    //角色特质参数，跳跃高度
    public float role_jump_heiht;
    //角色特质参数，移动速度
    public float role_move_speed;
    //角色皮肤类型
    public int skin_int;
    

    //检查是否已经拥有此角色
    public int have_int;
    /// <summary>
    /// Three tier prices and a total stored as separate ints; nothing here derives all_money from
    /// the others.
    /// </summary>
    public int one_money;
    public int two_money;
    public int three_money;
    public int all_money;

}

/// <summary>
/// 
/// 组队模式的游戏排队记录读取类
/// </summary>
public class get_number_play
{
    public int code;
    public string msg;
    public List<get_number_play_info> data;
}

/// <summary>
/// sp is a texture slot for the avatar and stays null until loaded.
/// </summary>
public class get_number_play_info
{
    public int number;
    public int userid;
    public int lev;
    public int lev_win;
    public string number_time;
    public string createtime;
    public string username;
    public string user_pic;
    public Texture2D sp;
}


public class plan_info
{
    public int userid;
    public string username;
    public string userpic;
    public int user_lev;
    /// <summary>
    /// Nine floats form three positions: star_*, point_* and stop_*, one axis each.
    /// </summary>
    public float star_x, star_y, star_z, point_x, point_y, point_z, stop_x, stop_y, stop_z;
    public int fire_one;
    public int fire_two;
    public int fire_three;
    public int fire_four;
}



/// <summary>
/// 
/// 抛雕数据
/// </summary>
public class diao_info
{
    /// <summary>
    /// Only a start and a stop position are held, with no middle point as plan_info has.
    /// </summary>
    public int userid;
    public float star_x, star_y, star_z;
    public float stop_x, stop_y, stop_z;
}


public class get_duizhang_info
{
    public int code;
    public string msg;
    public List<info_diuzhang> data;
}



/// <summary>
/// Holds two players side by side; the fields carrying a you prefix describe the second player.
/// </summary>
public class info_diuzhang
{
    public int number;
    public int userid;
    public string timeshow;
    public int lev_win;
    public string username;
    public string user_pic;
    public int user_role_lev;

    public int userid_you;
    public string youusername;
    public string you_userpic;
    public int you_role_lev;
    /// <summary>
    /// One texture for each player's picture, both null until assigned.
    /// </summary>
    public Texture2D sp;
    public Texture2D sp_you;
    /// <summary>
    /// 
    /// 冒险家等级
    /// </summary>
    public int user_role_planlev_exp = 1;
}



/// <summary>
/// 
/// 特效信息
/// </summary>
public class send_eff_time
{
    /// <summary>
    /// Carries sender and follower ids, an int flag and the list of effects; eff_data_all stays
    /// null unless set.
    /// </summary>
    public int fllow_userid;
    public int send_userid;
    public int top_foot;
    public List<eff_data> eff_data_all;
}



public class eff_data
{
    public int number;
    public int send_eff_id;
    public float point_x;
    public float point_y;
    public float point_z;
    public float stop_x;
    public float stop_y;
    public float stop_z;
    /// <summary>
    /// Defaults: dir_fowd 1, eff_time -1 and eff_loadaddres "0". Each applies until an effect sets
    /// its own value.
    /// </summary>
    public int dir_fowd = 1;
    public int eff_time = -1;
    public string eff_loadaddres="0";
}


/// <summary>
/// 
/// 箱子抛雕
/// </summary>
public class box_eff_time
{
    /// <summary>
    /// Holds only a stop point and a load path; eff_loadaddres defaults to "0".
    /// </summary>
    public int top_foot;
    public float stop_x;
    public float stop_y;
    public float stop_z;
    public string eff_loadaddres = "0";

}

/// <summary>
/// Pairs a name with a Vector3 start point.
/// </summary>
public class v3_name
{
    public string name;
    public Vector3 start;

}



/// <summary>
/// 
/// 记录赢者数据
/// </summary>
public class game_win_room_list_get
    {
    /// <summary>
    /// Reply wrapper for winner rows; data stays null unless set.
    /// </summary>
    public int code;
        public string msg;
        public List<game_win_room_list> data;
}

public class game_win_room_list
    {
        public int id;
        public int base_id;
        public int cube_id;
        public int lev_class;
        public int food_item;
        public string food_name;
        public string food_pic;
        public string food_eff_local;
        public int food_number;
        public int food_type;
        /// <summary>
        /// The scissor, scissor_number and scissor_win ints are kept apart from the food fields
        /// above.
        /// </summary>
        public int scissor;
    public int scissor_number;
    public int scissor_win;
    }




/// <summary>
/// st_daodian starts at Vector3.zero, while tag_pos has no initializer and so also starts at zero.
/// </summary>
public class jump_data_role
{
    public int userid;
    public Vector3 tag_pos;
    public int state;
    public int grid_number;
    public Vector3 st_daodian = Vector3.zero;
    public float daodan;

}


/// <summary>
/// 
/// 剪刀石头布占卜显示数据
/// </summary>
public class gest_user_quang
    {
        /// <summary>
        /// Pairs a number with a picture path for display.
        /// </summary>
        public int scissor_number;
        public string food_pic;
    }


    /// <summary>
    /// Several fields start at -1 (system gesture, user gesture, win or loss), so an unset round
    /// can be told apart from one with assigned values. Strings default to empty, except food_name,
    /// which starts with a placeholder label.
    /// </summary>
    public class game_win_SJB
    {
    //读取用户 ID编号
        public int userid;
    //读取用户名字
        public string username="" ;
    //读取用户 头像
        public string userpic="";
    //读取用户 手势
        public int food_type;
    //读取数量
        public int number_food;
    //赢得数量
        public int win_number;
    //系统手势
        public int sys_shi_tuo_bu = -1;
    //列表ID 编号
        public int food_item;

    //判定用户输赢
        public int user_role_win_lost = -1;
    //用户手势
        public int user_shi_tuo_bu = -1;
    //游戏编号
    public string food_price = "";
    //图片地址
    public string food_pic = "";
    //名字编号
    public string food_name = "物品";
    }

    /// <summary>
    /// Reply wrapper for win records; data stays null unless set.
    /// </summary>
    public class get_win_game_info
    {
        public int code;
        public string msg;
        public List<get_win_game_info_data> data; 
    }

public class get_win_game_info_data
{
    public int base_id ;
    public int get_userid ;
    public string food_name ;
    public string food_pic;
    public string user_pic;
    public int food_number ;
    public int food_type ;
    public string username ;
    /// <summary>
    /// Two texture slots, for the user picture and the item picture, both null until loaded.
    /// </summary>
    public Texture2D sp_pic ;
    public Texture2D sp_food_pic ;
}


public class jump_user_get_money
{
    //跳了几次
    public int jump_number;
    //用户收入
    public int user_get_typefood;
    /// <summary>
    /// The user's income and the room operator's income are separate ints; nothing here checks them
    /// against each other.
    /// </summary>
    public int user_get_money;
    //房间运营商收入
    public int room_coomp_get_money;

}





/// <summary>
/// Loser fields come first and winner fields second; each side has a level, a system level, an id,
/// a name and a picture.
/// </summary>
public class user_role_lost_win
    {
    //失败用户的等级 
    public int lost_lev;
    public int lost_sys_lev;
        public int lost_userid;
        public int lev_exp_other;
        public string username_lost;
        public string userpic_lost;

    //胜利用户等级
    public int win_lev;
        public int win_sys_lev;
        public int win_userid;
    public int lev_exp ;
    public string username_win;
        public string userpic_win;

    public int lev_lost_win_number_other;

    }


/// <summary>
/// 
/// 将要通知服务器时间
/// </summary>
public class zhuobao_join_plan_play
    {
        /// <summary>
        /// Time values appear both as ints (play, start, stop) and as a string (send_join_time).
        /// </summary>
        public int userid;
        public int play_time;
        public string send_join_time;
        public int send_money_state;
        public int send_money;
        public int start_time;
        public int stop_time;
    }

/// <summary>
/// Reply wrapper whose data is a single state object.
/// </summary>
public class join_plan_fire
{
    public int code;
    public string msg;
    public join_plan_fire_data data;
}

public class join_plan_fire_data
{
    public int state_plan ;
    public int room_state ;
}



/// <summary>
/// Reply wrapper whose data holds two bools, both false unless set.
/// </summary>
public class show_mac_vi
{
    public int code;
    public string msg;
    public show_mac_vi_data data;
}

public class show_mac_vi_data
{
    public bool user_charm_bit;
    public bool user_treasure_bit;
}


/// <summary>
/// Holds no fields; every method works on static state in mainstart and user_data and on files
/// under mainstart.PathForFile.
/// </summary>
public class GameData_head
{


    /// <summary>
    /// Loads the login profile into mainstart.local_GameData and then into user_data, creating the
    /// file first when it does not exist.
    /// </summary>
    public void read_xml()//读取数据

    {

        // The same path is built in wr_xml, so both methods act on one file.
        string filePath = mainstart.PathForFile("userdata.xml", "xml");
        if (!System.IO.File.Exists(filePath))
        {

            // Both branches of wr_xml write a file, so the load below has one to read.
            wr_xml();
        }
        // Replaces the in-memory profile with the file's contents, so any changes to user_data
        // that were not written first are lost.
        mainstart.local_GameData = XmlManager.DeserializedObject(XmlManager.LoadXML(filePath), typeof(GameData)) as GameData;



        // sele_sex in the file becomes user_data.user_sex; the other five fields keep the same
        // names.
        user_data.user_sex = mainstart.local_GameData.sele_sex;
        user_data.password = mainstart.local_GameData.password;
        user_data.user_toke = mainstart.local_GameData.user_toke;
        user_data.login_tel = mainstart.local_GameData.login_tel;
        user_data.userid = mainstart.local_GameData.userid;
        user_data.user_announcer = mainstart.local_GameData.user_announcer;

    }



    /// <summary>
    /// Rewrites userdata.xml: it deletes the old file, then writes either a default profile or the
    /// current one.
    /// </summary>
    public void wr_xml()//写入数据

    {
        //创建xml文件
        string filePath = mainstart.PathForFile("userdata.xml", "xml");
        if (System.IO.File.Exists(filePath))
        {
            // The old file is removed before the new content is written.
            System.IO.File.Delete(filePath);

        }
        // With no profile in memory, a new GameData is written and user_data is not read. For
        // example, on a first run userid 0, sele_sex 2, user_toke "0" and user_announcer 3 are
        // written, and read_xml then copies those into user_data.
        if (mainstart.local_GameData == null)
        {
            string xml;
            xml = XmlManager.SerializedObject(new GameData(), typeof(GameData));
            XmlManager.CreateXML(filePath, xml);
            return;
        }




       
        



            // Reverses read_xml's mapping for the same six fields. start_pic_file_size,
            // user_index_windows and both version numbers are written as they already are in
            // memory.
            mainstart.local_GameData.sele_sex = user_data.user_sex;
        mainstart.local_GameData.password = user_data.password;
        mainstart.local_GameData.user_toke = user_data.user_toke;
        mainstart.local_GameData.login_tel = user_data.login_tel;
        mainstart.local_GameData.userid = user_data.userid;
        mainstart.local_GameData.user_announcer = user_data.user_announcer;


        {


            string xml = XmlManager.SerializedObject(mainstart.local_GameData, typeof(GameData));
            XmlManager.CreateXML(filePath, xml);
        }
    }







    //读取基础配置表格
    public void read_xml_base_key()//读取数据
    {
        // Key-table cache: the file is created from the current mainstart.base_key_date when it
        // does not exist, then loaded back.
        string filePath = mainstart.PathForFile("base_key.xml", "xml");
        if (!System.IO.File.Exists(filePath))
        {
            //创建xml文件 
            wr_xml_base_key();
        }



        // Overwrites mainstart.base_key_date with what the file holds.
        mainstart.base_key_date = XmlManager.DeserializedObject(XmlManager.LoadXML(filePath), typeof(base_json_key_date)) as base_json_key_date;
    }



    public void wr_xml_base_key()//写入数据
    {
        //创建xml文件
        string filePath = mainstart.PathForFile("base_key.xml", "xml");
        if (System.IO.File.Exists(filePath))
        {
            System.IO.File.Delete(filePath);

        }




       // Serializes whatever mainstart.base_key_date holds at call time.
       string xml = XmlManager.SerializedObject(mainstart.base_key_date, typeof(base_json_key_date));
       XmlManager.CreateXML(filePath, xml);

    }



    //读取物品编号
    //读取基础配置表格
    public void read_xml_base_gift_key()//读取数据
    {
        // Despite the .xml name, the file text is parsed as JSON into base_gift_key.
        string filePath = mainstart.PathForFile("base_gift_key.xml", "xml");
        // When the file does not exist nothing happens, and mainstart.base_key_gift_date keeps its
        // previous value.
        if (System.IO.File.Exists(filePath))
        {

            base_gift_key m = (base_gift_key)Newtonsoft.Json.JsonConvert.DeserializeObject(XmlManager.LoadXML(filePath), typeof(base_gift_key));
            if (m != null)
            {
                // Only a reply with code 200 replaces the cached gift table; any other code leaves
                // the previous table in place.
                if (m.code == 200)
                {
                    //重写大廳房間信息 
                    mainstart.base_key_gift_date = m.data;
                }
            }
        }


 
    }



    /// <summary>
    /// Stores whatever text the caller passes, so a later read_xml_base_gift_key works only if that
    /// text is JSON for base_gift_key.
    /// </summary>
    public void wr_xml_base_gift_key(object obj)//写入数据
    {
        //创建xml文件
        string filePath = mainstart.PathForFile("base_gift_key.xml", "xml");
        if (System.IO.File.Exists(filePath))
        {
            System.IO.File.Delete(filePath);

        }




        // obj.ToString() is written as is, so the caller is expected to pass the raw reply text
        // rather than a parsed object.
        XmlManager.CreateXML(filePath,obj.ToString());

    }




    //读取物品编号
    //读取基础配置表格
    public void read_xml_sysface_key()//读取数据
    {
        // Same flow as the gift reader, but for the face table in mainstart.base_key_sysface_date.
        string filePath = mainstart.PathForFile("base_sysface_key.xml", "xml");
        if (System.IO.File.Exists(filePath))
        {
            base_sysface_key m = (base_sysface_key)Newtonsoft.Json.JsonConvert.DeserializeObject(XmlManager.LoadXML(filePath), typeof(base_sysface_key));
            if (m != null)
            {
                // A code other than 200 leaves the previous face table unchanged.
                if (m.code == 200)
                {
                    //重写大廳房間信息 
                    mainstart.base_key_sysface_date = m.data;
                }

            }

        }


     }

   

    public void wr_xml_base_sysface_key(object json)//写入数据
    {
        //创建xml文件
        string filePath = mainstart.PathForFile("base_sysface_key.xml", "xml");
        if (System.IO.File.Exists(filePath))
        {
            System.IO.File.Delete(filePath);
        }


        // json.ToString() is written raw, the same way as in wr_xml_base_gift_key.
        XmlManager.CreateXML(filePath, json.ToString());
    }





}








/// <summary>
/// Profile stored in userdata.xml. The initializers are the values a first run writes when wr_xml
/// finds no profile in memory.
/// </summary>
public class GameData
{
    /// <summary>
    /// Has no initializer, so a new profile starts at 0.
    /// </summary>
    public   int start_pic_file_size;//启动图文件大小


    public int user_index_windows = 0;
    public int userid = 0;
    public int sele_sex = 2;
    public string password = "0";
    public string login_tel = "0";
    public string user_toke = "0";
    /// <summary>
    /// Both version numbers start at 1 in a new profile.
    /// </summary>
    public int base_key_ver = 1;
    public int base_key_gift_ver = 1;
    //1 普通用户 2 收费用户 3 房间工会 9 系统管理 
    public int user_announcer = 3;
}



/// <summary>
/// The fields are static but not readonly, so any code can reassign a path at runtime.
/// </summary>
public static class scenes_def
{
    /// <summary>
    /// Starts with the same path as login.
    /// </summary>
    public static string senes_start_name = "Scenes/login";  

    public static string login = "Scenes/login";


    public static string  regedit = "Scenes/regedit/regedit";


    public static string message = "Scenes/regedit/message";

    public static string man = "Scenes/regedit/man";

    public static string women = "Scenes/regedit/women";


    public static string sele_sex = "Scenes/regedit/sele_sex";  
    
    /// <summary>
    /// Path of the home scene, kept outside the regedit folder like login.
    /// </summary>
    public static string index= "Scenes/Home_Hot";

}



/// <summary>
/// 
/// Canvas 场景UI 
/// </summary>
public static class Canvas_def
{

    /// <summary>
    /// 
    /// 大厅界面
    /// </summary>
    public static string Canvas_Hot = "Canvas_Hot";


    /// <summary>
    /// 
    /// 角色资料页
    /// </summary>
    public static string Canvas_my_data = "Canvas_my_data";

    /// <summary>
    /// 
    /// 个人主页界面
    /// </summary>
    public static string Canvas_NewPeople = "Canvas_NewPeople";

    /// <summary>
    /// 
    /// 视频管理器
    /// </summary>
    public static string Canvas_show_v_one = "Canvas_show_v_one";

    /// <summary>
    /// 
    /// 设置中心界面
    /// </summary>
    public static string Canvas_centon = "Canvas_centon";

    /// <summary>
    /// 
    /// 编辑资料
    /// </summary>
    public static string Canvas_user_edit_info = "Canvas_user_edit_info";




    /// <summary>
    /// 
    /// 系统设置界面
    /// </summary>
    public static string Canvas_Setting = "Canvas_Setting";

    /// <summary>
    /// 
    /// 黑名单界面
    /// </summary>
    public static string Canvas_BlackList = "Canvas_BlackList";
    /// <summary>
    /// 
    /// 我的动态
    /// </summary>
    public static string Canvas_My_monents = "Canvas_My_monents";
    /// <summary>
    /// 
    /// 发送动态
    /// </summary>
    public static string Canvas_send_Dynamic = "Canvas_send_Dynamic";
    /// <summary>
    /// 
    /// 我喜欢的
    /// </summary>
    public static string Canvas_ILike = "Canvas_ILike";

    /// <summary>
    /// 
    /// 喜欢我的
    /// </summary>
    public static string Canvas_LikeMe = "Canvas_LikeMe";

    /// <summary>
    /// 
    /// 看过我的
    /// </summary>
    public static string Canvas_LookMe = "Canvas_LookMe";

    /// <summary>
    /// 
    /// 
    /// 魅力值页面
    /// </summary>
    public static string Canvas_Draw_exp = "Canvas_Draw_exp";


    /// <summary>
    /// 
    /// 我的语音
    /// </summary>
    public static string Canvas_MySound = "Canvas_MySound";

    /// <summary>
    /// 
    /// 自主拍摄
    /// </summary>
    public static string Canvas_RecordSound_new = "Canvas_RecordSound_new";

    /// <summary>
    /// 
    /// 实名认证
    /// </summary>
    public static string Canvas_RZ = "Canvas_RZ";

    /// <summary>
    /// 
    /// 推荐认证
    /// </summary>
    public static string Canvas_RZ2 = "Canvas_RZ2";

    /// <summary>
    /// 
    /// 手机认证
    /// </summary>
    public static string Canvas_RZ_PhoneNumbers = "Canvas_RZ_PhoneNumbers";
    /// <summary>
    /// 
    /// 通话设置
    /// </summary>
    public static string Canvas_Setting_Fee = "Canvas_Setting_Fee";

    /// <summary>
    /// 
    /// 附近的人
    /// </summary>
    public static string Canvas_Nearby = "Canvas_Nearby";

    /// <summary>
    /// Holds the canvas name as a string.
    /// </summary>
    public static string Canvas_Call_sound = "Canvas_Call_sound";

    /// <summary>
    /// 
    /// 聊天界面
    /// </summary>
    public static string Canvas_messgae_chat = "Canvas_messgae_chat";


    /// <summary>
    /// 
    /// 新的消息界面
    /// </summary>
    public static string Canvas_new_message_all = "Canvas_new_message_all";


    /// <summary>
    /// 
    /// 面块界面
    /// </summary>
    public static string Canvas_MyComein = "Canvas_MyComein";

    /// <summary>
    /// 
    /// 魅力赞助
    /// </summary>
    public static string Canvas_Draw_money = "Canvas_Draw_money";

    /// <summary>
    /// 
    /// 
    /// 说明界面
    /// </summary>
    public static string Canvas_Explain = "Canvas_Explain";

    /// <summary>
    /// 
    /// 
    /// 支付管理
    /// </summary>
    public static string Canvas_Pay_list = "Canvas_Pay_list";

    /// <summary>
    /// 
    /// 充值界面
    /// </summary>
    public static string Canvas_PayMoney = "Canvas_PayMoney";

    /// <summary>
    /// 
    /// 认证中心
    /// </summary>
    public static string Canvas_RZ_Prove = "Canvas_RZ_Prove";
    /// <summary>
    /// 
    /// 权威实力认证
    /// </summary>
    public static string Canvas_RZ_Realy  = "Canvas_RZ_Realy";

    public static string Canvas_cad_setting = "Canvas_cad_setting";


    public static string Canvas_Call_Center = "Canvas_Call_Center";

    /// <summary>
    /// 
    /// 系统推送消息
    /// </summary>
    public static string Canvas_sys_push_message = "Canvas_sys_push_message";

    /// <summary>
    /// 
    /// 礼物收到的信息
    /// </summary>
    public static string Canvas_sys_gift_message = "Canvas_sys_gift_message";

    /// <summary>
    /// 
    /// 好友请求列表
    /// </summary>
    public static string Canvas_firend_message_list = "Canvas_firend_message_list";

    /// <summary>
    /// 
    /// 视频摆拍界面
    /// </summary>
    public static string Canvas_photograph = "Canvas_photograph";


    /// <summary>
    /// 
    /// 邀请好友
    /// </summary>
    public static string Canvas_inviter = "Canvas_inviter";

    /// <summary>
    /// 
    /// 男生抢麦界面
    /// </summary>
    public static string Canvas_Call_All_preempt = "Canvas_Call_All_preempt";


    /// <summary>
    /// 
    /// 认证主人界面
    /// </summary>
    public static string Canvas_NewPeople_user_aunon = "Canvas_NewPeople_user_aunon";

    /// <summary>
    /// 
    /// 娱乐房视频
    /// </summary>
    public static string Canvas_show_v_work = "Canvas_show_v_work";

    /// <summary>
    /// 
    /// 娱乐房音频
    /// </summary>
    public static string Canvas_show_call_play = "Canvas_show_call_play";

    /// <summary>
    /// 
    /// 工会界面
    /// </summary>
    public static string Canvas_gonhui = "Canvas_gonhui";

    /// <summary>
    /// 
    /// 添加用户界面
    /// </summary>
    public static string Canvas_add_user_show = "Canvas_add_user_show";

    /// <summary>
    /// 
    /// 宝箱入口界面
    /// </summary>
    public static string Canvas_show_box_list = "Canvas_show_box_list";

    /// <summary>
    /// 
    /// 我的背包
    /// </summary>
    public static string Canvas_mybag_list = "Canvas_mybag_list";

    /// <summary>
    /// 
    /// 房间玩游戏的地址记录
    /// </summary>
    public static string Canvas_my_address = "Canvas_my_address";

    /// <summary>
    /// 
    /// 动态
    /// </summary>
    public static string Canvas_monents_all = "Canvas_monents_all";



    /// <summary>
    /// 
    /// 创建房间面板
    /// </summary>
    public static string Canvas_create_room = "Canvas_create_room";


    /// <summary>
    /// 
    /// 大厅游戏界面
    /// </summary>
    public static string Canvas_index_push = "Canvas_index_push";


    /// <summary>
    /// 
    /// 游戏房间界面
    /// </summary>
    public static string Canvas_play_room_ui = "Canvas_play_room_ui";


    /// <summary>
    /// 
    /// 游戏充值界面
    /// </summary>
    public static string Canvas_play_game_buy = "Canvas_play_game_buy";

    /// <summary>
    /// 
    /// 排行榜
    /// </summary>
    public static string Canvas_ranking = "Canvas_ranking";

    /// <summary>
    /// 
    /// 对战排行榜
    /// </summary>
    public static string Canvas_ranking_duizhang = "Canvas_ranking_duizhang";

    /// <summary>
    /// 
    /// 游戏功能界面
    /// </summary>
    public static string Canvas_play_room_shenji = "Canvas_play_room_shenji";

    /// <summary>
    /// Like every field in this class, the string equals the field's own name.
    /// </summary>
    public static string Canvas_ranking_whobigyingjia = "Canvas_ranking_whobigyingjia";


}





/// <summary>
/// 
/// 面板配置
/// </summary>
public class all_scenes_data
{
    /// <summary>
    /// 
    /// 填入对象
    /// </summary>
    public Canvas canvas_obj;
    /// <summary>
    /// 
    /// 填入对象
    /// </summary>
    public string canvas_name;

    /// <summary>
    /// 
    /// 状态
    /// </summary>
    public bool state_bit=false;

}
