namespace UnityThreading
{
    public class Channel<T> { }
}
