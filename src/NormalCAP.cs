/*
 * Starts an Everyplay screen capture at one frame per second when its parent button is tapped. It
 * sets clickCAPBtn, which UIManager reads, shows the recording-time button, resets the
 * SecretKeyFather animator and hides the buttons in gos.
 */
using UnityEngine;
using UnityEngine.UI;

public class NormalCAP : MonoBehaviour {

    public static NormalCAP _instance;

    public bool clickCAPBtn = false;

    //显示录制时间对应物体
    public GameObject showCAPTimeBtn;

    public GameObject[] gos;

    Button normalCapBtn;

    public GameObject normalCAPFather;

    /// <summary>
    /// The click listener goes on normalCAPFather's Button, not on this object.
    /// </summary>
    private void Awake()
    {
        _instance = this;
        //加方法
        normalCAPFather.GetComponent<Button>().onClick.AddListener(() => { StartCAP(); });
    }

    private void Update()
    {

    }

    //开始录制
    public void StartCAP()
    {
        clickCAPBtn = true;
        ShowCAPTimeBtn._instance.gameObject.GetComponent<Button>().interactable = true;
        showCAPTimeBtn.transform.localScale = Vector3.one;
        SecretKeyFather._instance.ResetAnimator();
        HideBtnInNormalCAP();


        Everyplay.StartRecording();
        Everyplay.SetTargetFPS(1);
    }

    //停止
    public void EndCAP()
    {
        Everyplay.StopRecording();
    }

    //隐藏按钮
    public void HideBtnInNormalCAP()
    {
        // Zero scale hides the objects but leaves them active; ShowBtnInNormalCAP sets them back
        // to scale one.
        for (int i = 0; i < gos.Length; i++)
        {
            gos[i].gameObject.transform.localScale = Vector3.zero;
        }
    }

    //显示按钮
    public void ShowBtnInNormalCAP()
    {
        for (int i = 0; i < gos.Length; i++)
        {
            gos[i].gameObject.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Restores every entry except the last three. With five entries only indices 0 and 1 return;
    /// with three or fewer the loop does nothing.
    /// </summary>
    public void ShowBtnInNormalCAPForCloseBtn()
    {
        for (int i = 0; i < gos.Length-3; i++)
        {
            gos[i].gameObject.transform.localScale = Vector3.one;
        }
    }
}
