/// <summary>
/// Direction sector from the server, 0..11; the sector is centred on value x 30 degrees.
/// </summary>
public enum RotationFormServer
{
	ling,
	yi,
	er,
	san,
	si,
	wu,
	liu,
	qi,
	ba,
	jiu,
	shi,
	shiyi
}
