/*
 * Turns a parsed response Hashtable into a product model: it copies message and result, reports
 * result through CALMEZONativelyInteract, and only when result is 1 reads the body fields and
 * derives sizes and aspect ratios from the size strings.
 */
using UnityEngine;
using System.Collections;
using CFramework;

public class CALMEZOProductModel {
	
	public string message;
	public int result;
	public Hashtable body;
	public Hashtable hongbao;
	public int delay_time;
	public string pid;
	public int type;
	public string picWH;
	public string url;
	public float AspectRatio;
	public float IW;
	public float IH;
	public string videoWH;
	public float VW;
	public float VH;
	public float VAspectRatio;
	public static CALMEZOProductModel initWithHashTable(Hashtable hash)
	{
		CALMEZOProductModel productM = new CALMEZOProductModel();
		productM.message = (string)hash["message"];
		productM.result = (int)hash["result"];
		CSingleton<CALMEZONativelyInteract>.Instance().PostProcdutResultCode(productM.result);
		// Any other result leaves every other field at its default, null or zero.
		if (productM.result == 1) {
			productM.body = (Hashtable)hash["body"];
			if (productM.body.Contains("hongbao")) {
				productM.hongbao = (Hashtable)productM.body["hongbao"];
				// Without a hongbao entry delay_time stays 0.
				productM.delay_time = (int)productM.hongbao["delay_time"];
			}
			productM.pid = (string)productM.body["pid"];
			productM.type = (int)productM.body["type"];
			productM.picWH = (string)productM.body["picWH"];
			productM.url = (string)productM.body["url"];
			productM.videoWH = (string)productM.body["videoWH"];
			if (null != productM.videoWH) {
				// Width and height are underscore-separated, e.g. "640_360" gives VW 640, VH 360
				// and VAspectRatio 640/360 ≈ 1.78.
				string[] videoWHArr = productM.videoWH.Split('_');
				string firstWH = videoWHArr[0];
				string secondWH = videoWHArr[1];
				productM.VW = int.Parse(firstWH);
				productM.VH = int.Parse(secondWH);
				productM.VAspectRatio = productM.VW / productM.VH;
			}
			if (null != productM.picWH) {
				string[] picWHArr = productM.picWH.Split('|');
				string firstWH = picWHArr[0];
				string secondWH = picWHArr[1];
				productM.IW = int.Parse(firstWH);
				productM.IH = int.Parse(secondWH);
				// Here "750|1334" gives IW 750, IH 1334 and AspectRatio 750/1334 × 0.1 ≈ 0.056.
				productM.AspectRatio = productM.IW / productM.IH * 0.1f;
			}
		}
		return productM;
	}
}
