/*
 * zhuobao_join_plan_base wraps one record whose userid, start_time, stop_time, send_money and
 * state_int are all integers.
 */
using LitJson;
using UnityEngine;

public class zhuobao_join_plan_base
{
    public int code;

    public string msg;


    public zhuobao_join_plan_date data;

}

public class zhuobao_join_plan_date
{
    public int userid;
    public int start_time;
    public int stop_time;
    public int send_money;
    public int state_int;
}
