using UnityEngine;

/// <summary>
/// 自动调节接口(帧率)
/// </summary>
public interface IAdjustable{
    /// <summary>
    /// 调节
    /// </summary>
    void adjust();
}
