/*
 * Switches Vuforia cloud recognition by finding its scene objects by name, and starts or stops the
 * Vuforia camera device or turns its torch off. Callers reach the single instance through
 * CSingleton<YXFunction>.Instance(), since the private constructor blocks new.
 */
using UnityEngine;
using Vuforia;
using CFramework;

/// <summary>
/// Switches cloud recognition, the camera and its torch.
/// </summary>
public class YXFunction : CSingleton<YXFunction>
{
	private YXFunction()
	{
	}

	public void OpenCloudReco()
	{
		// GameObject.Find sees only active objects, so if either name is missing or inactive, the
		// GetComponent call throws.
		GameObject.Find("CloudRecoTarget").GetComponent<ImageTargetBehaviour>().enabled = true;
		GameObject.Find("CloudRecognition").GetComponent<CloudRecoBehaviour>().CloudRecoEnabled = true;
		GameObject.Find("CloudRecognition").GetComponent<CloudRecoBehaviour>().enabled = true;
	}

	public void CloseCloudReco()
	{
		GameObject.Find("CloudRecoTarget").GetComponent<ImageTargetBehaviour>().enabled = false;
		GameObject.Find("CloudRecognition").GetComponent<CloudRecoBehaviour>().CloudRecoEnabled = false;
		GameObject.Find("CloudRecognition").GetComponent<CloudRecoBehaviour>().enabled = false;
	}

	public void OpenCameraDevice()
	{
		CameraDevice.Instance.Start();
	}

	public void CloseCameraDevice()
	{
		CameraDevice.Instance.Stop();
	}

	public void CloseFlash()
	{
		CameraDevice.Instance.SetFlashTorchMode(false);
	}
}
