/// <summary>
/// 接口地址: each address is base_addres + the member's name. base_addres is a setting (this
/// machine by default) that the host sets before use.
/// </summary>
public static class web_api
{
    /// <summary>
    /// Each address below is built in its getter on every read, so a change to base_addres reaches
    /// all of them at once. Names are appended with no separator, so the base must end in a slash:
    /// with a base of B/, Task_day gives B/Task_day.
    /// </summary>
    public static string base_addres = "http://127.0.0.1:8080/";

    // 登录
    public static string str { get { return base_addres + "str"; } }
    public static string show_exp_app { get { return base_addres + "show_exp_app"; } }
    public static string regSDKwx { get { return base_addres + "regSDKwx"; } }
    public static string basekey { get { return base_addres + "basekey"; } }
    // 充值, 收益
    public static string fisthead_z { get { return base_addres + "fisthead_z"; } }
    /// <summary>
    /// The path is the string literal, not the member name, so renaming a member leaves the server
    /// path unchanged. To change a path, edit the literal.
    /// </summary>
    public static string assessmoney { get { return base_addres + "assessmoney"; } }
    // 角色
    public static string game_user_have_role { get { return base_addres + "game_user_have_role"; } }
    public static string game_base_role { get { return base_addres + "game_base_role"; } }
    // 搜索, 盒子
    public static string findpop { get { return base_addres + "findpop"; } }
    public static string loadbox { get { return base_addres + "loadbox"; } }
    // 认证
    public static string personaleditget { get { return base_addres + "personaleditget"; } }
    public static string bindPhoneNumbers_get { get { return base_addres + "bindPhoneNumbers_get"; } }
    public static string bankconfirmation { get { return base_addres + "bankconfirmation"; } }
    public static string authentication_show { get { return base_addres + "authentication_show"; } }
    public static string audi_love_identity_check { get { return base_addres + "audi_love_identity_check"; } }
    public static string audi_love_identity { get { return base_addres + "audi_love_identity"; } }
    // 签到, 任务
    public static string Sign_in_day { get { return base_addres + "Sign_in_day"; } }
    public static string Task_day { get { return base_addres + "Task_day"; } }
    public static string user_exe_qiandao { get { return base_addres + "user_exe_qiandao"; } }
    public static string user_task_day_exe { get { return base_addres + "user_task_day_exe"; } }
    // 任务图片
    public static string order { get { return base_addres + "order"; } }
    public static string call_gift { get { return base_addres + "call_gift"; } }
    public static string call { get { return base_addres + "call"; } }
    public static string cma { get { return base_addres + "cma"; } }
}
