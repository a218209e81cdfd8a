/// <summary>
/// Combines logged-in or not with sticking or leave-card video, plus Other.
/// </summary>
public enum LogInVideoState
{
	LogInSticking,
	DontLogInSticking,
	LogInLeaveCard,
	DontLogInLeaveCard,
	Other
}
