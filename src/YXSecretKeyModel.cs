using System;

/// <summary>
/// Answer of the secret key check, filled by JsonUtility.
/// </summary>
[Serializable]
public class YXSecretKeyModel
{
	public int result;
	public Body body;

	[Serializable]
	public class Body
	{
		public string validate;
		public string video_url;
		public string video_wh;
	}
}
