/// <summary>
/// Values naming the bottom menu's state; no logic is attached here.
/// </summary>
public enum BottomMenuState
{
	Scan,
	Discover,
	User,
	SpaceTime,
	Other
}
