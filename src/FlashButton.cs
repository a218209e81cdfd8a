/*
 * Flips isSelected on each click and switches the Vuforia camera torch on or off to match it.
 */
using UnityEngine;
using UnityEngine.UI;
using Vuforia;

public class FlashButton : MonoBehaviour
{
	public Button FButton;
	public bool isSelected;

	public void Click()
	{
		isSelected = !isSelected;
		if (isSelected) 	
		{
			CameraDevice.Instance.SetFlashTorchMode(true);
		} 
		else 
		{
			CameraDevice.Instance.SetFlashTorchMode(false);
		}
	}
}
