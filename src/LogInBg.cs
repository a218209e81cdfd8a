/*
 * Wires the login button so a click disables this object's own Button, shows the login panel by
 * scaling it to one, and hides the main UI canvas.
 */
using UnityEngine;

public class LogInBg : MonoBehaviour {
    public GameObject logInBtn;
    public GameObject logInPanel;
    public GameObject mainUICanvas;
    private void Awake()
    {
        logInBtn.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => {
            gameObject.GetComponent<UnityEngine.UI.Button>().interactable = false;
            logInPanel.transform.localScale = Vector3.one;
            mainUICanvas.SetActive(false);
        });
    }
}
