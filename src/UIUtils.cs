using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// UI特效: 升级/领取时让图片闪亮一下
/// </summary>
public class UIUtils
{
    private static UIUtils _instance;

    private const float BrightTime = 0.3f;

    public static UIUtils GetInstance()
    {
        if (_instance == null)
        {
            _instance = new UIUtils();
        }
        return _instance;
    }

    /// <summary>
    /// The image flashes: it fades to a third of its alpha and back within BrightTime.
    /// </summary>
    public void Bright(Image image)
    {
        if (image == null)
            return;
        float alpha = image.color.a;
        Sequence sequence = DOTween.Sequence();
        sequence.Append(image.DOFade(alpha / 3f, BrightTime / 2f));
        sequence.Append(image.DOFade(alpha, BrightTime / 2f));
    }

    public void BrightList(List<Image> images)
    {
        for (int i = 0; i < images.Count; i++)
        {
            Bright(images[i]);
        }
    }

    /// <summary>
    /// Leaves the images untouched: over each one a plain copy (same sprite, colour and rect)
    /// grows by a third while fading out, then is destroyed.
    /// </summary>
    public void BrightListCopy(List<Image> images)
    {
        for (int i = 0; i < images.Count; i++)
        {
            Image image = images[i];
            if (image == null)
                continue;
            GameObject copy = new GameObject(image.name + "_Bright");
            RectTransform from = image.GetComponent<RectTransform>();
            RectTransform to = copy.GetComponent<RectTransform>();
            to.SetParent(from.parent, false);
            to.anchorMin = from.anchorMin;
            to.anchorMax = from.anchorMax;
            to.anchoredPosition = from.anchoredPosition;
            to.sizeDelta = from.sizeDelta;
            to.localRotation = from.localRotation;
            to.localScale = from.localScale;
            Image copyImage = copy.AddComponent<Image>();
            copyImage.sprite = image.sprite;
            copyImage.color = image.color;
            copyImage.raycastTarget = false;

            Sequence sequence = DOTween.Sequence();
            sequence.Append(to.DOScale(from.localScale * 4f / 3f, BrightTime));
            sequence.Join(copyImage.DOFade(0f, BrightTime));
            sequence.OnComplete(() => Object.Destroy(copy));
        }
    }
}
