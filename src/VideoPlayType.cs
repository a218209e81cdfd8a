/// <summary>
/// Four play types, valued 0 to 3 in declaration order.
/// </summary>
public enum VideoPlayType
{
	first,
	second,
	thrid,
	fourth
}
