/*
 * Spins this UI element about z at RotateSpeed degrees per second and blinks its Image every
 * ShowSpeed seconds.
 */
using UnityEngine;
using Vuforia;
using UnityEngine.UI;

public class MaskAnimation1 : MonoBehaviour {
	private float rotateTimer;
	private float showTime;

	public float RotateSpeed = 2f;
	public float ShowSpeed = 0.5f;
	void Update () 
	{
		//图片框旋转
		GetComponent<RectTransform> ().Rotate (new Vector3 (0f, 0f, RotateSpeed * Time.deltaTime));
		//图片框闪烁
		showTime += Time.deltaTime;
		if (showTime > ShowSpeed) 
		{
			// Subtracting keeps the overshoot: with ShowSpeed 0.5, 0.52 becomes 0.02.
			showTime -= ShowSpeed;
			GetComponent<Image>().enabled = !GetComponent<Image>().enabled;
		}
	}
}
