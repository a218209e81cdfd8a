/*
 * Holds one public handler that only writes a fixed debug line to the console.
 */
using UnityEngine;

public class MenuPanel : MonoBehaviour {

    public void ClickMenuPanel()
    {
        Debug.Log("aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa");
    }
}
