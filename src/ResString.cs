using UnityEngine;

/// <summary>
/// 各种标签
/// </summary>
public static class ResString {

    #region Layer

    /// <summary>
    /// 玩家
    /// </summary>
    public const string layer_player = "Player";
    /// <summary>
    /// 地板
    /// </summary>
    public const string layer_ground = "ground";
    /// <summary>
    /// 物品
    /// </summary>
    public const string layer_item = "Item";
    /// <summary>
    /// 临时
    /// </summary>
    public const string layer_temp = "Temp";
    /// <summary>
    /// 敌人
    /// </summary>
    public const string layer_enemy = "Enemy";
    #endregion

    #region Tag

    /// <summary>
    /// 玩家
    /// </summary>
    public const string tag_player = "Player";
    /// <summary>
    /// 副本生成的玩家
    /// </summary>
    public const string tag_copy_player = "CopyPlayer";
    /// <summary>
    /// 地板
    /// </summary>
    public const string tag_ground = "ground";
    /// <summary>
    /// 墙壁
    /// </summary>
    public const string tag_wall = "wall";
    /// <summary>
    /// 敌人
    /// </summary>
    public const string tag_enemy = "enemy";
    /// <summary>
    /// 子弹影子
    /// </summary>
    public const string tag_shadow = "shadow";      //影子

    #endregion
}
