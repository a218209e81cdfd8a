/// <summary>
/// One theme of the theme list, filled by ConvertDic.
/// </summary>
public class YXThemelistModel
{
	public string cotent;
	public string pic_url;
	public string theme_url;
}
