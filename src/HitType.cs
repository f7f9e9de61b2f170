/// <summary>
/// Kinds of hits.
/// </summary>
public enum HitType
{
    Normal,             // 普通攻击
    Heavy,              // 重击
    Fairy,              // 虚弱攻击(妖精)
    Tower,              // 高塔伤害
}
