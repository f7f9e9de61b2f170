/*
 * Task is an overridable step with entry and exit guards, and TaskList runs a list of tasks
 * strictly in order, one at a time. Enter starts the task at the current index only when no task
 * is active and that task's guard passes. Exit finishes the active task, advances the index and
 * reports End after the last task. SetIndex jumps to another position and marks the list idle
 * without calling Exit on an active task.
 */
using UnityEngine;
using System.Collections.Generic;

namespace LRBattle.Tools
{
    public class Task
    {

        public string name;
        public Task()
        {
            // The default name is the runtime subclass name, so a TeachHit instance is named
            // "TeachHit".
            name = this.GetType().Name;
        }

        public virtual bool EnterCondiction()
        {
            return true;
        }

        public virtual bool ExitCondiction()
        {
            return true;
        }

        public virtual void Enter(Task task)
        {
           
        }

        public virtual void Exit(Task task)
        {
         
        }
    }

    public class TaskList
    {
        private List<Task> tasks;
        private int task_index;
        /// <summary>
        /// True while no task is active; a successful Enter clears it, and Exit or SetIndex sets
        /// it.
        /// </summary>
        private bool isOut;
        public TaskList()
        {
            tasks = new List<Task>();
            task_index = 0;
            isOut = true;
        }
        public TaskState Add(Task task)
        {
            tasks.Add(task);
            // Always reports True, and the same task may be added more than once.
            return TaskState.True;
        }
        public void SetIndex(int index)
        {
            task_index = index;
            isOut = true;
        }
        public TaskState Exit()
        {
            Debug.Log("Exit out : " + isOut);
            // After End, task_index equals the count while isOut is true, so this early return
            // keeps Exit from indexing past the end.
            if (isOut)
                return TaskState.ExitFalse;
            if (tasks[task_index].ExitCondiction())
            {
                isOut = true;
                tasks[task_index].Exit(tasks[task_index]);
                task_index++;
                if (task_index >= tasks.Count)
                    return TaskState.End;
                else
                    return TaskState.True;
            }
            else
                return TaskState.ExitFalse;

        }

        public bool IsOutTask()
        {
            return isOut;
        }

        public TaskState Enter(int taskIndex)
        {
            if (tasks.Count <= 0)
                return TaskState.OutIndex;
            // Only the current index can be entered, so with task_index 1, Enter(0) returns
            // OutIndex.
            if (taskIndex != task_index)
                return TaskState.OutIndex;
            // A second Enter while a task is active is refused rather than restarting the task.
            if (!isOut)
                return TaskState.InTask;
            if (tasks[taskIndex].EnterCondiction())
            {
                isOut = false;
                task_index = taskIndex;
                tasks[taskIndex].Enter(tasks[task_index]);
                return TaskState.True;
            }
            return TaskState.EnterFalse;
        }
        public TaskState Enter()
        {
            return Enter(task_index);
        }
    }
}
