namespace UnityThreading
{
    /// <summary>
    /// Represents a null dispatcher.
    /// </summary>
    public class NullDispatcher : DispatcherBase
    {
        /// <summary>
        /// Gets the null dispatcher.
        /// </summary>
        public static NullDispatcher Null = new NullDispatcher();

        /// <summary>
        /// Initializes a new instance of the NullDispatcher class.
        /// </summary>
        public NullDispatcher() { }

        /// <summary>
        /// Checks the access by throwing an exception if the underlying thread does not have access to a resource with thread association.
        /// </summary>
        protected override void CheckAccessLimitation() { }

        /// <summary>
        /// Adds the task to the dispatcher.
        /// </summary>
        /// <param name="task">The task to add.</param>
        internal override void AddTask(UnityThreading.Task task)
        {
            task.DoInternal();
        }
    }
}
