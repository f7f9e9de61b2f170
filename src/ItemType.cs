using UnityEngine;

/// <summary>
/// 类型
/// </summary>
public enum ItemType{
    Coin,               // 金币
    Diamond,            // 符印石
    Treasure,           // 宝箱
}
