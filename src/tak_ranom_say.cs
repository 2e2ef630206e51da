/*
 * tak_ranom_say wraps a list of rows that each carry one exp_say string.
 */
using System.Collections.Generic;
using UnityEngine;

public class tak_ranom_say
{
    public int code;

    public string msg;

    public List<tak_ranom_say_data> data;

}

public class tak_ranom_say_data {
    public string exp_say;
}
