// Stands in for the UI prefabs under Resources that GUIManager opens.
using UnityEngine;
using UnityEngine.UI;
using CFramework;

public static class Prefabs
{
    public static void Register()
    {
        Add(GUIDefine.GUIEnum.ePendant, Pendant);
        Add(GUIDefine.GUIEnum.eMenu, Menu);
        Add(GUIDefine.GUIEnum.eSetting, Setting);
        Add(GUIDefine.GUIEnum.eTips, Tips);
        Add(GUIDefine.GUIEnum.eProgressBar, ProgressBar);
        Add(GUIDefine.GUIEnum.eWaterMark, WaterMark);
        Add(GUIDefine.GUIEnum.eLogIn, LogIn);
    }

    static void Add(GUIDefine.GUIEnum e, System.Func<GameObject> build)
    {
        Engine.RegisterResource(e.ToString(), build);
    }

    // the camera's pendant bar: shutter, hide, back, menu, the secret input, themes and pendants
    static GameObject Pendant()
    {
        GameObject root = Build.UI("ePendant");
        root.AddComponent<pendantUIControl>();
        Transform main = Build.Make("MainPanel", root.transform).transform;
        Build.Add<UIButton>("StartBTN", main);
        Build.Make("HideBTN", main);
        Build.Make("RightBTN", main);
        Build.Make("MenuBTN", main);
        Build.Add<InputField>("SecretInput", main, false);
        Build.Make("tips", main);

        Transform scroll = Build.Make("ScrollPanel", root.transform).transform;
        Transform rect = Build.Make("ScrollRect", scroll).transform;
        Transform grid = Build.Add<GridLayoutGroup>("Grid", rect).transform;
        Build.Add<UIToggle>("Item0", grid);
        Transform item = Build.Add<UIToggle>("Item", rect, false).transform;
        Build.Add<Image>("Image", item).sprite = Blank.Sprite();
        Build.Make("downloadImage", item, false);
        Build.Make("RedPoint", item, false);
        Build.Add<Image>("progress", item).sprite = Blank.Sprite();

        Transform themes = Build.Make("ThemeRect", scroll).transform;
        Build.Add<GridLayoutGroup>("Grid", themes);
        Transform theme = Build.Add<UIToggle>("Item", themes, false).transform;
        Build.Add<Text>("Text", theme);
        Build.Add<Text>("checked", theme);
        Build.Add<Button>("Button", theme);

        Build.Make("Background", root.transform);
        return root;
    }

    // the side menu: log-in state, gold, red bag, upload, discover, settings and the mask that closes it
    static GameObject Menu()
    {
        GameObject root = Build.UI("eMenu");
        Transform canvas = Build.Make("MenuCanvas", root.transform).transform;
        canvas.gameObject.AddComponent<MenuUIControl>();
        Transform panel = Build.Make("MenuPanel", canvas).transform;
        Transform head = Build.Make("ImageAndTextRoot", panel).transform;
        Build.Add<Image>("HeadImageLogIn", head, false).sprite = Blank.Sprite();
        Build.Add<Image>("HeadImage", head, false).sprite = Blank.Sprite();
        Text logIn = Build.Add<Text>("LogInStateText", head, false);
        logIn.gameObject.AddComponent<Button>();
        logIn.gameObject.AddComponent<LogBTN>();
        Build.Add<Text>("PlayerNickText", head, false);

        Transform menu = Build.Make("Menu", panel).transform;
        Transform gold = Build.Add<Image>("GoldBgImage", menu, false).transform;
        gold.GetComponent<Image>().sprite = Blank.Sprite();
        Build.Add<Text>("GoldNum", gold);
        Build.Btn("LogInRedBagBTN", menu).gameObject.AddComponent<LogInRedBagBTN>();
        Button ugc = Build.Btn("UGCBTN", menu);
        ugc.onClick.AddListener(ugc.gameObject.AddComponent<UGCBTN>().ClickUGBTN);
        Button vision = Build.Btn("VisionBTN", menu);
        vision.onClick.AddListener(vision.gameObject.AddComponent<VisionBTN>().ClickVisionBTN);

        Build.Btn("SetBTN", panel);
        Build.Btn("MaskBTN", panel);
        return root;
    }

    static GameObject Setting()
    {
        GameObject root = Build.UI("eSetting");
        root.AddComponent<SettingUIControl>();
        Transform bg = Build.Make("SetBg", root.transform).transform;
        Build.Btn("SetFatherBtn", Build.Make("SetBackBtnShow", bg).transform);
        Build.Btn("AboutBtn", bg);
        RawImage about = Build.Add<RawImage>("AboutBgRawImage", bg, false);
        about.texture = Blank.Texture();
        Build.Btn("AboutCloseBtn", about.transform);
        Build.Btn("QuitBtn", bg);
        return root;
    }

    static GameObject Tips()
    {
        GameObject root = Build.UI("eTips");
        root.AddComponent<TipsUIControl>();
        Transform tips = Build.Make("Tips", root.transform).transform;
        Build.Add<Image>("BG", tips).sprite = Blank.Sprite();
        Build.Add<Image>("Image", tips, false);
        Build.Add<Text>("Text", root.transform);
        return root;
    }

    static GameObject ProgressBar()
    {
        GameObject root = Build.UI("eProgressBar");
        root.AddComponent<ProgressBarControl>();
        Build.Add<Image>("ProgressSlider", Build.Btn("ClickStopCAPBTN", root.transform).transform).sprite = Blank.Sprite();
        return root;
    }

    static GameObject WaterMark()
    {
        GameObject root = Build.UI("eWaterMark");
        root.AddComponent<WaterMarkControl>();
        return root;
    }

    // the log-in form with its register and forgot-password panels (hidden by scale zero);
    // the clone of a prefab is named "...(Clone)", so the scripts' paths start below the root
    static GameObject LogIn()
    {
        GameObject root = Build.UI("eLogIn");
        Transform t = Build.Make("LogInPanel", root.transform).transform;
        t.gameObject.AddComponent<NewLogInController>();
        NewLogInScript script = t.gameObject.AddComponent<NewLogInScript>();
        script.hintImages = Hints();
        // the head images signed out and in; the account screen's back takes the second
        script.logInHeadImage = new[] { Blank.Sprite("head0"), Blank.Sprite("head1") };
        Build.Btn("CloseFatherBtn", Build.Make("LogInCloseShow", t).transform);
        Build.Field("PhoneInputField", Build.Make("PhoneInputImage", t).transform);
        Build.Field("PasswordInputField", Build.Make("PasswordInputImage", t).transform);
        Build.Btn("LogInBtn", t);
        Build.Btn("PhoneRegisterBtn", Build.Make("PhoneText", t).transform);
        Build.Btn("ForgetWordBtn", Build.Make("ForgetWordText", t).transform);
        Hint("LogInHintImage", "Text", t);

        Transform reg = Build.Make("RegisterPanel", t).transform;
        reg.localScale = Vector3.zero;
        reg.gameObject.AddComponent<NewRegisterPanel>().hintImages = Hints();
        Build.Btn("CloseFatherBtn", Build.Make("RegisterCloseShow", reg).transform);
        Build.Field("RegisterPhoneInputField", reg);
        Build.Field("RegisterVerificationInputField", reg);
        Build.Field("RegisterPasswordInputField", reg);
        Build.Field("RegisterNickNameInputField", reg);
        Build.Add<Text>("GetVerificationBtnAndText", reg).gameObject.AddComponent<Button>();
        Build.Btn("RegisterBtn", reg);
        Build.Add<Text>("UserAgreementBtnAndText", reg).gameObject.AddComponent<Button>();
        Hint("RegisterHintImage", "HintText", reg);

        Transform forget = Build.Make("ForgetPasswordPanel", t).transform;
        forget.localScale = Vector3.zero;
        forget.gameObject.AddComponent<NewForgetPasswordPanel>().hintImages = Hints();
        Hint("ForgetHintImage", "HintText", forget);
        Build.Field("FPhoneNumInputField", forget);
        Build.Field("FVerificationInputField", forget);
        Build.Field("FNewPasswordInputField", forget);
        Build.Add<Text>("FGetVericiationBtnAndText", forget).gameObject.AddComponent<Button>();
        Build.Btn("SaveButton", forget);
        Build.Btn("CloseFatherBtn", Build.Make("ForgetCloseShow", forget).transform);
        return root;
    }

    static Sprite[] Hints()
    {
        return new[] { Blank.Sprite("hint0"), Blank.Sprite("hint1"), Blank.Sprite("hint2") };
    }

    static void Hint(string name, string text, Transform parent)
    {
        Image i = Build.Add<Image>(name, parent);
        i.sprite = Blank.Sprite();
        Build.Add<Text>(text, i.transform);
    }
}
