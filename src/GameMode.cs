/// <summary>
/// Single or multiplayer game.
/// </summary>
public enum GameMode
{
    Normal,     // 一人游戏
    All,        // 多人游戏
}
