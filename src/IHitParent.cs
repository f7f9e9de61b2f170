using UnityEngine;

/// <summary>
/// 碰撞事件父接口
/// </summary>
public interface IHitParent{
    void ChildCollisionEnter2D(Collision2D collision);
}
