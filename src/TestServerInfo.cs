/*
 * On each left mouse press, posts a form to ProductUrl built from a fixed test request plus a
 * fixed location, and decodes the reply into a YXArLbsModel. When the reply's type is
 * ModelTypeLBS, it shows the distance in distanceText, turns compassFather to a random angle in
 * the sector that direction picks, and starts LoadImg. LoadImg downloads the image, saves it as a
 * PNG under persistentDataPath and puts it on bg.
 */
using UnityEngine;
using System.Collections;

public class TestServerInfo : MonoBehaviour {
	string ProductUrl = "http://os.example/os/product/arlbs";

	string locationStr;

	public GameObject distanceText;

	RotationFormServer rotationFormServer;

	public GameObject compassFather;

	/// <summary>
	/// Its file name is saved under persistentDataPath; each loaded image overwrites that file.
	/// </summary>
	string filePath = "Assets/Resources/ssss.png";
	/// <summary>
	/// Shared by every LoadImg run, so a download started before the last one ends replaces these
	/// fields.
	/// </summary>
	WWW www;
	Texture2D texture2D;
	public UnityEngine.UI.RawImage bg;
	/// <summary>
	/// 测试发送的post post数据
	/// </summary>
	/// <returns></returns>
	WWWForm TestWWWForm()
	{
		//测试的字符串
		string testJson = "{\n  " +
			"\"sign\" : \"YOUR_SIGN\",\n  " +
			"\"os\" : "+1 +",\n " +
			" \"did\" : \"YOUR_DEVICE_ID\",\n  " +
			"\"channel\" : \"C0001\",\n " +
			" \"ver\" : \"1.3.3001\",\n  " +
			"\"pver\" : "+1 +",\n  " +
			"\"req_t\" : \"1468994202\"\n" +
			"}\n";
		
		Hashtable parameterDic = (Hashtable)JSON.JsonDecode (testJson);
		Debug.Log ("111parameterDic" + parameterDic);

		WWWForm form = new WWWForm ();

		//遍历字典 为所有表单中添加所有请求参数
		foreach (DictionaryEntry o in parameterDic) {
			// Values go in through ToString, so the numeric os and pver are sent as text, e.g. 1
			// becomes "1".
			form.AddField(o.Key.ToString(),o.Value.ToString());
		}
		Debug.Log ("111testuser" + form);

		return form;
	}
	void Update(){
		if (Input.GetMouseButtonDown(0)) {
			print (2);
			// The form is rebuilt on each press, so location is added once to a fresh form per
			// request.
			WWWForm form = TestWWWForm();
			// Longitude first, then latitude, with a point as the decimal mark in any culture.
			locationStr = 116.42762.ToString(System.Globalization.CultureInfo.InvariantCulture)+","+39.885141.ToString(System.Globalization.CultureInfo.InvariantCulture);
			form.AddField ("location", locationStr);

			Debug.Log ("locationStr" + locationStr);
			//发送请求获得内容
			UnityHTTP.Request request = new UnityHTTP.Request ("post", ProductUrl, form);
			request.Send ((UnityHTTP.Request requestLbs) => {
				Debug.Log ("requestLbs" + requestLbs);

				//返回的值
				Hashtable dic = (Hashtable)JSON.JsonDecode (requestLbs.response.Text);

				//打印服务器返回内容
				Debug.Log ("server send info" + requestLbs.response.Text);
				// Only a reply with result 1 and body type 4 leaves type equal to ModelTypeLBS;
				// any other reply skips the block below.
				YXArLbsModel arlbsModel = YXArLbsModel.initWithHashTable(dic);

				//如果是lbs模型开始加载
				if(arlbsModel.type == YXArLbsModel.ModelTypeLBS)
				{
					// Started by name, so the string must match the LoadImg method; the distance
					// and compass are set without waiting for the image.
					StartCoroutine("LoadImg",arlbsModel.img);
					distanceText.GetComponent<UnityEngine.UI.Text>().text = arlbsModel.distance + "米";

					// The float direction is truncated to int before the enum cast, so 2.9 picks
					// the same sector as 2; a value with no case leaves the needle at zero.
					rotationFormServer = (RotationFormServer)(int)arlbsModel.direction;
					Debug.Log("load img url:"+ arlbsModel.img+
						"load distance:"+arlbsModel.distance.ToString()+
						"type" +arlbsModel.direction);
					// Each sector gets a random angle within its 30 degree span, e.g. 2 gives 45
					// to 75. Rotate adds to the current angle, so the needle starts from zero on
					// each reply.
					compassFather.GetComponent<Transform>().rotation = Quaternion.identity;
					switch (rotationFormServer) {
					case RotationFormServer.ling:
						// Random.Range with ints excludes the upper bound, so this gives 345 to
						// 374, which wraps past 360 to cover -15 to 14.
						compassFather.GetComponent<Transform>().Rotate(new Vector3(0,0,Random.Range(345,375)));
						break;
					case RotationFormServer.yi:
						compassFather.GetComponent<Transform>().Rotate(new Vector3(0,0,Random.Range(15,45)));
						break;
					case RotationFormServer.er:
						compassFather.GetComponent<Transform>().Rotate(new Vector3(0,0,Random.Range(45,75)));
						break;
					case RotationFormServer.san:
						compassFather.GetComponent<Transform>().Rotate(new Vector3(0,0,Random.Range(75,105)));
						break;
					case RotationFormServer.si:
						compassFather.GetComponent<Transform>().Rotate(new Vector3(0,0,Random.Range(105,135)));
						break;
					case RotationFormServer.wu:
						compassFather.GetComponent<Transform>().Rotate(new Vector3(0,0,Random.Range(135,165)));
						break;
					case RotationFormServer.liu:
						compassFather.GetComponent<Transform>().Rotate(new Vector3(0,0,Random.Range(165,195)));
						break;
					case RotationFormServer.qi:
						compassFather.GetComponent<Transform>().Rotate(new Vector3(0,0,Random.Range(195,225)));
						break;
					case RotationFormServer.ba:
						compassFather.GetComponent<Transform>().Rotate(new Vector3(0,0,Random.Range(225,255)));
						break;
					case RotationFormServer.jiu:
						compassFather.GetComponent<Transform>().Rotate(new Vector3(0,0,Random.Range(255,285)));
						break;
					case RotationFormServer.shi:
						compassFather.GetComponent<Transform>().Rotate(new Vector3(0,0,Random.Range(285,315)));
						break;
					case RotationFormServer.shiyi:
						compassFather.GetComponent<Transform>().Rotate(new Vector3(0,0,Random.Range(315,345)));
						break;
					
					}
					Debug.Log("endendendendendendendend");
				}
				return;
			});
		}
	}
	IEnumerator LoadImg(string url){
		www = new WWW (url);
		yield return www;
		// A failed download leaves the image as it was.
		if (!string.IsNullOrEmpty(www.error)) {
			yield break;
		}
		texture2D = www.texture;
		byte[] bytes = texture2D.EncodeToPNG ();
		// GetFileName keeps only ssss.png from filePath, so the PNG lands directly in
		// persistentDataPath.
		System.IO.File.WriteAllBytes (System.IO.Path.Combine(Application.persistentDataPath, System.IO.Path.GetFileName(filePath)), bytes);
		// The texture is shown only after the write, so a write that throws leaves bg unchanged.
		bg.GetComponent<UnityEngine.UI.RawImage>().texture = texture2D;

		print ("111load finished");
	}
}
