/*
 * Serializable holder with one public field per reply body key, and no logic.
 */
using UnityEngine;

[System.Serializable]
public class YXARLbsModelbody {

	public string content;
	public int distance;
	public int direction;
	public string name;
	public string img;
	public int type;
	public string url;
	public string img_wh;
}
