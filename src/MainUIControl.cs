/// <summary>
/// States of the scan screen; no screen of this build opens it.
/// </summary>
public class MainUIControl
{
	public enum MainUIStateMachine
	{
		Scanning,
		Hide
	}
}
