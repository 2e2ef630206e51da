/// <summary>
/// 跳转数据: where the room socket connects, whom a screen opens, and the state of the current call.
/// </summary>
public class Jump_date_all
{
    public static Jump_date_all Instance_data = new Jump_date_all();

    // 房间服务器 (a setting; this machine by default)
    public string service_ip = "127.0.0.1";
    public string service_prot = "8081";
    public string service_id = "0";     //房间号
    public string room_type = "0";

    // 跳转
    public int userid;                  //要打开的用户
    public string scenes_name = "";     //返回的面板

    // 通话
    public string user_id_call = "";    //对方
    public string call_sock_sessionid = "";
    public bool call_accpet_work_v;
    public bool call_OK_line;
    public bool shutdown_call;

    /// <summary>
    /// Sends through the room socket (load_show_sock); false when it is not there or the send fails.
    /// </summary>
    public bool Send_Message(string userid, string type, string message)
    {
        if (load_show_sock.Instance_data == null)
        {
            return false;
        }
        return load_show_sock.Instance_data.Send_Message(userid, type, message);
    }
}
