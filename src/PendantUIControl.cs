/*
 * Runs a camera screen where the user picks a 3D pendant by theme, places it in front of the
 * camera, and takes a photo or starts a recording through the native side. InitData must run
 * first: it sets modelRoot and the storage paths, then builds the UI and starts a refresh loop.
 * Each refresh replaces currentPendant, a map of theme name to pendants keyed by id, and rebuilds
 * the theme grid. Picking a theme sets currentTheme and fills the pendant grid. Picking a pendant
 * loads its asset bundle, downloading it when needed, and puts the model under modelRoot. A
 * tab-separated config file keyed by pendant id records what is already on disk.
 */
using UnityEngine;
using UnityEngine.UI;
using Vuforia;
using System.Collections;
using System;
using System.Collections.Generic;
using CFramework;
using System.IO;
using Ionic.Zlib;

public class pendantUIControl :BaseUIControl
{
	/// <summary>
	/// The config file has one tab-separated row per pendant id, with eleven columns: id, version,
	/// imageurl, abUrl, size, type, angle, imagePath, abName, themeName, abPath. The code reads
	/// them as pendantCache[0] to pendantCache[10]. An abPath of "null" means the bundle has not
	/// been downloaded yet.
	/// </summary>
	const string FILENAME = "pendantConfig.txt";

    Transform MainUI;
	
	Transform startBTN;

	Transform HideBTN;
	
	Transform Grid;
	
	Transform pendantItem;

	Transform MainPanel;

	Transform ScrollPanel;

	Transform background;

	Transform ThemeItem;

	Transform ThemeGrid;

	Transform SecretInput;



	/// <summary>
	/// Parent of the pendant model on show. Every handler treats child 0 as the current model, and
	/// each new load clears all children first.
	/// </summary>
	GameObject modelRoot;

	/// <summary>
	/// Filled only by refreshOnce. Each value is a Dictionary&lt;string, PendantModel&gt; keyed by
	/// pendant id, and that id is also the name of the grid item, so onClickPendantItem can look a
	/// pendant up by the clicked object's name.
	/// </summary>
	Dictionary<string, object> currentPendant;

	/// <summary>
	/// Theme key into currentPendant. onClickTheme sets it and onClickPendantItem reads it, so a
	/// theme must be chosen before any pendant click can resolve.
	/// </summary>
	string currentTheme;

	string filepath;

	string imagePath;

	string assetBundlePath;
	
	/// <summary>
	/// Name of the selected grid item: a pendant id, or "Item0" for the empty choice.
	/// ShowItemByTheme uses it to reselect the same pendant after a rebuild.
	/// </summary>
	string currentPendantName;

	/// <summary>
	/// Set when the user or the native side hides the scroll panel, so showUI(true) does not bring
	/// the panel back on its own.
	/// </summary>
	bool isHide;

    public override void InitData(object param = null)
    {
        // The caller passes the main UI transform, which the right button turns back on when this
        // screen closes.
        MainUI = param as Transform;

		// Reuses a root "modelRoot" object if one exists, so loaded models stay in one place
		// across opens. Otherwise it creates a new one.
		modelRoot = GameObject.Find("/modelRoot");
		if(null == modelRoot)
		{
			modelRoot = new GameObject();
			modelRoot.name = "modelRoot";
		}

        GameObject.Find("UnityNativeManager").GetComponent<UnityNativeManager>().SetModelRoot(modelRoot);

        CDebug.LOG("dpi is:" + Screen.dpi);

        Debug.Log("pendantUIControl,InitData");

		// Both folders must exist before any download callback writes preview images or bundles
		// into them.
		filepath = Application.persistentDataPath;

		imagePath = Application.persistentDataPath + "/YXImage";

		assetBundlePath = Application.persistentDataPath + "/YXAssetBundle";

		if(!Directory.Exists(imagePath))
		{
			Directory.CreateDirectory(imagePath);
		}

		if(!Directory.Exists(assetBundlePath))
		{
			Directory.CreateDirectory(assetBundlePath);
		}

		// InitUI ends by starting refreshPendant, so paths and modelRoot must already be set when
		// it runs.
		InitUI ();

        TipsManager.TipsStyle style = new TipsManager.TipsStyle(46, 300, 2, TipsManager.tipsEnum.tipsWithoutBackground, "相 机", null);
        style.color = new Color(1f, 1f, 1f, 0.6f);
        Singleton<TipsManager>.Instance().showTips(style);

        // With record permission the hint stays for 3 seconds. Without it, the hint is hidden at
        // once.
        if(YXConfigurationManager.recordPermission)
        {
            Invoke("hideTips", 3f);
        }
        else
        {
            hideTips();
        }
    }
	
	/// <summary>
	/// Updates the data.
	/// </summary>
	/// <param name="param">Param.</param>
	public override void UpdateData(object param = null)
	{
        // Handles messages from the native side. Any name other than these three is ignored.
        string name = param as string;

        // Only the scroll panel and background are hidden here. Setting isHide keeps them hidden
        // when a later showUI(true) runs.
        if(name.Equals("HideUI"))
        {
            ScrollPanel.gameObject.SetActive(false);
            background.gameObject.SetActive(false);
            isHide = true;
        }
        else if(name.Equals("NativeBack"))
        {
            showUI(true);
            MonoSingleton<GUIManager>.Instance().UpDateUI(GUIDefine.GUIEnum.eWaterMark, null);
            refreshOnce();
            Debug.Log("NativeBack!!");
        }
        else if(name.Equals("StartRecord"))
        {
            // The UI is hidden at once, but the progress bar in StartRecording opens only after
            // 1.2 seconds.
            Invoke("StartRecording", 1.2f);
            showUI(false);
        }
	}

	void InitUI()
	{
		startBTN = transform.Find ("MainPanel/StartBTN");

        HideBTN = transform.Find("MainPanel/HideBTN");

        Grid = transform.Find("ScrollPanel/ScrollRect/Grid");
		
		pendantItem = transform.Find ("ScrollPanel/ScrollRect/Item");

        MainPanel = transform.Find("MainPanel");

        ScrollPanel = transform.Find("ScrollPanel");

        background = transform.Find("Background");

        ThemeGrid = transform.Find("ScrollPanel/ThemeRect/Grid");

        ThemeItem = transform.Find("ScrollPanel/ThemeRect/Item");

        SecretInput = transform.Find("MainPanel/SecretInput");
		
		// Child 0 of the pendant grid is the fixed "none" item. It removes the model and is kept
		// whenever the grid is rebuilt.
		Grid.GetChild (0).GetComponent<UIToggle> ().onClick = delegate(GameObject go) {
			clearChild(modelRoot.transform);
			currentPendantName = "Item0";
		};

        EventTriggerListener.Get(transform.Find("MainPanel/RightBTN").gameObject).OnClick = delegate (GameObject go) {
            if(null != MainUI)
            {
                MainUI.gameObject.SetActive(true);
            }
            
            clearChild(modelRoot.transform);
            MonoSingleton<GUIManager>.Instance().UpDateUI(GUIDefine.GUIEnum.eMain, MainUIControl.MainUIStateMachine.Scanning);
            Close();
        };

        // Turns off the red-packet listener on the current model, if it has one, so taps on the
        // model do nothing while the menu is open.
        EventTriggerListener.Get(transform.Find("MainPanel/MenuBTN").gameObject).OnClick = delegate (GameObject go) {
            if(modelRoot.transform.childCount > 0)
            {
                RedPacketListener listener = modelRoot.transform.GetChild(0).GetComponent<RedPacketListener>();
                if(null != listener)
                {
                    listener.enabled = false;
                }
            }
            MonoSingleton<GUIManager>.Instance().RequstFirstUI(GUIDefine.GUIEnum.eMenu, MenuUIControl.ARCamera);
        };
		
		UIButton button=startBTN.GetComponent<UIButton> ();
		// A short press hides the UI and shows the watermark before capturing, so the photo shows
		// the scene and not the controls. Only a successful capture sends the file name to the
		// native side.
		button.onClick = delegate(GameObject go){     
            showUI(false);
            MonoSingleton<GUIManager>.Instance().RequstFirstUI(GUIDefine.GUIEnum.eWaterMark, null);
            ScreenCaptureUtils.OnFinish callback = (string filename, bool result) =>
            {
                if(result)
                {
                    Dictionary<string, string> dic = new Dictionary<string, string>();
                    dic.Add("filename", filename);
                    Singleton<NativeManager>.Instance().SendMessageToNative("CameraShot", dic);
                }
                else
                {
                    Debug.Log("capture screen failed!");
                }

            };
            MonoSingleton<ScreenCaptureUtils>.Instance().CaptureScreen(callback);
            
        };

        // A long press asks the native side to record. The red-packet listener is turned off
        // first, for the same reason as the menu button.
        button.onLongPress = delegate(GameObject go) {
            if(modelRoot.transform.childCount > 0)
            {
                RedPacketListener listener = modelRoot.transform.GetChild(0).GetComponent<RedPacketListener>();
                if(null != listener)
                {
                    listener.enabled = false;
                }
            }

            Singleton<NativeManager>.Instance().SendMessageToNative("StartRecord", null);
        };

        EventTriggerListener.Get(HideBTN.gameObject).OnClick = onHideClick;
		
		// Starts the repeating refresh. Any selection only happens once the first network reply
		// arrives.
		refreshPendant ();
    }

    /// <summary>
    /// Clones the hidden theme template into ThemeGrid. Both the normal and the checked label show
    /// the theme name. The name "item" plus the child count gives unique names within one rebuild,
    /// for example item0, item1 and so on.
    /// </summary>
    GameObject AddTheme(string themeName)
    {
        GameObject item = GameObject.Instantiate(ThemeItem.gameObject);
        if(null == item)
        {
            return null;
        }

        item.transform.Find("Text").GetComponent<Text>().text = themeName;

        item.transform.Find("checked").GetComponent<Text>().text = themeName;

        item.name = "item" + ThemeGrid.childCount;
        
        item.transform.parent = ThemeGrid;
        item.transform.localScale = Vector3.one;
        item.transform.localPosition = Vector3.one;
        
        item.gameObject.SetActive(true);

        return item;
    }
	
	/// <summary>
	/// Adds the item.
	/// </summary>
	/// <returns>The item.</returns>
	/// <param name="model">Model.</param>
	GameObject AddItem(PendantModel model)
	{	
		// Named after the pendant id so the click handlers can find its model in currentPendant.
		GameObject item = GameObject.Instantiate (pendantItem.gameObject);
		if (null == item) {		
			return null;	
		}	
		item.name = model.id;		
		item.transform.parent = Grid;
		item.transform.localScale = Vector3.one;
		// Position is a placeholder. resetGrid turns the GridLayoutGroup on, and the layout then
		// places the item.
		item.transform.localPosition = Vector3.one;	
		item.gameObject.SetActive(true);
        		
		return item;
	}

    /// <summary>
    /// Rebuilds the pendant grid for one theme. The caller must already have removed every item
    /// except Item0.
    /// </summary>
    void ShowItemByTheme(string themeName)
    {
        if(!currentPendant.ContainsKey(themeName))
        {
            Debug.LogError("没有对应的主题!");
            return;
        }

        Dictionary<string, PendantModel> dic = currentPendant[themeName] as Dictionary<string, PendantModel>;
        if(null == dic)
        {
            Debug.LogError("主题对应的挂件组不存在!");
            return;
        }

        foreach(KeyValuePair<string, PendantModel> pair in dic)
        {
            // Returns this pendant's row from the config file. It is null or empty when no preview
            // has been saved yet.
            string[] pendantCache = Singleton<TxtUtils>.Instance().readFileByLine(filepath + "/" + FILENAME, pair.Key);

            GameObject item = AddItem(pair.Value);

            PendantModel pendant = pair.Value;

            // The preview is downloaded when there is no row or the stored image URL (column 2)
            // differs from the one just fetched. Otherwise the local image file named by column 7
            // is loaded.
            if(pendantCache == null || pendantCache.Length == 0 || !pendantCache[2].Equals(pair.Value.pendantPreview))
            {
                // The item may be destroyed by a theme switch before the download finishes, hence
                // the null check in the callback.
                MonoSingleton<ImageUtils>.Instance().downloadImage(pendant.pendantPreview, imagePath + "/" + pendant.id, delegate (Texture2D texture) {
                    if(null == item)
                    {
                        return;
                    }

                    // Builds the full row with abPath set to "null", so the bundle is still marked
                    // as not downloaded. Column 7 repeats the id because the preview file is saved
                    // under that name.
                    string str = pendant.id + "\t" + pendant.pendantVersion + "\t" + pendant.pendantPreview + "\t" + pendant.pendantAssetbundle
                    + "\t" + pendant.pendantSize + "\t" + pendant.pendantType + "\t" + pendant.pendantAngle + "\t" + pendant.id + "\t" + pendant.pendantAbName
                    + "\t" + pendant.themeName + "\t" + "null";

                    Sprite s = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), Vector2.zero);
                    item.transform.Find("Image").GetComponent<Image>().sprite = s;

                    //写挂件配置
                    Singleton<TxtUtils>.Instance().writeLine(filepath + "/" + FILENAME, pendant.id, str, "id\tversion\timageurl\tabUrl\tsize\ttype\tangle\timagePath\tabName\tthemeName\tabPath");	
                });
            }
            else
            {
                MonoSingleton<ImageUtils>.Instance().loadLocalImage(imagePath + "/" + pendantCache[7], delegate(Texture2D texture) {
                    if(null == item)
                    {
                        return;
                    }
                    Sprite s = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), Vector2.zero);
                    item.transform.Find("Image").GetComponent<Image>().sprite = s;
                });
            }

            // Marks that a bundle needs a first download when there is no row or abPath is "null".
            // It marks a newer bundle with the red point when the stored abUrl (column 3) differs
            // from the server's.
            if(pendantCache == null || pendantCache.Length == 0 || pendantCache[10].Equals("null"))
            {
                item.transform.Find("downloadImage").gameObject.SetActive(true);
            }
            else if(pendantCache != null && pendantCache.Length != 0 && !pendantCache[3].Equals(pair.Value.pendantAssetbundle))
            {
                item.transform.Find("RedPoint").gameObject.SetActive(true);
            }
            item.GetComponent<UIToggle>().onClick = onClickPendantItem;

            // Reselects the pendant that was chosen before this rebuild, for example after a
            // periodic refresh.
            if(null != currentPendantName && currentPendantName.Equals(item.name))
            {
                onClickPendantItem(item);
                item.GetComponent<UIToggle>().isOn = true;
            }
        }

        // With nothing chosen, the first real pendant is picked. It is index 1, because index 0 is
        // the kept Item0.
        if(string.IsNullOrEmpty(currentPendantName) && Grid.childCount > 1)
        {
            GameObject first = Grid.GetChild(1).gameObject;

            onClickPendantItem(first);

            first.GetComponent<UIToggle>().isOn = true;
        }
        
        resetGrid();
    }
	
	/// <summary>
	/// Updates the item.
	/// </summary>
	/// <param name="item">Item.</param>
	/// <param name="model">Model.</param>
	void UpdateItem(Transform item, PendantModel model)
	{
	}

    /// <summary>
    /// Sizes the horizontal pendant strip to at least 750 units. Per child width = cellSize.x +
    /// left and right padding + spacing. For example, with 150 + 10 + 10 + 20 = 190 and 5 children,
    /// the width is 950 and the x position is 475. With 3 children (570), the width stays 750 and x
    /// is 375.
    /// </summary>
    void resetGrid()
    {
        int childCount = Grid.childCount;
		float width = 0, height = 0;
		GridLayoutGroup group = Grid.GetComponent<GridLayoutGroup> ();

        width = (group.cellSize.x + group.padding.left + group.padding.right + group.spacing.x) * childCount;
        height = group.cellSize.y + group.padding.top + group.padding.bottom;

        if (width > 750)
        {
            Grid.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width);
            Grid.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);
            Grid.localPosition = new Vector3(width / 2, Grid.localPosition.y);
        }
        else
        {
            Grid.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 750);
            Grid.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);
            Grid.localPosition = new Vector3(375, Grid.localPosition.y);
        }

        Grid.GetComponent<GridLayoutGroup>().enabled = true;
    }

    /// <summary>
    /// Same sizing as resetGrid, but the threshold is the screen width, and below it the size and
    /// position are left unchanged.
    /// </summary>
    void resetThemeGrid()
    {
        int childCount = ThemeGrid.childCount;
        float width = 0, height = 0;
        GridLayoutGroup group = ThemeGrid.GetComponent<GridLayoutGroup>();

        width = (group.cellSize.x + group.padding.left + group.padding.right + group.spacing.x) * childCount;
        height = group.cellSize.y + group.padding.top + group.padding.bottom;

        if (width > Screen.width)
        {
            ThemeGrid.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width);
            ThemeGrid.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);
            ThemeGrid.localPosition = new Vector3(width / 2, ThemeGrid.localPosition.y);
        }
        group.enabled = true;
    }
	
	/// <summary>
	/// Ons the click pendant item.
	/// </summary>
	/// <param name="go">Go.</param>
	public void onClickPendantItem(GameObject go)
	{
        // Any exception in loading or parsing is logged and swallowed. In that case
        // currentPendantName is not updated.
        try
        {

		    Dictionary<string, PendantModel> dic = currentPendant[currentTheme] as Dictionary<string, PendantModel>;
		    
    		string name = go.name;
    		
    		if(null == dic || !dic.ContainsKey(name))
    		{
    			return;
    		}
    		
    		PendantModel pendant = dic[name];
            		
    		string[] pendantCache = Singleton<TxtUtils>.Instance().readFileByLine (filepath + "/" + FILENAME, name);

            // No row yet means the preview download has not written it. Retries once after a
            // second, through lateClickPendantItem.
            if (pendantCache == null || pendantCache.Length == 0)
            {
                Debug.Log("正在加载图片...");
                StartCoroutine("lateClickPendantItem", go);
                return;
            }

    		// First download. The bundle is saved as assetBundlePath/id.assetbundle. On load, the
    		// download badge is hidden and abPath and abUrl are written so later clicks take the
    		// local branch.
    		if(pendantCache[10].Equals("null"))
    		{
    			Image progress = go.transform.Find("progress").GetComponent<Image>();
    			
    			AssetBundleInstance assetBundleItem = Singleton<AssetBundleFactory>.Instance().CreateInstance(assetBundlePath + "/" + pendant.id + ".assetbundle", pendant.pendantAssetbundle, delegate(AssetBundle asset) {
    				// The grid item may have been destroyed by a theme switch or refresh before
    				// the download ends.
    				if(null == go)
    				{
    					return;
    				}
    
    				clearChild(modelRoot.transform);
    				
    				go.transform.Find("downloadImage").gameObject.SetActive(false);
    				
                    string[] assetName = asset.GetAllAssetNames();
                    
                    // Only the first asset in the bundle is created as the model.
                    GameObject model = GameObject.Instantiate(asset.LoadAsset<GameObject>(assetName[0]));

                    DontDestroyOnLoad(model);

                    model.name = pendantCache[0];

                    AddControl(model, pendant);

                    model.transform.parent = modelRoot.transform;
                    // Puts the model 7 units in front of modelRoot's origin.
                    model.transform.localPosition = new Vector3(0, 0, 7);
                    
                    // The angle is "x,y,z" in whole degrees. For example, "10,90,0" gives
                    // (10,90,0). A value with no comma faces the model at (0,180,0).
                    string[] angles = pendant.pendantAngle.Split(',');
                    if(angles.Length == 1)
                    {
                        model.transform.localEulerAngles = new Vector3(0, 180, 0);
                    }
                    else 
                    {
                        model.transform.localEulerAngles = new Vector3(Convert.ToInt32(angles[0]), Convert.ToInt32(angles[1]), Convert.ToInt32(angles[2]));
                    }
                    
                    // A BoxCollider is added when missing, so the listeners added by AddControl
                    // can register taps on the model.
                    if(null == model.GetComponent<BoxCollider>())
                    {
                        model.AddComponent<BoxCollider>();
                    }
                    //更新配置
					Singleton<TxtUtils>.Instance().writeUnit(filepath + "/" + FILENAME, pendantCache[0], "abPath", pendantCache[0] + ".assetbundle");

					Singleton<TxtUtils>.Instance().writeUnit(filepath + "/" + FILENAME, pendantCache[0], "abUrl", pendant.pendantAssetbundle);	

                    // Resets the progress overlay when loading finishes.
                    progress.fillAmount = 0;

			    }, delegate(float progressTemp) {
                    if(null == progress)
                    {
                        return;
                    }
    				// The overlay starts full and empties as progress goes from 0 to 1. For
    				// example, progress 0.25 gives a fill of 0.75.
    				progress.fillAmount = 1 - progressTemp;
    			});
    			assetBundleItem.LoadAssetBundle();
    		}
    		else if(!pendantCache[3].Equals(pendant.pendantAssetbundle))
    		{
    			Image progress = go.transform.Find("progress").GetComponent<Image>();
    			AssetBundleInstance assetBundleItem = Singleton<AssetBundleFactory>.Instance().CreateInstance(assetBundlePath + "/" + pendant.id + ".assetbundle", pendant.pendantAssetbundle, delegate(AssetBundle asset) {

    				if(null == go)
                    {
                        return;
                    }

                    clearChild(modelRoot.transform);

                    go.transform.Find("RedPoint").gameObject.SetActive(false);

                    string[] assetName = asset.GetAllAssetNames();

                    GameObject model = GameObject.Instantiate(asset.LoadAsset<GameObject>(assetName[0]));

                    DontDestroyOnLoad(model);

                    model.name = pendantCache[0];

                    AddControl(model, pendant);

                    model.transform.parent = modelRoot.transform;
                    model.transform.localPosition = new Vector3(0, 0, 7);
                    
                    string[] angles = pendant.pendantAngle.Split(',');
                    if(angles.Length == 1)
                    {
                        model.transform.localEulerAngles = new Vector3(0, 180, 0);
                    }
                    else 
                    {
                        model.transform.localEulerAngles = new Vector3(Convert.ToInt32(angles[0]), Convert.ToInt32(angles[1]), Convert.ToInt32(angles[2]));
                    }
                    
                    if(null == model.GetComponent<BoxCollider>())
                    {
                        model.AddComponent<BoxCollider>();
                    }

                    //更新配置
					Singleton<TxtUtils>.Instance().writeUnit(filepath + "/" + FILENAME, pendantCache[0], "abPath", pendantCache[0] + ".assetbundle");

					Singleton<TxtUtils>.Instance().writeUnit(filepath + "/" + FILENAME, pendantCache[0], "abUrl", pendant.pendantAssetbundle);
					
					progress.fillAmount = 0;
				}, delegate(float progressTemp) {

                    if(null == progress)
                    {
                        return;
                    }
                    
    				progress.fillAmount = 1 - progressTemp;
    			});
    			
    			assetBundleItem.LoadAssetBundle();			
    		}
    		else
    		{
				// The bundle is current: it loads from the stored abPath with no URL and no
				// progress callback.
				AssetBundleInstance assetBundleItem = Singleton<AssetBundleFactory>.Instance().CreateInstance(assetBundlePath + "/" + pendantCache[10], string.Empty, delegate(AssetBundle asset) {
                    clearChild(modelRoot.transform);
                    
                    string[] assetName = asset.GetAllAssetNames();
                    
                    GameObject model = GameObject.Instantiate(asset.LoadAsset<GameObject>(assetName[0]));

                    DontDestroyOnLoad(model);

                    model.name = pendantCache[0];

                    AddControl(model, pendant);

                    model.transform.parent = modelRoot.transform;
                    model.transform.localPosition = new Vector3(0, 0, 7);
                    
                    string[] angles = pendant.pendantAngle.Split(',');
                    if(angles.Length == 1)
                    {
                        model.transform.localEulerAngles = new Vector3(0, 180, 0);
                    }
                    else 
                    {
                        model.transform.localEulerAngles = new Vector3(Convert.ToInt32(angles[0]), Convert.ToInt32(angles[1]), Convert.ToInt32(angles[2]));
                    }
                    
                    if(null == model.GetComponent<BoxCollider>())
                    {
                        model.AddComponent<BoxCollider>();
                    }
								
				}, null);
				
				assetBundleItem.LoadLocalAssetBundle();
			}
            // Set as soon as loading starts, not when the model appears.
            currentPendantName = name;
        }
        catch(Exception e)
        {
            CDebug.LOG("click pendant exception: " + e);
        }
	}

    /// <summary>
    /// Retries the click only while the first theme toggle is on.
    /// </summary>
    IEnumerator lateClickPendantItem(GameObject go)
    {
        yield return new WaitForSeconds(1f);
        if(ThemeGrid.GetChild(0).GetComponent<UIToggle>().isOn)
        {
            onClickPendantItem(go);
        }
    }
	
	/// <summary>
	/// Ons the click theme.
	/// </summary>
	/// <param name="go">Go.</param>
	void onClickTheme(GameObject go)
	{
        // Keeps Item0 and removes every other pendant item before the grid is rebuilt for the new
        // theme.
        clearChildWithoutOne(Grid, Grid.Find("Item0"));

		// The theme key is read back from the item's label, which AddTheme set to the key.
		string theme = go.transform.Find ("Text").GetComponent<Text> ().text;

        currentTheme = theme;

        ShowItemByTheme(theme);
	}
	
	/// <summary>
	/// Clears the child.
	/// </summary>
	/// <param name="parent">Parent.</param>
	void clearChild(Transform parent)
	{
		int count = parent.childCount;
		for(int i = 0; i < count; i++)
		{
			DestroyImmediate(parent.GetChild(0).gameObject);
		}
	}

    /// <summary>
    /// Steps index past the kept child, so after it, later children are taken from index 1. If one
    /// is null, every child is destroyed.
    /// </summary>
    void clearChildWithoutOne(Transform parent, Transform one)
    {
        int index = 0;

        int count = parent.childCount;
        for(int i = 0; i < count; i++)
        {
            Transform child = parent.GetChild(index);

            if(child == one)
            {
                index ++;
                continue;
            }

            DestroyImmediate(parent.GetChild(index).gameObject);
        }
    }

    /// <summary>
    /// Hiding always hides the scroll panel and background. Showing restores them only when isHide
    /// is false.
    /// </summary>
    void showUI(bool show)
    {
        MainPanel.gameObject.SetActive(show);
        
        if (!show)
        {
            ScrollPanel.gameObject.SetActive(false);
            background.gameObject.SetActive(false);
        }
        else
        {
            ScrollPanel.gameObject.SetActive(!isHide);
            background.gameObject.SetActive(!isHide);
        }
    }

    /// <summary>
    /// When the strip is hidden, the model's touch area is full screen. When the strip shows, it is
    /// half screen. Models given a RedPacketListener in AddControl have no TouchListener, so the
    /// method returns early for them.
    /// </summary>
    void onHideClick(GameObject go)
    {
        isHide = !isHide;
        ScrollPanel.gameObject.SetActive(!isHide);
        background.gameObject.SetActive(!isHide);
        TouchListener touchListener = modelRoot.transform.childCount > 0 ? modelRoot.transform.GetChild(0).GetComponent<TouchListener>() : null;
        if(null == touchListener)
        {
            return;
        }
        if(isHide)
        {
            touchListener.SetMode(TouchListener.MODE_FULL_SCREEN);
        }
        else
        {
            touchListener.SetMode(TouchListener.MODE_HALF_SCREEN);
        }
    }

    void hideTips()
    {
        transform.Find("MainPanel/tips").gameObject.SetActive(false);
    }

    /// <summary>
    /// Runs refreshOnce now, then calls itself again every 900 seconds (15 minutes).
    /// </summary>
    void refreshPendant()
    {
        refreshOnce();
        Invoke("refreshPendant", 900f);
    }

    void refreshOnce()
    {
        // The callback replaces the whole catalog and rebuilds the theme grid, keeping the current
        // theme selected when it still exists.
        Singleton<YXNet>.Instance().GetPendantInfo(delegate (Dictionary<string, object> dic) {
            currentPendant = dic;
            Dictionary<string, object>.KeyCollection keys = dic.Keys;
            UIUtils.ClearChild(ThemeGrid);
            //添加主题
            foreach(string theme in keys)
            {
                GameObject item = AddTheme(theme);

                if(null == item)
                {
                    continue;
                }

                item.GetComponent<UIToggle>().onClick = onClickTheme;

                if(null != currentTheme && theme.Equals(currentTheme))
                {
                    item.GetComponent<UIToggle>().isOn = true;
                    onClickTheme(item);
                }


                // The item's inner Button also turns the toggle on and loads the theme, so the
                // toggle and the button both select it.
                item.transform.Find("Button").GetComponent<Button>().onClick.AddListener(()=>{
                    item.GetComponent<UIToggle>().isOn = true;
                    onClickTheme(item);
                });
            }

            // With no theme chosen yet, the first theme is selected.
            if(string.IsNullOrEmpty(currentTheme))
            {
                GameObject first = ThemeGrid.GetChild(0).gameObject;

                first.GetComponent<UIToggle>().isOn = true;
                onClickTheme(first);
            }


            resetThemeGrid();
        });
    }

    /// <summary>
    /// The progress bar's finish callback tells the native side to stop recording. The catalog
    /// refresh runs half a second after the bar opens.
    /// </summary>
    void StartRecording()
    {
        ProgressBarControl.onFinish callback = () => {
            Singleton<NativeManager>.Instance().SendMessageToNative("StopRecord", null);
        };
        MonoSingleton<GUIManager>.Instance().RequstFirstUI(GUIDefine.GUIEnum.eProgressBar, callback);
        Invoke("refreshOnce", 0.5f);
    }

    /// <summary>
    /// Chooses how the model reacts to the pendant's type. Type "0" plays on any tap. Type "1"
    /// plays only when the secret input matches secretCode. A null or any other type gets a
    /// TouchListener. The secret input shows only for type "1".
    /// </summary>
    void AddControl(GameObject model, PendantModel info)
    {
        if(null == info.type)
        {
            SecretInput.gameObject.SetActive(false);
            model.AddComponent<TouchListener>();
            return;
        }

        if(info.type.Equals("0"))
        {
            SecretInput.gameObject.SetActive(false);

            RedPacketListener listener = model.AddComponent<RedPacketListener>();
            // isClicked is set right after playing.
            listener.onclick = () =>
            {                
                listener.PlayModel();
                listener.isClicked = true;
            };
            
            // When the listener finishes, the reward is requested with the pendant's pid. A
            // non-null URL pauses the movie player and is passed to the native side as
            // "CameraRed".
            listener.onfinish = (result) => { 
                Singleton<YXNet>.Instance().GrantHB(info.pid, "3", (url) => {
                    CDebug.LOG("有返回值 url" + url);
                    if(url != null)
                    {
                        MonoSingleton<MovieManager>.Instance().mpc.Pause();

                        CDebug.LOG("调用了原生打开 webview 的控件 ");
                        Dictionary<string, string> dic = new Dictionary<string, string>();

                        dic.Add("url", url);
                        Singleton<NativeManager>.Instance().SendMessageToNative("CameraRed", dic);
                    }
                });
            };
        }
        else if(info.type.Equals("1"))
        {
            SecretInput.gameObject.SetActive(true);
            
            SecretInput.GetComponent<InputField>().text = string.Empty;

            RedPacketListener listener = model.AddComponent<RedPacketListener>();
            listener.onclick = () =>
            {                
                string msg = SecretInput.GetComponent<InputField>().text;
                // A wrong code clears the input so the user can try again.
                if(msg.Equals(info.secretCode))
                {
                    listener.PlayModel();
                    listener.isClicked = true;
                }
                else
                {
                    Debug.Log("密令错误");
                    SecretInput.GetComponent<InputField>().text = string.Empty;
                }
            };
            
            listener.onfinish = (result) => { 
                Singleton<YXNet>.Instance().GrantHB(info.pid, "3", (url) => {
                    CDebug.LOG("有返回值 url" + url);
                    if(url != null)
                    {
                        MonoSingleton<MovieManager>.Instance().mpc.Pause();
                        CDebug.LOG("调用了原生打开 webview 的控件 ");
                        Dictionary<string, string> dic = new Dictionary<string, string>();

                        dic.Add("url", url);
                        Singleton<NativeManager>.Instance().SendMessageToNative("CameraRed", dic);
                    }
                });
            };
        }
        else
        {
            SecretInput.gameObject.SetActive(false);

            model.AddComponent<TouchListener>();
        }
    }

    /// <summary>
    /// Waits two seconds, then sends the full path of a screenshot file in persistentDataPath to
    /// the native side.
    /// </summary>
    IEnumerator ShareScreenShot(string screenshot)
    {
        yield return new WaitForSeconds(2f);
        Dictionary<string, string> body = new Dictionary<string, string>();
        body.Add("filename", Application.persistentDataPath + "/" + screenshot);
        Singleton<NativeManager>.Instance().SendMessageToNative("CameraShot", body);
    }

    void Update()
    {
        // Escape is what Unity reports for the Android back key. The native side handles it.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            Singleton<NativeManager>.Instance().clickBackBTN();
        }
    }

}
