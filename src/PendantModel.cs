/// <summary>
/// One pendant of a theme, as GetPendantInfo reads it.
/// </summary>
public class PendantModel
{
	public string pendantPreview;
	public string pendantAssetbundle;
	public string pendantVersion;
	public string pendantAbName;
	public string pendantType;
	public string pendantAngle;
	public string pendantSize;
	public string themeName;
	public string id;
	public string pid;
	public string type;
	public string secretCode;
}
