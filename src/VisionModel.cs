using System;

/// <summary>
/// Answer of the news list request, filled by JsonUtility.
/// </summary>
[Serializable]
public class VisionModel
{
	public int result;
	public Body body;

	[Serializable]
	public class Body
	{
		public News[] list;
	}

	[Serializable]
	public class News
	{
		public string title;
		public string url;
	}
}
