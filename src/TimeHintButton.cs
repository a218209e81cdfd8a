/*
 * Shows hintTime by scaling it to one; nothing here hides it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeHintButton : MonoBehaviour {
    public GameObject hintTime;	

	public void ClickTimeHintButton()
	{
        hintTime.transform.localScale = Vector3.one;
	}
}
