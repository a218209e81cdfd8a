/*
 * Builds a model from a decoded reply: message and result are always read, and direction,
 * distance, img and type are copied from body only when result is 1 and body type equals
 * ModelTypeLBS.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 处理返回的模型lbs的hash
/// </summary>
public class YXArLbsModel {

	public const int ModelTypeLBS = 4;

	public string message;
	public int result;
	public Hashtable body;
	public float distance;
	public float direction;
	public string img;
	public string content;
	public string url;
	public int type;
	public string img_wh;
	public static YXArLbsModel initWithHashTable(Hashtable hash)
	{
		MonoBehaviour.print ("111init lbs sucessful");
		YXArLbsModel lbsModel = new YXArLbsModel ();
		lbsModel.message = (string)hash ["message"];
		// These unboxing casts need exactly an int here and in type, and a float for direction and
		// distance, or they throw InvalidCastException.
		lbsModel.result = (int)hash ["result"];

		//没有模型错误问题情况下
		switch (lbsModel.result) 
		{
		case 1:
			//存在模型lbs数据
			lbsModel.body = (Hashtable)hash["body"];
			MonoBehaviour.print ("sssssssssssssssssssssssssssssssssssssssssssssssssssssssssssssssss");
			//模型lbs找到数据
			if ((int)lbsModel.body["type"] == ModelTypeLBS) {
				MonoBehaviour.print ("ffffffffffffffffffffffffffs");
				lbsModel.direction = (float)lbsModel.body ["direction"];
				lbsModel.distance = (float)lbsModel.body ["distance"];
				lbsModel.img = lbsModel.body ["img"].ToString();
				lbsModel.type = (int)lbsModel.body ["type"];
			}
			else {
				Debug.Log("不是说现在只推送lbs???");
			}
			break;
		}

		// For any other result, body stays null and type stays 0, so callers see no LBS data.
		return lbsModel;
	}
}
