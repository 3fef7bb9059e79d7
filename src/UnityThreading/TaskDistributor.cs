using System;
using System.Threading;

namespace UnityThreading
{
    public class TaskDistributor
    {
        public Task Dispatch(Action action)
        {
            return Dispatch(Task.Create(action));
        }

        public Task<T> Dispatch<T>(Func<T> func)
        {
            return Task.Create(func).Run(this);
        }

        public Task Dispatch(Task task)
        {
            ThreadPool.QueueUserWorkItem(state => task.DoInternal());
            return task;
        }
    }
}
