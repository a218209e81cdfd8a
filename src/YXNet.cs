/*
 * Wraps the app's backend HTTP calls behind a singleton. Each public method fills a dictionary of
 * call-specific parameters and a list naming which values feed the signature. It hands both to
 * YXRequest, or for two calls to GetTotalParm and a plain Request, then sends with a callback.
 * Both paths merge the same common device parameters with the specific ones and add a sign field:
 * MD5 over the listed values in order plus a fixed suffix. Responses are read with JsonUtility
 * into models, or with JsonToDictionary where a result of 1 marks success. Login and registration
 * store the returned user in YXConfigurationManager, whose Uid every YXRequest reads for its
 * userid header.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityHTTP;
using CFramework;
using System;

public class YXNet : Singleton<YXNet>
{
    public bool sendSuccessful;
    /// <summary>
    /// Private so that code outside the class cannot create instances with new.
    /// </summary>
    private YXNet()
    {
    }

    /// <summary>
    /// The sign covers pid, then req_t. On result 1 the callback gets body.balance_url. Any other
    /// result is dropped without calling back, so the caller gets no notice of failure.
    /// </summary>
    public void GrantHB(string pid,string type , Action<string> hbURL = null)
    {
        Dictionary<string, string> priParm = new Dictionary<string, string>();

        priParm.Add("pid", pid);
        priParm.Add("type", type);


        List<string> calculateList = new List<string>();
        calculateList.Add("pid");
        calculateList.Add("req_t");
		Debug.Log("okokokokokokokokokok");
        YXRequest request = new YXRequest("POST", "http://api.example/os/hb/grant ", priParm, calculateList);
        request.Send((response) =>
        {
            Debug.Log(response.response.Text);

            Dictionary<string, object> dict = response.response.Text.JsonToDictionary();
            int result = Convert.ToInt32(dict["result"]);
            switch (result)
            {
                case 1:
                    Dictionary<string, object> body = dict["body"] as Dictionary<string, object>;
                    string url = body["balance_url"].ToString();
                    if (hbURL != null)
                    {
                        hbURL(url);
                    }
                    break;
                default:
                    break;
            }
        }
        );
    }

    /// <summary>
    /// Sends only the common parameters. The sign covers did, the MD5 of the device id, then req_t.
    /// The whole response is mapped onto YXWithdrawModel whatever its result value.
    /// </summary>
    public void WithdrawHB( Action<YXWithdrawModel> withDrawModel=null)
    {
        Dictionary<string, string> priParm = new Dictionary<string, string>();
        List<string> calculateList = new List<string>();
        calculateList.Add("did");
        calculateList.Add("req_t");
        YXRequest request = new YXRequest("POST", "http://api.example/os/hb/balance", priParm, calculateList);
        request.Send((response) =>
        {
            CDebug.LOG("请求结果~" + response.response.Text);
            YXWithdrawModel yxWithDrawModel = JsonUtility.FromJson<YXWithdrawModel>(response.response.Text);
            if (withDrawModel != null)
            {
                withDrawModel(yxWithDrawModel);
            }

        }
        );
    }
   
    /// <summary>
    /// Builds the signed form with GetTotalParm and sends a plain Request, so no userid header is
    /// added here. On result 1 each body.list entry becomes a YXThemelistModel, but the list is
    /// only logged and not handed to any caller. Otherwise the server's message is logged.
    /// </summary>
    public void GetThemelist()
    {
        Dictionary<string, string> priParm = new Dictionary<string, string>();
        List<string> calculateList = new List<string>();
        calculateList.Add("req_t");

        Dictionary<string, string> totalParm = GetTotalParm(priParm, calculateList);
        WWWForm form = totalParm.DicConvertToWWWForm();
        Request request = new Request("POST", "http://api.example/os/product/themelist", form);
        request.Send((response) =>
        {
            Dictionary<string, object> dict = response.response.Text.JsonToDictionary();
            int result = System.Convert.ToInt32(dict["result"]);
            if (result == 1)
            {
                Dictionary<string, object> body = dict["body"] as Dictionary<string, object>;
                List<object> list = (List<object>)body["list"];
                List<YXThemelistModel> themeList = new List<YXThemelistModel>();
                for (int i = 0; i < list.Count; i++)
                {
                    UnityEngine.Debug.Log("aaaaaaaaaaaaaaaaa");
                    Dictionary<string, object> item = (Dictionary<string, object>)list[i];
                    YXThemelistModel theme=item.ConvertDic<YXThemelistModel>();
                    themeList.Add(theme);
                }
                
                for(int j=0;j<themeList.Count;j++)
                {
                    UnityEngine.Debug.Log("ttttttttttttttttttttt");
                    YXThemelistModel theme=themeList[j];

                    UnityEngine.Debug.Log(theme.cotent+"000 "+theme.pic_url+theme.theme_url);
                }
            }
            else
            {
                Debug.Log("请求失败~ 后台返回的message : " + dict["message"].ToString()); 
            }
        }
        );
    }
    

    /// <summary>
    /// Uploads a file as multipart form data. It uses GetTotalParm instead of YXRequest because the
    /// raw bytes must be added to the WWWForm after the signed text fields and before the request
    /// is built. The sign covers only req_t, so location, filelastname and the file bytes are
    /// outside it.
    /// </summary>
    public void UgcVideo(string filePath,Action<YXUgcVideoModel> YXResponse=null  )
    {
        //定义请求的公共参数
        Dictionary<string, string> priParm = new Dictionary<string, string>();
        priParm.Add("location", GetLNString());
        priParm.Add("filelastname", "mp4");
        byte[] byteArray = FileManager.loadFile(filePath);//转化为二进制字节流
		
        //参与计算的参数列表
        List<string> calculateList = new List<string>();
        calculateList.Add("req_t");
        Dictionary<string, string> totalParm = GetTotalParm(priParm, calculateList);//拼接参数  让平台发送的参数和服务器接收的参数一致，保证sign的加密的值相等
        WWWForm form = totalParm.DicConvertToWWWForm();
        form.AddBinaryData("file", byteArray);
        Request request = new Request("POST", "http://api.example/os/ugc/ugcsave1", form);
        // Copies the form's own Content-Type, which carries the multipart boundary used to encode
        // the body. A value written by hand without that boundary would not match the body.
        request.AddHeader("Content-Type", form.headers["Content-Type"]);
        request.AddHeader("enctype", "multipart/form-data");
        // Added by hand here, as the YXRequest constructor does for the other calls.
        request.AddHeader("userid", YXConfigurationManager.Uid);
		
        request.Send((response) =>
        {
            UnityEngine.Debug.Log("YXLOG_录制小视屏上传"+response.response.Text);
            CDebug.LOG("视屏上传后台接口回调 : " + response.response.Text);//{"result":1,"message":"success","body":{"ugc_id":"UGC0000058"}}
            YXUgcVideoModel model = JsonUtility.FromJson<YXUgcVideoModel>(response.response.Text);
            if (YXResponse != null)
            {
                YXResponse(model);
            }
        });
    }

    /// <summary>
    /// 注册
    /// </summary>
    /// <param name="phone">手机号</param>
    /// <param name="code">验证码</param>
    /// <param name="pwd">密码</param>
    /// <param name="nick">用户昵称</param>
    public void Register(string phone, string code, string pwd, string nick, Action<YXUserInfoModel> YXResponse = null)
    {     
        Dictionary<string, string> priParm = new Dictionary<string, string>();
        phone = CFramework.Encrypt.Base64Encode(phone);
        pwd = CFramework.Encrypt.Base64Encode(pwd);
        priParm.Add("phone", phone);
        priParm.Add("pwd", pwd);
        priParm.Add("code", code);
        priParm.Add("nick", nick);

        List<string> calculateList = new List<string>();
        calculateList.Add("phone");
        calculateList.Add("req_t");
        YXRequest request = new YXRequest("POST","http://api.example/os/user/register",priParm,calculateList);
        request.Send((response) =>
        {
            UnityEngine.Debug.Log("XYLOG_用户注册接口"+response.response.Text);
            // model.body is read only when result is 1. On failure the callback still receives the
            // model, so it must check result itself.
            YXUserInfoModel model = JsonUtility.FromJson<YXUserInfoModel>(response.response.Text);
            if (model.result == 1)
            {
                YXConfigurationManager.Uid = model.body.uid;
                YXConfigurationManager.Phone = model.body.phone;
                YXConfigurationManager.Nick = model.body.nick;
                YXConfigurationManager.Img_url = model.body.img_url;
            }
            if (YXResponse != null)
            {
                YXResponse(model);
            }
        });
    }

    /// <summary>
    /// 找回密码
    /// </summary>
    /// <param name="phone">用户的手机号</param>
    /// <param name="vcode">验证码</param>
    /// <param name="pwd">新密码</param>
    /// <param name="YXResponse">返回的结果</param>
    public void ResetPWD(string phone, string vcode, string pwd, Action<BaseModel> YXResponse)
    {
        Dictionary<string, string> priParm = new Dictionary<string, string>();
        phone = CFramework.Encrypt.Base64Encode(phone);
        pwd = CFramework.Encrypt.Base64Encode(pwd);
        priParm.Add("phone", phone);
        priParm.Add("pwd", pwd);
        priParm.Add("vcode",vcode);

        List<string> calculateList = new List<string>();
        calculateList.Add("vcode");
        calculateList.Add("req_t");
        YXRequest request = new YXRequest("POST","http://api.example/os/user/resetpwd",priParm,calculateList);
        request.Send((response) =>
        {
            UnityEngine.Debug.Log("XYLOG_重置密码"+response.response.Text);
            BaseModel model = JsonUtility.FromJson<BaseModel>(response.response.Text);
            YXResponse(model);
        });


    }

    /// <summary>
    /// 请求验证码
    /// </summary>
    /// <param name="phone">手机号</param>
    /// <param name="type">验证码类型</param>
    /// <param name="YXResponse">返回消息</param>
    public void GetVcode(string phone, string type, Action<BaseModel> YXResponse = null)
    {
        Dictionary<string, string> priParm = new Dictionary<string, string>();
        phone = CFramework.Encrypt.Base64Encode(phone);
        priParm.Add("phone", phone);
        priParm.Add("type",type);

        List<string> calculateList = new List<string>();
        calculateList.Add("phone");
        calculateList.Add("req_t");

        YXRequest request = new YXRequest("POST","http://api.example/os/sms/vcode",priParm,calculateList);
        request.Send((response) =>
        {
            UnityEngine.Debug.Log("XYLOG_验证码接口返回"+response.response.Text);
            BaseModel model = JsonUtility.FromJson<BaseModel>(response.response.Text);
            if (YXResponse != null)
            {
                YXResponse(model);
            }
        });
    }
    
    /// <summary>
    /// 用户登陆
    /// </summary>
    /// <param name="phone">手机号</param>
    /// <param name="pwd">密码</param>
    /// <param name="YXResponse">返回消息</param>
    public void LogIn(string phone,string pwd,Action<YXUserInfoModel> YXResponse=null)
    {
        Dictionary<string, string> priParm = new Dictionary<string, string>();
        phone = CFramework.Encrypt.Base64Encode(phone);
        pwd = CFramework.Encrypt.Base64Encode(pwd);
        priParm.Add("phone",phone);
        priParm.Add("pwd",pwd);

        List<string> calculateList = new List<string>();
        calculateList.Add("phone");
        calculateList.Add("req_t");
        YXRequest request = new YXRequest("POST","http://api.example/os/user/login",priParm,calculateList);
        request.Send((response) =>
        {
            UnityEngine.Debug.Log("XYLOG_用户登录接口"+response.response.Text);
            YXUserInfoModel model = JsonUtility.FromJson<YXUserInfoModel>(response.response.Text);
            if (model.result == 1)
            {
                YXConfigurationManager.Uid = model.body.uid;
                CDebug.LOG("uid is:" + model.body.uid);
                YXConfigurationManager.Phone = model.body.phone;
                YXConfigurationManager.Nick = model.body.nick;
                YXConfigurationManager.Img_url = model.body.img_url;
                YXConfigurationManager.Invite_code = model.body.invite_code;
                Dictionary<string, string> commonParms = new Dictionary<string, string>();
                // did is hashed here too, so the native side receives the same value the server
                // gets with each request.
                commonParms.Add("did", Encrypt.MD5(YXConfigurationManager.did));
                commonParms.Add("ver", YXConfigurationManager.ver);
                commonParms.Add("os", "1");
                commonParms.Add("pver", "1");
                commonParms.Add("channel", "C0001");    
                commonParms.Add("uid", model.body.uid);
                // Sent only after a successful login. Register stores the same user fields but
                // does not notify the native side.
                Singleton<NativeManager>.Instance().SendMessageToNative("PublicParam", commonParms);
            }
            if (YXResponse != null)
            {
                YXResponse(model);
            }
        });
    }

    /// <summary>
    /// 重置昵称
    /// </summary>
    /// <param name="nickName"></param>
    /// <param name="YXResponse"></param>
    public void ResetNickName(string nickName,Action<BaseModel> YXResponse)
    {
        Dictionary<string, string> priParm = new Dictionary<string, string>();
        priParm.Add("nick", nickName);
        priParm.Add("userid", YXConfigurationManager.Uid);

        List<string> calculateList = new List<string>();
        calculateList.Add("userid");
        calculateList.Add("req_t");
        YXRequest request = new YXRequest("POST","http://api.example/os/user/editnick",priParm,calculateList);
        request.Send((response) =>
        {
            UnityEngine.Debug.Log("XYLOG_用户登录接口"+response.response.Text);
            BaseModel model = JsonUtility.FromJson<BaseModel>(response.response.Text);
            YXResponse(model);
        });
    }
    /// <summary>
    /// 换绑手机号
    /// </summary>
    /// <param name="phone"></param>
    /// <param name="vcode"></param>
    /// <param name="YXResponse"></param>
    public void ResetPhoneNum(string phone,string vcode,Action<BaseModel> YXResponse)
    {
        Dictionary<string, string> priParm = new Dictionary<string, string>();
        priParm.Add("phone",phone);
        priParm.Add("vcode", vcode);

        List<string> calculateList = new List<string>();
        calculateList.Add("vcode");
        calculateList.Add("req_t");
        YXRequest request = new YXRequest("POST","http://api.example/os/user/resetphone",priParm,calculateList);
        request.Send((response) =>
        {
            UnityEngine.Debug.Log("XYLOG_用户登录接口"+response.response.Text);
            BaseModel model = JsonUtility.FromJson<BaseModel>(response.response.Text);
            YXResponse(model);
        });
    }
    /// <summary>
    ///愿景里面热门新闻的请求
    /// </summary>
    /// <param name="YXResponse"></param>
    public void VisionRequest(Action<VisionModel> YXResponse)
    {
        List<string> calculateList = new List<string>();
        calculateList.Add("req_t");
        YXRequest request = new YXRequest("POST", "http://api.example/os/newinfo/listurl", null, calculateList);
        request.Send((response) =>
        {
            CDebug.LOG("请求结果~" + response.response.Text);
            VisionModel model = JsonUtility.FromJson<VisionModel>(response.response.Text);
            YXResponse(model);
        }
        );
    }
    
    /// <summary>
    /// 获取愿景数据里面的分享优惠券的密钥
    /// </summary>
    public void GetSecretKeyData(string invite_code, Action<YXSecretKeyModel> YXResponse = null)
    {
        Dictionary<string, string> priParm = new Dictionary<string, string>();
        priParm.Add("invite_code", invite_code);
        CDebug.LOG("invite_code    :  " + invite_code);
        List<string> calculateList = new List<string>();
        calculateList.Add("invite_code");
        calculateList.Add("req_t");
        YXRequest request = new YXRequest("POST", "http://api.example/os/invitecode/secret", priParm, calculateList);
        request.Send((response) =>
        {
            CDebug.LOG("请求结果~" + response.response.Text);
            MonoBehaviour.print("请求结果~" + response.response.Text);
            YXSecretKeyModel model = JsonUtility.FromJson<YXSecretKeyModel>(response.response.Text);
            if (YXResponse != null)
            {
                YXResponse(model);
            }
        }
        );
    }

    /// <summary>
    /// 请求优惠券的详大明
    /// </summary>
    /// <param name="key"></param>
    /// <param name="invite_code"></param>
    /// <param name="YXResponse"></param>
    public void GetInfoData(string key,string invite_code,Action<CALMEZOProductModel> YXResponse = null)
    {
        string locationStr = GetLNString();
        Dictionary<string, string> priParm = new Dictionary<string, string>();

        priParm.Add("location", locationStr);
        priParm.Add("key", key);


        //判断扫描器识别出来的内容是否为空和扫描器识别出内容是否为错误
        if (!priParm.ContainsKey("invite_code"))//如果想要添加的参数在参数集合里面不存在，就添加
        {
            // When the code is empty or the literal 错误, the field is left out entirely instead of
            // being sent empty.
            if (invite_code != string.Empty && invite_code != "错误")
                priParm.Add("invite_code", invite_code);
        }
        else
        {
            if (invite_code != string.Empty && invite_code != "错误")
            {
                if (priParm.Remove("invite_code"))
                {
                    priParm.Add("invite_code", invite_code);
                }
            }
        }
        List<string> calculateList = new List<string>();
        calculateList.Add("req_t");
        YXRequest request = new YXRequest("POST", "http://api.example/os/product/info", priParm, calculateList);
        request.Send((response) =>
        {
            CDebug.LOG("请求结果~" + response.response.Text);
            CALMEZOProductModel model = CALMEZOProductModel.initWithHashTable((System.Collections.Hashtable)JSON.JsonDecode(response.response.Text));
            if (YXResponse != null)
            {
                YXResponse(model);
            }
        }
        );
    }

    /// <summary>
    /// 获取ARLBS的数据
    /// </summary>
    /// <param name="YXResponse">请求闭包</param>
    public void GetArLbsData(Action<List<YXArLbsModel>> YXResponse = null)
    {
        string locationStr = GetLNString();
        Dictionary<string, string> priParm = new Dictionary<string, string>();
        priParm.Add("location", locationStr);
        priParm.Add("lbstype","2");
        List<string> calculateList = new List<string>();
        calculateList.Add("req_t");
        YXRequest request = new YXRequest("Post", "http://api.example/os/product/arlbs", priParm, calculateList);
        request.Send((response) =>
        {
            Debug.Log("YX_LOG_RESPONSE: " + response.response.Text);
            var dict = response.response.Text.JsonToDictionary();
            int result = System.Convert.ToInt32(dict["result"]);
            switch (result)
            {
                case 1:
                    {
                        Dictionary<string, object> body = dict["body"] as Dictionary<string, object>;
                        List<object> list = (List<object>)body["list"];
                        List<YXArLbsModel> lbsList = new List<YXArLbsModel>();
                        for (int i = 0; i < list.Count; i++)
                        {
                            Dictionary<string, object> item = (Dictionary<string, object>)list[i];
                            YXArLbsModel lbs = item.ConvertDic<YXArLbsModel>();
                            lbsList.Add(lbs);
                        }
                        if (YXResponse != null)
                        {
                            YXResponse(lbsList);
                        }
                    }
                    break;
                default:
                    {
                         Debug.Log("CALMEZO_Post_ARLBS_Data_请求失败~");
                    }
                    break;
            }
           
        }
        );
        
    }

    /// <summary>
    /// 彩蛋的开关
    /// </summary>
    /// <param name="YXResponse"></param>
    public void GetRecordPermission(Action<bool> YXResponse)
    {
        Dictionary<string, string> priParm = new Dictionary<string, string>();
        priParm.Add("brand", UnityEngine.SystemInfo.deviceModel);
        List<string> calculateList = new List<string>();
        calculateList.Add("req_t");
        YXRequest request = new YXRequest("Post", "http://api.example/os/app/hide", priParm, calculateList);
        request.Send((response) =>
        {
            var dict = response.response.Text.JsonToDictionary();
            int result = System.Convert.ToInt32(dict["result"]);
            switch (result)
            {
                case 1:
                    Dictionary<string, object> body = dict["body"] as Dictionary<string, object>;
                    string answerString = (string)body["validate"];
                    YXResponse(answerString.Equals("true"));
                    break;
                default:
                    Debug.Log("CALMEZO_Post_Get_Permission_请求失败~");
                    break;
            }
        }
        );
    }

    /// <summary>
    /// 获取商城挂件信息
    /// </summary>
    /// <param name="YXResponse"></param>
    public void GetPendantInfo(Action<Dictionary<string, object>> YXResponse)
    {
        Dictionary<string, string> priParm = new Dictionary<string, string>();
        string locationStr = GetLNString();
        priParm.Add("location", locationStr);
        List<string> calculateList = new List<string>();
        calculateList.Add("req_t");
        YXRequest request = new YXRequest ("Post","http://api.example/os/product/themelist",priParm,calculateList);
        request.Send((response) =>
        {
            var dict = response.response.Text.JsonToDictionary();
            int result = System.Convert.ToInt32(dict["result"]);
            if (result == 1)
            {              
                
                Dictionary<string, object> bodyDic = (Dictionary<string, object>)dict["body"];
                List<object> dictList = bodyDic["list"] as List<object>;
                Dictionary<string, object> pendantList = new Dictionary<string, object>();
                for (int i = 0; i < dictList.Count; i++)
                {
                    Dictionary<string, object> themeDic = dictList[i] as Dictionary<string, object>;
                    if (themeDic == null)
                    {
                        continue;
                    }
                    string themeName = themeDic["name"] as string;
                    List<object> themeList = themeDic["themelist"] as List<object>;
                    Dictionary<string, PendantModel> pendantDataDic = new Dictionary<string, PendantModel>();
                    for (int y = 0; y < themeList.Count; y++)
                    {
                        Dictionary<string, object> pendantDic = themeList[y] as Dictionary<string, object>;
                        if (pendantDic == null)
                        {
                            continue;
                        }
                       
                        PendantModel pendantModel = new PendantModel
                        {
                            pendantPreview = pendantDic["pic_url"] as string,
                            pendantAssetbundle = pendantDic["theme_url"] as string,
                            pendantVersion = pendantDic["ver"] as string,
                            pendantAbName = pendantDic["name"] as string,
                            pendantType = pendantDic["type"] as string,
                            pendantAngle = pendantDic["deg"] as string,
                            pendantSize = pendantDic["size"] as string,
                            themeName = themeName,
                            id = pendantDic["tid"] as string,
                            pid = pendantDic["click"] as string,
                            type = pendantDic["click_type"] == null ? string.Empty : pendantDic["click_type"].ToString(),
                            secretCode = pendantDic["passwd"] as string
                        };
                        pendantDataDic.Add(pendantModel.id, pendantModel);
                    }
                    pendantList.Add(themeName, pendantDataDic);
                }
                YXResponse(pendantList);
            }
            else
            {
                YXResponse(null);
            }
        }
        );
    }

    /// <summary>
    /// Signs over userid, then req_t. On result 1 the raw body dictionary goes to YXResponse. Other
    /// results are only logged.
    /// </summary>
    public void GetGoldNum(Action<Dictionary<string, object>> YXResponse)
    {
        Dictionary<string, string> priParm = new Dictionary<string, string>();
        priParm.Add("brand", UnityEngine.SystemInfo.deviceModel);
        priParm.Add("userid", YXConfigurationManager.Uid);
        List<string> calculateList = new List<string>();
        calculateList.Add("userid");
        calculateList.Add("req_t");
        YXRequest request =
            new YXRequest("Post", "http://api.example/os/user/gold", priParm, calculateList);
        request.AddHeader("userid", YXConfigurationManager.Uid);
        request.Send((response) =>
        {
            UnityEngine.Debug.Log("这是金币的请求的服务器的返回 ~ " + response.response.Text);
            var dict = response.response.Text.JsonToDictionary();
            int result = System.Convert.ToInt32(dict["result"]);
            switch (result)
            {
                case 1:
                    Dictionary<string, object> body = dict["body"] as Dictionary<string, object>;
                    YXResponse(body);
                    break;
                default:
                    Debug.Log("CALMEZO_Post_Get_Gold_请求失败~");
                    break;
            }
        }
        );
    }

    /// <summary>
    /// 获取request的总体的参数
    /// </summary>
    /// <param name="priParm"></param>
    /// <param name="calculateList"></param>
    /// <returns></returns>
    private Dictionary<string, string> GetTotalParm(Dictionary<string, string> priParm, List<string> calculateList)
    {
        Dictionary<string, string> timeParms = GetCommonParmWithOutSign();
        foreach (var item in priParm)
        {
            timeParms.Add(item.Key, item.Value);
        }
        //拼接我要计算的参数顺序的字符串
        string tempString = string.Empty;
        foreach (var item in calculateList)
        {
            tempString += timeParms[item];
        }

        tempString += "@YOUR_SIGN_SALT";
        tempString = Encrypt.MD5(tempString);
        timeParms.Add("sign", tempString);
        return timeParms;
    }

    /// <summary>
    /// 获取没有sign的通用的参数不包括请求的前面的路径
    /// </summary>
    /// <returns></returns>
    private Dictionary<string, string> GetCommonParmWithOutSign()
    {
        Dictionary<string, string> priParm = new Dictionary<string, string>();
        TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
        string reqTime = Convert.ToInt64(ts.TotalSeconds).ToString();
        priParm.Add("did", CFramework.Encrypt.MD5(YXConfigurationManager.did));
        priParm.Add("ver", YXConfigurationManager.ver);
        priParm.Add("os", "1");
        priParm.Add("pver", "1");
        priParm.Add("channel", "C0001");
        priParm.Add("req_t", reqTime);
        return priParm;

    }

    /// <summary>
    /// 获取定位的经纬度
    /// </summary>
    /// <returns></returns>
    private string GetLNString()
    {

		if (Input.location.status == LocationServiceStatus.Failed ||
		    Input.location.status == LocationServiceStatus.Stopped)
		{
			CDebug.LOG("定位没有开启的时候再次开启~。。。。");
			Input.location.Start();
		}
        float latitude = Input.location.lastData.latitude;
        float longitude = Input.location.lastData.longitude;
        string latLon = longitude.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + latitude.ToString(System.Globalization.CultureInfo.InvariantCulture);
		CDebug.LOG("latLon" + latLon);
        return latLon;
    }
}

/// <summary>
/// A Request whose body and headers are fully prepared in the constructor, so callers only need to
/// call Send.
/// </summary>
public class YXRequest : Request
{
    /// <summary>
    /// Builds the body at construction in this order: common parameters, then any private ones,
    /// then an optional sign computed as in GetTotalParm. The result is encoded as a WWWForm whose
    /// bytes become byteStream. A null calculateList means no sign field. The userid header takes
    /// YXConfigurationManager.Uid as it is at construction, so a request built before login carries
    /// the earlier value.
    /// </summary>
    public YXRequest(string method, string uri, Dictionary<string, string> priParm, List<string> calculateList) : base(method, uri)
    {

        Dictionary<string, string> totalParm = new Dictionary<string, string>();

        // Repeats the fields and timestamp rule of GetCommonParmWithOutSign, so each YXRequest
        // carries did, ver, os, pver, channel and req_t.
        TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
        string reqTime = Convert.ToInt64(ts.TotalSeconds).ToString();
        totalParm.Add("did", CFramework.Encrypt.MD5(YXConfigurationManager.did));
        totalParm.Add("ver", YXConfigurationManager.ver);
        totalParm.Add("os", "1");
        totalParm.Add("pver", "1");
        totalParm.Add("channel", "C0001");
        totalParm.Add("req_t", reqTime);
        //如果有传进来的参数就把传进来的参数部分加到总参上
        if (priParm != null)
        {
            foreach (var item in priParm)
            {
                // A private key that repeats a common one makes Add throw before anything is sent.
                totalParm.Add(item.Key, item.Value);
            }
        }
        //如果需要参数计算的参数不为空的时候就拼接参数
        if (calculateList != null)
        {
            //拼接我要计算的参数顺序的字符串
            string tempString = string.Empty;
            for (int i = 0; i < calculateList.Count; i++)
            {
                tempString += totalParm[calculateList[i]];
            }

            tempString += "@YOUR_SIGN_SALT";
            tempString = Encrypt.MD5(tempString);
            totalParm.Add("sign", tempString);
        }

        WWWForm wwwForm = totalParm.DicConvertToWWWForm();
        byteStream = new System.IO.MemoryStream(wwwForm.data);
        // The form's headers, including its Content-Type, are copied so the declared encoding
        // matches the bytes in byteStream.
        foreach (var item in wwwForm.headers)
        {
            AddHeader(item.Key, item.Value);
        }
        AddHeader("userid", YXConfigurationManager.Uid);
    }
}
