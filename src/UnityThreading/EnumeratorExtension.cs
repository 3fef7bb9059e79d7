using System.Collections;

namespace UnityThreading
{
    /// <summary>
    /// Provides extension methods for IEnumerator to manage tasks.
    /// </summary>
    public static class EnumeratorExtension
    {
        /// <summary>
        /// Runs an enumberator task asynchronously.
        /// </summary>
        /// <param name="that">The enumerator object to run.</param>
        /// <returns>Returns a new task.</returns>
        public static Task RunAsync(this IEnumerator that)
        {
            return RunAsync(that, UnityThreadHelper.TaskDistributor);
        }

        /// <summary>
        /// Runs an enumberator task asynchronously.
        /// </summary>
        /// <param name="that">The enumerator object to run.</param>
        /// <param name="target">The task distributor for the target thread.</param>
        /// <returns>Returns a new task.</returns>
        public static Task RunAsync(this IEnumerator that, TaskDistributor target)
        {
            return target.Dispatch(Task.Create(that));
        }
    }
}
