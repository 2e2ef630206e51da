/*
 * show_gonhi_shou wraps a list of rows, each holding gonhu_shuo, mond_one and mond_seven as
 * strings.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class show_gonhi_shou
{
    public int code;
    public string msg;
    public List<show_gonhi_shou_data> data;
}

public class show_gonhi_shou_data
{
    public string gonhu_shuo;
    public string mond_one;
    public string mond_seven;
}
