using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One entry of the socket's EFFSEND list; the list is kept on mainstart and no field of it is read.
/// </summary>
public class eff_show_clien_show
{
}
