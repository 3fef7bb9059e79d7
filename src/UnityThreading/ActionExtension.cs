using System;

namespace UnityThreading
{
    /// <summary>
    /// Provides extension methods for a delegate to manage tasks.
    /// </summary>
    public static class ActionExtension
    {
        /// <summary>
        /// Runs a task asynchronously.
        /// </summary>
        /// <param name="that">The delegate to execute.</param>
        /// <returns>Returns a new task.</returns>
        public static Task RunAsync(this Action that)
        {
            return RunAsync(that, UnityThreadHelper.TaskDistributor);
        }

        /// <summary>
        /// Runs a task asynchronously.
        /// </summary>
        /// <param name="that">The delegate to execute.</param>
        /// <param name="target">The task distributor for the target thread.</param>
        /// <returns>Returns a new task.</returns>
        public static Task RunAsync(this Action that, TaskDistributor target)
        {
            return target.Dispatch(that);
        }

        /// <summary>
        /// Creates a new task.
        /// </summary>
        /// <param name="that">The delegate to execute.</param>
        /// <returns>Returns a new task.</returns>
        public static Task AsTask(this Action that)
        {
            return Task.Create(that);
        }

        /// <summary>
        /// Runs a task asynchronously.
        /// </summary>
        /// <typeparam name="T">The return type of the delegate.</typeparam>
        /// <param name="that">The delegate to execute.</param>
        /// <returns>Returns a new task.</returns>
        public static Task<T> RunAsync<T>(this Func<T> that)
        {
            return RunAsync<T>(that, UnityThreadHelper.TaskDistributor);
        }

        /// <summary>
        /// Runs a task asynchronously.
        /// </summary>
        /// <typeparam name="T">The return type of the delegate.</typeparam>
        /// <param name="that">The delegate to execute.</param>
        /// <param name="target">The task distributor for the target thread.</param>
        /// <returns>Returns a new task.</returns>
        public static Task<T> RunAsync<T>(this Func<T> that, TaskDistributor target)
        {
            return target.Dispatch(that);
        }

        /// <summary>
        /// Creates a new task.
        /// </summary>
        /// <typeparam name="T">The return type of the delegate.</typeparam>
        /// <param name="that">The delegate to execute.</param>
        /// <returns>Returns a new task.</returns>
        public static Task<T> AsTask<T>(this Func<T> that)
        {
            return new Task<T>(that);
        }
    }
}
