/*
 * Plain data holder for one room row: user and room text fields, picture addresses, two texture
 * fields and flag fields. check_bit and room_pic_skill start as "0", and every other field keeps
 * its default until assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class user_room_line_windows
{
    public int id;
    public int userid;
    public string username;
    public string user_pic;
    public string session_sdk;
    public string user_singe;
    public string service_ip;
    public string service_prot;
    public string service_id;
    public string room_name;
    public string room_notice;
    public string room_type;
    public string root_service_number_id;
    public string room_pic;
    public string room_bg_pic;
    public string room_passwrod;

    public Texture2D sp_user_pic;
    public Texture2D sp_room_bg;

    public bool down_bool;
    public bool down_bool_pic;
    public bool run_pic_bool;
    public bool run_pic_send_bool;
    public string check_bit = "0";
    public string room_pic_skill = "0";
}
