namespace UnityThreading
{
    /// <summary>
    /// Channel object for sending and receiving values.
    /// </summary>
    public class Channel : Channel<object>
    {
        /// <summary>
        /// Initializes a new instance of the Channel class.
        /// </summary>
        public Channel() { }
    }
}
