using System;
using System.Threading;

namespace UnityThreading
{
    /// <summary>
    /// Runs tasks on worker threads.
    /// </summary>
    public class TaskDistributor
    {
        /// <summary>
        /// Runs the action as a task on a worker thread.
        /// </summary>
        public Task Dispatch(Action action)
        {
            return Dispatch(Task.Create(action));
        }

        /// <summary>
        /// Runs the func as a task on a worker thread.
        /// </summary>
        public Task<T> Dispatch<T>(Func<T> func)
        {
            return Task.Create(func).Run(this);
        }

        /// <summary>
        /// Runs the task on a worker thread.
        /// </summary>
        public Task Dispatch(Task task)
        {
            ThreadPool.QueueUserWorkItem(state => task.DoInternal());
            return task;
        }
    }
}
