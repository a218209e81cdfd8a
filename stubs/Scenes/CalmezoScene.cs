// Stands in for the Unity scene CALMEZO, the AR scan: the objects its scripts find by path or take in fields.
using UnityEngine;
using UnityEngine.UI;
using Vuforia;
using static Build;

public static class CalmezoScene
{
    public static void Register()
    {
        Engine.RegisterScene("CALMEZO", Build);
    }

    static void Build()
    {
        // AR camera; the leave-card video hangs in front of it, hidden by scale zero
        GameObject cam = Make("Camera", Make("ARCamera").transform);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        // the AR camera starts the device as the scene loads (again after the app stopped it)
        CameraDevice.Instance.Start();
        GameObject cardRoot = Make("LeaveCardRoot", cam.transform);
        cardRoot.transform.localPosition = new Vector3(0, 0, 10);
        cardRoot.transform.localScale = Vector3.zero;
        GameObject copy = Make("VideoPlaneCopy", cardRoot.transform);
        copy.AddComponent<MeshRenderer>().enabled = false;
        copy.AddComponent<MediaPlayerCtrlCopy>();
        copy.AddComponent<BoxCollider>();
        VideoPlaneCopy frame = copy.AddComponent<VideoPlaneCopy>();
        frame.shang = Piece("Shang", cardRoot.transform);
        frame.xia = Piece("Xia", cardRoot.transform);
        frame.zuo = Piece("Zuo", cardRoot.transform);
        frame.you = Piece("You", cardRoot.transform);
        frame.particlePretab = Piece("Particle", cardRoot.transform);
        // the frame's own look, and the particles' look it takes when touched
        frame.oldMaterials = frame.shang.GetComponent<MeshRenderer>().material;
        frame.showMaterials = frame.particlePretab.GetComponent<MeshRenderer>().material;

        CloudRecoBehaviour reco = Make("CloudRecognition").AddComponent<CloudRecoBehaviour>();
        GameObject target = Make("CloudRecoTarget");
        target.AddComponent<ImageTargetBehaviour>();
        // the card's video plane stays hidden (scale zero) until a product plays
        GameObject plane = Make("VideoPlane", target.transform);
        plane.transform.localScale = Vector3.zero;
        plane.AddComponent<MeshRenderer>();
        plane.AddComponent<MediaPlayerCtrl>();

        LeaveCardManager card = Make("LeaveCardManager").AddComponent<LeaveCardManager>();
        card.videoPlaneCopy = copy;
        card.leaveCardRoot = cardRoot;
        card.StopPlaceholderTexture = Blank.Texture();
        card.StartPlaceholderTexture = Blank.Texture();
        // scanning starts with the video on the card
        card.showVideoWay = ShowVideoWay.Sticking;

        Make("ContentManager").AddComponent<ContentManager>();

        // main UI
        GameObject canvasGo = UI("Canvas");
        canvasGo.AddComponent<Canvas>();
        Transform c = canvasGo.transform;

        // the scan frames turn and blink
        Img("MaskAnimation1", c).gameObject.AddComponent<MaskAnimation1>();
        Img("MaskAnimation2", c).gameObject.AddComponent<MaskAnimation2>();
        Img("MaskAnimation3", c).gameObject.AddComponent<MaskAnimation3>();

        // the buttons come in pairs: a father that takes the tap and the icon inside it
        Button backFather = Btn("BackButtonFather", c);
        backFather.onClick.AddListener(backFather.gameObject.AddComponent<BackButton>().Click);
        GameObject back = UI("BackButton", backFather.transform);
        Button closeFather = Btn("CloseFather", c);
        GameObject close = UI("CloseBtn", closeFather.transform);
        Button flashFather = Btn("FlashButtonFather", c);
        FlashButton flash = flashFather.gameObject.AddComponent<FlashButton>();
        flash.FButton = flashFather;
        flashFather.onClick.AddListener(flash.Click);
        GameObject flashIcon = UI("FlashButton", flashFather.transform);
        Button test = Btn("TestButton", c);
        test.onClick.AddListener(test.gameObject.AddComponent<TestButton>().Click);

        // the secret key: the father opens the input below it, whose label the native keyboard fills
        Button keyFather = Btn("SecretKeyFather", c);
        Zero(keyFather.gameObject);
        GameObject key = Zero(UI("SecretKey", keyFather.transform));
        GameObject keyInput = UI("SecretKeyInputField", UI("SecretKeyInputFieldMask", c).transform);
        keyInput.AddComponent<Animator>();
        keyInput.AddComponent<Button>();
        Btn("SureBtn", keyInput.transform);
        Text secretText = Add<Text>("Text", keyInput.transform);
        keyFather.gameObject.AddComponent<SecretKeyFather>().text = secretText;

        YXUnityAPI api = Make("YXUnityAPI").AddComponent<YXUnityAPI>();
        api.text = secretText.gameObject;
        api.gameObject.AddComponent<YXUnityAPIHandler>().cloudRecoBehaviourScript = reco;

        Button normalFather = Btn("NormalCAPFather", c);
        NormalCAP normal = Zero(UI("NormalCAP", normalFather.transform)).AddComponent<NormalCAP>();
        normal.normalCAPFather = normalFather.gameObject;
        Button scanBtn = Btn("ScanCAP", c);
        Zero(scanBtn.gameObject);
        ScanCAP scan = scanBtn.gameObject.AddComponent<ScanCAP>();
        GameObject uploadFather = UI("UploadFather", c);
        GameObject upload = Zero(UI("Upload", uploadFather.transform));

        Button menuBtn = Btn("MenuBTN", c);
        MenuBTN menu = menuBtn.gameObject.AddComponent<MenuBTN>();
        menu.logInHeadImage = new[] { Blank.Sprite("head0"), Blank.Sprite("head1") };
        menuBtn.onClick.AddListener(menu.ClickMenuBTN);

        // the red ball hears the hongbao of a scanned product
        Button red = Btn("RedBallButton", c);
        red.interactable = false;
        Zero(red.gameObject);
        RedBallButton ball = red.gameObject.AddComponent<RedBallButton>();
        ball.RButton = red;
        red.gameObject.AddComponent<Observer>();
        red.onClick.AddListener(ball.Click);

        // the countdown shown while a clip records
        Button timeBtn = Btn("ShowCAPTimeBtn", c);
        Zero(timeBtn.gameObject);
        ShowCAPTimeBtn time = timeBtn.gameObject.AddComponent<ShowCAPTimeBtn>();
        Image fill = Img("FillImage", timeBtn.transform);
        fill.fillAmount = 1;
        time.fillImage = fill.gameObject;
        time.hintTextBtn = Btn("HintTextBtn", timeBtn.transform).gameObject;
        time.hintTextBtn.SetActive(false);
        time.hintText = Add<Text>("HintText", timeBtn.transform, false).gameObject;

        normal.showCAPTimeBtn = timeBtn.gameObject;
        scan.showCAPTimeBtn = timeBtn.gameObject;
        // NormalCAP hides these while recording; a close brings back all but the last three
        normal.gos = new[] { flashFather.gameObject, keyFather.gameObject, normalFather.gameObject, uploadFather,
            menuBtn.gameObject, scanBtn.gameObject, red.gameObject, closeFather.gameObject };
        scan.gos = new[] { scanBtn.gameObject, closeFather.gameObject };

        UIManager ui = Make("UIManager").AddComponent<UIManager>();
        ui.closeBtn = close;
        ui.closeFather = closeFather.gameObject;
        ui.backBtn = back;
        ui.backFather = backFather.gameObject;
        ui.secretKey = key;
        ui.secretKeyFather = keyFather.gameObject;
        ui.normalCAP = normal.gameObject;
        ui.normalCAPFather = normalFather.gameObject;
        ui.scanCAP = scanBtn.gameObject;
        ui.upload = upload;
        ui.uploadFather = uploadFather;
        ui.redBall = red.gameObject;

        // the start hint, shown until tapped, and the guide page it may open (hidden by scale zero)
        HintPanel hint = Btn("HintPanel", c).gameObject.AddComponent<HintPanel>();
        CALMEZOSceneManager scene = Make("CALMEZOSceneManager").AddComponent<CALMEZOSceneManager>();
        hint.cloudRecoScript = scene.cloudRecoScript = reco;
        hint.backButton = scene.backButton = back;
        hint.backButtonFather = scene.backButtonFather = backFather.gameObject;
        hint.flashButton = scene.flashButton = flashIcon;
        hint.flashButtonFather = scene.flashButtonFather = flashFather.gameObject;
        hint.secretKey = scene.secretKey = key;
        hint.secretKeyFather = scene.secretKeyFather = keyFather.gameObject;
        hint.normalCAP = scene.normalCAP = normal.gameObject;
        hint.upload = scene.upload = upload;
        Zero(Btn("GuidePage", c).gameObject).AddComponent<GuidePage>();

        // the bottom bar: discover, scan, space-time and user
        BottomMenu bottom = UI("BottomMenu", c).AddComponent<BottomMenu>();
        bottom.btnFathers = new GameObject[4];
        string[] tabs = { "Discover", "Scan", "SpaceTime", "User" };
        for (int i = 0; i < 4; i++)
        {
            Button tab = Btn(tabs[i] + "Father", bottom.transform);
            bottom.btnFathers[i] = tab.gameObject;
            if (i == 2)
            {
                tab.onClick.AddListener(bottom.OnSpaceTimeClick);
                continue;
            }
            GameObject icon = Img(tabs[i], tab.transform).gameObject;
            GameObject label = Add<Text>(tabs[i] + "Text", tab.transform).gameObject;
            if (i == 0) { bottom.discover = icon; bottom.discoverText = label; }
            if (i == 1) { bottom.scan = icon; bottom.scanText = label; }
            if (i == 3) { bottom.user = icon; bottom.userText = label; }
        }

        GameObject loading = UI("LoadingPanel", c);
        loading.AddComponent<LoadingPanel>();
        Img("LoadingImage", loading.transform).gameObject.AddComponent<LoadControllerAnim>();

        GameObject logIn = UI("LogIn", c);
        logIn.AddComponent<LogIn>();
        Btn("ConfirmBtn", logIn.transform);
        Btn("CancelBtn", logIn.transform);

        Text netHint = Add<Text>("NetHint", c);
        netHint.gameObject.AddComponent<Button>();
        canvasGo.AddComponent<IsConnectNet>().hintInfo = netHint;

        // the server's offer: a word hint, or a shop's picture, compass and distance
        ServerPostManager post = Make("ServerPostManager").AddComponent<ServerPostManager>();
        post.serverPost = UI("ServerPost", c, false);
        post.wordHint = Btn("WordHint", post.serverPost.transform).gameObject;
        post.wordHint.SetActive(false);
        post.positionHint = UI("PositionHint", post.serverPost.transform, false);
        Transform pos = post.positionHint.transform;
        RawImage bg = Add<RawImage>("Bg", pos);
        bg.texture = Blank.Texture();
        post.bg = bg.gameObject;
        post.compassFather = UI("CompassFather", pos);
        post.distanceText = Add<Text>("DistanceText", pos).gameObject;
        post.clickGoOn = Btn("ClickGoOn", pos).gameObject;

        // the secret key form: the code the server checks
        GameObject pwCanvas = UI("PasswordCanvas", null, false);
        pwCanvas.AddComponent<Canvas>();
        Button pwFather = Btn("SecretKeyBtnFather", c);
        SecretKeyBTN pw = UI("SecretKeyBTN", pwFather.transform).AddComponent<SecretKeyBTN>();
        pwFather.onClick.AddListener(pw.OnClickSecretKeyBtnFather);
        pw.secretKeyBtnFather = pwFather;
        pw.PasswordCanvas = pwCanvas;
        pw.saveImages = new[] { Blank.Sprite("save0"), Blank.Sprite("save1") };
        pw.hintImages = new[] { Blank.Sprite("hint0"), Blank.Sprite("hint1"), Blank.Sprite("hint2") };
        pw.closeBtn = Btn("CloseBtn", pwCanvas.transform);
        pw.secretKeyInputField = Field("SecretKeyInputField", pwCanvas.transform, true);
        PassWordInputField pwField = pw.secretKeyInputField.gameObject.AddComponent<PassWordInputField>();
        pw.secretKeyInputField.onValueChanged.AddListener(s => pwField.OnValueChanged());
        pw.secretKeyInputField.onEndEdit.AddListener(s => pwField.OnEndEdit());
        pw.saveBtn = Btn("SaveBtn", pwCanvas.transform);
        pw.saveBtn.gameObject.AddComponent<Image>().sprite = pw.saveImages[1];
        pw.hintImage = Img("HintImage", pwCanvas.transform);
        Zero(pw.hintImage.gameObject);
        pw.hintText = Add<Text>("HintText", pw.hintImage.transform);

        SideMenu(menu, canvasGo);
        Share();
    }

    // the side menu, its settings, the account screens and the log-in and register forms
    static void SideMenu(MenuBTN menu, GameObject mainCanvas)
    {
        GameObject menuCanvas = UI("MenuCanvas");
        menuCanvas.AddComponent<Canvas>();
        GameObject panel = UI("MenuPanel", menuCanvas.transform);
        panel.AddComponent<Canvas>().enabled = false;
        panel.AddComponent<Animator>();
        Button panelBtn = panel.AddComponent<Button>();
        panelBtn.onClick.AddListener(panel.AddComponent<MenuPanel>().ClickMenuPanel);
        menu.menuPanel = panel;
        Transform head = UI("ImageAndTextRoot", panel.transform).transform;
        Img("HeadImage", head).sprite = menu.logInHeadImage[0];
        Text logInText = Add<Text>("LogInStateText", head);
        logInText.gameObject.AddComponent<Button>();
        Zero(Add<Text>("PlayerNickText", head).gameObject);
        Zero(Add<Text>("PlayerLevelText", head).gameObject);
        Zero(Img("LevelBgImage", head).gameObject);
        Transform items = UI("Menu", panel.transform).transform;
        Img("GoldBgImage", items);
        Btn("SiderbarBtn", panel.transform).gameObject.AddComponent<SiderbarBtn>().bg = panel;

        GameObject setCanvas = UI("SetCanvas", null, false);
        setCanvas.AddComponent<Canvas>();
        Transform setBg = UI("SetBg", setCanvas.transform).transform;
        SetBTN set = Btn("SetBTN", items).gameObject.AddComponent<SetBTN>();
        set.setCanvas = setCanvas;
        set.backBtn = Btn("BackBtn", setBg);
        set.startPageBtn = Btn("StartPageBtn", setBg);
        set.aboutBtn = Btn("AboutBtn", setBg);
        set.quitBtn = Btn("QuitBtn", setBg);
        RawImage about = Add<RawImage>("AboutBgRawImage", setBg);
        about.texture = Blank.Texture();
        set.aboutBgRawImage = Zero(about.gameObject);
        set.aboutCloseBtn = Btn("AboutCloseBtn", about.transform);

        // the account screens: the change panels are hidden by scale zero
        GameObject account = UI("UserInfoCanvas", null, false);
        account.AddComponent<Canvas>();
        Transform a = account.transform;
        Button userBtn = Btn("UserBtn", items);
        UserBtn user = userBtn.gameObject.AddComponent<UserBtn>();
        user.AboutCanvas = account;
        userBtn.onClick.AddListener(user.ClickUserBtn);
        UserPanel userPanel = UI("UserPanel", a).AddComponent<UserPanel>();
        userPanel.AboutCanvas = account;
        Btn("BackBtn", userPanel.transform).onClick.AddListener(userPanel.ClickBackBtn);

        UserInfoChange info = UI("UserInfoChange", a).AddComponent<UserInfoChange>();
        Transform i = info.transform;
        info.canvas = account;
        info.showBackFatherBtn = Btn("ShowBackFatherBtn", i);
        info.nickChangeBtn = Btn("NickChangeBtn", i);
        info.phoneChangeBtn = Btn("PhoneChangeBtn", i);
        info.passwordChangeBtn = Btn("PasswordChangeBtn", i);
        info.showNickText = Add<Text>("ShowNickText", i);
        info.showPhoneText = Add<Text>("ShowPhoneText", i);

        ChangeNickPanel nick = Zero(UI("ChangeNickPanel", a)).AddComponent<ChangeNickPanel>();
        Transform n = nick.transform;
        nick.showBackFatherBtn = Btn("ShowBackFatherBtn", n);
        nick.clearwordBtn = Btn("ClearwordBtn", n);
        nick.sureBtn = Btn("SureBtn", n);
        nick.nickInputField = Field("NickInputField", n, true);
        nick.hintText = Add<Text>("HintText", n, false).gameObject;
        info.changeNickPanel = nick.gameObject;

        ChangePhonePanel phone = Zero(UI("ChangePhonePanel", a)).AddComponent<ChangePhonePanel>();
        Transform p = phone.transform;
        phone.showBackFatherBtn = Btn("ShowBackFatherBtn", p);
        phone.getVerificationCodeBtn = Btn("GetVerificationCodeBtn", p);
        phone.getVerificationText = Add<Text>("Text", phone.getVerificationCodeBtn.transform);
        phone.sureBtn = Btn("SureBtn", p);
        phone.newPhoneNumInputField = Field("NewPhoneNumInputField", p, false);
        phone.verificationInputField = Field("VerificationInputField", p, false);
        phone.showPhoneNumText = Add<Text>("ShowPhoneNumText", p);
        phone.hintText = Add<Text>("HintText", p, false).gameObject;
        info.changePhonePanel = phone.gameObject;

        ChangePasswordPanel pass = Zero(UI("ChangePasswordPanel", a)).AddComponent<ChangePasswordPanel>();
        Transform w = pass.transform;
        pass.showBackFatherBtn = Btn("ShowBackFatherBtn", w);
        pass.getVerificationCodeBtn = Btn("GetVerificationCodeBtn", w);
        pass.getVerificationText = Add<Text>("Text", pass.getVerificationCodeBtn.transform);
        pass.sureBtn = Btn("SureBtn", w);
        pass.verificationInputField = Field("VerificationInputField", w, false);
        pass.passwordInputField = Field("PasswordInputField", w, false);
        pass.showPhoneNumText = Add<Text>("ShowPhoneNumText", w);
        pass.hintText = Add<Text>("HintText", w, false).gameObject;
        info.changePasswordPanel = pass.gameObject;

        // the log-in and register forms, opened from the log-in text of the menu
        GameObject logInBg = UI("LogInBg");
        logInBg.AddComponent<Canvas>();
        logInBg.AddComponent<Button>();
        Transform l = logInBg.transform;
        LogInPanel logIn = Zero(UI("LogInPanel", l)).AddComponent<LogInPanel>();
        RegisterPanel register = Zero(UI("RegisterPanel", l)).AddComponent<RegisterPanel>();
        Transform g = logIn.transform;
        logIn.closeFatherBtn = Btn("CloseFatherBtn", g).gameObject;
        logIn.mainUICanvas = mainCanvas;
        logIn.registerPanel = register.gameObject;
        logIn.forgetPasswordPanel = Zero(UI("ForgetPasswordPanel", l));
        logIn.phoneInputFieldText = Field("PhoneInputField", g, false).textComponent.gameObject;
        logIn.passwordInputFieldText = Field("PasswordInputField", g, false).textComponent.gameObject;
        logIn.logInBtn = Btn("LogInBtn", g).gameObject;
        logIn.forgetPasswordBtnFatherBtn = Btn("ForgetPasswordBtnFatherBtn", g).gameObject;
        logIn.registerFatherBtn = Btn("RegisterFatherBtn", g).gameObject;
        logIn.hintText = Add<Text>("HintText", g, false).gameObject;

        Transform r = register.transform;
        register.closeFatherBtn = Btn("CloseFatherBtn", r).gameObject;
        register.phoneNumInputFieldText = Field("PhoneNumInputField", r, false).textComponent.gameObject;
        register.verificationInputFieldText = Field("VerificationInputField", r, false).textComponent.gameObject;
        register.nickNameInputFieldText = Field("NickNameInputField", r, false).textComponent.gameObject;
        register.passwordInputFieldText = Field("PasswordInputField", r, false).textComponent.gameObject;
        Button vcode = Btn("GetVerificationCodeBtn", r);
        register.getVerificationCodeBtn = vcode.gameObject;
        register.getVerificationCodeText = Add<Text>("Text", vcode.transform).gameObject;
        register.agreeTextBtn = Btn("AgreeTextBtn", r).gameObject;
        register.registerBtn = Btn("RegisterBtn", r).gameObject;
        register.hintText = Add<Text>("HintText", r, false).gameObject;

        LogInBg bgScript = logInBg.AddComponent<LogInBg>();
        bgScript.logInBtn = logInText.gameObject;
        bgScript.logInPanel = logIn.gameObject;
        bgScript.mainUICanvas = mainCanvas;
    }

    // the share and record panel, its progress canvas, the microphone and the other camera
    static void Share()
    {
        GameObject share = UI("ShareCanvas");
        share.AddComponent<Canvas>();
        Transform s = share.transform;

        GameObject progress = UI("CAPProgressCanvas", null, false);
        progress.AddComponent<Canvas>();
        Button stop = Btn("ClickStopCAPBTN", progress.transform);
        CAPBTN cap = Btn("CAPBTN", s).gameObject.AddComponent<CAPBTN>();
        cap.capProgressCanvas = progress;
        cap.clickStopCAPBTN = stop.gameObject;
        cap.progressSlider = Img("ProgressSlider", stop.transform).gameObject;

        // the time hint shows for the first seconds of a recording
        Button hintBtn = Btn("TimeHintButton", s);
        Zero(hintBtn.gameObject);
        TimeHintButton timeHint = hintBtn.gameObject.AddComponent<TimeHintButton>();
        timeHint.hintTime = Zero(Add<Text>("TimeHint", s).gameObject);
        hintBtn.onClick.AddListener(timeHint.ClickTimeHintButton);

        Button recBtn = Btn("RecordButton", s);
        RecordButton rec = recBtn.gameObject.AddComponent<RecordButton>();
        rec.atlas = new[] { Blank.Sprite("record0"), Blank.Sprite("record1") };
        recBtn.gameObject.AddComponent<Image>().sprite = rec.atlas[0];
        recBtn.onClick.AddListener(rec.ClickRecordBtn);
        rec.timeHintButton = hintBtn.gameObject;
        rec.timeHint = timeHint.hintTime;
        rec.loadingImg = Img("LoadingImg", s).gameObject;
        rec.userBtn = UI("ShareBtn", s);

        Button stBtn = Btn("STChangeBTN", s);
        STChangeBTN st = stBtn.gameObject.AddComponent<STChangeBTN>();
        st.STCarmera = Make("STCamera", null, false);
        stBtn.onClick.AddListener(st.ClickSTChangeBTN);

        GameObject mic = UI("MicphoneManager", s);
        mic.AddComponent<AudioSource>();
        MicphoneManager micphone = mic.AddComponent<MicphoneManager>();
        micphone.text = mic.AddComponent<Text>();
        micphone.path = Application.persistentDataPath + "/micphone.pcm";
        Make("EveryplayManager").AddComponent<EveryplayManager>();
    }

    static Image Img(string name, Transform parent)
    {
        Image i = Add<Image>(name, parent);
        i.sprite = Blank.Sprite();
        return i;
    }

    // hidden by scale zero, as the scripts hide and show it
    static GameObject Zero(GameObject go)
    {
        go.transform.localScale = Vector3.zero;
        return go;
    }

    // a piece of the leave-card frame, drawn by a renderer
    static GameObject Piece(string name, Transform parent)
    {
        GameObject go = Make(name, parent);
        go.AddComponent<MeshRenderer>();
        return go;
    }
}
