/*
 * Static helpers for UI work: they wire button and toggle callbacks by method name, find the
 * checked toggle of a radio group, and provide coroutines that drive a cooldown fill and countdown
 * or count a label or progress bar toward a target. Others fade widget alpha and read or set label
 * text and widget colour. Nothing is stored between calls; the IEnumerator methods do nothing
 * until started, except through LuaCDExecutSpan, which starts CDExecutSpan itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Horizon;
using UnityEngine.UI;
using System.Collections;


public class UIUtil
{
    public static void SetBtnClickMethod(GameObject btnObj, MonoBehaviour methodScript, string method,
            params object[] args)
    {
        var button = btnObj.GetComponent<UIButton>();
        SetBtnClickMethod(button, methodScript, method, args);
    }

    public static void SetBtnClickMethod(UIButton button, MonoBehaviour methodScript, string method,
      params object[] args)
    {
        // The delegate calls method on methodScript by name; each args[i] is stored by position
        // into ed.parameters[i], so args must follow the method's parameter order. A null args
        // leaves parameters untouched.
        var ed = new EventDelegate(methodScript, method);
        if (args != null)
        {
            for (int i = 0; i < args.Length; i++)
            {
                ed.parameters[i] = new EventDelegate.Parameter(args[i]);
            }
        }
        // Adds through EventDelegate.Add without clearing onClick, so earlier handlers keep
        // running.
        EventDelegate.Add(button.onClick, ed);
    }


    public static void SetToggleClickMethod(GameObject btnObj, MonoBehaviour methodScript, string method,
           params object[] args)
    {
        var toggleBtn = btnObj.GetComponent<UIToggle>();
        SetToggleClickMethod(toggleBtn, methodScript, method, args);
    }

    public static void SetToggleClickMethod(UIToggle toggleBtn, MonoBehaviour methodScript, string method,
      params object[] args)
    {
        var ed = new EventDelegate(methodScript, method);
        if (args != null)
        {
            for (int i = 0; i < args.Length; i++)
            {
                ed.parameters[i] = new EventDelegate.Parameter(args[i]);
            }
        }
        toggleBtn.onChange.Add(ed);
    }


    /// <summary>
    /// Walks UIToggle.list in order, skipping null entries, and returns the first toggle whose
    /// group equals groupId and whose value is true; returns null if no toggle in that group is
    /// checked.
    /// </summary>
    public static UIToggle GetRadioToggle(int groupId)
    {

        for (int i = 0; i < UIToggle.list.size; i++)
        {

            UIToggle toggle = UIToggle.list[i];
            if (toggle != null && toggle.group == groupId)
            {

                if (toggle.value)
                {
                    return toggle;
                }
            }

        }//end for
        return null;
    }

    //使用协成计数器，计算 CD 时间，暂时没用另一种方式

    public static Coroutine LuaCDExecutSpan(Image cdSprite, float totalTime, float spanTimeSeconds, Text label, Action<object> cdFinish)
    {

        // Runs the countdown on the object from Main.GetInstance() rather than on the caller, so
        // the returned Coroutine must be stopped on that object.
        Coroutine coroutine = Main.GetInstance().StartCoroutine(CDExecutSpan(cdSprite, totalTime, spanTimeSeconds, label, cdFinish));
        return coroutine;
    }

    /// <summary>
    /// totalFillAmount is the full cooldown length and spanTimeSeconds the time still left: with
    /// total 10 and span 4, the fill starts at 0.4 and falls to 0 over 4 seconds. The end time is
    /// not moved while isPause is true.
    /// </summary>
    public static IEnumerator CDExecutSpan(Image cdSprite, float totalFillAmount, float spanTimeSeconds, Text label, Action<object> cdFinish)
    {
        float tempCDStartTime = Time.time;
        float tempCDEndTime = Time.time + spanTimeSeconds;

        cdSprite.fillAmount = spanTimeSeconds / totalFillAmount;

        int tempSecond = (int)spanTimeSeconds;

        while (cdSprite.fillAmount != 0)
        {
            if (Main.GetGameManager().isPause)
            {
                yield return null;
                continue;
            }
            if (Time.time > tempCDEndTime)
            {
                break;
            }
            float leftTime = spanTimeSeconds - (Time.time - tempCDStartTime);
            // The label changes only when the whole second changes, or every frame once under one
            // second. With span 4, leftTime 3.98 gives tempSecond 3 and text 4; at leftTime 0.7,
            // tempSecond is 0, so tempSecond < 1 keeps this true and the text shows 0.7.
            if (tempSecond != (int)leftTime || tempSecond < 1)
            {
                if (label != null)
                {
                    tempSecond = (int)leftTime;
                    if (tempSecond >= 1)
                    {
                        label.text = (((int)leftTime) + 1).ToString();
                    }
                    else
                    {
                        label.text = leftTime.ToString("f1");
                    }
                }
            }

            float targetValue = Mathf.Clamp01(leftTime / totalFillAmount);
            cdSprite.fillAmount = targetValue;

            yield return null;
        }
        // Two extra frames pass before the fill is forced to 0, cdFinish gets null and the label
        // is cleared, whether the loop ended by time or by fill.
        yield return null;
        yield return null;
        cdSprite.fillAmount = 0;
        if (cdFinish != null)
            cdFinish(null);

        if (label != null)
        {
            label.text = string.Empty;
        }

    }

    /// <summary>
    /// Moves fromNumber by jumpSpeed each frame, clamping overshoot to toNumber: 0 to 10 at speed 3
    /// shows 3, 6, 9, 10, and then the coroutine ends. jumpSpeed must point toward toNumber; at 0
    /// or with the wrong sign the values never meet and the coroutine keeps running.
    /// </summary>
    public static IEnumerator JumpNumber(UILabel label, int fromNumber, int toNumber, int jumpSpeed)
    {

        while (true)
        {
            if (fromNumber == toNumber)
            {
                yield break;
            }
            fromNumber += jumpSpeed;
            if ((jumpSpeed > 0 && fromNumber > toNumber) || (jumpSpeed < 0 && fromNumber < toNumber))
            {
                fromNumber = toNumber;
            }
            label.text = fromNumber.ToString();
            yield return null;
        }

    }

    public static IEnumerator JumpNumber(UIProgressBar bar, float fromNumber, float toNumber, int limitNumber, float jumpSpeed)
    {

        // Counts only upward; if fromNumber is not below toNumber, it ends at once and leaves the
        // bar alone. The bar shows fromNumber / limitNumber, so 0 to 50 with limit 100 and speed
        // 20 gives 0.2, 0.4, 0.5.
        if (fromNumber < toNumber)
        {
            var speed = jumpSpeed;
            while (true)
            {

                if (fromNumber >= toNumber)
                {
                    yield break;
                }
                fromNumber += speed;
                if ((jumpSpeed > 0 && fromNumber > toNumber) || (jumpSpeed < 0 && fromNumber < toNumber))
                {
                    fromNumber = toNumber;
                }
                bar.value = fromNumber * 1f / limitNumber;
                yield return null;
            }
        }


    }


    #region 透明度动画


    public static void TweenAlphaChild(GameObject go, float dur, float fromAlpha, float toAlpha)
    {
        // GetComponentsInChildren includes go itself and skips inactive children; each object with
        // a UIWidget gets its own tween.
        Transform[] childs = go.GetComponentsInChildren<Transform>();
        foreach (var childrens in childs)
        {
            if (childrens.GetComponent<UIWidget>() != null)
            {
                Begin(childrens.gameObject, dur, fromAlpha, toAlpha);
            }
        }
    }


    public static void TweenAlphaChild(GameObject go, float dur, float fromAlpha, float toAlpha, string notIncludeName)
    {
        Transform[] childs = go.GetComponentsInChildren<Transform>();
        foreach (var childrens in childs)
        {
            if (childrens.name == notIncludeName) continue;

            if (childrens.GetComponent<UIWidget>() != null)
            {
                Begin(childrens.gameObject, dur, fromAlpha, toAlpha);
            }
        }
    }

    public static void TweenAlphaChild(GameObject go, float dur, float fromAlpha, float toAlpha, List<string> notIncludeNames)
    {
        Transform[] childs = go.GetComponentsInChildren<Transform>();
        foreach (var childrens in childs)
        {
            // This overload has no UIWidget check, so every object not named in notIncludeNames is
            // tweened; a null list excludes nothing.
            if (notIncludeNames != null && notIncludeNames.Contains(childrens.name)) continue;

            Begin(childrens.gameObject, dur, fromAlpha, toAlpha);

        }
    }

    public static TweenAlpha Begin(GameObject go, float duration, float fromAlpha, float toAlpha)
    {
        var comp = UITweener.Begin<TweenAlpha>(go, duration, 0f);
        comp.from = fromAlpha;
        comp.to = toAlpha;
        // A zero or negative duration jumps alpha straight to toAlpha and disables the tweener.
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }


    #endregion

    #region 有关ui的方法

    //设置label的文本
    public static void SetLabelContents(GameObject obj, object labelText)
    {
        if (obj != null)
        {
            UILabel label = Util.FindComponent<UILabel>(obj);
            if (label != null)
            {
                // A null labelText becomes the empty string; a missing object or UILabel leaves
                // everything unchanged.
                var labelTe = string.Empty;
                if (labelText != null)
                {
                    labelTe = labelText.ToString();
                }

                label.text = labelTe;
            }
        }
    }

    public static void SetLabelContents(GameObject container, string labelName, object labelText)
    {

        var obj = Util.GetObjectExactMatch(container, labelName);
        SetLabelContents(obj, labelText);

    }
    public static string GetLabelContents(GameObject container, string labelName)
    {
        string str = string.Empty;
        GameObject obj = Util.GetObjectExactMatch(container, labelName);
        if (obj != null)
        {
            UILabel label = Util.FindComponent<UILabel>(obj);
            if (label != null)
            {
                str = label.text;
            }
        }

        return str;
    }

    public static void SetWidgetColor(GameObject obj, Color col)
    {
        if (obj != null)
        {
            UIWidget widget = Util.FindComponent<UIWidget>(obj);
            if (widget != null)
            {
                widget.color = col;
            }
        }
    }

    public static void SetWidgetColor(GameObject container, string labelName, Color col)
    {
        var obj = Util.GetObjectExactMatch(container, labelName);
        SetWidgetColor(obj, col);
    }

    /// <summary>
    /// 获得遍历父物体子物体拼接的全路径
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public static string GetFullNamePath(GameObject obj)
    {
        // Prepends each parent's name up to the root: Button under Panel under Root yields
        // Root/Panel/Button.
        if (obj == null)
        {
            return "<null>";
        }

        string path = obj.name;
        while (obj != null)
        {
            Transform t = obj.transform.parent;
            if (t != null)
            {
                obj = t.gameObject;
                path = obj.name + "/" + path;
            }
            else
            {
                obj = null;
            }
        }

        return path;
    }



    /// <summary>
    /// Normal, hover and pressed all get one sprite, so hovering or pressing no longer changes it.
    /// </summary>
    public static void SetUIButtonStateSprite(UIButton btn, string spriteName)
    {
        btn.normalSprite = spriteName;
        btn.hoverSprite = spriteName;
        btn.pressedSprite = spriteName;

    }

    public static void SetUIButtonStateColor(UIButton btn, Color color)
    {
        btn.hover = color;
        btn.pressed = color;
        btn.defaultColor = color;

    }
    #endregion


}
