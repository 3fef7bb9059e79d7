namespace UnityThreading
{
    /// <summary>
    /// Provides extension methods for object to manage tasks.
    /// </summary>
    public static class ObjectExtension
    {
        /// <summary>
        /// Runs a method task asynchronously.
        /// </summary>
        /// <param name="that">The object that contains the task method.</param>
        /// <param name="methodName">The name of the method to run.</param>
        /// <param name="args">The arguments to pass to the method.</param>
        /// <returns>Returns a new task.</returns>
        public static Task RunAsync(this object that, string methodName, params object[] args)
        {
            return RunAsync<object>(that, methodName, null, args);
        }

        /// <summary>
        /// Runs a method task asynchronously.
        /// </summary>
        /// <param name="that">The object that contains the task method.</param>
        /// <param name="methodName">The name of the method to run.</param>
        /// <param name="target">The task distributor for the target thread.</param>
        /// <param name="args">The arguments to pass to the method.</param>
        /// <returns>Returns a new task.</returns>
        public static Task RunAsync(this object that, string methodName, TaskDistributor target, params object[] args)
        {
            return RunAsync<object>(that, methodName, target, args);
        }

        /// <summary>
        /// Runs a method task asynchronously.
        /// </summary>
        /// <typeparam name="T">The type of the data returned by the method.</typeparam>
        /// <param name="that">The object that contains the task method.</param>
        /// <param name="methodName">The name of the method to run.</param>
        /// <param name="args">The arguments to pass to the method.</param>
        /// <returns>Returns a new task.</returns>
        public static Task<T> RunAsync<T>(this object that, string methodName, params object[] args)
        {
            return RunAsync<T>(that, methodName, null, args);
        }

        /// <summary>
        /// Runs a method task asynchronously.
        /// </summary>
        /// <typeparam name="T">The type of the data returned by the method.</typeparam>
        /// <param name="that">The object that contains the task method.</param>
        /// <param name="methodName">The name of the method to run.</param>
        /// <param name="target">The task distributor for the target thread.</param>
        /// <param name="args">The arguments to pass to the method.</param>
        /// <returns>Returns a new task.</returns>
        public static Task<T> RunAsync<T>(this object that, string methodName, TaskDistributor target, params object[] args)
        {
            return Task.Create<T>(that, methodName, args).Run(target);
        }
    }
}
