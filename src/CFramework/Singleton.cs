namespace CFramework
{
    /// <summary>
    /// Same instance as CSingleton&lt;T&gt;.
    /// </summary>
    public class Singleton<T> : CSingleton<T> where T : class
    {
    }
}
