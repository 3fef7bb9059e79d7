namespace UnityThreading
{
    /// <summary>
    /// Base of the channels for sending and receiving values of type T.
    /// </summary>
    public class Channel<T> { }
}
