/*
 * Runs the tap on the start hint. It marks HintPanel as tapped and swaps the back buttons for the
 * scanning layout: bottom menu, flash, secretKey, capture and upload buttons. It then either turns
 * on cloud recognition at once or opens the guide page first.
 */
using UnityEngine;
using UnityEngine.UI;
using Vuforia;

public class CALMEZOSceneManager : MonoBehaviour
{
    //扫描线初始预设
    public CloudRecoBehaviour cloudRecoScript;

    //退出按钮父对象
    public GameObject backButton;

    public GameObject backButtonFather;

    public GameObject flashButton;

    public GameObject flashButtonFather;

    //随便瞎扯的按钮
    public GameObject secretKey;

    public GameObject secretKeyFather;

    public GameObject normalCAP;

    public GameObject upload;


    /// <summary>
    /// Turns recognition on in three places: the target's ImageTargetBehaviour, the
    /// CloudRecoEnabled flag and the CloudRecoBehaviour component. ServerPostManager turns the same
    /// three off before a server request.
    /// </summary>
    public void OpenScanLine()
    {
        cloudRecoScript.enabled = true;
        GameObject.Find("CloudRecoTarget").GetComponent<ImageTargetBehaviour>().enabled = true;
        GameObject.Find("CloudRecognition").GetComponent<CloudRecoBehaviour>().CloudRecoEnabled = true;
        GameObject.Find("CloudRecognition").GetComponent<CloudRecoBehaviour>().enabled = true;
    }


    //点击开始提示面板事件
    public void ClickHintPanel()
    {
        HintPanel._instance.hadClick = true;
        HintPanel._instance.startReadyShow = true;

        BottomMenu._instance.ShowBottomMenu();//显示底部菜单

        //设置大底图并激活
        flashButton.SetActive(true);
        flashButtonFather.SetActive(true);

        //刚开始点击后随便抓的阶段
        secretKey.transform.localScale = Vector3.one;
        secretKeyFather.transform.localScale = Vector3.one;
        normalCAP.transform.localScale = Vector3.one;
        upload.transform.localScale = Vector3.one;

        //点击后开始提示消失，落地按钮消失
        HintPanel._instance.gameObject.SetActive(false);
        backButton.SetActive(false);
        backButtonFather.SetActive(false);

        // GameObject.Find returns only active objects. Scanning therefore starts directly when the
        // guide page is absent or inactive, or when the GuidePage preference already reads "Once".
        if (GameObject.Find("Canvas/GuidePage") == null|| PlayerPrefs.GetString("GuidePage") == "Once")
        {
            OpenScanLine();
        }else
        {
            GuidePage._instance.ShowGuidePage();
        }
    }
}
