/// <summary>
/// Holds a string constant used as a notification name.
/// </summary>
public class NotificationName
{
	public const string PostTrackableName = "PostTrackableName";
}
