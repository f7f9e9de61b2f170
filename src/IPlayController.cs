using UnityEngine;

/// <summary>
/// 游戏场景控制
/// </summary>
public interface IPlayController{
    /// <summary>
    /// 暂停
    /// </summary>
    void Game_Pause();
    /// <summary>
    /// 继续
    /// </summary>
    void Game_Resume();
    /// <summary>
    /// 结束
    /// </summary>
    void Game_Over();
}
