/*
 * Destroys every child of the given transform at once.
 */
using UnityEngine;

public class UIUtils : MonoBehaviour
{
    public static void ClearChild(Transform parent)
    {
        var childCount = parent.childCount;
        for (int i = 0; i < childCount; i++)
        {
            // Index 0 is always used, because DestroyImmediate removes the child at once and the
            // next one moves up.
            GameObject.DestroyImmediate(parent.GetChild(0).gameObject);
        }
    }
}
