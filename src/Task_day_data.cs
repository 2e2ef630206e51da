using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 签到列表: one row a day.
/// </summary>
public class user_task_qiandiao
{
    public int code;
    public List<user_task_qiandiao_data> data;
}

public class user_task_qiandiao_data
{
    public string one_exp;            //日期文字
    public string group_values_one;   //奖励金币
    public int condition_one;         //签到状态
}

/// <summary>
/// 每日任务: Task_day reads the first three rows without a count check.
/// </summary>
public class user_task_day_get
{
    public int code;
    public List<user_task_day_get_data> data;
}

public class user_task_day_get_data
{
    public string task_name;
    public string goods_number;
    public int reward_type;
    public int reward;
    public int get_reward;
}

/// <summary>
/// 签到结果
/// </summary>
public class user_exe_qiandao
{
    public int code;
    public string msg;
}

/// <summary>
/// 领取任务奖励结果
/// </summary>
public class user_task_day_exe
{
    public int code;
    public string msg;
}
