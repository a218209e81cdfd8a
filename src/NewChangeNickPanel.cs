/*
 * A nickname editor that reports results through a sprite-backed hint instead of a plain text
 * object. Confirm rejects an empty name and otherwise calls YXNet.ResetNickName. On success it
 * stores the name in YXConfigurationManager and shows "保存成功"; on failure it shows the server
 * message. ShowHintGo shows the hint by scaling it to one, and a named coroutine scales it back to
 * zero after 1.5 seconds. Closing hides the panel the same way, clears the field and asks
 * NewUserInfoChange to re-initialise its panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewChangeNickPanel : MonoBehaviour {
    public static NewChangeNickPanel _instance;
    //TIP 图片数组
    public Sprite[] hintImages;

    //返回按钮
    public Button closeBtnFather;
    //修改昵称输入框
    public InputField nickInputField;
    //清除文字按钮
    public Button clearwordShowFatherBtn;
    //确定修改按钮
    public Button sureBtn;

    //提示的框
    public Image hintImage;
    public Text hintText;

    private void Awake()
    {
        _instance = this;
        closeBtnFather.onClick.AddListener(delegate ()
        {
            OnClickCloseBtnFather();
        });

        clearwordShowFatherBtn.onClick.AddListener(delegate ()
        {
            OnClickClearwordShowFatherBtn();
        });

        sureBtn.onClick.AddListener(delegate ()
        {
            OnClickSureBtn();
        });
    }

    //关闭按钮
    public void OnClickCloseBtnFather()
    {
        this.transform.localScale = Vector3.zero;
        ResetInputField(nickInputField);
        // This needs NewUserInfoChange._instance to exist, since it is called without a null
        // check.
        NewUserInfoChange._instance.InitPanel();
    }

    //点击清空输入中的字符
    public void OnClickClearwordShowFatherBtn()
    {
        ResetInputField(nickInputField);
    }

    //点击保存按钮
    public void OnClickSureBtn()
    {
        string nickStr = nickInputField.text;

        // A minimum length of 1 means only an empty string is rejected.
        if (VerifyStr(1, nickStr, "昵称不能为空") != string.Empty)
        {
            print("昵称不能为空");
            ShowHintGo(2, "昵称不能为空");
            return;
        }

        CFramework.Singleton<YXNet>.Instance().ResetNickName(nickStr, delegate (BaseModel response)
        {
            if (response.result == 1)
            {
                YXConfigurationManager.Nick = nickStr;
                print(response.message);
                // On success the fixed text "保存成功" is shown, not the server message, which only
                // goes to the log.
                ShowHintGo(2, "保存成功");
            }
            else
            {
                print(response.message);
                ShowHintGo(2, response.message);
            }

        });

    }

    //限制输入框输入
    public string VerifyStr(int num, string input, string outstring)
    {
        if (input.Length < num)
        {
            return outstring;
        }
        return string.Empty;
    }

    //重置输入框 数据
    public void ResetInputField(InputField inputFieldTemp)
    {
        inputFieldTemp.text = string.Empty;
    }

    //数据校验提示
    public void ShowHintGo(int imageIndex, string str)
    {
        // Hints are shown and hidden through scale, so the hint object stays active the whole
        // time.
        hintImage.gameObject.transform.localScale = Vector3.one;

        // Indexes 0 to 2 pick a sprite and size the image to that sprite's texture in pixels: a
        // 120 by 40 texture gives a sizeDelta of (120, 40). Any other index keeps the current
        // sprite and size, but the text is still shown.
        if (imageIndex == 0)
        {
            int width = hintImages[0].texture.width;
            int height = hintImages[0].texture.height;
            hintImage.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
            hintImage.GetComponent<Image>().sprite = hintImages[0];
        }

        else if (imageIndex == 1)
        {
            int width = hintImages[1].texture.width;
            int height = hintImages[1].texture.height;
            hintImage.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
            hintImage.GetComponent<Image>().sprite = hintImages[1];
        }

        else if (imageIndex == 2)
        {
            int width = hintImages[2].texture.width;
            int height = hintImages[2].texture.height;
            hintImage.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
            hintImage.GetComponent<Image>().sprite = hintImages[2];
        }

        hintText.text = str;
        // The coroutine is stopped by name before it is restarted, so each new hint gets a full
        // 1.5 seconds and an older timer cannot hide it early.
        StopCoroutine("HideHintGo");
        StartCoroutine("HideHintGo");
    }

    System.Collections.IEnumerator HideHintGo()
    {
        yield return new WaitForSeconds(1.5f);
        hintImage.gameObject.transform.localScale = Vector3.zero;
        hintText.text = string.Empty;
    }


}
