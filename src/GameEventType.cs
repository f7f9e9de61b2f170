/// <summary>
/// Kinds of in-game events.
/// </summary>
public enum GameEventType
{
    spar,       // 获得道具(自动获得)
    gold,       // 点击获得道具
    action,     // 点击后获得符印石，同时如果是双人对战回血
    fight,      // 网络对面产生了攻击事件
}
