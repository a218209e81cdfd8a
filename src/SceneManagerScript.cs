/*
 * Resets the Name preference to First whenever this object awakes.
 */
using UnityEngine;

public class SceneManagerScript : MonoBehaviour
{
	void Awake()
	{		 
		PlayerPrefs.SetString("Name","First");
	}
}
