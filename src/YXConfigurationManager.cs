using UnityEngine;

/// <summary>
/// The user and device values the requests send; Uid is "Unity" while logged out.
/// </summary>
public class YXConfigurationManager
{
	public static string Uid = "Unity";
	public static string Phone;
	public static string Nick;
	public static string Img_url;
	public static string Invite_code;
	public static string did = SystemInfo.deviceUniqueIdentifier;
	public static string ver = Application.version;
	public static bool recordPermission;
}
