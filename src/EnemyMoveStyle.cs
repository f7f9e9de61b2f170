using System;
using UnityEngine;

[Serializable]
public enum EnemyMoveStyle
{
    Move,       //移动
    Jump,       //跳跃
    Fly,        //飞行,主要形式
}
