/*
 * Edits the player's nickname. Awake wires the back, clear and confirm buttons, and Start fills
 * the field with the placeholder text. Confirm rejects an empty name locally and otherwise sends
 * it to YXNet.ResetNickName. On result 1 the name is stored in YXConfigurationManager and passed
 * to UserInfoChange. Every outcome shows the hint object with a message, and a coroutine hides it
 * after 1.5 seconds. Closing shrinks the panel to zero scale rather than deactivating it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ChangeNickPanel : MonoBehaviour
{

    public static ChangeNickPanel _instance;
    //返回按钮
    public Button showBackFatherBtn;
    //清空文字按钮
    public Button clearwordBtn;
    //确认修改按钮
    public Button sureBtn;

    //昵称输入框
    public InputField nickInputField;

    //错误提示
    public GameObject hintText;

    //单例属性
    public static ChangeNickPanel GetInstance
    {
        get
        {
            if (_instance == null)
            {
                // If Awake has not run yet, this builds an instance with new instead of returning
                // one attached to a GameObject.
                _instance = new ChangeNickPanel();
            }
            return ChangeNickPanel._instance;
        }
        // Assignments are ignored; _instance is set only by Awake and by the getter.
        set
        {
        }
    }

    private void Awake()
    {
        _instance = this;
        showBackFatherBtn.onClick.AddListener(delegate ()
        {
            OnClickShowBackFatherBtn();
        });

        clearwordBtn.onClick.AddListener(delegate ()
        {
            OnClickClearwordBtn();
        });

        sureBtn.onClick.AddListener(delegate ()
        {
            OnClickSureBtn();
        });
    }

    private void Start()
    {
        // The field starts with whatever text the placeholder shows, so confirming at once
        // resubmits that text.
        nickInputField.text = nickInputField.placeholder.GetComponent<Text>().text;
    }

    //点击界面上的 “xxx返回按钮” ，关闭该界面
    public void OnClickShowBackFatherBtn()
    {
        this.gameObject.transform.localScale = Vector3.zero;
        ResetInputField(nickInputField);
    }

    //点击清空输入框中的字符
    public void OnClickClearwordBtn()
    {
        nickInputField.text = string.Empty;
        // The placeholder is blanked as well, so the cleared field shows nothing instead of
        // falling back to the old placeholder text.
        nickInputField.placeholder.GetComponent<Text>().text = string.Empty;
    }
    //点击确认修改按钮
    public void OnClickSureBtn()
    {
        string nickStr = nickInputField.text;

        //昵称输入框 格式验证
        if (VerifyStr(1, nickStr, "昵称不能为空") != string.Empty)
        {
            hintText.SetActive(true);
            hintText.GetComponent<Text>().text = "昵称不能为空";
            StartCoroutine(ResetHintText());
            return;
        }
        
        // The reply arrives later in this callback, which uses the nickStr captured when the
        // request was sent.
        CFramework.Singleton<YXNet>.Instance().ResetNickName(nickStr, delegate (BaseModel response)
        {
            if (response.result == 1)
            {
                YXConfigurationManager.Nick = nickStr;
                hintText.SetActive(true);
                hintText.GetComponent<Text>().text = response.message;
                StartCoroutine(ResetHintText());
                // This needs a live UserInfoChange._instance, which is the other panel showing the
                // nickname.
                UserInfoChange._instance.ShowNickText(nickStr);

            }
            else
            {
                hintText.SetActive(true);
                hintText.GetComponent<Text>().text = response.message;
                StartCoroutine(ResetHintText());
            }

        });
    }

    //限制输入框输入
    public string VerifyStr(int num, string input, string outstring)
    {
        // The check is on length only: input shorter than num returns outstring, and anything else
        // returns string.Empty, so callers compare the result with string.Empty.
        if (input.Length < num)
        {
            return outstring;
        }
        return string.Empty;
    }
    
    //异常提示隐藏
    System.Collections.IEnumerator ResetHintText()
    {
        yield return new WaitForSeconds(1.5f);
        hintText.GetComponent<Text>().text = string.Empty;
        hintText.SetActive(false);
    }

    //重置输入框 数据
    public void ResetInputField(InputField inputFieldTemp)
    {
        inputFieldTemp.text = string.Empty;
    }

}
