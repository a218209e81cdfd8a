namespace CFramework
{
    /// <summary>
    /// Same instance as CMonoSingleton&lt;T&gt;.
    /// </summary>
    public class MonoSingleton<T> : CMonoSingleton<T> where T : UnityEngine.MonoBehaviour
    {
    }
}
