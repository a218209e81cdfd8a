/// <summary>
/// Three kinds of post, valued 0 to 2 in declaration order.
/// </summary>
public enum PostType
{
	Word,
	Position,
	Other
}
