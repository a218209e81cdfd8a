using System;

namespace CFramework
{
    /// <summary>
    /// The one instance of T, made on the first call through T's private constructor.
    /// </summary>
    public class CSingleton<T> where T : class
    {
        static T instance;

        public static T Instance()
        {
            if (instance == null)
            {
                instance = (T)Activator.CreateInstance(typeof(T), true);
            }
            return instance;
        }
    }
}
