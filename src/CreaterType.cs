/// <summary>
/// How a creator spawns.
/// </summary>
public enum CreaterType
{
    Infinite,       // 无限循环
    Count,          // 数量式
}
