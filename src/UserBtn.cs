/*
 * Opens AboutCanvas by activating it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UserBtn : MonoBehaviour {
	public GameObject AboutCanvas;

	public void ClickUserBtn()
	{
		AboutCanvas.SetActive(true);
	}

}
