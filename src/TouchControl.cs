/*
 * Rotates and scales the attached object from touches each frame. A single moving finger adds its
 * frame delta to the x and y Euler angles and sets z to zero. With two or more fingers only the
 * first two count. On the frame the second finger lands, both touches are stored. On later frames
 * the change in distance between the fingers scales the object.
 */
using CFramework;
using UnityEngine;

public enum FingerDirection
{
    Left,
    Right,
    Up,
    Down,
    Other
}

public class TouchControl:MonoBehaviour
{
	

	Touch oldTouch1;  // 上次触摸点1(手指1)
    Touch oldTouch2;  // 上次触摸点2(手指2)

	void Start () {
		
	}
	
	void Update () {
		if (Input.touchCount <= 0)
		{
			return;
		}
		if (Input.touchCount == 1)
		{
			Touch t0 = Input.GetTouch(0);
			Vector2 t0delta = t0.deltaPosition;
			if (t0.phase == TouchPhase.Began || t0.phase == TouchPhase.Ended)
			{
				return;
			}
			CDebug.LOG(transform.localRotation.x);
			transform.eulerAngles=new Vector3(transform.eulerAngles.x+t0delta.x,transform.eulerAngles.y+t0delta.y,0);
			return;
		}
		Touch newTouch1 = Input.GetTouch(0);
		Touch newTouch2 = Input.GetTouch(1);

		// 如果是新起的手指,记录下触摸点,下一帧再操作
		if (newTouch2.phase == TouchPhase.Began)
		{
			oldTouch2 = newTouch2;
			oldTouch1 = newTouch1;
			return;
		}

		// 计算老的两点距离和新的两点间距离，变大要放大模型，变小要缩放模型
		double oldDistance = Vector2.Distance(oldTouch1.position, oldTouch2.position);
		double newDistance = Vector2.Distance(newTouch1.position, newTouch2.position);

		// 两个距离之差，为正表示放大手势， 为负表示缩小手势
		float offset = (float) (newDistance - oldDistance);

		// 放大因子， 一个像素按 0.01倍来算(100可调整)
		float scaleFactor = offset / 100f;
		
		Vector3 localScale = transform.localScale;
		

		// Every pixel of change adds 0.01 to each axis, so fingers moving from 200 to 250 pixels
		// apart add 0.5. The new scale is kept only if all three axes stay above 0.3.
		Vector3 scale = new Vector3(localScale.x + scaleFactor,
			localScale.y + scaleFactor,
			localScale.z + scaleFactor);

		// 在什么基础上  *  缩放的倍数
		
		if (scale.x > 0.3f && scale.y > 0.3f && scale.z > 0.3f)
		{
			transform.localScale = scale;
		}
		
		// 记住最新的触摸点,下次使用
		oldTouch1 = newTouch1;
		oldTouch2 = newTouch2;
	}
}
