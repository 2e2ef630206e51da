/*
 * game_base_lev wraps per-level rows, and user_role_lev wraps lev/number pairs. Every field is an
 * integer except the five food name strings.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
public class game_base_lev {
    public int code;
    public string msg;
    public List<game_base_lev_data> data;
}
public class game_base_lev_data {
    public int id;
    public int lev;
    /// <summary>
    /// Five fixed slots each pair an id with a count. Each food_id_*_name field lines up with the
    /// slot of the same ordinal, so food_Id_two, food_number_two and food_id_two_name describe one
    /// item.
    /// </summary>
    public int food_Id_one;
    public int food_number_one;
    public int food_Id_two;
    public int food_number_two;
    public int food_Id_three;
    public int food_number_three;
    public int food_Id_four;
    public int food_number_four;
    public int food_Id_five;
    public int food_number_five;
    public int user_buy_money;
    public int user_fire_lev;

    public string food_id_one_name;
    public string food_id_two_name;
    public string food_id_three_name;
    public string food_id_four_name;
    public string food_id_five_name;
    public int user_get_typefood;
    public int user_get_money;
    public int room_coomp_get_money;
}
public class user_role_lev
{
    public int code;
    public string msg;
    public List<role_lev> data;
}

public class role_lev
{
    public int lev;
    public int number;
}
