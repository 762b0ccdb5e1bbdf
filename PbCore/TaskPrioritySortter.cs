/*
 * Keeps a task list ordered by inserting each new task just before the first existing task that
 * the comparer ranks above it.
 */
using System;
using System.Collections.Generic;

namespace PbCore
{
    class TaskPrioritySortter
    {
        /// <summary>
        ///  Insert task sort by comparer
        /// </summary>
        public void InsertTask(IList<ITaskCommand> taskList, ITaskCommand insertedTask, ITaskPriorityComparer comparer)
        {
            int i = 0;
            for (i = 0; i < taskList.Count; i++)
            {
                ITaskCommand task = taskList[i];
                // The test is strictly greater, so existing tasks that compare equal stay ahead
                // and equal tasks keep their arrival order. For example, inserting 2 into
                // [1,2,2,3] puts it at index 3.
                if (0 < comparer.Compare(task, insertedTask))
                {
                    taskList.Insert(i, insertedTask);
                    break;
                }
            }

            // large than all task, insert into the last
            if (i == taskList.Count)
            {
                // After an insert and break, i is below the enlarged Count, so this append runs
                // only when the loop finished without inserting. That includes an empty list.
                taskList.Add(insertedTask);
            }
        }
    }
}
