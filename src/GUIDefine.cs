/// <summary>
/// The screens GUIManager opens; each prefab lies in Resources under the name of its value.
/// </summary>
public class GUIDefine
{
	public enum GUIEnum
	{
		eMain,
		eMenu,
		eSetting,
		eTips,
		ePendant,
		eWaterMark,
		eProgressBar,
		eLogIn
	}

	public static string GetPath(GUIEnum e)
	{
		return e.ToString();
	}
}
