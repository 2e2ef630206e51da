/// <summary>
/// 当前登录用户: the signed-in user (read from and saved to userdata.xml by GameData_head).
/// </summary>
public class user_data
{
    public static int userid;
    public static string username = "";
    public static string password = "";
    public static string user_toke = "";    //登录令牌
    public static string login_tel = "";
    public static int user_sex;             //0 女 1 男 2 未选
    public static int user_announcer;       //1 普通用户 2 收费用户 3 房间工会 9 系统管理
    public static double user_money;        //金条
    public static double user_diamond_money;
}
