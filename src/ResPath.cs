using UnityEngine;

/// <summary>
/// Res的路径
/// </summary>
public static class ResPath{

    /// <summary>
    /// 金币
    /// </summary>
    public const string sndfx_coin = "sndfx/coin";
    /// <summary>
    /// 金币加
    /// </summary>
    public const string sndfx_coin_add = "sndfx/coin_add";
    /// <summary>
    /// 符印石
    /// </summary>
    public const string sndfx_diamond = "sndfx/diamond";
    /// <summary>
    /// 金币掉到地上
    /// </summary>
    public const string sndfx_coin_ground = "sndfx/coin_ground";
    /// <summary>
    /// 绿色击中
    /// </summary>
    public const string sndfx_player_hit_normal = "sndfx/hit";
    /// <summary>
    /// 蓝色击中
    /// </summary>
    public const string sndfx_player_hit_ice = "sndfx/hit_ice";
    /// <summary>
    /// 红色击中
    /// </summary>
    public const string sndfx_player_hit_explode = "sndfx/hit_explode";

    #region Path

    /// <summary>
    /// items的路径
    /// </summary>
    public const string ppath_items = "items/";
    /// <summary>
    /// 玩家的资源路径
    /// </summary>
    public const string ppath_players = "players/";
    /// <summary>
    /// 敌人的路径
    /// </summary>
    public const string ppath_enemys = "enemys/";
    /// <summary>
    /// ui上的路径
    /// </summary>
    public const string ppath_uiitem = "uiitem/";
    /// <summary>
    /// 背景音乐的路径
    /// </summary>
    public const string spath_bgms = "bgms/";
    /// <summary>
    /// 音效文件夹
    /// </summary>
    public const string spath_sndfx = "sndfx/";

    /// <summary>
    ///  微改色副本
    /// </summary>
    public const string player_part = "player_part/";

    /// <summary>
    /// 声音
    /// </summary>
    public const string soundfx = "sndfx/";

    /// <summary>
    /// 装备路径下面的默认路径
    /// </summary>
    public const string equie_default = "player_part/p_bai/";
    #endregion
}
