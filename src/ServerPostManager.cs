/*
 * Shows a location-based offer when scanning stays idle or fails. Update times an untapped start
 * hint or a fruitless Sticking scan, turns cloud recognition off, and fetches offer data through
 * YXNet into lbsInfoDic. It then opens either a text hint or a direction hint with compass,
 * distance and picture. canPush blocks repeat requests until WordBtnClick or PositionBtnClick
 * resets the state and turns recognition back on.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;

public class ServerPostManager : MonoBehaviour
{
    public static ServerPostManager _instance;

    public GameObject serverPost;
    public GameObject wordHint;
    public GameObject positionHint;
    public GameObject clickGoOn;
    public GameObject bg;
    public GameObject compassFather;
    public GameObject distanceText;

    /// <summary>
    /// True from the moment a request is sent until a hint is closed; while it is true, Update
    /// sends nothing.
    /// </summary>
    [HideInInspector]
    public bool canPush;

    /// <summary>
    /// Written here on timeouts and also by UIManager; DontScan and ScanFailed trigger a request.
    /// </summary>
    [HideInInspector]
    public ScanProgress scanProgress = ScanProgress.Other;

    /// <summary>
    /// The SendServerRequest callback fills this with the keys type, img, distance, direction, url
    /// and content, all as strings.
    /// </summary>
    public Dictionary<string, string> lbsInfoDic = new Dictionary<string, string>();

    /// <summary>
    /// Seconds the start hint may stay untapped, with recognition off, before a request.
    /// </summary>
    public float postTimeHint = 2;

    /// <summary>
    /// Seconds a Sticking scan may run without detecting an image before a request.
    /// </summary>
    public float postTimeScan = 5;

    float hintPanelTimer;

    float scanPanelTimer;

    string ProductUrl = "http://service.example/os/product/arlbs";

    PostType postType = PostType.Other;

    /// <summary>
    /// Only the file name part is used, as the name of the saved picture under persistentDataPath.
    /// </summary>
    string filePath = "Assets/_Resources/haha.png";

    private void Awake()
    {
        _instance = this;
    }

    private void Update()
    {
        //如果长时间不响应记录为没碰
        //hintPanel
        if (HintPanel._instance.hadClick == false && HintPanel._instance.cloudRecoScript.enabled == false)
        {
            hintPanelTimer += Time.deltaTime;
            if (hintPanelTimer>postTimeHint)
            {
                scanProgress = ScanProgress.DontScan;
                // At -100000 the timer needs about 100000 seconds, near 28 hours, to pass the
                // limit again, so DontScan is set once.
                hintPanelTimer = -100000;
            }
        }
        //scanPanel
        if (ContentManager._instance.detectedImage==true)
        {
            // Any detection restarts the countdown, so ScanFailed needs postTimeScan seconds of
            // continuous failure.
            scanPanelTimer = 0;
        }
        if (HintPanel._instance.hadClick == true && ContentManager._instance.detectedImage==false && LeaveCardManager._instance.showVideoWay==ShowVideoWay.Sticking)
        {
            scanPanelTimer += Time.deltaTime;
            if (scanPanelTimer>postTimeScan)
            {
                scanProgress = ScanProgress.ScanFailed;
                // Same hold-off as the hint timer; a detection resets it to 0 and rearms the
                // countdown.
                scanPanelTimer = -100000;
            }
        }



        //开始服务器请求
        if (scanProgress == ScanProgress.DontScan || scanProgress == ScanProgress.ScanFailed)
        {
            if (canPush == false)//打开关掉服务器请求的锁
            {
                // Recognition is switched off in the same three places OpenScanLine switches it
                // on, so matching stops while the offer is shown.
                GameObject.Find("CloudRecoTarget").GetComponent<ImageTargetBehaviour>().enabled = false;
                GameObject.Find("CloudRecognition").GetComponent<CloudRecoBehaviour>().CloudRecoEnabled = false;
                GameObject.Find("CloudRecognition").GetComponent<CloudRecoBehaviour>().enabled = false;
                canPush = true;//关掉可以进行服务器请求的锁
                //进行服务器请求
                SendServerRequest();

                // sendSuccessful is true here only if the callback has already filled lbsInfoDic;
                // otherwise WaitSendSuccessful makes the choice. It is started by name so the
                // close handlers can stop it with StopCoroutine(string).
                if (CFramework.CSingleton<YXNet>.Instance().sendSuccessful == false)//如果没有成功发送信息到服务器
                {
                    StartCoroutine("WaitSendSuccessful");//则等待一秒
                }
                else
                {
                    //判断推送广告的种类
                    postType = GetPushType(lbsInfoDic);
                    Debug.Log("iiiiiiiiiiiUpdate " + postType);
                    //按情况进行推送
                    switch (postType)
                    {
                        case PostType.Word:
                            WordPost();
                            Debug.Log("iiiiiiiiiiiUpdate  wordpost");
                            break;
                        case PostType.Position:
                            PositionPost();
                            Debug.Log("iiiiiiiiiiiUpdate  positionpost");
                            break;
                        case PostType.Other:
                            Debug.Log("iiiiiiiiUpdate  server push error");
                            // Nothing to show: close the offer as its continue button does.
                            PositionBtnClick();
                            break;
                        default:
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs a single retry after one second; if lbsInfoDic is still empty the type comes out Other,
    /// nothing shows and scanning goes on.
    /// </summary>
    private IEnumerator WaitSendSuccessful()
    {
        yield return new WaitForSeconds(1f);//等待1秒

        //等待之后
        postType = GetPushType(lbsInfoDic);
        Debug.Log("iiiiiiiiiiiUpdate " + postType);
        //按情况进行推送
        switch (postType)
        {
            case PostType.Word:
                WordPost();
                Debug.Log("iiiiiiiiiiiUpdate  wordpost");
                break;
            case PostType.Position:
                PositionPost();
                Debug.Log("iiiiiiiiiiiUpdate  positionpost");
                break;
            case PostType.Other:
                Debug.Log("iiiiiiiiUpdate  server push error");
                // Nothing to show: close the offer as its continue button does.
                PositionBtnClick();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Listeners are cleared before one is added, so repeated offers don't stack click handlers.
    /// </summary>
    private void WordPost()
    {
        //先打开必须的文案提示面板
        serverPost.SetActive(true);
        wordHint.SetActive(true);//打开提示框按钮

        //添加点击时间
        wordHint.GetComponent<Button>().onClick.RemoveAllListeners();
        wordHint.GetComponent<Button>().onClick.AddListener(() => { WordBtnClick(); });
    }

    private void PositionPost()
    {
        //先打开必须的文案提示面板
        serverPost.SetActive(true);
        positionHint.SetActive(true);//打开提示框按钮

        //下载图片
        string phoneDistance, sDirection,url;
        // Each field is optional: a missing img, distance or direction key skips that part of the
        // panel.
        if (lbsInfoDic.TryGetValue("img", out url))
        {
            // Started by name so PositionBtnClick can stop a download still in progress.
            StartCoroutine("LoadImg", url);
        }
        //设置离店距离
        if (lbsInfoDic.TryGetValue("distance", out phoneDistance))
        {
            distanceText.GetComponent<Text>().text = phoneDistance + " 米";
        }

        //设置旋转角度
        if (lbsInfoDic.TryGetValue("direction", out sDirection))
        {
            // The number is cast to RotationFormServer, and each case turns the compass by a
            // random whole angle in a 30-degree band. For example, yi gives 15 to 44 degrees,
            // since the int Random.Range excludes its maximum, and ling's 345 to 374 wraps past
            // 360. Values outside the enum are only logged.
            int iDirection = int.Parse(sDirection);
            RotationFormServer rotation = (RotationFormServer)iDirection;
            switch (rotation)
            {
                case RotationFormServer.ling:
                    compassFather.GetComponent<Transform>().Rotate(new Vector3(0, 0, Random.Range(345, 375)));
                    break;
                case RotationFormServer.yi:
                    compassFather.GetComponent<Transform>().Rotate(new Vector3(0, 0, Random.Range(15, 45)));
                    break;
                case RotationFormServer.er:
                    compassFather.GetComponent<Transform>().Rotate(new Vector3(0, 0, Random.Range(45, 75)));
                    break;
                case RotationFormServer.san:
                    compassFather.GetComponent<Transform>().Rotate(new Vector3(0, 0, Random.Range(75, 105)));
                    break;
                case RotationFormServer.si:
                    compassFather.GetComponent<Transform>().Rotate(new Vector3(0, 0, Random.Range(105, 135)));
                    break;
                case RotationFormServer.wu:
                    compassFather.GetComponent<Transform>().Rotate(new Vector3(0, 0, Random.Range(135, 165)));
                    break;
                case RotationFormServer.liu:
                    compassFather.GetComponent<Transform>().Rotate(new Vector3(0, 0, Random.Range(165, 195)));
                    break;
                case RotationFormServer.qi:
                    compassFather.GetComponent<Transform>().Rotate(new Vector3(0, 0, Random.Range(195, 225)));
                    break;
                case RotationFormServer.ba:
                    compassFather.GetComponent<Transform>().Rotate(new Vector3(0, 0, Random.Range(225, 255)));
                    break;
                case RotationFormServer.jiu:
                    compassFather.GetComponent<Transform>().Rotate(new Vector3(0, 0, Random.Range(255, 285)));
                    break;
                case RotationFormServer.shi:
                    compassFather.GetComponent<Transform>().Rotate(new Vector3(0, 0, Random.Range(285, 315)));
                    break;
                case RotationFormServer.shiyi:
                    compassFather.GetComponent<Transform>().Rotate(new Vector3(0, 0, Random.Range(315, 345)));
                    break;
                default:
                    Debug.Log("111rotation enum error");
                    break;
            }
        }



        //添加点击时间
        clickGoOn.GetComponent<Button>().onClick.RemoveAllListeners();
        clickGoOn.GetComponent<Button>().onClick.AddListener(() => { PositionBtnClick(); });
    }

    /// <summary>
    /// Closes the text offer and resets the request state. It then opens the native H5 page with a
    /// JSON body: url when present and lbsInfoDic has more than two entries, plus a hongbao table
    /// with pid 0 and req -1.
    /// </summary>
    public void WordBtnClick()
    {
        // Recognition is turned back on only if the start hint was tapped, so the untapped start
        // screen stays without scanning.
        if (HintPanel._instance.hadClick == true)
        {
            GameObject.Find("CloudRecoTarget").GetComponent<ImageTargetBehaviour>().enabled = true;
            GameObject.Find("CloudRecognition").GetComponent<CloudRecoBehaviour>().CloudRecoEnabled = true;
            GameObject.Find("CloudRecognition").GetComponent<CloudRecoBehaviour>().enabled = true;
        }

        //执行完成后关掉
        wordHint.SetActive(false);
        serverPost.SetActive(false);
        scanProgress = ScanProgress.Other;
        postType = PostType.Other;
        canPush = false;
        StopCoroutine("WaitSendSuccessful");
        #region
        Hashtable dataJson = new Hashtable();
        if (lbsInfoDic.Count>2)
        {
            string url;
            if (lbsInfoDic.TryGetValue("url",out url))
            {
                dataJson.Add("url", url);
            }
        }

        Hashtable subHashtable = new Hashtable();
        subHashtable.Add("pid", 0);
        subHashtable.Add("req", -1);
        dataJson.Add("hongbao", subHashtable);
        
        string jsonString = JSON.JsonEncode(dataJson);
        CFramework.CSingleton<CALMEZONativelyInteractManager>.Instance().ShowH5(jsonString);
        #endregion
    }

    /// <summary>
    /// Closes the direction offer and returns to scanning. Update also calls it for an Other
    /// response, so the lock opens even when nothing was shown.
    /// </summary>
    public void PositionBtnClick()
    {
        if (HintPanel._instance.hadClick == true)
        {
            GameObject.Find("CloudRecoTarget").GetComponent<ImageTargetBehaviour>().enabled = true;
            GameObject.Find("CloudRecognition").GetComponent<CloudRecoBehaviour>().CloudRecoEnabled = true;
            GameObject.Find("CloudRecognition").GetComponent<CloudRecoBehaviour>().enabled = true;
        }
        //执行完成后关掉
        serverPost.SetActive(false);
        positionHint.SetActive(false);
        scanProgress = ScanProgress.Other;
        postType = PostType.Other;
        canPush = false;
        // Rotate adds to the current angle, so the compass is reset here; without this, the next
        // offer's band would add to this one.
        compassFather.GetComponent<Transform>().rotation = Quaternion.identity;
        // StopCoroutine with a name stops only coroutines started by name, which is how LoadImg
        // and WaitSendSuccessful are started.
        StopCoroutine("LoadImg");
        StopCoroutine("WaitSendSuccessful");
    }

    //服务器请求部分
    public void SendServerRequest()
    {
        // Cleared first so a success from an earlier request isn't read. The callback sets it only
        // for a non-empty list, copying the first entry; an empty list leaves lbsInfoDic
        // unchanged.
        CFramework.CSingleton<YXNet>.Instance().sendSuccessful = false;
        CFramework.CSingleton<YXNet>.Instance().GetArLbsData((list) =>
        {
            if (list.Count > 0)
            {
                YXArLbsModel lbs = list[0];
                lbsInfoDic["type"] = lbs.type.ToString();
                lbsInfoDic["img"] = lbs.img;
                lbsInfoDic["distance"] = lbs.distance.ToString();
                lbsInfoDic["direction"] = ((int)lbs.direction).ToString();
                lbsInfoDic["url"] = lbs.url;
                lbsInfoDic["content"] = lbs.content;
                CFramework.CSingleton<YXNet>.Instance().sendSuccessful = true;
            }
        });
    }
    //获取广告种类
    public PostType GetPushType(Dictionary<string, string> lbsInfoDic)
    {
        // Type 1 is checked first and gives Word; YXArLbsModel.ModelTypeLBS gives Position. A
        // missing key or any other number gives Other.
        string sType;
        print("iiiiii2:" + lbsInfoDic.Count);
        if (lbsInfoDic.TryGetValue("type", out sType))
        {
            Debug.Log("iiiiiii  server push type" + sType);
            if (int.Parse(sType) == 1)
            {
                return PostType.Word;
            }
            else if (int.Parse(sType) == YXArLbsModel.ModelTypeLBS)
            {
                return PostType.Position;
            }
        }
        print("iiiii  zen neng dao ze li");
        return PostType.Other;
    }


    /// <summary>
    /// Returns scanProgress as it is, mapping any value outside the five listed to Other.
    /// </summary>
    public ScanProgress GetNowScanProgress()
    {
        switch (scanProgress)
        {
            case ScanProgress.DontScan:
                return ScanProgress.DontScan;
            case ScanProgress.Scanning:
                return ScanProgress.Scanning;
            case ScanProgress.ScanFailed:
                return ScanProgress.ScanFailed;
            case ScanProgress.ScanSucessful:
                return ScanProgress.ScanSucessful;
            case ScanProgress.Other:
                return ScanProgress.Other;
            default:
                return ScanProgress.Other;
        }
    }

    /// <summary>
    /// Downloads the picture, saves a PNG copy and shows the texture on bg.
    /// </summary>
    IEnumerator LoadImg(string url)
    {
        WWW www = new WWW(url);
        yield return www;
        // A failed download leaves the background as it was.
        if (!string.IsNullOrEmpty(www.error))
        {
            yield break;
        }
        Texture2D texture2D = www.texture;
        byte[] bytes = texture2D.EncodeToPNG();
        // Each download overwrites the previous copy, since the file name is fixed.
        File.WriteAllBytes(Path.Combine(Application.persistentDataPath, Path.GetFileName(filePath)), bytes);
        bg.GetComponent<RawImage>().texture = texture2D;
        print("iiiiii  texture  load  finished");
    }
}
