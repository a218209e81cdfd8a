using UnityEngine;

/// <summary>
/// Turns the loading image while enabled.
/// </summary>
public class LoadControllerAnim : MonoBehaviour
{
	//每秒旋转的角度
	public float speed = 360f;

	void Update()
	{
		transform.Rotate(new Vector3(0f, 0f, -speed * Time.deltaTime));
	}
}
