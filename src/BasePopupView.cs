/*
 * Base behaviour for modal popups with OK, Cancel and an optional Close button. OnStart finds the
 * buttons by exact child name and wires their clicks. SetParameters fills the text fields, lays
 * out the buttons for the chosen type and stores the callback. Every button path records the
 * pressed button in _pressButton, invokes _callBackEvent if one is set, and asks the UI manager to
 * close the top popup. OnStart must run before SetParameters, because SetParameters reads _okBtn
 * and _cancelBtn directly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Horizon;

public abstract class BasePopupView : BaseView
{
    /// <summary>
    /// OK hides the Cancel button and centres OK; OK_CANCEL shows both buttons side by side, as
    /// laid out in SetParameters.
    /// </summary>
    public enum PopupView_Type
    {
        OK = 0,
        OK_CANCEL = 1
    }

    public enum CALLBACK_BUTTON
    {
        OK = 0,
        CANCEL,
        CLOSE,
        BUY_GOLD
    };


    /// <summary>
    /// Receives the pressed button, plus _callBackParam for OK and Cancel; the Close button passes
    /// null as the parameter instead.
    /// </summary>
    public Action<CALLBACK_BUTTON, object> _callBackEvent;
    public Button _okBtn;
    public Button _cancelBtn;
    public Button _CloseBtn;

    protected CALLBACK_BUTTON _pressButton;
    protected object _callBackParam;
    protected PopupView_Type _popupViewType;

    List<Selectable> _lastResetAllSelectables;

    /// <summary>
    /// Read by OnCloseBlock; when false, a blocker close request is ignored.
    /// </summary>
    protected bool _isBlockerEventEnable = true;

    /// <summary>
    /// Each call adds another click listener to each button it finds, so it should run once per
    /// instance; ConfirmationUI guards this with its _isAwake flag.
    /// </summary>
    public virtual void OnStart()
    {
        //UI Tag으로 찾는 방법은 서브 타겟에도 적용되서 간혹 문제가 생긴다.
        //그러기 때문에 완료받 태그로 찾는 로직으로 변경했음.
        _okBtn = Util.GetObjectExactMatch(gameObject, "OKBtn").GetComponent<Button>();
        _cancelBtn = Util.GetObjectExactMatch(gameObject, "CancelBtn").GetComponent<Button>();
        GameObject closeBtnGO = Util.GetObjectExactMatch(gameObject, "CloseBtn");
        //see视频等popup没有这个btn
        if (closeBtnGO != null)
        {
            _CloseBtn = closeBtnGO.GetComponent<Button>();
        }


        if (_okBtn != null)
        {
            _okBtn.onClick.AddListener(() => ClickOkBtn(_okBtn));
        }

        if (_cancelBtn != null)
        {
            _cancelBtn.onClick.AddListener(() => ClickCloseBtn(_cancelBtn));
        }

        if (_CloseBtn != null)
        {
            // The Close path reports CLOSE with a null parameter, and closes the popup even when
            // no callback is set.
            _CloseBtn.onClick.AddListener(() =>
            {
               
                _pressButton = CALLBACK_BUTTON.CLOSE;
                if (_callBackEvent != null)
                {
                    _callBackEvent(_pressButton, null);
                }

                ResetBackSelectable();
                //现在popup都是用按下黑色区域的关闭按钮一路level 下来的    所以close按钮 有可能 _callBackEvent =null 也要去关闭
                Main.GetUIManager().ClosePopup();
            });
        }
    }


    public void ResettNotContainSelectable(List<Selectable> inSelectables)
    {
        
    }


    public void ResetBackSelectable()
    {
        
    }



    public override void OnClose()
    {
        base.OnClose();
        _pressButton = CALLBACK_BUTTON.CANCEL;

        ResetBackSelectable();
    }

    /// <summary>
    /// The btn argument is not read; OnCloseOk uses the stored callback and parameter.
    /// </summary>
    public void ClickOkBtn(Button btn)
    {
        _pressButton = CALLBACK_BUTTON.OK;
        OnCloseOk();
    }

    public void ClickCloseBtn(Button btn)
    {
        _pressButton = CALLBACK_BUTTON.CANCEL;
        OnCloseCancel();
    }


    /// <summary>
    /// Stores callBackParam and then delegates. The overload without this parameter leaves any
    /// earlier _callBackParam unchanged.
    /// </summary>
    protected virtual void SetParameters(string title, string content, PopupView_Type popupType, string okLabel, string cancelLabel
                                                    , Action<CALLBACK_BUTTON, object> callback, object callBackParam
                                                    , bool isBlockerEvent = true, float rootYPos = 0)
    {
        _callBackParam = callBackParam;
        SetParameters(title, content, popupType, okLabel, cancelLabel , callback , isBlockerEvent, rootYPos);
    }

    protected virtual void SetParameters(string title, string content, PopupView_Type popupType, string okLabel, string cancelLabel
                                                    , Action<CALLBACK_BUTTON, object> callback
                                                    , bool isBlockerEvent = true,float rootYPos = 0)
    {
        _popupViewType = popupType;
        _callBackEvent = callback;

        // Null labels become empty strings, so each Text component that is found is given a
        // string, possibly empty.
        if (title == null) title = string.Empty;
        if (content == null) content = string.Empty;
        if (okLabel == null) okLabel = string.Empty;
        if (cancelLabel == null) cancelLabel = string.Empty;
        
        // Each text target is looked up by exact child name and is skipped when the popup has no
        // such child.
        GameObject titleObject = Util.GetObjectExactMatch(gameObject, "TitleText");
        if(titleObject != null)
        {
            titleObject.GetComponent<Text>().text = title;
        }

        GameObject contentObject = Util.GetObjectExactMatch(gameObject, "ContentText");
        if(contentObject != null)
        {
            contentObject.GetComponent<Text>().text = content;
        }

     

        GameObject okLableObject = Util.GetObjectExactMatch(gameObject, "OkText");
        if (okLableObject != null)
        {
            okLableObject.GetComponent<Text>().text = okLabel;
        }

        GameObject cancelLableObject = Util.GetObjectExactMatch(gameObject, "CancelText");
        if (cancelLableObject != null)
        {
            cancelLableObject.GetComponent<Text>().text = cancelLabel;
        }

        // Collects the popup's own button selectables and hands them to
        // ResettNotContainSelectable.
        List<Selectable> notContainSelectables = new List<Selectable>();
		
        notContainSelectables.Add(_cancelBtn.GetComponent<Selectable>());
        notContainSelectables.Add(_okBtn.GetComponent<Selectable>());

        if (_CloseBtn != null)
        {
            Selectable closeSelectable = _CloseBtn.GetComponent<Selectable>();
            if (closeSelectable != null)
            {
                notContainSelectables.Add(closeSelectable);
            }
        }
    
        ResettNotContainSelectable(notContainSelectables);

        // Positions are local units. OK-only moves OK to x 0. OK_CANCEL puts OK at x 114 and
        // Cancel at x -150. Each button keeps its own y and z.
        if (popupType == PopupView_Type.OK)
        {
            _cancelBtn.gameObject.SetActive(false);    // cancel button
            _okBtn.gameObject.transform.localPosition = new Vector3(0, _okBtn.gameObject.transform.localPosition.y, _okBtn.gameObject.transform.localPosition.z);
        }
        else
        {
            _cancelBtn.gameObject.SetActive(true);     // cancel button
            _okBtn.gameObject.SetActive(true);

            _okBtn.gameObject.transform.localPosition = new Vector3(114, _okBtn.gameObject.transform.localPosition.y, _okBtn.gameObject.transform.localPosition.z);
            _cancelBtn.gameObject.transform.localPosition = new Vector3(-150, _cancelBtn.gameObject.transform.localPosition.y, _cancelBtn.gameObject.transform.localPosition.z);
        }

        // Only the root's local y is replaced by rootYPos; x and z are kept, so the default 0
        // places the popup at its parent's origin height.
        Vector3 localPos = gameObject.GetComponent<RectTransform>().localPosition;
        gameObject.GetComponent<RectTransform>().localPosition = new Vector3(localPos.x, rootYPos, localPos.z);
        _isBlockerEventEnable = isBlockerEvent;
    }

    /// <summary>
    /// Behaves exactly like a Cancel press, with a null button, when _isBlockerEventEnable is true;
    /// otherwise it does nothing.
    /// </summary>
    public void OnCloseBlock()
    {
        if (_isBlockerEventEnable)
        {
            ClickCloseBtn(null);
        }
    }

    /// <summary>
    /// The callback runs before ClosePopup, and ClosePopup removes whatever popup is on top of the
    /// popup stack, so this expects the popup to be the top entry.
    /// </summary>
    protected virtual void OnCloseOk()
    {
        if (_callBackEvent != null)
        {
            _callBackEvent(_pressButton, _callBackParam);
        }

        ResetBackSelectable();
        Main.GetUIManager().ClosePopup();
    }

    /// <summary>
    /// Same as OnCloseOk, except that ResetBackSelectable is not called before closing.
    /// </summary>
    protected virtual void OnCloseCancel()
    {
        if (_callBackEvent != null)
        {
            _callBackEvent(_pressButton, _callBackParam);
        }

        Main.GetUIManager().ClosePopup();
    }

    /// <summary>
    /// Disabling the object, for example when the manager deactivates a closed view, resets the
    /// recorded button to CANCEL.
    /// </summary>
    public void OnDisable()
    {
        _pressButton = CALLBACK_BUTTON.CANCEL;
        ResetBackSelectable();
    }
}
