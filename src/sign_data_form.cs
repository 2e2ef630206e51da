/*
 * Builds the POST bodies for the server requests. Every form starts with the signed-in user's id
 * and token, read from the static user_data, and then gets the request's own fields. Most methods
 * take no argument and return that base form unchanged. The rest add one to four named fields.
 * form_room_list alone puts a userid given by the caller in place of the signed-in one.
 */
using UnityEngine;

/// <summary>
/// 请求表单 (mainstart.sign_data_ret): each form carries the signed-in user's userid and token
/// (user_toke) and the request's own arguments under their names.
/// </summary>
public class sign_data_form
{
    /// <summary>
    /// A new form is made on each call, so two requests never share fields. userid is sent as its
    /// decimal text, which is 0 until it is set, the int default. A null token is sent as an empty
    /// string.
    /// </summary>
    private WWWForm user_form()
    {
        WWWForm form = new WWWForm();
        form.AddField("userid", user_data.userid.ToString());
        form.AddField("user_toke", user_data.user_toke ?? "");
        return form;
    }

    // 登录
    public WWWForm login_start() { return user_form(); }
    public WWWForm login_appexp() { return user_form(); }
    public WWWForm userid() { return user_form(); }

    public WWWForm SDK_login_REG(string openid, string nickname, string sex, string headimgurl)
    {
        WWWForm form = user_form();
        // Null profile values are sent as empty fields, so the form always carries all four names.
        form.AddField("openid", openid ?? "");
        form.AddField("nickname", nickname ?? "");
        form.AddField("sex", sex ?? "");
        form.AddField("headimgurl", headimgurl ?? "");
        return form;
    }

    // 角色
    public WWWForm form_room_list(string userid)
    {
        // the user asked about goes in place of the signed-in one
        WWWForm form = new WWWForm();
        form.AddField("userid", userid);
        form.AddField("user_toke", user_data.user_toke ?? "");
        return form;
    }

    public WWWForm role_base_list(string sex)
    {
        WWWForm form = user_form();
        form.AddField("sex", sex);
        return form;
    }

    // 充值, 收益, 搜索, 盒子
    public WWWForm fist_ppp_code() { return user_form(); }

    public WWWForm assessmoney(string page)
    {
        WWWForm form = user_form();
        form.AddField("page", page);
        return form;
    }

    public WWWForm findpop(string search_id)
    {
        WWWForm form = user_form();
        form.AddField("search_id", search_id ?? "");
        return form;
    }

    public WWWForm start_box() { return user_form(); }

    // 认证
    public WWWForm personaleditget() { return user_form(); }
    public WWWForm MySound_List() { return user_form(); }
    public WWWForm bankconfirmation_get() { return user_form(); }
    public WWWForm authentication_show() { return user_form(); }

    // 签到, 任务
    public WWWForm user_task_qiandiao() { return user_form(); }
    public WWWForm Task_day() { return user_form(); }
    public WWWForm user_exe_qiandao() { return user_form(); }

    public WWWForm user_task_day_exe(string task_id)
    {
        WWWForm form = user_form();
        form.AddField("task_id", task_id);
        return form;
    }
}
