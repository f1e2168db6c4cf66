/*
 * Central UI controller that holds a stack of full-screen views and a stack of popups, plus
 * registries of persistent and section views shown alongside them. CreateView turns a name into a
 * live object under the canvas root. It reuses an inactive closed instance, or instantiates a
 * pooled template found in the scene or in Resources/UI on a miss. Opening pushes a ViewInfo,
 * animates the previous top out and the new view in, shows its bound views and resends its stored
 * notifications. Closing pops an entry and animates it out; ViewCloseBack then destroys the object
 * or keeps it for reuse.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Horizon;
using Horizon.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour, IBaseEventAction
{
    private GameObject _CanvasRoot;
    private Transform _FrontCanvas;
    private GameObject _MainCanvas;
    private GameObject _UI_Root;
    private GameObject _loadingUI;
    private Camera _uiCamera;
    private Transform _leftTrans;
    private Transform _rightTrans;

    #region 静态变量
    /// <summary>
    /// Shared counter for ViewInfo.viewId across every ViewInfo; the ViewInfo constructor resets it
    /// to 0 when it reaches int.MaxValue.
    /// </summary>
    public static int viewIdTicks = 0;
    public static Dictionary<string, Texture> G_ViewHttpTexturesTempCache = new Dictionary<string, Texture>();
    public static Dictionary<string, Texture> G_ViewPersistentClearCache = new Dictionary<string, Texture>();
    #endregion

    #region 开发者编写
    private Horizon.Collections.Stack<ViewInfo> _views = new Horizon.Collections.Stack<ViewInfo>(); //主界面view栈队列


    //子界面栈队列
    private Horizon.Collections.Stack<ViewInfo> _popups = new Horizon.Collections.Stack<ViewInfo>(); //弹出界面栈队列

    /// <summary>
    /// Keyed by the requested view name; an entry means the view is registered, not necessarily
    /// that it is shown.
    /// </summary>
    private Dictionary<string, ViewInfo> _persistentDict = new Dictionary<string, ViewInfo>(); //持久弹框需要传递task信息

    /// <summary>
    /// Same keying as _persistentDict, for views placed inside another view's GameObject.
    /// </summary>
    private Dictionary<string, ViewInfo> _sectionDict = new Dictionary<string, ViewInfo>();   //局部弹框需要传递task信息

    /// <summary>
    /// Templates keyed by GameObject name, which for a path request is its last segment; CreateView
    /// instantiates copies from these.
    /// </summary>
    private Dictionary<string, GameObject> _allSceneViewsOriginPool = new Dictionary<string, GameObject>(); //全场景流水资源池
    public Dictionary<string, GameObject> AllSceneViewsOriginPool { get; set; }

    /// <summary>
    /// Closed instances kept by ViewCloseBack when the view is not unloaded on close; CreateView
    /// takes one back when it is inactive and its name equals the requested name.
    /// </summary>
    private List<GameObject> _closeViewObjCachePoolList = new List<GameObject>();
    public List<GameObject> CloseViewObjCachePoolList { get; set; }

    //testProps Start

    private List<string> _tempDictViewsName = new List<string>();
    //testProps End

    public bool HasViewOpen
    {
        // True while any full-screen view is stacked; popups are not counted.
        get { return _views.Count > 0; }
    }

    public Camera UICamera
    {
        get { return _uiCamera; }
    }

    /// <summary>
    /// Matches viewName exactly and is null-safe on both sides; ViewCloseBack uses it to decide
    /// whether a closed view is still referenced.
    /// </summary>
    public bool CheckViewExist(string name)
    {
        if (name == null)
            return false;
        for (int i = 0; i < _views.Count; i++)
        {
            if (_views[i].viewName != null && _views[i].viewName.Equals(name))
            {
                return true;
            }
        }
        return false;
    }
    public bool CheckPersistViewExist(string name)
    {
        if (_persistentDict.ContainsKey(name))
        {
            return true;
        }
        return false;
    }
    public bool CheckSectionViewExist(string name)
    {
        if (_sectionDict.ContainsKey(name))
        {
            return true;
        }
        return false;
    }
    public bool HasPopupOpen
    {
        get { return _popups.Count > 0; }
    }

    /// <summary>
    /// UIMainRoot, UICamera, NGUI Root, and LeftPos and RightPos under MainCanvas must exist in the
    /// scene. The manager and the NGUI root then survive scene loads.
    /// </summary>
    void Awake()
    {
        SetUIRootAdapter();
        var mainRoot = GameObject.Find("UIMainRoot");
        _CanvasRoot = Util.GetObjectExactMatch(mainRoot, "MainCanvas/Root");
        _FrontCanvas = mainRoot.transform.Find("FrontCanvas");
        if (_FrontCanvas != null) _FrontCanvas.gameObject.SetActive(true);
        _MainCanvas = Util.GetObjectExactMatch(mainRoot, "MainCanvas");
        _UI_Root = GameObject.Find("NGUI Root");

        _uiCamera = GameObject.Find("UICamera").GetComponent<Camera>();
        _leftTrans = Util.GetObjectExactMatch(_MainCanvas, "LeftPos").transform;
        _rightTrans = Util.GetObjectExactMatch(_MainCanvas, "RightPos").transform;

        DontDestroyOnLoad(gameObject);
        DontDestroyOnLoad(_UI_Root);
    }

    /// <summary>
    /// 增加对象到_MainCanvas下边
    /// </summary>
    /// <param name="obj"></param>
    public void AddObjToMainCanvas(GameObject obj, float scale)
    {
        RectTransform mainTrans = obj.GetComponent<RectTransform>();
        // With worldPositionStays false, the object keeps its local position, rotation and scale
        // values under the new parent; the scale is then overwritten.
        mainTrans.SetParent(_MainCanvas.transform, false);
        obj.transform.localScale = Vector3.one * scale;
    }

    void Start()
    {
        Init();
    }

    public void ReInit()
    {
        // Awake runs again to re-find the scene roots. The view and popup stacks, the persistent
        // registry and the template pool are then emptied, without closing or destroying anything.
        Awake();
        _views.Clear();
        _popups.Clear();
        _persistentDict.Clear();
        _allSceneViewsOriginPool.Clear();
    }

    /// <summary>
    /// //初始化UI通知
    /// </summary>
    public void Init()
    {
        ListNotificationString();
    }

    /// <summary>
    /// 处理通知的和界面数据绑定的事件
    /// </summary>
    /// <param name="notification"></param>
    public void HandleNotification(NotificationData notification)
    {
    }

    public List<string> ListNotificationString()
    {
        return null;
    }

    /// <summary>
    /// Pushes without creating or animating anything; the caller supplies a ready ViewInfo.
    /// </summary>
    public void AddStackViewInfo(ViewInfo info)
    {
        _views.Push(info);
    }

    /// <summary>
    /// Get the view on UI stack top
    /// If _views.Count == 0 return null
    /// </summary>
    /// <returns>top view</returns>
    public ViewInfo GetTopStackView()
    {
        if (_views.Count > 0)
            return _views.Peek();
        return null;
    }

    /// <summary>
    /// 获取当前最上层界面，用于埋点
    /// </summary>
    /// <returns></returns>
    public int GetTopViewId()
    {
        var view = GetTopStackView();
        if (view == null)
        {
            // -1 means no view is on the stack.
            return -1;
        }
        return view.viewId;
    }

    #region 场景流水资源池方法
    /// <summary>
    /// 移除缓存VIEW
    /// </summary>
    /// <param name="name">prefab name</param>
    private void RemoveView(string name)
    {
        if (_allSceneViewsOriginPool.ContainsKey(name))
        {
            _allSceneViewsOriginPool.Remove(name);
        }
    }
    /// <summary>
    /// Returns null when the name is already a pool key. Otherwise it looks for an active scene
    /// object of that name, then for Resources/UI/&lt;name&gt;, and pools whichever is found.
    /// </summary>
    public GameObject CacheView(string name)
    {
        if (_CanvasRoot != null)
        {
            if (!_allSceneViewsOriginPool.ContainsKey(name))
            {
                GameObject go = GameObject.Find(name);
                if (go == null)
                {
                    go = Resources.Load("UI/" + name) as GameObject;
                }
                // The GameObject overload logs a warning and returns null when neither lookup
                // found anything.
                return CacheView(go);
            }
        }
        return null;
    }
    public GameObject CacheView(GameObject prefab)
    {
        if (_CanvasRoot == null || prefab == null)
        {
            Debug.LogWarning("_uiRootPanel or prefab is null");
            return null;
        }

        // A pooled template that has been destroyed compares equal to null under Unity's object
        // equality, so the stale entry is dropped and replaced.
        if (_allSceneViewsOriginPool.ContainsKey(prefab.name) && _allSceneViewsOriginPool[prefab.name] == null)
        {
            _allSceneViewsOriginPool.Remove(prefab.name);
        }
        if (!_allSceneViewsOriginPool.ContainsKey(prefab.name))
        {
            // The key is the prefab's own name, not the requested path. CreateView looks the pool
            // up by the last segment of the requested name, which matches this key.
            _allSceneViewsOriginPool.Add(prefab.name, prefab);
        }
        // Returns the pooled entry, which is the earlier template when one was already registered
        // under this name.
        return _allSceneViewsOriginPool[prefab.name];
    }

    /// <summary>
    /// Creates the view through CreateView and deactivates it at once, but only when the name is
    /// not a pool key yet.
    /// </summary>
    public void CacheViewWithActiveFasle(string name)
    {
        if (!_allSceneViewsOriginPool.ContainsKey(name))
        {
            GameObject go = CreateView(name);
            if (go != null)
            {
                go.SetActive(false);
            }
        }
    }

    private GameObject CreateView(string name, bool isSectionView = false)
    {
        if (name == null)
            return null;

        if (_CanvasRoot != null)
        {
            GameObject viewObj = null;
            string viewObjName = name;

            // For a path like "Folder/SomeView", only the last segment is used for the hierarchy
            // lookup and as the final object name. The last segment is also used as the pool key.
            if (name.Contains("/"))
            {
                // Example: 'Shop/ShopView' gives viewObjName 'ShopView', which is used for the
                // hierarchy search, the pool key and the final object name.
                string[] viewObjNames = name.Split('/');
                viewObjName = viewObjNames[viewObjNames.Length - 1];
                viewObj = Util.GetObjectExactMatch(_CanvasRoot, viewObjName);
            }
            else
            {
                viewObj = Util.GetObjectExactMatch(_CanvasRoot, name);
            }

            // An object already active under the canvas root is not reused. An inactive match
            // found in the hierarchy is reused as is.
            if (viewObj != null && viewObj.activeInHierarchy)
            {
                SQUIPanel viewPanel = viewObj.GetComponent<SQUIPanel>();
                viewObj = null;
            }

            // An inactive closed instance whose name equals the requested name takes precedence,
            // and is removed from the cache when taken.
            for (int i = 0; i < _closeViewObjCachePoolList.Count; i++)
            {
                if (_closeViewObjCachePoolList[i].activeInHierarchy == false && _closeViewObjCachePoolList[i].name == name)
                {
                    viewObj = _closeViewObjCachePoolList[i];
                    viewObj.SetActive(true);
                    _closeViewObjCachePoolList.RemoveAt(i);
                    break;
                }
            }

            if (viewObj == null)
            {
                // Each open of a name without a reusable instance instantiates a new copy of the
                // pooled template.
                if (_allSceneViewsOriginPool.ContainsKey(viewObjName))
                {
                    viewObj = Instantiate(_allSceneViewsOriginPool[viewObjName]) as GameObject;
                }
                else
                {
                    // On a pool miss, CacheView registers the template under the last path
                    // segment, and the instantiate below reads the pool by that same key. For a
                    // bare name it equals the full name.
                    viewObj = CacheView(viewObjName);
                    if (viewObj == null)
                    {
                        Debug.LogError("Create ViewName : " + name + "is not exist in Hierarchy or Bundle, or Resources/UI !");
                        return null;
                    }
                    viewObj = Instantiate(_allSceneViewsOriginPool[viewObjName]) as GameObject;
                }
            }

            if (viewObj == null)
            {
                Debug.LogError("Create ViewName : " + name + "is not exist in Hierarchy or Bundle, or Resources/UI !");
                return null;
            }
            // Renaming to the last segment keeps the object name equal to the pool key; IsViewShow
            // and OpenStackInternal compare against this name.
            viewObj.name = viewObjName;
            if (!viewObj.activeInHierarchy)
                viewObj.SetActive(true);

            // The view is parented under the canvas root and made the last sibling, so it draws
            // above its siblings; the loading and downloading views are then moved above it again.
            viewObj.GetComponent<RectTransform>().SetParent(_CanvasRoot.GetComponent<RectTransform>(), false);
            viewObj.transform.SetAsLastSibling();

            if (_loadingUI != null && _loadingUI.activeInHierarchy)
            {
                _loadingUI.transform.SetAsLastSibling();
            }

            // IsPersistentViewShow only checks registration, so the downloading view is moved
            // whenever it is registered.
            if (IsPersistentViewShow("DownloadingView"))
            {
                GameObject downloadUI = GetPersistentView("DownloadingView");
                downloadUI.transform.SetAsLastSibling();
            }

            BaseView viewObject = viewObj.GetComponent<BaseView>();

            if (viewObj != null)
            {
                // Init kills any animation left from an earlier use, so a reused instance starts
                // with no running sequences.
                viewObj.GetComponent<SQUIPanel>().Init();
            }
            if (viewObject != null)
            {
                // OnCreateView and ViewBind run every time an object is handed out, including
                // reused instances.
                viewObject.OnCreateView();
                viewObject.ViewBind();
            }
            else
            {
                Debug.LogError("viewObj : '" + name + "' not contain BaseView Script");
            }
            return viewObj;
        }
        return null;
    }


    public void SetUIRootAdapter()
    {
    }

    IEnumerator StartTestView()
    {
        yield return null;
    }
    #endregion


    #region 公共方法
    /// <summary>
    /// Show the section panel view population.
    /// </summary>
    public GameObject ShowSectionView(GameObject sectionParent, string name)
    {
        // Registers the view on first use; a name that cannot be created stays unregistered and is
        // logged.
        if (!_sectionDict.ContainsKey(name))
        {
            AddSectionView(name);
        }

        if (!_sectionDict.ContainsKey(name))
        {
            Debug.LogError(name + " not contain BFUIPanel");
        }

        ViewInfo info = _sectionDict[name];

        if (info != null && info.viewPanel != null)
        {
            BaseView baseView = info.viewPanel.gameObject.GetComponent<BaseView>();
            if (!info.viewPanel.IsShow)
            {

                // Finishes a still-running close animation at once, before the view is reactivated
                // and opened again.
                if (info.viewPanel.bringBackSequence != null && info.viewPanel.bringBackSequence.IsPlaying())
                {
                    info.viewPanel.bringBackSequence.Complete(false);
                }
                if (!info.viewPanel.gameObject.activeInHierarchy)
                    info.viewPanel.gameObject.SetActive(true);

                // The open animation starts after the panel's _ShowViewDelay. OnOpen is called
                // right after the animation is started; OnOpenAnimStart and OnOpenAnimEnd come
                // from the sequence callbacks.
                info.viewPanel.PlayBringIn(info.viewPanel._ShowViewDelay, () =>
                {
                    if (baseView != null)
                    {
                        baseView.OnOpenAnimStart();
                    }
                }, () =>
                {
                    if (baseView != null)
                    {
                        baseView.OnOpenAnimEnd();
                    }
                });
                if (baseView != null)
                {
                    baseView.OnOpen();
                }
            }
            else
            {
                if (baseView != null)
                {
                    // A section already marked shown is not animated again; it only gets ReOpen.
                    baseView.ReOpen();
                }
            }
        }
        else
        {
            Debug.LogError("info != null && info.viewPanel != null && !info.viewPanel.IsShow -- " + name);
        }
        // Reparenting keeps the local layout values and puts the section last among the parent's
        // children, so it draws on top of them.
        info.viewPanel.gameObject.GetComponent<RectTransform>().SetParent(sectionParent.transform, false);
        info.viewPanel.transform.SetAsLastSibling();
        return info.viewPanel.gameObject;
    }
    private GameObject AddSectionView(string name)
    {
        if (!_sectionDict.ContainsKey(name))
        {
            GameObject viewObj = CreateView(name, true);
            if (viewObj == null)
            {
                Debug.LogError("viewObj is null : " + viewObj);
                return null;
            }

            SQUIPanel viewPanel = viewObj.GetComponent<SQUIPanel>();
            if (viewPanel == null)
            {
                Debug.LogError("viewPanel name : " + name + " need BFUIPanel Script!");
                return null;
            }
            // The entry keeps the full requested name, while the GameObject carries only the last
            // path segment.
            var info = new ViewInfo() { viewName = name, viewPanel = viewPanel };
            _sectionDict.Add(name, info);
            return viewObj;
        }
        else
        {
            return _sectionDict[name].viewPanel.gameObject;
        }
    }
    /// <summary>
    /// A registered but hidden section stays registered. A shown one is removed at once, before its
    /// close animation ends, so ViewCloseBack then calls OnRemove for it.
    /// </summary>
    public void HideSectionView(string name)
    {
        if (_sectionDict.ContainsKey(name))
        {
            ViewInfo info = _sectionDict[name];
            if (!info.viewPanel.IsShow)
                return;

            if (info.viewPanel != null)
            {
                ViewBringCloseBack(info);
            }
            else
            {
                Debug.LogError("_sectionDict not contain : " + name);
            }
            _sectionDict.Remove(name);
        }
    }
    /// <summary>
    /// Plays the close animation and, when it ends, moves the object back under the canvas root,
    /// but leaves the registry alone. Returns the name for the caller to remove, or empty when the
    /// section was not shown.
    /// </summary>
    private string HideSectionViewWithoutRemove(string name)
    {
        if (_sectionDict.ContainsKey(name))
        {
            ViewInfo info = _sectionDict[name];
            if (!info.viewPanel.IsShow)
                return string.Empty;

            GameObject sectionView = info.viewObj;
            if (info.viewPanel != null)
            {
                ViewBringCloseBack(info, delegate ()
                {
                    sectionView.GetComponent<RectTransform>().SetParent(_CanvasRoot.transform, false);
                });
            }
            else
            {
                Debug.LogError("_sectionDict not contain : " + name);
            }
        }
        return name;
    }
    public void RemoveSectionView(string name)
    {
        if (_sectionDict.ContainsKey(name))
        {
            _sectionDict.Remove(name);
        }
    }
    /// <summary>
    /// True for any registered name, whether or not the section is currently shown.
    /// </summary>
    public bool IsSectionViewShow(string name)
    {
        if (!_sectionDict.ContainsKey(name))
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Only forgets the registrations; objects and animations are left as they are.
    /// </summary>
    public void ClearSectionView()
    {
        _sectionDict.Clear();
    }

    /// <summary>
    /// Shows the mutex section view.
    /// </summary>
    /// <param name="showName">Show name.</param>
    /// <param name="mutexName">Mutex name.</param>
    /// <param name="bindViewNameIfhas">Bind view name ifhas.</param>
    public void ShowMutexSectionView(string showName, string mutexName, string bindViewNameIfhas)
    {
        SQUIPanel showParentPanel = null;
        // When the section is already registered, nothing is shown or hidden; the top view only
        // gets a new id when this section sits under it.
        if (_sectionDict.ContainsKey(showName))
        {
            var info = _sectionDict[showName];
            showParentPanel = info.viewObj.transform.parent.GetComponent<SQUIPanel>();
            ViewInfo topStackView = GetTopStackView();
            if (topStackView != null && topStackView.viewPanel == showParentPanel)
            {
                // A new viewId makes GetTopViewId report a change even though the stack itself is
                // unchanged.
                topStackView.ViewIdIncrease();
            }
            return;
        }

        if (_sectionDict.ContainsKey(mutexName))
        {
            var info = _sectionDict[mutexName];
            // The parent panel is taken from the mutex section's current parent, so the new
            // section replaces it in the same container.
            showParentPanel = info.viewObj.transform.parent.GetComponent<SQUIPanel>();
            if (info != null && info.viewPanel.IsShow)
            {
                // HideSectionView also unregisters the mutex section.
                HideSectionView(mutexName);
            }
        }

        if (showParentPanel != null)
        {
            if (showParentPanel.IsShow)
            {
                // Requires a BindSectionViewContainer on the parent panel. Swapping the names in
                // its list means the parent shows the new section, not the mutex one, the next
                // time it opens.
                var sectionContainer = showParentPanel.GetComponent<BindSectionViewContainer>();
                if (sectionContainer._bindTempSectionViewList.Contains(mutexName))
                {
                    sectionContainer._bindTempSectionViewList.Remove(mutexName);
                }

                if (!sectionContainer._bindTempSectionViewList.Contains(showName))
                {
                    sectionContainer._bindTempSectionViewList.Add(showName);
                }

                ViewInfo topStackView = GetTopStackView();
                if (topStackView != null && topStackView.viewPanel == showParentPanel)
                {
                    topStackView.ViewIdIncrease();
                }
                // ShowSectionView reparents the new section under the same parent panel.
                ShowSectionView(showParentPanel.gameObject, showName);
            }
        }
        else
        {
            // With no mutex registered, the section is attached to the top view only when that
            // view's name equals bindViewNameIfhas; a container is added to that view on demand.
            ViewInfo bindView = _views.Peek();
            if (bindView != null && bindView.viewName == bindViewNameIfhas)
            {
                var bindSecContainer = bindView.viewPanel.GetComponent<BindSectionViewContainer>();
                if (bindSecContainer == null)
                {
                    bindSecContainer = bindView.viewPanel.gameObject.AddComponent<BindSectionViewContainer>();
                }

                if (!bindSecContainer._bindTempSectionViewList.Contains(showName))
                {
                    bindSecContainer._bindTempSectionViewList.Add(showName);
                }
                bindView.ViewIdIncrease();
                if (bindSecContainer != null)
                {
                    ShowSectionView(bindView.viewPanel.gameObject, showName);
                }
            }
        }

    }
    /// <summary>
    /// Runs for every non-popup open. It hides the sections the opened view should not keep, drops
    /// them from the registry, then shows each section listed by the view's container under the
    /// view.
    /// </summary>
    private void ShowBindSectionViewPanel(SQUIPanel panel, BindSectionViewContainer bindPanel)
    {

        if (bindPanel != null)
        {

            bindPanel.Init();
        }
        foreach (ViewInfo viewInfo in _sectionDict.Values)
        {

            // With no container, every registered section is hidden.
            if (bindPanel == null)
            {
                string name = HideSectionViewWithoutRemove(viewInfo.viewName);
                if (!string.IsNullOrEmpty(name))
                {
                    _tempDictViewsName.Add(name);
                }

                continue;
            }
            else if (bindPanel != null && !bindPanel.BindSectionViewList.Contains(viewInfo.viewName)
                || !viewInfo.viewPanel._IsKeepSectionView)
            {

                // By operator precedence the condition reads as (not listed) or (panel does not
                // keep section views), so a listed section is still hidden when its
                // _IsKeepSectionView is false.
                string name = HideSectionViewWithoutRemove(viewInfo.viewName);
                if (!string.IsNullOrEmpty(name))
                {
                    _tempDictViewsName.Add(name);
                }
            }

        }
        // Names are collected first and removed afterwards, because the dictionary cannot be
        // changed while its Values are being enumerated.
        for (int i = 0; i < _tempDictViewsName.Count; i++)
        {
            if (_sectionDict.ContainsKey(_tempDictViewsName[i]))
            {
                _sectionDict.Remove(_tempDictViewsName[i]);
            }
        }

        if (bindPanel == null)
        {
            return;
        }
        if (_tempDictViewsName.Count > 0)
        {
            _tempDictViewsName.Clear();
        }

        // Each listed section is shown under the opened view; ShowSectionView creates any that are
        // not registered yet.
        for (int i = 0; i < bindPanel.BindSectionViewList.Count; i++)
        {
            ShowSectionView(panel.gameObject, bindPanel.BindSectionViewList[i]);

        }
    }



    /// <summary>
    /// Shows the persistent view. 持久界面监听管理类
    /// </summary>
    /// <param name="name">View name.</param>
    public GameObject ShowPersistentView(string name, bool isBack = false)
    {
        if (string.IsNullOrEmpty(name))
        {
            Debug.LogError("The name is null ");
            return null;
        }


        if (!_persistentDict.ContainsKey(name))
        {
            AddPersistentView(name, isBack);
        }

        if (!_persistentDict.ContainsKey(name))
        {
            Debug.LogError("Persistent name is not exist in prefab or bundle : " + name);
            return null;
        }

        ViewInfo info = _persistentDict[name];

        if (info != null && info.viewPanel != null)
        {
            BaseView baseView = info.viewPanel.gameObject.GetComponent<BaseView>();
            // Only an unshown persistent view is animated and opened; a shown one only gets
            // ReOpen.
            if (!info.viewPanel.IsShow)
            {
                info.viewPanel.PlayBringIn(info.viewPanel._ShowViewDelay, () =>
                {
                    if (baseView != null)
                    {
                        baseView.OnOpenAnimStart();
                    }
                }, () =>
                {
                    if (baseView != null)
                    {
                        baseView.OnOpenAnimEnd();
                    }
                });
                if (baseView != null)
                {
                    baseView.OnOpen();
                }
            }
            else
            {
                if (baseView != null)
                {
                    baseView.ReOpen();
                }
            }
        }
        else
        {
            Debug.LogError("info != null && info.viewPanel != null && !info.viewPanel.IsShow -- " + name);
        }
        return info.viewPanel.gameObject;
    }

    /// <summary>
    /// isBack moves the object to the first sibling under its parent, so it draws behind the other
    /// views there. This applies both on creation and to an already registered view.
    /// </summary>
    private GameObject AddPersistentView(string name, bool isBack = false)
    {
        if (!_persistentDict.ContainsKey(name))
        {
            GameObject viewObj = CreateView(name);
            if (viewObj == null)
            {
                Debug.LogError("viewObj is null : " + viewObj);
                return null;
            }

            SQUIPanel viewPanel = viewObj.GetComponent<SQUIPanel>();
            if (viewPanel == null)
            {
                Debug.LogError("viewPanel name : " + name + " need SQUIPanel Script!");
                return null;
            }

            var info = new ViewInfo() { viewName = name, viewPanel = viewPanel };

            _persistentDict.Add(name, info);
            if (isBack)
            {
                viewObj.transform.SetAsFirstSibling();
            }
            return viewObj;
        }
        else
        {
            if (_persistentDict[name].viewPanel != null && _persistentDict[name].viewPanel.gameObject != null)
            {
                if (isBack)
                {
                    //bring to back
                    _persistentDict[name].viewPanel.transform.SetAsFirstSibling();
                }
            }
            else
            {
                Debug.LogError("_persistentDict[name].viewPanel == null");
            }
        }
        return _persistentDict[name].viewPanel.gameObject;
    }

    /// <summary>
    /// Like HideSectionViewWithoutRemove, but without reparenting. It returns empty for a hidden
    /// view and the name otherwise, for the caller to remove.
    /// </summary>
    private string HidePersistentViewWithoutRemove(string name)
    {
        if (_persistentDict.ContainsKey(name))
        {
            ViewInfo info = _persistentDict[name];
            if (!info.viewPanel.IsShow)
                return string.Empty;
            if (info.viewPanel != null)
            {
                ViewBringCloseBack(info);
            }
            else
            {
                Debug.LogError("_persistentDict not contain : " + name);
            }
        }
        return name;
    }
    //暂时只有运营活动界面
    public void HidePersistentView(string name)
    {
        // The registration is removed right after the close animation starts, so ViewCloseBack
        // calls OnRemove for this view when the animation ends.
        if (_persistentDict.ContainsKey(name))
        {
            ViewInfo info = _persistentDict[name];
            if (!info.viewPanel.IsShow)
                return;
            if (info.viewPanel != null)
            {
                ViewBringCloseBack(info);
            }
            else
            {
                Debug.LogError("_persistentDict not contain : " + name);
            }
            _persistentDict.Remove(name);
        }
    }

    public void RemovePersistentView(string name)
    {
        if (_persistentDict.ContainsKey(name))
        {
            _persistentDict.Remove(name);
        }
    }
    /// <summary>
    /// The dictionary indexer throws for an unregistered name, so callers check
    /// IsPersistentViewShow first, as CreateView does.
    /// </summary>
    public GameObject GetPersistentView(string name)
    {
        return _persistentDict[name].viewObj;
    }

    /// <summary>
    /// True for any registered name, whether or not the view is currently shown.
    /// </summary>
    public bool IsPersistentViewShow(string name)
    {
        if (!_persistentDict.ContainsKey(name))
        {
            return false;
        }
        return true;
    }
    public void ClearPersistentView()
    {
        _persistentDict.Clear();
    }

    /// <summary>
    /// Persistent counterpart of ShowBindSectionViewPanel. It hides the persistent views the opened
    /// view does not list, except BossHeadView, which is never hidden here. It then shows the
    /// listed views with their back flag.
    /// </summary>
    private void ShowBindViewPanel(BindPersistViewContainer bindPanel)
    {

        if (bindPanel != null)
        {

            bindPanel.Init();
        }
        foreach (ViewInfo viewInfo in _persistentDict.Values)
        {

            if (bindPanel == null && viewInfo.viewName != "BossHeadView")
            {
                string name = HidePersistentViewWithoutRemove(viewInfo.viewName);
                if (!string.IsNullOrEmpty(name))
                {
                    _tempDictViewsName.Add(name);
                }

                continue;
            }
            else if (bindPanel != null && !bindPanel.IsContainView(viewInfo.viewName) && viewInfo.viewName != "BossHeadView")
            {

                string name = HidePersistentViewWithoutRemove(viewInfo.viewName);
                if (!string.IsNullOrEmpty(name))
                {
                    _tempDictViewsName.Add(name);
                }
            }

        }
        // Removed after the loop, for the same enumeration reason as in ShowBindSectionViewPanel.
        for (int i = 0; i < _tempDictViewsName.Count; i++)
        {
            if (_persistentDict.ContainsKey(_tempDictViewsName[i]))
            {
                _persistentDict.Remove(_tempDictViewsName[i]);
            }
        }

        if (bindPanel == null)
        {
            return;
        }
        if (_tempDictViewsName.Count > 0)
        {
            _tempDictViewsName.Clear();
        }

        for (int i = 0; i < bindPanel.BindPersistentViewList.Count; i++)
        {
            ShowPersistentView(bindPanel.BindPersistentViewList[i].viewName, bindPanel.BindPersistentViewList[i].isBackShow);

        }
    }



    /// <summary>
    /// Opens the stack internal.
    /// </summary>
    /// <returns>The stack internal.</returns>
    /// <param name="viewType">0 is view, 1 is popup </param>
    private ViewInfo OpenStackInternal(string name, VIEW_TYPE viewType, string viewTitleName = null, bool keepShowPrevious = false, bool lastViewRemove = false, bool enableBlocker = false)
    {
        // Steps: pick the stack, return early on a repeated open, create the object, hide the
        // previous top, take over any stacked entry of the same name, push, animate, show the
        // bound views, then replay the bind data.
        ViewInfo info = null;
        Horizon.Collections.Stack<ViewInfo> _stacks = null;
        if (viewType == VIEW_TYPE.VIEW)
        {
            _stacks = _views;
        }
        else if (viewType == VIEW_TYPE.POPUP)
        {
            _stacks = _popups;
        }
        else
        {
            Debug.Log("The VIEW_TYPE is not support now! ");
            return null;
        }

        if (_stacks.Count > 0)
        {
            var peekView = _stacks.Peek();
            // Opening a name that is already on top of the chosen stack and shown returns its
            // entry without creating anything, so a repeated confirmation call reconfigures the
            // dialog that is already open.
            if (peekView != null && peekView.viewName != null && peekView.viewName == name && peekView.viewPanel.IsShow)
            {
                return peekView;
            }
        }
        Debug.Log("OpenView(" + name + ", " + keepShowPrevious + ")");
        // The object is created before anything is pushed; a failure is handled by the else branch
        // at the end.
        GameObject viewObj = CreateView(name);

        if (viewObj != null)
        {
            SQUIPanel viewPanel = viewObj.GetComponent<SQUIPanel>();
            //1、
            if (!string.IsNullOrEmpty(viewTitleName))
            {
                viewPanel.SetViewName(viewTitleName);
            }

            //2、
            if (!keepShowPrevious && _stacks.Count > 0)
            {
                // Unless keepShowPrevious is set, the old top plays its close animation when it is
                // a different, active object. It stays on the stack unless lastViewRemove pops it.
                SQUIPanel peekPanel = _stacks.Peek().viewPanel;
                if (peekPanel != null && peekPanel.name != viewObj.name && peekPanel.gameObject != null && peekPanel.gameObject.activeSelf)
                {
                    ViewBringCloseBack(_stacks.Peek());

                }
                if (lastViewRemove)
                {
                    // Pop runs after the old top's close animation has started, so the new entry
                    // replaces it rather than stacking on it.
                    _stacks.Pop();
                }

            }
            // StackToView always searches the view stack, for popups too. If the name is already
            // stacked, it pops every entry above it and the entry itself, and that entry's
            // bind-request list moves to the new entry. Example: with views [Home, Bag, Shop] and
            // Shop on top, opening Bag pops Shop and Bag, then pushes a new Bag entry, leaving
            // [Home, Bag].
            ViewInfo stackInfo = StackToView(name);
            info = new ViewInfo() { viewName = name, viewPanel = viewPanel };
            if (stackInfo != null)
            {
                info.viewBindRequestDataList = stackInfo.viewBindRequestDataList;
            }
            else
            {
                info.viewBindRequestDataList.Clear();
            }
            _stacks.Push(info);

            if (_popups.Count > 0 || _views.Count > 0)
            {

                // With exactly one view on the stack that is not HomeSceneView, the joystick is
                // switched off; this check also runs when a popup is opened.
                if (_views.Count == 1 && _views[0].viewName != "HomeSceneView")
                {

                    Main.GetNotificationManager().SendNotification("SetJoystickActiveState", false);
                }
            }
            //3、Do OnOpen + BringIn
            BaseView baseView = viewPanel.gameObject.GetComponent<BaseView>();
            // A BaseView component is required on the view object; it receives the entry it now
            // belongs to.
            baseView.CurrentViewOnfo = info;

            // A reused object still marked shown is not animated again and only gets ReOpen.
            if (!viewPanel.IsShow)
            {
                viewPanel.PlayBringIn(info.viewPanel._ShowViewDelay, () =>
                {

                    if (baseView != null)
                    {
                        baseView.OnOpenAnimStart();
                    }
                }, () =>
                {
                    if (baseView != null)
                    {
                        baseView.OnOpenAnimEnd();
                    }
                });
                if (baseView != null)
                {
                    baseView.OnOpen();
                }
            }
            else
            {
                if (baseView != null)
                {
                    baseView.ReOpen();
                }
            }

            // Popups leave the persistent and section views as they are; views rebuild both sets
            // from their containers.
            if (viewType != VIEW_TYPE.POPUP)
            {
                BindPersistViewContainer bindPanel = viewPanel.GetComponent<BindPersistViewContainer>();
                ShowBindViewPanel(bindPanel);
                BindSectionViewContainer bindSecPanel = viewPanel.GetComponent<BindSectionViewContainer>();
                ShowBindSectionViewPanel(viewPanel, bindSecPanel);
            }
            //4、绑定相关的数据
            if (stackInfo != null)
            {
                // Replay of stored requests: with vertical data, only entries not marked
                // isMutexVerticalData are sent. Without it, IsRequestDataTimeout returns true, so
                // every entry is sent.
                if (stackInfo._verticalData != null)
                {
                    List<ViewBindRequestData> viewBindDataList = stackInfo.viewBindRequestDataList;
                    if (viewBindDataList != null)
                    {
                        for (int i = 0; i < viewBindDataList.Count; i++)
                        {
                            ViewBindRequestData viewBindData = viewBindDataList[i];
                            if (!viewBindData.isMutexVerticalData)
                            {
                                Main.GetNotificationManager().SendNotification(viewBindData.NotifyMessage, viewBindData.Data);
                            }
                        }
                    }
                }
                else
                {
                    List<ViewBindRequestData> viewBindDataList = stackInfo.viewBindRequestDataList;
                    if (viewBindDataList != null && stackInfo.IsRequestDataTimeout())
                    {
                        for (int i = 0; i < viewBindDataList.Count; i++)
                        {
                            ViewBindRequestData viewBindData = viewBindDataList[i];
                            Debug.LogError("----Bind Data : " + stackInfo.viewName + " ViewBindData - " + viewBindData.NotifyMessage + ", Data-" + viewBindData.Data);
                            Main.GetNotificationManager().SendNotification(viewBindData.NotifyMessage, viewBindData.Data);
                        }
                    }
                }
            }

            viewPanel.UpdateViewName();
        }
        else
        {
            // On a failed create, the top of the chosen stack is popped and its stored requests
            // are sent again, every entry in both cases. With vertical data, the
            // isMutexVerticalData flag only affects logging. Null is returned.
            if (_stacks.Count > 0)
            {
                ViewInfo backViewInfo = _stacks.Peek();
                if (_stacks.Count > 0)
                {
                    _stacks.Pop();
                }
                if (backViewInfo != null)
                {
                    if (backViewInfo._verticalData != null)
                    {
                        List<ViewBindRequestData> viewBindDataList = backViewInfo.viewBindRequestDataList;
                        if (viewBindDataList != null)
                        {
                            for (int i = 0; i < viewBindDataList.Count; i++)
                            {
                                ViewBindRequestData viewBindData = viewBindDataList[i];
                                if (!viewBindData.isMutexVerticalData)
                                {
                                    Debug.LogError("----Bind Data : " + backViewInfo.viewName + " ViewBindData - " + viewBindData.NotifyMessage + ", Data-" + viewBindData.Data);
                                }
                                Main.GetNotificationManager().SendNotification(viewBindData.NotifyMessage, viewBindData.Data);
                            }
                        }
                    }
                    else
                    {
                        List<ViewBindRequestData> viewBindDataList = backViewInfo.viewBindRequestDataList;
                        if (viewBindDataList != null && backViewInfo.IsRequestDataTimeout())
                        {
                            for (int i = 0; i < viewBindDataList.Count; i++)
                            {
                                ViewBindRequestData viewBindData = viewBindDataList[i];
                                Debug.LogError("----Bind Data : " + backViewInfo.viewName + " ViewBindData - " + viewBindData.NotifyMessage + ", Data-" + viewBindData.Data);
                                Main.GetNotificationManager().SendNotification(viewBindData.NotifyMessage, viewBindData.Data);
                            }
                        }
                    }
                }

            }
        }

        // Null only when creation failed or the view type is not supported.
        return info;
    }



    /// <summary>
    /// This method find the view from UI stack
    /// 
    /// If the view find at stack, it will remove until to the view
    /// If not found, do nothing
    /// 
    /// CloseView will call << Stack.Pop >> & << OnOpenView (or OpenPopUp) >>
    /// This method will call << Stack.Pop >> only
    /// </summary>
    /// <param name='name'>
    /// View to stop at
    /// </param>
    /// <param name='containSelf'>
    /// If need to remove self
    /// </param>
    public ViewInfo StackToView(string name, bool containSelf = false)
    {
        // The query only checks that the name is present; nothing is popped when it is missing.
        var findView = from e in _views where e.viewName != null && e.viewName.Equals(name) select e;
        if (findView.Count() <= 0)
            return null;

        ViewInfo topView = null; ;
        while (_views.Count > 0)
        {
            if (_views.Peek().viewName == name)
            {
                topView = _views.Peek();
                // With containSelf true the named entry stays on top; with the default false it is
                // popped too. Either way it is returned.
                if (!containSelf)
                    _views.Pop();

                break;
            }
            else
            {

                topView = _views.Peek();
                _views.Pop();
            }
        }

        return topView;
    }

    // Close top view in certain UI stack
    private void CloseStackInternal(VIEW_TYPE viewType)
    {
        Horizon.Collections.Stack<ViewInfo> _stacks = null;
        if (viewType == VIEW_TYPE.VIEW)
        {
            _stacks = _views;
        }
        else if (viewType == VIEW_TYPE.POPUP)
        {
            _stacks = _popups;
        }
        else
        {
            Debug.LogError("The VIEW_TYPE is not support now! ");
            return;
        }

        if (_stacks.Count > 0)
        {
            SQUIPanel viewPanel = _stacks.Peek().viewPanel;
            ViewInfo bringBackView = _stacks.Peek();
            // The entry is popped before its close animation, so stack queries no longer see it
            // while it animates out.
            _stacks.Pop();
            Debug.LogError("ViewBringCloseBack ");
            ViewBringCloseBack(bringBackView);
        }
        // The joystick is re-enabled when both stacks are empty after this close.
        if (_popups.Count == 0 && _views.Count == 0)
        {
            Main.GetNotificationManager().SendNotification("SetJoystickActiveState", true);
        }
        // Closing a popup never reopens what lies below it.
        if (viewType == VIEW_TYPE.POPUP)
        {
            return;
        }

        if (_stacks.Count > 0)
        {
            ViewInfo view = _stacks.Peek();
            if (viewType == VIEW_TYPE.VIEW)
            {
                // The new top is reopened through OpenView, which replaces its entry with a fresh
                // one carrying the same bind-request list and plays its open animation. If that
                // view is still marked shown, OpenStackInternal returns its entry unchanged.
                OpenView(view.viewName);
            }
        }
        else if (_views.Count > 0)
        {
            ViewInfo view = _views.Peek();
            if (view.viewPanel != null)
            {
                view.viewPanel.UpdateViewName();
            }
        }
        else if (_views.Count == 0)
        {
        }

    }

    //View UI阻挡，不做UI的Blocker界面处理，直接通过是否显示这个View界面判断
    private void UnBlockUiIfNeeded()
    {

    }
    #endregion

    #region 场景view界面方法
    /// <summary>
    /// Open view with name.
    /// </summary>
    /// <param name="name">Name.</param>
    /// <description>
    /// [OpenView(keepShowPrevious : true)], it will keep all previous view show & active
    /// </description>
    public ViewInfo OpenView(string name, string viewTitleName = null, bool keepShowPrevious = false, bool lastViewRemove = false)
    {
        ViewInfo info = OpenStackInternal(name, VIEW_TYPE.VIEW, viewTitleName, keepShowPrevious, lastViewRemove);
        return info;
    }

    public void CloseView()
    {
        Debug.LogError("OnCloseView");
        CloseStackInternal(VIEW_TYPE.VIEW);
    }

    /// <summary>
    /// 不出发红名打开界面机制，直接返回界面处理接受的消息和别的界面显示，适用于NpcDialogView和BossHoldView这类非界面
    /// </summary>
    /// <param name="viewType"></param>
    public void CloseViewWithoutOpen(VIEW_TYPE viewType = VIEW_TYPE.VIEW)
    {
        Horizon.Collections.Stack<ViewInfo> _stacks = null;
        if (viewType == VIEW_TYPE.VIEW)
        {
            _stacks = _views;
        }
        else if (viewType == VIEW_TYPE.POPUP)
        {
            _stacks = _popups;
        }
        else
        {
            Debug.LogError("The VIEW_TYPE is not support now! ");
            return;
        }

        // Starts the close animation and pops the top entry, without reopening the one beneath it
        // and without any joystick notification.
        if (_stacks.Count > 0)
        {
            SQUIPanel viewPanel = _stacks.Peek().viewPanel;
            ViewBringCloseBack(_stacks.Peek());
            _stacks.Pop();
        }
    }

    public void CloseToView(string name)
    {
        Debug.LogError("CloseToView: " + name);
        // Closed entries skip the close animation and are hidden at once. When the named view
        // reaches the top, it is reopened through OpenView. If the name is never found, the whole
        // stack ends up closed.
        while (_views.Count > 0)
        {
            //Contain
            if (_views.Peek().viewName.Equals(name))
            {
                // The named view is reopened, so it gets a new stack entry and replays its stored
                // bind data.
                OpenView(name);
                return;
            }
            ViewInfo view = _views.Pop();
            //CloseView 1 : BringBackAnim
            view.viewPanel.SetShowState(false);
            // SetShowState(false) just before this makes ViewCloseBack deactivate the object at
            // once, since it only deactivates views not marked shown.
            ViewCloseBack(view);
        }
        Debug.LogError("Warning: View " + name + " is not in the view stack!!!!");
    }

    public void CloseAllViews()
    {
        while (_views.Count > 0)
        {
            ViewInfo view = _views.Pop();
            if (view != null && view.viewName != null)
            {
                // The loop stops at the first popped entry whose panel is not shown, leaving any
                // views beneath it on the stack.
                if (!view.viewPanel.IsShow)
                    return;
                if (view.viewPanel != null)
                {
                    ViewBringCloseBack(view);
                }
                else
                {
                    Debug.LogError("_persistentDict not contain : " + this.name);
                }
            }
        }
    }

    public SQUIPanel GetInSceneView(string viewName)
    {
        // Returns the panel of the first entry, in the stack's index order, whose viewName
        // matches.
        for (int i = 0; i < _views.Count; i++)
        {
            if (_views[i].viewName.Equals(viewName))
            {
                return _views[i].viewPanel;
            }
        }
        return null;
    }

    public SQUIPanel GetActiveView()
    {
        if (_views.Count != 0)
            return _views.Peek().viewPanel;
        else
            return null;
    }


    #endregion

    #region 弹出界面popup方法
    /// <summary>
    /// Open view with name.
    /// <param name='keepPrev'>
    /// use bool viewState to set popups bring back anim , current popup can bring back all previous popup;
    /// </param>          
    /// </summary>
    public ViewInfo OpenPopup(string name, string viewTitleName = null, bool keepShowPrevious = false, bool lastViewRemove = false)
    {
        return OpenStackInternal(name, VIEW_TYPE.POPUP, viewTitleName, keepShowPrevious, lastViewRemove);
    }

    public void ClosePopup()
    {
        CloseStackInternal(VIEW_TYPE.POPUP);
        UnBlockUiIfNeeded();
    }

    /// <summary>
    /// use this method can cancel popups same name anim, 
    /// first all popups anim will play bring anim, but closeToView can dependence animState close timely
    /// </summary>
    /// <param name="name"></param>
    public void CloseToPopup(string name)
    {
        Debug.LogError("CloseToView: " + name);
        // Every popup down to and including the named one is closed without animation. If popups
        // remain below it, the named popup is opened again through OpenPopup. If it was the bottom
        // one, the loop ends after closing it and the warning is logged.
        while (_popups.Count > 0)
        {
            ViewInfo view = _popups.Pop();
            //CloseView 1 : BringBackAnim
            ViewCloseBack(view);
            //Contain
            if (view.viewName.Equals(name) && _popups.Count > 0)
            {
                OpenPopup(name);
                UnBlockUiIfNeeded();
                return;
            }
        }
        UnBlockUiIfNeeded();
        Debug.LogError("Warning: View " + name + " is not in the view stack!!!!");
    }

    public void CloseAllPopups()
    {
        while (_popups.Count > 0)
        {
            ViewInfo view = _popups.Pop();

            Debug.LogError("CloseAllPopups : " + view.viewName);
            if (view != null)
            {
                // Marked hidden first, so ViewCloseBack deactivates it straight away instead of
                // waiting for an animation.
                view.viewPanel.SetShowState(false);
                ViewCloseBack(view);
            }
        }
        UnBlockUiIfNeeded();
    }

    public GameObject GetInScenePopup(string popupName)
    {
        for (int i = 0; i < _popups.Count; i++)
        {
            if (_popups[i].viewName.Equals(popupName))
            {
                return _popups[i].viewPanel.gameObject;
            }
        }
        return null;
    }

    public GameObject GetActivePopup()
    {
        if (_popups.Count != 0)
            return _popups.Peek().viewPanel.gameObject;
        else
            return null;

    }

    /// <summary>
    /// Final step of every close. It deactivates the object if it is marked hidden, calls OnClose,
    /// and calls OnRemove only when the name is no longer on the view stack or in either registry.
    /// It then destroys the object after OnUnload, or keeps it in the closed-instance cache.
    /// </summary>
    private void ViewCloseBack(ViewInfo backViewPanelInfo)
    {
        if (backViewPanelInfo.viewPanel == null)
            return;
        BaseView baseView = backViewPanelInfo.viewPanel.gameObject.GetComponent<BaseView>();
        if (!backViewPanelInfo.viewPanel.IsShow && backViewPanelInfo.viewPanel.gameObject.activeInHierarchy)
            backViewPanelInfo.viewPanel.gameObject.SetActive(false);

        if (baseView != null)
        {
            baseView.OnClose();
            // Example: a popup closed by ClosePopup is already off the stack, so it gets OnRemove
            // unless the same name is on the view stack or in a registry; a view whose name still
            // sits lower in the view stack does not.
            if (CheckViewExist(backViewPanelInfo.viewName) || CheckPersistViewExist(backViewPanelInfo.viewName) || CheckSectionViewExist(backViewPanelInfo.viewName))
            {
            }
            else
            {
                baseView.OnRemove();
            }
            // _isUnloadOnClose decides between destroying the object after OnUnload and keeping it
            // for CreateView to reuse.
            if (baseView._isUnloadOnClose)
            {
                baseView.OnUnload();
                GameObject.Destroy(baseView.gameObject);
            }
            else
            {
                _closeViewObjCachePoolList.Add(baseView.gameObject);
            }
        }
    }

    /// <summary>
    /// Views the bring close back.
    /// conditions:	bringbackview is show;
    /// no conditions: animEndCallback can use for clear data.
    /// example : BFCharacterAttributeView clear text data,keep select view won't reset default attribute.
    /// </summary>
    /// <param name="bringBackView">Bring back view.</param>
    /// <param name="animEndCallback">Animation end callback.</param>
    private void ViewBringCloseBack(ViewInfo bringBackView, System.Action animEndCallback = null)
    {
        // The caller's callback runs before ViewCloseBack, so a section view is reparented before
        // its object is deactivated or cached.
        if (bringBackView.viewPanel == null)
            return;
        BaseView backView = bringBackView.viewPanel.gameObject.GetComponent<BaseView>();

        // PlayBringBack marks the panel hidden right away, so when the end callback reaches
        // ViewCloseBack the object is deactivated, unless it was opened again in the meantime.
        bringBackView.viewPanel.PlayBringBack(
            () =>
            {
                if (backView != null)
                {
                    backView.OnCloseAnimStart();
                }
            },
            () =>
            {
                if (backView != null)
                {
                    backView.OnCloseAnimEnd();
                }

                if (animEndCallback != null)
                {
                    animEndCallback();
                }
                ViewCloseBack(bringBackView);
            });
    }
    #endregion

    #region  loadingUI
    /// <summary>
    /// 显示切场景的过场界面
    /// </summary>
    public GameObject ShowLoadingUI()
    {
        try
        {
            // An existing loading view is reused and reactivated if needed. Otherwise it is
            // created once and kept in _loadingUI, which CreateView keeps above newly created
            // views while it is active.
            if (_loadingUI != null)
            {
                if (!_loadingUI.activeSelf)
                {
                    _loadingUI.SetActive(true);
                }
                return _loadingUI;
            }
            _loadingUI = CreateView("LoadingView");
            _loadingUI.SetActive(true);
        }
        catch (Exception e)
        {
            Debug.LogError(e.ToString());
        }
        return _loadingUI.gameObject;
    }

    public void HideLoadingUI()
    {
        if (_loadingUI != null)
        {
            _loadingUI.SetActive(false);
        }

    }
    #endregion  loadingUI

    #region PopupDialog界面


    public void ShowConfirmationOkCancelClose(string title, string subtitle, bool isEnableBlocker, BasePopupView.PopupView_Type popupType, string okLabel, string cancelLabel, System.Action<BasePopupView.CALLBACK_BUTTON, object> callback)
    {
        // Opens ConfirmationCloseView as a popup and configures it; the blocker is always enabled,
        // and the dialog root is placed at y 0.
        var info = OpenStackInternal("ConfirmationCloseView", VIEW_TYPE.POPUP);
        if (info != null)
        {
            var confirmationUI = info.viewPanel.GetComponent<ConfirmationUI>();
            if (confirmationUI != null)
            {
                confirmationUI.SetParameters(title, subtitle, popupType, okLabel, cancelLabel, callback, true, 0f);
            }
        }
    }

    // 显示带按钮按键的确认提示
    public GameObject ShowConfirmationOkCancel(string title, string subtitle, bool isEnableBlocker, BasePopupView.PopupView_Type popupType, string okLabel, string cancelLabel, System.Action<BasePopupView.CALLBACK_BUTTON, object> callback)
    {
        // Same flow with the ConfirmationView prefab; returns the dialog's GameObject.
        var info = OpenStackInternal("ConfirmationView", VIEW_TYPE.POPUP);
        if (info != null)
        {
            ConfirmationUI confirmationUI = info.viewPanel.GetComponent<ConfirmationUI>();
            if (confirmationUI != null)
            {
                confirmationUI.SetParameters(title, subtitle, popupType, okLabel, cancelLabel, callback, true, 0f);
            }
        }

        return info.viewPanel.gameObject;
    }

    public GameObject ShowConfirmationOkCancel(string title, string subtitle, bool isEnableBlocker, BasePopupView.PopupView_Type popupType, string okLabel, string cancelLabel, System.Action<BasePopupView.CALLBACK_BUTTON, object> callback, float rootYPosition)
    {
        // Variant that places the dialog root at rootYPosition instead of 0.
        var info = OpenStackInternal("ConfirmationView", VIEW_TYPE.POPUP);
        if (info != null)
        {
            ConfirmationUI confirmationUI = info.viewPanel.GetComponent<ConfirmationUI>();
            if (confirmationUI != null)
            {
                confirmationUI.SetParameters(title, subtitle, popupType, okLabel, cancelLabel, callback, true, rootYPosition);
            }
        }

        return info.viewPanel.gameObject;
    }
    #endregion

    #region 界面检查

    public bool IsViewShow(string viewName)
    {
        for (int i = 0; i < _views.Count; i++)
        {
            // Compares the GameObject name, which CreateView sets to the last path segment, so a
            // view opened as 'Folder/X' is found as 'X'.
            if (_views[i].viewPanel != null && _views[i].viewPanel.name == viewName)
            {
                return _views[i].viewPanel.IsShow;
            }
        }
        return false;
    }
    // 是否正在显示动画
    public bool IsViewShowingAnim()
    {
        // True if any stacked view, not only the top one, is still within its showing time.
        for (int i = 0; i < _views.Count; i++)
        {
            if (_views[i].viewPanel.IsInShowingAnim)
            {
                return true;
            }
        }
        return false;
    }

    // 检测当前UI栈个数 地图Info界面
    public int TotalViewsOnStack
    {
        get { return _views.Count; }
    }

    #endregion

    #region 3DLabel
    public GameObject Show3DLabel(ELabel3DType labelType, Camera game3DCamera, GameObject positionObj, Vector3 offset, string content, Color labelColor)
    {
        return Label3DManager.Show3DLabel(labelType, game3DCamera, positionObj, offset, content, labelColor);
    }

    public GameObject ShowProgress(long progressId, EProgress3DType proType, Camera game3DCamera, GameObject positionObj, Vector3 offset, float content, string playerName = "斗罗kerd", EHeroType heroType = EHeroType.douluo01, string titleName = "")
    {
        return Label3DManager.ShowProgress(progressId, proType, game3DCamera, positionObj, offset, content, playerName, titleName, heroType);
    }

    public GameObject Show2dProgress(EProgress3DType proType, float durTime)
    {
        return Label3DManager.Show2dProgress(EProgress3DType.PickUp, durTime);
    }

    //显示方向指示UI
    public DirectionUI3D ShowDirectionUI(Camera gameCamera, Transform targetAnchor)
    {
        return Label3DManager.ShowDirectionUI(gameCamera, targetAnchor);
    }
    public DirectionUI3D ShowDirectionGoUI(Camera gameCamera, Transform targetAnchor)
    {
        return Label3DManager.ShowDirectionGoUI(gameCamera, targetAnchor);
    }
    #endregion

    #region 清理场景gameObject

    public void ClearGameObject()
    {
        // Destroys every object in AllSceneViewsOriginPool, lets Unity unload assets no longer
        // referenced, and empties that pool; it does nothing when the property is null.
        if (AllSceneViewsOriginPool != null)
        {
            foreach (GameObject item in AllSceneViewsOriginPool.Values)
            {
                Destroy(item);
            }
            Resources.UnloadUnusedAssets();
            AllSceneViewsOriginPool.Clear();
        }
    }

    public void ClearAllSceneView()
    {
        // Direct children of the canvas root are only deactivated, not destroyed; LoadingView and
        // KnapsackView keep their state. Both caches are then emptied, so later opens look
        // templates up again.
        foreach (Transform item in _CanvasRoot.transform)
        {
            if (item.name != "LoadingView" && item.name != "KnapsackView")
                item.gameObject.SetActive(false);
        }
        _closeViewObjCachePoolList.Clear();
        _allSceneViewsOriginPool.Clear();
    }
    #endregion

    #region 剧情

    public void ShowDialogPlayer()
    {
    }
    #endregion

    public void CreateNewGameObject(Action<GameObject> callback)
    {
        GameObject go = new GameObject();
        go.name = "hahatest";
        Debug.LogError("haha Test");
        callback(go);
    }

    #endregion

    /// <summary>
    /// The stack methods accept only VIEW and POPUP; PERSISTENT_VIEW is logged and rejected.
    /// </summary>
    public enum VIEW_TYPE
    {
        VIEW = 0,
        POPUP = 1,
        PERSISTENT_VIEW = 2,
    }

    ///指示记录的UI栈状态
    public enum ViewStackPosition
    {
        Empty,
        Top,
        Inside
    }
}
