using System.Collections.Generic;
using UnityEngine;

#region  认证页返回

/// <summary>
/// 个人资料审核 (personaleditget); audi_int arrives as a string.
/// </summary>
public class personaleditget
{
    public int code;
    public personaleditget_data data;
}

public class personaleditget_data
{
    public string audi_int;
}

/// <summary>
/// 绑定手机
/// </summary>
public class bindPhoneNumbers_1
{
    public bindPhoneNumbers_data data;
}

public class bindPhoneNumbers_data
{
    public string user_mobile_phone;
}

/// <summary>
/// 银行卡审核; audi_bank arrives as an int.
/// </summary>
public class bankconfirmation_1
{
    public bankconfirmation_data data;
}

public class bankconfirmation_data
{
    public int audi_bank;
}

/// <summary>
/// 实名认证; audi_Authentication arrives as a string.
/// </summary>
public class authentication_show
{
    public authentication_show_data data;
}

public class authentication_show_data
{
    public string audi_Authentication;
}

/// <summary>
/// A reply whose data is a plain status string ("0".."6").
/// </summary>
public class return_all_data
{
    public int code;
    public string data;
}

/// <summary>
/// 弹窗查询; only the code is read.
/// </summary>
public class findpop
{
    public int code;
}

#endregion
