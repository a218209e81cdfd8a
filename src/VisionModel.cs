using System;

/// <summary>
/// Answer of the news list request, filled by JsonUtility.
/// </summary>
[Serializable]
public class VisionModel
{
	public int result;
	public string message;
}
