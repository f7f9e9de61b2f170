using UnityEngine;

/// <summary>
/// 玩家受击音效(子弹颜色)
/// </summary>
public enum PlayerHitSnd{
    Normal,
    Ice,
    Explode,
}
