using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The app's display texts (web_api.show_exp_app); the list's order gives each text its index.
/// </summary>
public class Base_key_appexp
{
    public int code;
    public List<Base_key_appexp_data> data;
}

public class Base_key_appexp_data
{
    public string key_show;
    public string key_values;
}
