/// <summary>
/// Five scan states, valued 0 to 4 from DontScan to Other.
/// </summary>
public enum ScanProgress
{
	DontScan,
	Scanning,
	ScanFailed,
	ScanSucessful,
	Other
}
