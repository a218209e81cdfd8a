using UnityEngine;
using UnityEngine.SceneManagement;

public class CALMEZOScenesControl : MonoBehaviour
{
    void Start()
    {
        
    }
    void Update()
    {
        
    }
    void OnGUI()
    {
        // Both buttons read "Vu": the top one loads CALMEZO, the one at y 200 loads GRYO.
        if (GUI.Button(new Rect(0, 0, 200, 100), "Vu"))
        {
            SceneManager.LoadScene("CALMEZO");
        }
        if (GUI.Button(new Rect(0, 200, 200, 100), "Vu"))
        {
            SceneManager.LoadScene("GRYO");
        }
    }
}
