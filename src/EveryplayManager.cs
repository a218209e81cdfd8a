using UnityEngine;

/// <summary>
/// startREC tells whether a screen recording runs; setting endREC stops it.
/// </summary>
public class EveryplayManager : MonoBehaviour
{
	public static EveryplayManager _instance;

	[HideInInspector]
	public bool startREC;

	[HideInInspector]
	public bool endREC;

	void Awake()
	{
		_instance = this;
	}

	void Update()
	{
		if (endREC)
		{
			endREC = false;
			if (Everyplay.IsRecording())
			{
				Everyplay.StopRecording();
			}
		}
		startREC = Everyplay.IsRecording();
	}
}
