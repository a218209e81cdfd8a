/*
 * Shows on-screen tips by passing a TipsStyle to GUIManager, which requests the eTips UI with it,
 * and hides them by updating that UI with null. TipsStyle holds the font size, top margin, display
 * time, type, text, image name, colour and click handler for one tip. showScanTips builds its two
 * scan prompts from a counter kept in this singleton, so the text changes between calls.
 */
using System.Collections.Generic;
using UnityEngine;
using CFramework;

public class TipsManager : CFramework.Singleton<TipsManager>
{
    /// <summary>
    /// Starts at 2, so 2 % 2 = 0 and the first showScanTips call shows the plain aiming prompt, the
    /// second shows the clickable prompt, and so on.
    /// </summary>
    private int tipsIndex = 2;

    public enum tipsEnum
    {
        tipsWithBackground,
        tipsWithoutBackground,
        imageTips
    }
    private TipsManager() { }

    public class TipsStyle
    {
        public int fontSize = 28;
        public int MarginTop = 200;
        public tipsEnum type = tipsEnum.tipsWithoutBackground;
        public string text = string.Empty;
        public EventTriggerListener.OnEvent onClick;
        public int showTime = 2;
        //对应的图片
        public string imgname = string.Empty;
        //字体颜色
        public Color color = Color.white;
        /// <summary>
        /// The MarginTip argument sets MarginTop; imgname and color are not set here and keep their
        /// defaults of empty and white.
        /// </summary>
        public TipsStyle(int fontSize, int MarginTip, int showTime, tipsEnum type, string text, EventTriggerListener.OnEvent onClick)
        {
            this.fontSize = fontSize;
            this.MarginTop = MarginTip;
            this.showTime = showTime;
            this.type = type;
            this.text = text;
            this.onClick = onClick;
        }
        public TipsStyle() { }

        public void setFontSize(int size)
        {
            this.fontSize = size;
        }
        public void setMarginTop(int top)
        {
            this.MarginTop = top;
        }
        public void setType(TipsManager.tipsEnum type)
        {
            this.type = type;
        }
        public void setText(string text)
        {
            this.text = text;
        }
        public void setTipsOnClick(EventTriggerListener.OnEvent onClick)
        {
            this.onClick = onClick;
        }
        public void SetShowTime(int showTime)
        {
            this.showTime = showTime;
        }
        public void SetImgName(string name)
        {
            this.imgname = name;
        }
        public void SetColor(Color color)
        {
            this.color = color;
        }
    }
    /// <summary>
    /// 显示Tips
    /// </summary>
    /// <param name="style"></param>
    public void showTips(TipsStyle style)
    {
        // The style object is passed as-is to the eTips UI, so later changes to it are made on the
        // same object that UI receives.
        CFramework.MonoSingleton<GUIManager>.Instance().RequstFirstUI(GUIDefine.GUIEnum.eTips, style);
    }

    public void showScanTips()
    {
        switch (tipsIndex % 2)
        {
            case 0:
                TipsStyle style = new TipsStyle(32, 300, 5, tipsEnum.tipsWithoutBackground, "请对准品牌logo、图片扫描", null);
                showTips(style);
                break;
            case 1:
                // Clicking this tip hides the main UI first, then sends a "Help" message with the
                // url entry to the native side.
                TipsStyle style1 = new TipsStyle(32, 300, 5, tipsEnum.tipsWithoutBackground, "是否查看扫描图?>>", delegate (GameObject go)
                {
                    Dictionary<string,string> dic = new Dictionary<string,string>();
                    dic.Add("url", "http://p.file.example/static/html/tishi.html");
                    MonoSingleton<GUIManager>.Instance().UpDateUI(GUIDefine.GUIEnum.eMain, MainUIControl.MainUIStateMachine.Hide);
                    CFramework.Singleton<NativeManager>.Instance().SendMessageToNative("Help", dic);
                    return;
                });
                showTips(style1);
                break;
            default:
                break;
        }
        // Advanced after the switch so the next call takes the other case.
        tipsIndex++;
    }
    /// <summary>
    /// 隐藏Tips
    /// </summary>
    public void closeTips()
    {
        // A null argument is what distinguishes hiding from the style passed when showing.
        CFramework.MonoSingleton<GUIManager>.Instance().UpDateUI(GUIDefine.GUIEnum.eTips, null);
    }
}
