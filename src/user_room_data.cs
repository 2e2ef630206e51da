/*
 * Two envelopes for user_room_line: user_room_line_list carries one object, and
 * user_room_line_list_one carries a list of them.
 */
using System.Collections.Generic;
using UnityEngine;

public class user_room_line_list {
    public int code;

    public string msg;


    public user_room_line data;
}


public class user_room_line_list_one
{
    public int code;

    public string msg;


    public List<user_room_line> data;
}
