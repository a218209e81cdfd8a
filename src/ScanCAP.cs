/*
 * Starts the same Everyplay capture as NormalCAP, for the scanCAP button that UIManager shows
 * after a successful scan. It sets clickCAPBtn, shows the timer button, hides gos and records at
 * one frame per second, without the animator reset.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScanCAP : MonoBehaviour {

    public static ScanCAP _instance;

    public bool clickCAPBtn = false;

    //显示录制时间对应物体
    public GameObject showCAPTimeBtn;

    public GameObject[] gos;

    Button normalCapBtn;

    /// <summary>
    /// Reads the Button on this same object, so the script must sit on the capture button.
    /// </summary>
    private void Awake()
    {
        _instance = this;
        //按钮赋值
        normalCapBtn = GetComponent<Button>();
        //加方法
        normalCapBtn.onClick.AddListener(() => { StartCAP(); });
    }

    //开始录制
    public void StartCAP()
    {
        clickCAPBtn = true;
        ShowCAPTimeBtn._instance.gameObject.GetComponent<Button>().interactable = true;
        showCAPTimeBtn.transform.localScale = Vector3.one;
        HideBtnInScanCAP();


        Everyplay.StartRecording();
        Everyplay.SetTargetFPS(1);
    }

    //隐藏按钮
    public void HideBtnInScanCAP()
    {
        for (int i = 0; i < gos.Length; i++)
        {
            gos[i].gameObject.transform.localScale = Vector3.zero;
        }
    }

    //显示按钮
    public void ShowBtnInScanCAP()
    {
        for (int i = 0; i < gos.Length; i++)
        {
            gos[i].gameObject.transform.localScale = Vector3.one;
        }
    }
}
