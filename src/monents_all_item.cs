using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 动态: one entry of mainstart.monents_all_data; the counts are numbers kept as strings.
/// </summary>
public class monents_all_item
{
    public string order_id;
    public string look_number;      //点赞数
    public string forward_number;   //转发数
}
