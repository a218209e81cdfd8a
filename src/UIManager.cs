/*
 * Switches the on-screen buttons between the start, scanning and video layouts. Update watches
 * ServerPostManager.scanProgress and ContentManager.isVideo. A successful scan with video hides
 * the menu and shows the close and scan-capture buttons, and leaving it restores the scanning
 * buttons. Any running capture hides the close button and redBall every frame. The close button
 * hands off to LeaveCardManager and sets the scan state to Scanning.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour {
    public static UIManager _instance;

    public GameObject closeBtn;

    public GameObject backBtn;

    public GameObject closeFather;

    public GameObject backFather;

    public GameObject secretKey;

    public GameObject secretKeyFather;

    public GameObject normalCAP;

    public GameObject normalCAPFather;

    public GameObject scanCAP;

    public GameObject upload;

    public GameObject uploadFather;

    public GameObject redBall;

    [HideInInspector]
    public ShowVideoWay showVideoWay;

    /// <summary>
    /// closeBtnShown records whether the video layout was applied last, so each switch runs once per
    /// transition and not every frame.
    /// </summary>
    bool closeBtnShown = false;

    private void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        //关闭按钮点击事件
        closeFather.GetComponent<Button>().onClick.AddListener(() => {
            // Set to Other first; every listed case in CloseFatherBtnClick then sets it to
            // Scanning.
            ServerPostManager._instance.scanProgress = ScanProgress.Other;
            CloseFatherBtnClick(LeaveCardManager._instance.showVideoWay);
        });

        // Shows the back buttons and hides the close button until the hint is tapped.
        ShowStartHintPanel();
    }

    void Update()
    {
        // Layout switches wait while a NormalCAP capture runs; ScanCAP's flag does not pause them.
        if (NormalCAP._instance.clickCAPBtn == false)
        {
            //扫描成功播放视频后让返回键变为退出键
            if (ServerPostManager._instance.scanProgress == ScanProgress.ScanSucessful && ContentManager._instance.isVideo == true)//进入正在扫描
            {
                if (!closeBtnShown)
                {
                    closeBtnShown = true;
                    ShowCloseBtn();
                }
            }

            else if (ServerPostManager._instance.scanProgress != ScanProgress.ScanSucessful && HintPanel._instance.hadClick == true)//进入正在播放
            {
                // Only a return from the video layout restores the scanning buttons; before any
                // video, closeBtnShown is false and nothing changes.
                if (closeBtnShown)
                {
                    closeBtnShown = false;
                    ShowBackBtn();
                }
            }
        }

        // Reapplied each frame while either capture flag is set, overriding ShowCloseBtn, which
        // sets the close button to scale one.
        if (NormalCAP._instance.clickCAPBtn == true || ScanCAP._instance.clickCAPBtn == true)
        {
            closeBtn.gameObject.transform.localScale = Vector3.zero;
            closeFather.gameObject.transform.localScale = Vector3.zero;
            redBall.gameObject.transform.localScale = Vector3.zero;
        }
    }

    //扫描成功界面
    public void ShowCloseBtn()
    {
        // The back buttons are deactivated while the others are hidden by zero scale; ShowBackBtn
        // rescales the others but leaves the back buttons inactive.
        BottomMenu._instance.HideBottomMenu();
        backBtn.gameObject.SetActive(false);
        backFather.gameObject.SetActive(false);
        upload.gameObject.transform.localScale = Vector3.zero;
        normalCAP.gameObject.transform.localScale = Vector3.zero;
        secretKeyFather.gameObject.transform.localScale = Vector3.zero;
        secretKey.gameObject.transform.localScale = Vector3.zero;
        scanCAP.gameObject.transform.localScale = Vector3.one;
        closeBtn.gameObject.transform.localScale = Vector3.one;
        closeFather.gameObject.transform.localScale = Vector3.one;

    }

    //扫描未成功界面
    public void ShowBackBtn()
    {
        BottomMenu._instance.ShowBottomMenu();
        upload.gameObject.transform.localScale = Vector3.one;
        normalCAP.gameObject.transform.localScale = Vector3.one;
        secretKeyFather.gameObject.transform.localScale = Vector3.one;
        secretKey.gameObject.transform.localScale = Vector3.one;
        scanCAP.gameObject.transform.localScale = Vector3.zero;
        closeBtn.gameObject.transform.localScale = Vector3.zero;
        closeFather.gameObject.transform.localScale = Vector3.zero;
    }

    //开始提示界面
    public void ShowStartHintPanel()
    {
        backBtn.gameObject.SetActive(true);
        backFather.gameObject.SetActive(true);
        closeBtn.gameObject.transform.localScale = Vector3.zero;
        closeFather.gameObject.transform.localScale = Vector3.zero;
    }
    
    //关闭按钮基格函数
    public void CloseFatherBtnClick(ShowVideoWay showVideoWay)
    {
        // All three known modes set Scanning and call LeaveCardManager.CloseBtn, and Other also
        // logs. Any other value does nothing.
        switch (showVideoWay)
        {
            //这种状态表示离店播放视频
            case ShowVideoWay.LeaveCard:
                ServerPostManager._instance.scanProgress = ScanProgress.Scanning;
                LeaveCardManager._instance.CloseBtn();
                break;
            //这种状态表示贴贴纸播放视频
            case ShowVideoWay.Sticking:
                ServerPostManager._instance.scanProgress = ScanProgress.Scanning;
                LeaveCardManager._instance.CloseBtn();
                break;
            //默认状态防止报错
            case ShowVideoWay.Other:
                print("iiii 显示的视频方式错误");
                ServerPostManager._instance.scanProgress = ScanProgress.Scanning;
                LeaveCardManager._instance.CloseBtn();
                break;
            default:
                break;
        }
    }

    //关闭按钮点击后
    public void ForCloseBtn()
    {
        // Returns to the scanning layout after a close, resetting the SecretKeyFather animator as
        // NormalCAP.StartCAP does.
        closeBtn.gameObject.transform.localScale = Vector3.zero;
        closeFather.gameObject.transform.localScale = Vector3.zero;
        secretKey.gameObject.transform.localScale = Vector3.one;
        secretKeyFather.gameObject.transform.localScale = Vector3.one;
        upload.gameObject.transform.localScale = Vector3.one;
        normalCAP.gameObject.transform.localScale = Vector3.one;
        SecretKeyFather._instance.ResetAnimator();
    }

    /// <summary>
    /// Both exit paths store "exit" under ClickHint in PlayerPrefs.
    /// </summary>
    public void OnDestroy()
    {
        print("wwwwwww" + "OnDestroy");
        PlayerPrefs.SetString("ClickHint", "exit");
    }

    public void OnApplicationQuit()
    {
        print("wwwwwww" + "OnApplicationQuit");
        PlayerPrefs.SetString("ClickHint", "exit");
    }
}
