/*
 * Drives the menu screen through the BaseUIControl lifecycle. InitData takes an int mode and
 * builds the header from the saved login flag. UpdateData later switches the header between the
 * logged-in and logged-out views, according to the "type" entry of a dictionary. In the logged-in
 * view, the gold count is fetched asynchronously and written into the gold badge when the reply
 * arrives. The mask button returns the main screen to scanning in scan mode, re-enables the
 * red-packet follower on the first model, and then closes this UI.
 */
using UnityEngine;
using UnityEngine.UI;
using CFramework;
using System.Collections.Generic;

public class MenuUIControl : BaseUIControl {

    private GameObject LogInStateText;
    private GameObject PlayerNickText;

    /// <summary>
    /// These are the values for mode; the caller passes one of them, boxed, as the InitData
    /// parameter.
    /// </summary>
    public const int ARCamera = 0;
    public const int ARScan = 1;

    private int mode;

    public override void InitData (object param)
    {
        // The cast unboxes the parameter, so anything other than a boxed int, including null,
        // throws here before InitUI runs.
        this.mode = (int)param;
        InitUI();
    }

    public override void UpdateData (object param)
    {
        // Anything other than a string-to-object dictionary, including null, is ignored.
        Dictionary<string, object> dict = param as Dictionary<string, object>;

        if (dict == null)
        {
            return;
        }

        // The indexer throws if "type" is missing; a non-string value becomes null, matches no
        // case and leaves the view unchanged.
        string state = dict["type"] as string;
        switch (state)
        {
            case "LogIn":
                // This relies on InitUI having cached PlayerNickText and LogInStateText, so
                // InitData must run before the first update.
                transform.Find("MenuPanel/ImageAndTextRoot/HeadImageLogIn").gameObject.SetActive(true);
                transform.Find("MenuPanel/ImageAndTextRoot/HeadImage").gameObject.SetActive(false);
                PlayerNickText.SetActive(true);
                LogInStateText.SetActive(false);
                if (YXConfigurationManager.Nick != null)
                {

                    PlayerNickText.GetComponent<UnityEngine.UI.Text>().text = YXConfigurationManager.Nick;

                }else
                {
                    PlayerNickText.GetComponent<UnityEngine.UI.Text>().text = "小花";
                }
                getGold();  
                break;
            case "LogOut":
                transform.Find("MenuPanel/ImageAndTextRoot/HeadImageLogIn").gameObject.SetActive(false);
                transform.Find("MenuPanel/ImageAndTextRoot/HeadImage").gameObject.SetActive(true);
                LogInStateText.SetActive(true);
                PlayerNickText.SetActive(false);
                // Hides the gold badge that getGold shows, so the logged-out view carries no old
                // count.
                transform.Find("MenuPanel/Menu/GoldBgImage").gameObject.SetActive(false);
                break;
        }
    }

    private void InitUI()
    {
        // Both fields are cached here and reused by UpdateData.
        LogInStateText = transform.Find("MenuPanel/ImageAndTextRoot/LogInStateText").gameObject;
        PlayerNickText = transform.Find("MenuPanel/ImageAndTextRoot/PlayerNickText").gameObject;
        //如果是登录状态就显示昵称和金币
        if (PlayerPrefs.GetString("LogInSucceed") == "True")
        {
            // Only the objects for the current state are activated; the opposite ones keep
            // whatever active state they already had.
            transform.Find("MenuPanel/ImageAndTextRoot/HeadImageLogIn").gameObject.SetActive(true);
            PlayerNickText.SetActive(true);
            if (YXConfigurationManager.Nick != null) {
            
                PlayerNickText.GetComponent<UnityEngine.UI.Text>().text = YXConfigurationManager.Nick;
            
            }else
            {
                PlayerNickText.GetComponent<UnityEngine.UI.Text>().text = "小花";
            }
            getGold();
        }
        //否则显示登录
        else
        {
            transform.Find("MenuPanel/ImageAndTextRoot/HeadImage").gameObject.SetActive(true);
            LogInStateText.SetActive(true);
        }

        // Listeners are added each time InitUI runs, so every further InitData call on the same
        // instance adds another copy.
        transform.Find("MenuPanel/SetBTN").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(()=>
            {   
                GUIManager.Instance().RequstFirstUI(GUIDefine.GUIEnum.eSetting, null);
            }
        );

        //返回按钮，处理当前state的退出逻辑
        transform.Find("MenuPanel/MaskBTN").GetComponent<Button>().onClick.AddListener(()=>{
            //检查场景，如果没有，直接关闭并返回，如果有，如果当前UI是红包，则重新开启红包跟随
            if (mode == ARScan)
            {
                // In scan mode, the main UI is told to go back to its scanning state before this
                // menu closes.
                GUIManager.Instance().UpDateUI(GUIDefine.GUIEnum.eMain, MainUIControl.MainUIStateMachine.Scanning);
            }
            // With no modelRoot in the scene there is nothing to resume, so the menu just closes.
            GameObject modelRoot = GameObject.Find ("modelRoot");
            if (null == modelRoot) {
                this.Close ();
                return;
            }
            if (modelRoot.transform.childCount != 0){
                // Only the first child is checked; its RedPacketListener, if present, is enabled
                // again so the red packet follows once more.
                RedPacketListener rpl = modelRoot.transform.GetChild (0).GetComponent<RedPacketListener> ();
                if (null != rpl) {
                    rpl.enabled = true;
                }
            }
            this.Close();
        });
    }
    //获取金币
    private void getGold()
    {
        Singleton<YXNet>.Instance().GetGoldNum((param) =>
        {
            // The reply's "gold" value is turned into a string with a counter suffix; for example,
            // gold 5 is shown as "5个".
            string goldNum = param["gold"].ToString() + "个";
            transform.Find("MenuPanel/Menu/GoldBgImage").gameObject.SetActive(true);
            transform.Find("MenuPanel/Menu/GoldBgImage/GoldNum").GetComponent<UnityEngine.UI.Text>().text = goldNum;

        });
    }
}
