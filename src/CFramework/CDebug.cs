/*
 * One logging entry point that forwards any message to Unity's Debug.Log.
 */
using UnityEngine;

namespace CFramework
{
    public class CDebug
    {
        public static void LOG(object message)
        {
            Debug.Log(message);
        }
    }
}
