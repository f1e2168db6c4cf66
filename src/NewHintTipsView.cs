/*
 * Shows a stacked queue of hint items, each either a plain text line or an icon with a title and
 * value. Each new item is taken from a prefab cache and linked below the previous unfinished item
 * through up and down links. It is then added to the list and entered with this view as owner, and
 * every queued item is stepped once. LateUpdate calls OnUpdate on all items, but only once
 * LevelTime has run down to zero. Items come back through OnFinishRecycleItem, which returns them
 * to the cache.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 获得物品提示
/// </summary>
public class NewHintTipsView : BaseView
{
    private GameObject _HintInfoItemObj;

    // 前一个出现的item
    private HintInfoItem _LastHintInfoItem;

    // 队列列表
    public List<HintInfoItem> _HintInfoItemList = new List<HintInfoItem>();
    // 缓存队列
    private ListPrefabCache _ObjCache = new ListPrefabCache();

    /// <summary>
    /// 关卡时间
    /// </summary>
    public float LevelTime;

    public NewHintTipsView()
    {
    }

    public void Start()
    {
        // The template cloned by the cache; it must be found before any AddHintInfo call.
        _HintInfoItemObj = GetChild("HintInfoItem");

        // View Bind
        StartCoroutine(StartCor());
    }

    IEnumerator StartCor()
    {
        // Waiting one frame means ViewBind, and so the action registration, happens one frame
        // after Start rather than inside it.
        yield return 0;

        ViewBind();
    }

    public void LateUpdate()
    {
        // While LevelTime is positive, items are not updated at all; for example, a LevelTime of 2
        // at 60 frames per second holds the queue still for about 120 frames.
        if (LevelTime > 0)
        {
            LevelTime -= Time.deltaTime;
            return;
        }

        for (int i = 0; i < _HintInfoItemList.Count; i++)
        {
            // Each item gets the current queue length on every frame.
            _HintInfoItemList[i].OnUpdate(_HintInfoItemList.Count);
        }
    }

    /// <summary>
    /// 设置最后道具
    /// </summary>
    /// <param name="lastItem"></param>
    private void SetLastHintItem(HintInfoItem lastItem)
    {
        _LastHintInfoItem = lastItem;
    }

    public void AddHintInfo(string hintInfo)
    {
        // 下一条时清空
        if (_LastHintInfoItem != null && _LastHintInfoItem.IsFinish())
        {
            // A finished previous item is dropped, so the new item starts a fresh chain instead of
            // linking to it.
            _LastHintInfoItem = null;
        }

        // Passing false selects the text-only layout, with hintInfo shown in the Text child.
        var itemObj = AddHintInfo(false, hintInfo, null, null, false);
        var itemRect = itemObj.GetComponent<RectTransform>();
        var item = itemRect.GetComponent<HintInfoItem>();

        // 清空元素
        item.ClearUpDownItem();

        if (_LastHintInfoItem != null)
        {
            // The links run both ways: the old last item points down to the new one, and the new
            // one points up to it.
            _LastHintInfoItem.SetDownItem(itemRect);
            item.SetUpItem(_LastHintInfoItem.GetComponent<RectTransform>());
        }

        SetLastHintItem(item);
        // The item is added after SetLastHintItem, so _LastHintInfoItem already refers to the new
        // item here.
        _HintInfoItemList.Add(_LastHintInfoItem);

        _LastHintInfoItem.OnEnter(this);

        // Every queued item, including the one just added, is stepped once for each addition.
        StepHintItems();
    }

    /// <summary>
    /// 添加奖励信息
    /// </summary>
    public GameObject AddHintInfo(string title, string value, string iconName, bool isRawImage)
    {
        // 下一条时清空
        if (_LastHintInfoItem != null && _LastHintInfoItem.IsFinish())
        {
            _LastHintInfoItem = null;
        }

        var itemObj = AddHintInfo(true, title, value, iconName, isRawImage);
        var itemRect = itemObj.GetComponent<RectTransform>();
        var item = itemRect.GetComponent<HintInfoItem>();

        // 清空元素
        item.ClearUpDownItem();

        if (_LastHintInfoItem != null)
        {
            _LastHintInfoItem.SetDownItem(itemRect);
            item.SetUpItem(_LastHintInfoItem.GetComponent<RectTransform>());
        }

        SetLastHintItem(item);
        _HintInfoItemList.Add(_LastHintInfoItem);

        _LastHintInfoItem.OnEnter(this);

        StepHintItems();

        return itemObj;
    }

    private GameObject AddHintInfo(bool isImage, string title, string value,
        string iconName, bool isRawImage)
    {
        // The item is parented under this view's gameObject.
        var itemObj = _ObjCache.GetFromCacheWithoutIndex(_HintInfoItemObj, gameObject, true);
        itemObj.SetActive(true);

        var lableHintObj = GetChild("LableHint", itemObj);
        // LableHint and ImageHint are exclusive: exactly one is active, chosen by isImage.
        lableHintObj.SetActive(!isImage);

        var imageHintObj = GetChild("ImageHint", itemObj);
        imageHintObj.SetActive(isImage);
        if (isImage)
        {
            var iconImageObj = GetChild("IconImage", itemObj);

            var iconCommonImageObj = GetChild("IconCommonImage", itemObj);
            var qualityObj = GetChild("Quality", itemObj);
            // Quality is hidden on every icon hint.
            qualityObj.SetActive(false);
            var titleTextObj = GetChild("TitleText", itemObj);
            var valueTextObj = GetChild("ValueText", itemObj);

            // When iconName is null or empty, neither icon object's active state is changed, so a
            // reused object keeps the state from its last use.
            if (!string.IsNullOrEmpty(iconName))
            {
                // isRawImage shows IconImage, and otherwise IconCommonImage; no picture is
                // assigned here.
                if (isRawImage)
                {
                    iconCommonImageObj.SetActive(false);
                    iconImageObj.SetActive(true);

                }
                else
                {
                    iconCommonImageObj.SetActive(true);
                    iconImageObj.SetActive(false);
                }
            }

            var valueText = valueTextObj.GetComponent<Text>();
            valueText.text = value;

            var titleText = titleTextObj.GetComponent<Text>();
            if (!string.IsNullOrEmpty(title))
            {
                titleText.text = title;
            }
            else
            {
                // An empty or null title falls back to the default heading "获得".
                titleText.text = "获得";
            }
        }
        else
        {
            // In the text layout only title is shown; value, iconName and isRawImage are ignored.
            var textDes = GetChildWight<Text>("Text", itemObj);
            textDes.text = title;
        }

        return itemObj;
    }

    private void StepHintItems()
    {
        for (int i = 0; i < _HintInfoItemList.Count; i++)
        {
            _HintInfoItemList[i].OnStep();
        }
    }

    public void OnFinishRemoveItem(HintInfoItem item)
    {
    }

    public void OnFinishRecycleItem(HintInfoItem item)
    {
        // Once the queue empties, the last-item reference is cleared so the next hint starts
        // unlinked.
        _HintInfoItemList.Remove(item);
        _ObjCache.RecycleToCache(item.gameObject);

        if (_HintInfoItemList.Count == 0)
        {
            SetLastHintItem(null);
        }
    }

    public override void ViewBind()
    {
        base.ViewBind();

        // Registration uses the action's type name.
        RegisterAction(typeof(NewHintTipsViewAction).Name);
    }
}
