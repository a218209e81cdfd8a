using System;

/// <summary>
/// Answer of the recorded video upload, filled by JsonUtility.
/// </summary>
[Serializable]
public class YXUgcVideoModel
{
	public int result;
	public Body body;

	[Serializable]
	public class Body
	{
		public string ugc_id;
	}
}
