/*
 * ret_User_All_love_sound_audi_hoirst wraps one record that joins an integer userid and love_audi
 * with the text audi_body.
 */
using UnityEngine;

public class ret_User_All_love_sound_audi_hoirst
{
    public int code;
    public string msg;
    public ret_User_All_love_sound_audi_data data;
}

public class ret_User_All_love_sound_audi_data
{
    public int userid;

    public int love_audi;

    public string audi_body;
}
