using UnityEngine;

namespace CFramework
{
    /// <summary>
    /// The T in the scene, or a new object named after T carrying it.
    /// </summary>
    public class CMonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        static T instance;

        public static T Instance()
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
                if (instance == null)
                {
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }
            return instance;
        }
    }
}
