namespace LRBattle.Tools
{
    /// <summary>
    /// 任务状态
    /// </summary>
    public enum TaskState
    {
        End,                    // 结束
        ExitFalse,              // 退出失败
        EnterFalse,             // 进入失败
        True,                   // 这一帧成功
        OutIndex,               // 越界了
        InTask,                 // 正处于任务中
    }
}
