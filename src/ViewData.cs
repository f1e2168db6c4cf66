/*
 * Data records carried by each ViewInfo stack entry: the view's panel, a list of notifications to
 * resend when the view is reopened, cached data, and optional paging state.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

/*左右切換 資料*/
public class VerticalVersionData
{
    public string currentNavId;
    public string type;
    public string pageType;
    /// <summary>
    /// Stays -1 until SetCurrentPageIndex assigns a page.
    /// </summary>
    public int currentPage = -1;
}
/*左右切換資料*/
public class HorizonalVersionData
{
    public int type;
    public int subType;
}
public class ViewCacheForceHasData
{
    public object data;
    public bool isForce;
}

public class ViewBindCacheData
{
    public Dictionary<string, ViewCacheForceHasData> _viewBindCacheDataDict = new Dictionary<string, ViewCacheForceHasData>();
    public Dictionary<string, Texture> _bindViewTextureCacheDict = new Dictionary<string, Texture>();

    /// <summary>
    /// 只在更換語言時，使用。 其他無需使用
    /// </summary>
    public void UnloadAllViewData()
    {
        // Empties both dictionaries, destroying each cached texture before its dictionary is
        // cleared, then asks Unity to unload unused assets.
        _viewBindCacheDataDict.Clear();

        foreach (Texture texture in _bindViewTextureCacheDict.Values)
        {
            UnityEngine.Object.Destroy(texture);
        }
        _bindViewTextureCacheDict.Clear();
        Resources.UnloadUnusedAssets();
    }

}


public class ViewBindRequestData
{
    /// <summary>
    /// When true and the owning view has vertical data, OpenStackInternal skips this entry when
    /// replaying after a successful open.
    /// </summary>
    public bool isMutexVerticalData;
    public string NotifyMessage;
    public object Data;
}

public class ViewInfo
{
    public string viewName;
    public SQUIPanel viewPanel;
    public List<ViewBindRequestData> viewBindRequestDataList = new List<ViewBindRequestData>();
    public ViewBindCacheData viewBindCacheData = new ViewBindCacheData();
    public int viewId;

    /// <summary>
    /// Its presence selects the replay rule in OpenStackInternal: when non-null only non-mutex
    /// entries are sent, when null all entries are sent.
    /// </summary>
    public VerticalVersionData _verticalData;
    public HorizonalVersionData _horizonalData;

    DateTime _setRequestDataTime;


    public ViewInfo()
    {
        // Example: when the counter is at int.MaxValue it is reset first, so this view gets id 0
        // and the counter becomes 1.
        if (UIManager.viewIdTicks == int.MaxValue)
        {
            UIManager.viewIdTicks = 0;
        }
        viewId = UIManager.viewIdTicks++;
    }

    public void ViewIdIncrease()
    {
        viewId = UIManager.viewIdTicks++;
    }

    /// <summary>
    /// With isClear true, the list holds only this entry afterwards. With isClear false, an entry
    /// with the same notifyMsg is overwritten, the last one when there are several; otherwise a new
    /// entry is appended. Example: with entries A and B, a call for B with isClear false updates B
    /// in place and the list stays two long.
    /// </summary>
    public void SetBindRequestData(object data, string notifyMsg, bool isMutexVerticalData = true, bool isClear = true)
    {
        if (isClear)
        {
            viewBindRequestDataList.Clear();
        }

        ViewBindRequestData bindData = null;
        for (int i = 0; i < viewBindRequestDataList.Count; ++i)
        {
            if (viewBindRequestDataList[i].NotifyMessage == notifyMsg)
                bindData = viewBindRequestDataList[i];
        }

        if (bindData == null)
        {
            bindData = new ViewBindRequestData();
            viewBindRequestDataList.Add(bindData);
        }

        bindData.NotifyMessage = notifyMsg;
        bindData.isMutexVerticalData = isMutexVerticalData;
        bindData.Data = data;

        _setRequestDataTime = DateTime.Now;
    }

    /// <summary>
    /// set current Active nav button id
    /// </summary>
    /// <param name="navId"></param>
    public void SetCurrentNavId(string navId)
    {
        // Without vertical data the call is logged and ignored; a null navId is also ignored.
        if (_verticalData == null)
        {
            Debug.LogError("SetCurrentNavId is not exist !");
            return;
        }

        if (navId != null)
        {
            _verticalData.currentNavId = navId;
        }
    }

    /// <summary>
    /// set current page index
    /// </summary>
    /// <param name="page"></param>
    public void SetCurrentPageIndex(int page)
    {
        if (_verticalData == null)
        {
            Debug.LogError("SetCurrentPageIndex is not exist !");
            return;
        }

        _verticalData.currentPage = page;
    }

    public bool IsRequestDataTimeout()
    {
        return true;
    }

    /// <summary>
    /// Null when no panel is set; otherwise the panel's GameObject.
    /// </summary>
    public GameObject viewObj
    {
        get
        {
            if (viewPanel == null)
            {
                return null;
            }
            return viewPanel.gameObject;
        }
    }
}
