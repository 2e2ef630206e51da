/*
 * Pairs a server id with a goods id. The one-argument constructor gives both the same value.
 */
using UnityEngine;

/// <summary>
/// 配置背包中单个商品信息
/// </summary>
public class PackGoodsInfo{
    public int serverId;        //服务器标识
    public int goodsId;         //唯一id

    public PackGoodsInfo(int gdId)
    {
        serverId = gdId;
        goodsId = gdId;
    }

    public PackGoodsInfo(int _serid, int gdId)
    {
        serverId = _serid;
        goodsId = gdId;
    }
}
