using System;

/// <summary>
/// Server answer with no body, filled by JsonUtility.
/// </summary>
[Serializable]
public class BaseModel
{
	public int result;
	public string message;
}
