/*
 * Opens the menu canvas and fills its header from the saved login flag: when PlayerPrefs holds
 * "True" under LogInSucceed, the header shows the logged-in head sprite and the nickname;
 * otherwise it shows the logged-out sprite and the login prompt. Text objects are shown or hidden
 * by scaling them to one or zero rather than deactivating them, so they stay active and
 * GameObject.Find with the full path still reaches them. A separate timer routine blinks the gold
 * background every 0.3 s for about two seconds while isClick is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuBTN : MonoBehaviour {
    public GameObject menuPanel;
    private bool isClick = false;
    /// <summary>
    /// Index 0 is the logged-out head sprite and index 1 the logged-in one, so at least two entries
    /// are needed.
    /// </summary>
    public Sprite[] logInHeadImage;
    
    
    /// <summary>
    /// Cached once in Awake by full scene path and scaled by PlayGoldAnimation to make it blink.
    /// </summary>
    private GameObject goGoldBgImage;
    private bool goldHidden = false;
    /// <summary>
    /// Seconds since the last blink toggle; it is reset to zero at each flip.
    /// </summary>
    private float timer = 0.0f;
    private bool closeAnima = false;
    /// <summary>
    /// Seconds since the blink started; once this passes 2 s the blink ends.
    /// </summary>
    private float closeTime = 0.0f;

    public void ClickMenuBTN()
    { 
        print(12345676);
        VuforiaScanManager.CloseCloudReco();
        menuPanel.GetComponent<Canvas>().enabled = true;

        // A missing key reads as an empty string, so only the exact value "True" selects the
        // logged-in branch.
        if (PlayerPrefs.GetString("LogInSucceed") == "True")
        {
            GameObject.Find("MenuCanvas/MenuPanel/ImageAndTextRoot/HeadImage").GetComponent<Image>().sprite = logInHeadImage[1];
            GameObject.Find("MenuCanvas/MenuPanel/ImageAndTextRoot/LogInStateText").transform.localScale = Vector3.zero;
            GameObject.Find("MenuCanvas/MenuPanel/ImageAndTextRoot/PlayerNickText").transform.localScale = Vector3.one;
            // A null Nick shows a fixed fallback nickname instead.
            if (YXConfigurationManager.Nick != null)
            {

                GameObject.Find("MenuCanvas/MenuPanel/ImageAndTextRoot/PlayerNickText").GetComponent<UnityEngine.UI.Text>().text = YXConfigurationManager.Nick;

            }
            else
            {
                GameObject.Find("MenuCanvas/MenuPanel/ImageAndTextRoot/PlayerNickText").GetComponent<UnityEngine.UI.Text>().text = "小花";
            }
        }
        else{
            // Clearing isClick stops the gold blink from advancing, because PlayGoldAnimation
            // returns early while it is false.
            isClick = false;
            GameObject.Find("MenuCanvas/MenuPanel/ImageAndTextRoot/HeadImage").GetComponent<Image>().sprite = logInHeadImage[0];
            GameObject.Find("MenuCanvas/MenuPanel/ImageAndTextRoot/LogInStateText").transform.localScale = Vector3.one;
            GameObject.Find("MenuCanvas/MenuPanel/ImageAndTextRoot/PlayerNickText").transform.localScale = Vector3.zero;
        }
    }

    void Awake()
    {
        goGoldBgImage = GameObject.Find("MenuCanvas/MenuPanel/Menu/GoldBgImage");
    }
	
	// Update is called once per frame
	void Update () {
	}
    
    /// <summary>
    /// 播放金币动画点击播放提示完后再显示
    /// </summary>
    private void PlayGoldAnimation()
    {
        // Timing comes from Time.deltaTime, so this must run once per frame. Example: at 60 fps,
        // timer passes 0.3 on the 19th frame and flips goldHidden, and closeTime passes 2.0 around
        // frame 121, which gives about six flips.
        if (isClick)
        {
            //计算播完金币动画的时间
            closeTime += Time.deltaTime;
            
            //用于播放一个动画
            timer += Time.deltaTime;
            if (timer > 0.3f)
            {
                goldHidden = !goldHidden;
                timer = 0.0f;
            }
        }
        else
        {
            return;
        }

        //播放动画
        if (goldHidden)
        {
            goGoldBgImage.transform.localScale = Vector3.zero;
        }
        else if (!goldHidden)
        {
            goGoldBgImage.transform.localScale = Vector3.one;
        }

        //关闭动画
        if (closeTime > 2.0f) 
        {
            // Resetting all three fields and restoring scale one leaves the gold image visible and
            // ready for the next blink.
            isClick = false;
            timer = 0.0f;
            closeTime = 0.0f;
            goGoldBgImage.transform.localScale = Vector3.one;
        }
    }
}
