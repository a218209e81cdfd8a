using UnityEngine;

/// <summary>
/// Direction of a one-finger swipe.
/// </summary>
public class GestureEventScript
{
	//滑动的最小距离（像素）
	const float minDistance = 50f;

	static Vector2 beginPosition;

	/// <summary>
	/// From where the first touch began to where it ends; Other until the finger lifts, or when it
	/// moved less than minDistance.
	/// </summary>
	public static FingerDirection JudgeFinger()
	{
		Touch touch = Input.GetTouch(0);
		if (touch.phase == TouchPhase.Began)
		{
			beginPosition = touch.position;
		}
		if (touch.phase != TouchPhase.Ended)
		{
			return FingerDirection.Other;
		}
		Vector2 move = touch.position - beginPosition;
		if (move.magnitude < minDistance)
		{
			return FingerDirection.Other;
		}
		if (Mathf.Abs(move.x) > Mathf.Abs(move.y))
		{
			return move.x < 0 ? FingerDirection.Left : FingerDirection.Right;
		}
		return move.y > 0 ? FingerDirection.Up : FingerDirection.Down;
	}
}
