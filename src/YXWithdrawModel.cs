using System;

/// <summary>
/// Answer of the red packet balance request, filled by JsonUtility.
/// </summary>
[Serializable]
public class YXWithdrawModel
{
	public int result;
	public string message;
	public Body body;

	[Serializable]
	public class Body
	{
		public string balance_url;
	}
}
