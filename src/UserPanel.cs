/*
 * Deactivates the assigned AboutCanvas object whenever ClickBackBtn is called.
 */
using UnityEngine;

public class UserPanel : MonoBehaviour {

	public GameObject AboutCanvas;
	
	public void ClickBackBtn()
	{
		AboutCanvas.SetActive (false);
	}
}
