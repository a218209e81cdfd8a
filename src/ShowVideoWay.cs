/// <summary>
/// Video display ways valued 0 to 2; the AR scan scene starts with Sticking.
/// </summary>
public enum ShowVideoWay
{
	LeaveCard,
	Sticking,
	Other
}
