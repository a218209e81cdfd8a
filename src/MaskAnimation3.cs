/*
 * Spins this UI element about z at RotateSpeed degrees per second and blinks its Image every
 * ShowSpeed seconds.
 */
using UnityEngine;
using Vuforia;
using UnityEngine.UI;

public class MaskAnimation3 : MonoBehaviour {
	private float rotateTimer;
	private float showTime;
	public float RotateSpeed = 2f;
	public float ShowSpeed = 0.5f;
	void Update () 
	{
		GetComponent<RectTransform> ().Rotate (new Vector3 (0f, 0f, RotateSpeed * Time.deltaTime));
		
		showTime += Time.deltaTime;
		if (showTime > ShowSpeed) 
		{
			// Keeping the remainder holds the blink period steady.
			showTime -= ShowSpeed;
			GetComponent<Image>().enabled = !GetComponent<Image>().enabled;
		}
	}
}
