/*
 * Spins this UI element about z the opposite way, at minus RotateSpeed degrees per second, and
 * blinks its Image every ShowSpeed seconds.
 */
using UnityEngine;
using Vuforia;
using UnityEngine.UI;

public class MaskAnimation2 : MonoBehaviour {
	private float rotateTimer;
	private float showTime;

	public float RotateSpeed = 2f;
	public float ShowSpeed = 0.5f;
	void Update () 
	{
		//图片框相对Speed反方向旋转
		GetComponent<RectTransform> ().Rotate (new Vector3 (0f, 0f, -RotateSpeed * Time.deltaTime));
		//图片框闪烁
		showTime += Time.deltaTime;
		if (showTime > ShowSpeed) 
		{
			// Carries the overshoot into the next blink period.
			showTime -= ShowSpeed;
			GetComponent<Image>().enabled = !GetComponent<Image>().enabled;
		}
	}
}
