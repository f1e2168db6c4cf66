/*
 * Provides an abstract base for UI panels, with empty virtual lifecycle hooks for subclasses to
 * override, child lookup by exact name, and helpers that wire buttons, labels and RawImage
 * textures. The texture helpers share two static dictionaries owned by UIManager and keyed by URL:
 * a persistent cache for a few named views and a temporary cache for the rest. AddTexutre reads
 * only the persistent cache, and AddTextureToMemoryCache decides which cache a texture joins.
 * ClearTextureMemeory runs from OnOpen, ReOpen and OnRemove, and destroys and empties each cache
 * once it grows past its limit. BindPersistViewContainer keeps a list of view names from the
 * inspector, with each name stored once.
 */
using UnityEngine;
using Horizon;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using Valsania.Talent;

[RequireComponent (typeof(SQUIPanel))]
public abstract class BaseView : MonoBehaviour
{
    /// <summary>
    /// Shared placeholder texture that AddTexutre puts on a RawImage when isDestroy is true, before
    /// any cached texture replaces it.
    /// </summary>
    public static Texture _basebar_bg;
	public bool isPopView = false;

    /// <summary>
    /// Set by RegisterAction from the notification manager's UI register, and left unchanged when
    /// no manager exists.
    /// </summary>
    protected BaseViewAction _ViewAction;
    public ViewInfo _currentViewInfo;
	public bool _isUnloadOnClose = false;
    private List<RawImage> _viewHttpTextures;
	#region IComponent implementation

    /// <summary>
    /// Reads and writes the public _currentViewInfo field directly, so both names always hold the
    /// same value.
    /// </summary>
    public ViewInfo CurrentViewOnfo { get { return _currentViewInfo; } set { _currentViewInfo = value; } }
    public virtual void Init (bool isAnimShow = true, bool isShowBlock = true, string actionName = null)
	{
	}

    public virtual void ViewBind()
    {

    }

	#endregion

	/// <summary>
	/// Registers this view under actionName and keeps the returned action. When Main has no
	/// notification manager yet, it returns quietly and _ViewAction keeps its previous value.
	/// </summary>
	public void RegisterAction (string actionName)
	{
		if (Main.GetNotificationManager () == null)
			return;
		_ViewAction = Main.GetNotificationManager ().UIRegister.RegisterViewComponent (actionName, this);
	}
    public void Awake()
    {

    }

    public void LateUpdate()
    {
        

    }
 
    public void Start()
    {

    }

    public void OnEnable ()
	{
	}

	/// <summary>
	/// Moves the object onto the NoRender layer through Util.SetLayerRecursive, then yields null
	/// twice, so a coroutine that waits on this resumes two frames later. The layer is not restored
	/// here.
	/// </summary>
	public IEnumerator WaitForFirstFrame ()
	{
		Util.SetLayerRecursive (gameObject, LayerMask.NameToLayer ("NoRender"));

		yield return null;

		yield return null;
	}
    /// <summary>
    /// 当第一次创建View时触发，创建一次
    /// </summary>
    public virtual void OnCreateView()
    {

    }
    /// <summary>
    /// 每当界面打开后会触发，可以打开多次
    /// </summary>
    public virtual void OnOpen()
    {
        // The base OnOpen trims the shared texture caches, so an override that skips base.OnOpen
        // also skips that trimming.
        ClearTextureMemeory();
    }
    /// <summary>
    /// 当界面重新打开时会触发，打开多次，创建一次
    /// </summary>
    public virtual void ReOpen()
    {
        ClearTextureMemeory();
        
    }
    /// <summary>
    /// 打开动画开始时触发
    /// </summary>
    public virtual void OnOpenAnimStart()
    {


    }
    /// <summary>
    /// 打开动画结束时触发
    /// </summary>
    public virtual void OnOpenAnimEnd()
    {


    }
    /// <summary>
    /// 关闭动画开始时触发
    /// </summary>
    public virtual void OnCloseAnimStart()
    {


    }
    /// <summary>
    /// 关闭动画结束时触发
    /// </summary>
    public virtual void OnCloseAnimEnd()
    {


    }
   /// <summary>
   /// 关闭是否触发
    /// </summary>
    public virtual void OnClose()
    {
    }
    /// <summary>
    /// 同一关闭后，是否还存在
    /// </summary>
    public virtual void OnRemove()
    {
        ClearTextureMemeory();
       
    }
    /// <summary>
    /// 界面是否释放资源
    /// </summary>
    public virtual void OnUnload()
    {

    }
    /// <summary>
    /// 打开View
    /// </summary>
    public virtual void OnOpenView()
    {

    }
    /// <summary>
    /// 关闭View
    /// </summary>
    public virtual void OnCloseView()
    {
        // Destroys the whole GameObject, not just this component, and Unity carries out the
        // destroy at the end of the frame.
        Destroy(this.gameObject);
    }
    /// <summary>
    /// View遮挡关系，层级关系，由上到下。
    /// </summary>
    public void OnGetFocus()
    {
    }
    /// <summary>
    /// View遮挡关系，重叠关系，由下到上，最初的View。
    /// </summary>
    public void OnLostFocus()
    {
        if (this.gameObject != null)
        {
            // Losing focus removes the view in the same way as OnCloseView.
            Destroy(this.gameObject);
        }
    }

    #region Private Method
    #region HttpTexture Method
    /// <summary>
    /// 路径，可能为空，是否需要从网络下载贴图，挂载到控件
    /// </summary>
    public RawImage AddTexture(string rawImageName, GameObject parentObj, string url, Action<Texture> callback = null,
        bool isFromLocal = false, bool isFromCache = false, bool isDestroy = true)
    {
        // Finds the named child under parentObj. When the child or its RawImage is missing, it
        // logs an error and returns null; otherwise it hands the control to AddTexutre.
        RawImage imageControl;
        imageControl = (RawImage)GetChildWight<RawImage>(rawImageName, parentObj);
        if (imageControl == null)
        {
            Debug.LogError("Not contain RawImage Conmponent or not contain control name : " + rawImageName);
            return null;
        }
        AddTexutre(imageControl, url, callback, isFromLocal, isFromCache, isDestroy);
        return imageControl;
    }
    /// <summary>
    /// 路径，可能为空，是否需要从网络下载贴图，挂载到控件
    /// </summary>
    public RawImage AddTexture(GameObject imageObj, string url, Action<Texture> callback = null,
        bool isFromLocal = false, bool isFromCache = false, bool isDestroy = true)
    {
        RawImage imageControl;
        // The RawImage must be on imageObj itself, because no child search is done here.
        imageControl = imageObj.GetComponent<RawImage>();
        if (imageControl == null)
        {
            Debug.LogError("This ( imageObj : " + imageObj.name + ") not contain RawImage, please use RawImage add or instead!");
            return null;
        }
        AddTexutre(imageControl, url, callback, isFromLocal, isFromCache, isDestroy);
        return imageControl;
    }

    /// <summary>
    /// 路径，可能为空，是否需要从网络下载贴图，挂载到控件
    /// </summary>
    public RawImage AddTexutre(RawImage imageControl, string url, Action<Texture> callback = null,
        bool isFromLocal = false, bool isFromCache = false, bool isDestroy = true)
    {
        // isDestroy replaces whatever texture the control held with the shared placeholder.
        if (isDestroy)
        {
            imageControl.texture = _basebar_bg;
        }
        
        // Only the persistent cache is checked. A hit shows the cached texture at once; a miss
        // returns the control still showing the placeholder or its old texture.
        if (UIManager.G_ViewPersistentClearCache.ContainsKey(url))
        {
            imageControl.texture = UIManager.G_ViewPersistentClearCache[url];
            return imageControl;
        }
        
       
        return imageControl;
    }

    public void AddTextureToMemoryCache(string url, Texture tex)
    {
        // Holds the parent's name, or stays empty for a root object. This value decides which
        // cache the texture joins.
        string pNameofPNameBase = string.Empty;

        if (this.transform.parent != null)
        {
            pNameofPNameBase = this.transform.parent.name;
        }

        //由于bannerItem为控件。只能-再次向上两级
        if (this.transform.name == "BannerContentItem")
        {
            BaseView _B = this.transform.parent.GetComponentInParent<BaseView>();

            if (_B != null)
            {
                pNameofPNameBase = _B.transform.parent.name;
            }
        }

        //指定界面的贴图加入持久缓存
        if (this.gameObject.name == "MainDetailsView"
            || pNameofPNameBase == "HomeVideoView"
            || pNameofPNameBase == "HomeMarketView"
            || pNameofPNameBase == "RecommandView")
        {
            //加入当前Url加载贴图缓存
            if (!UIManager.G_ViewPersistentClearCache.ContainsKey(url))
            {
                UIManager.G_ViewPersistentClearCache.Add(url, tex);
            }
        }
        else 
        {
            //加入当次加载图片缓存
            if (!UIManager.G_ViewHttpTexturesTempCache.ContainsKey(url))
            {
                UIManager.G_ViewHttpTexturesTempCache.Add(url, tex);
            }
        }
    }

    //释放每次增加的HttpTexture
	public void ClearTextureMemeory ()
	{
        // A cache is purged only after it passes its limit: more than 70 entries for the
        // persistent cache and more than 50 for the temporary one. For example, at 71 persistent
        // entries every non-null texture is destroyed, the dictionary is emptied and an unload is
        // started; at exactly 70 nothing happens. Any RawImage still showing one of those textures
        // loses it.
        if (UIManager.G_ViewPersistentClearCache.Count > 70)
        {
            foreach (Texture tec in UIManager.G_ViewPersistentClearCache.Values)
            {
                if (tec != null)
                {
                    Destroy(tec);
                }
            }
            UIManager.G_ViewPersistentClearCache.Clear();
            // Resources.UnloadUnusedAssets runs asynchronously, and it is started twice when both
            // caches overflow in the same call.
            Resources.UnloadUnusedAssets();
        }

        if (UIManager.G_ViewHttpTexturesTempCache.Count > 50)
        {
            foreach (Texture tec in UIManager.G_ViewHttpTexturesTempCache.Values)
            {
                if (tec != null)
                {
                    Destroy(tec);
                }
            }
            UIManager.G_ViewHttpTexturesTempCache.Clear();
            Resources.UnloadUnusedAssets();
        }
        // The per-view list is emptied only when it exists; a null list just ends the method.
        if (_viewHttpTextures == null)
			return;

		_viewHttpTextures.Clear ();
	}
    #endregion
    #endregion
    #region Public Method

    #region Children 静态操作方法
    /// <summary>
    /// The three GetChild overloads search by exact name through Util.GetObjectExactMatch. The
    /// overload without a parent searches from this view's own GameObject.
    /// </summary>
    public GameObject GetChild(string controlName, GameObject parent)
    {
        return Util.GetObjectExactMatch(parent, controlName);
    }
    public GameObject GetChild(string controlName, Transform parent)
    {
        return Util.GetObjectExactMatch(parent.gameObject, controlName);
    }
    public GameObject GetChild(string controlName)
    {
        return Util.GetObjectExactMatch(this.gameObject, controlName);
    }

    /// <summary>
    /// Returns default(T), which is null for reference types, when no child has the name. Otherwise
    /// it returns whatever GetComponent&lt;T&gt; gives, and that can also be null.
    /// </summary>
    public T GetChildWight<T>(string controlName, GameObject parent)
    {
        GameObject child = Util.GetObjectExactMatch(parent, controlName);
        if (child == null)
            return default(T);
        return child.GetComponent<T>();
    }
    public T GetChildWight<T>(string controlName, Transform parent)
    {
        GameObject child = Util.GetObjectExactMatch(parent.gameObject, controlName);
        if (child == null)
            return default(T);
        return child.GetComponent<T>();
    }
    public T GetChildWight<T>(string controlName)
    {
        return this.GetChildWight<T>(controlName, this.gameObject);
    }

    /// <summary>
    /// 查找按钮并设置事件
    /// </summary>
    /// <param name="btnObj"></param>
    /// <param name="method"></param>
    /// <param name="btnData"></param>
    public HButton SetBtnClickMethod(GameObject btnObj, Action method, object btnData = null)
    {
        if (btnObj == null)
        {
            Debug.LogError("btnObj is null !");
            return null;
        }
        HButton btn = btnObj.GetComponent<HButton>();
        if (btn == null)
        {
            Debug.LogError("button is null !");
            return null;
        }
        btn.Data = btnData;
        // Removing the old listeners first means a second call replaces the click handler instead
        // of adding another one. btnData is stored on the button but is not passed to method.
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(() =>
        {
            method();
        });
        return btn;
    }

    public HButton SetBtnClickMethod(string buttonName, GameObject parent, Action method, object btnData = null, bool isClear = false)
    {
        // A missing child comes back as null, and the overload below logs it and returns null.
        GameObject btnObj = GetChild(buttonName, parent);
        return SetBtnClickMethod(btnObj, method, btnData);
    }

    public HButton SetBtnClickMethod(string buttonName, GameObject parent, string notifyMessage, object btnData = null)
    {
        GameObject btnObj = GetChild(buttonName, parent);
        return SetBtnClickMethod(btnObj, notifyMessage, btnData);
    }

    public HButton SetBtnClickMethod(GameObject btnObj, string notifyMessage, object btnData = null)
    {
        if (btnObj == null)
        {
            Debug.LogError("btnObj is null !");
            return null;
        }
        HButton btn = btnObj.GetComponent<HButton>();
        if (btn == null)
        {
            Debug.LogError("button is null !");
            return null;
        }
        btn.Data = btnData;
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(() =>
        {
            // The notification carries the btnData captured when the handler was set, not the
            // button's Data at click time.
            Main.GetNotificationManager().SendNotification(notifyMessage, btnData);
        });
        return btn;
    }

    public Text SetLabel(GameObject parentObj, string controlName, string content, int charLimit = -1)
    {
        if (string.IsNullOrEmpty(controlName) || parentObj == null)
        {
            Debug.LogError("labelName or parentObj can't be null or empty");
            return null;
        }
        Text textComponent = GetChildWight<Text>(controlName, parentObj);
        if (textComponent == null)
        {
            Debug.LogError("Dont't contain Text Component! " + "parent Name = " + parentObj + ", " + "controlName :" + controlName);
            return null;
        }

        // The default charLimit of -1 turns the limit off. A longer string is cut to charLimit
        // characters and gets ".." added; for example, "HelloWorld" with a limit of 5 becomes
        // "Hello..", which is seven characters.
        if (charLimit != -1 && content != null && content.Length > charLimit)
        {
            content = content.Substring(0, Mathf.Clamp(content.Length, content.Length, charLimit)) + "..";
        }

        // Null content clears the label instead of leaving its old text.
        if (content == null)
        {
            textComponent.text = string.Empty;
        }
        else
        {
            textComponent.text = content;
        }

        return textComponent;
    }

    public HButton SetBFButtonData(GameObject parentObj, string controlName, object data)
    {
        if (string.IsNullOrEmpty(controlName) || parentObj == null)
        {
            Debug.LogError("labelName or parentObj can't be null or empty!");
            return null;
        }
        HButton bFComponent = GetChildWight<HButton>(controlName, parentObj);
        if (bFComponent == null)
        {
            Debug.LogError(" btn Don't contain BFButton Component! ");
            return null;
        }
        bFComponent.Data = data;
        return bFComponent;
    }

    public HButton SetBFButtonData(GameObject obj, object data)
    {
        if (obj == null)
        {
            Debug.LogError("labelName or parentObj can't be null or empty!");
            return null;
        }

        HButton bFComponent = obj.GetComponent<HButton>();
        if (bFComponent == null)
        {
            Debug.LogError(" btn Don't contain BFButton Component! ");
            return null;
        }
        bFComponent.Data = data;
        return bFComponent;
    }

    public void SetImageState(GameObject obj, bool isTrue)
    {
        if (obj == null)
            return;
        // MaskableGraphic covers Image, RawImage and Text. The recursion stops at any object
        // without one, so objects below it keep their state.
        MaskableGraphic img = obj.GetComponent<MaskableGraphic>();
        if (img == null)
        {
            return;
        }

        img.enabled = isTrue;
        foreach (Transform child in obj.transform)
        {
            SetImageState(child.gameObject, isTrue);
        }
    }
    #endregion

    #endregion

    public static System.Object lockObj = new System.Object();
}
[Serializable]
public class BindViewInfo
{
    public string viewName;
    public bool isBackShow;
}
[RequireComponent (typeof(SQUIPanel))]
public class BindPersistViewContainer : MonoBehaviour
{
	public BindViewInfo[] bindPersistentViews;//绑定保持在前端的不被清理掉的界面

    private bool _IsInit;

    /// <summary>
    /// Filled by Init from bindPersistentViews and by AddBindView calls, with each name stored at
    /// most once.
    /// </summary>
    private List<BindViewInfo> _bindPersistentViewList = new List<BindViewInfo>();

   
    public List<BindViewInfo> BindPersistentViewList
    {
        get { return this._bindPersistentViewList; }
    }

    public      void Init()
    {
        // _IsInit makes Init run only once, so later changes to the inspector array are not picked
        // up.
        if (_IsInit) return;
        _IsInit = true;
        if (bindPersistentViews != null)
        {
            for (int i = 0; i < bindPersistentViews.Length; i++)
            {
                this.AddBindView(bindPersistentViews[i]);
            }
        }
    }

    public bool IsContainView(string viewName)
    {
        if (_bindPersistentViewList == null)
            return false;

        // Linear search by exact view name.
        for (int i = 0; i < _bindPersistentViewList.Count; i++)
        {
            if (_bindPersistentViewList[i].viewName == viewName)
                return true;
        }
        return false;
    }

    public void AddBindView(BindViewInfo otherView)
    {
        // Entries that name this GameObject itself, or that have a null or empty name, are
        // ignored. Names already in the list are skipped as well.
        if (otherView.viewName == this.gameObject.name || string.IsNullOrEmpty(otherView.viewName))
            return;

        bool isContain = false;

        for (int i = 0; i < this._bindPersistentViewList.Count; i++)
        {
            BindViewInfo view = this._bindPersistentViewList[i];
            if (view.viewName == otherView.viewName)
            {
                isContain = true;
                break;
            }
        }

        if (!isContain)
        {
            this._bindPersistentViewList.Add(otherView);
        }
    }
}
