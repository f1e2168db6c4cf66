/*
 * Stretches the Image's RectTransform to its parent's edges with its aspect kept, then multiplies
 * the current scale by screen aspect over image aspect, or by the inverse, whichever is at least
 * 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class AutoScaleManager : MonoBehaviour
{
	private void Start()
	{
		Image component = base.GetComponent<Image>();
		component.preserveAspect = true;
		RectTransform rectTransform = (RectTransform)base.transform;
		rectTransform.anchorMin = Vector2.zero;
		rectTransform.anchorMax = Vector2.one;
		rectTransform.offsetMin = Vector2.zero;
		rectTransform.offsetMax = Vector2.zero;
		float num = (float)Screen.width;
		float num2 = (float)Screen.height;
		float preferredWidth = component.preferredWidth;
		float preferredHeight = component.preferredHeight;
		global::UnityEngine.Debug.Log(preferredWidth + ":" + preferredHeight);
		float num3 = num / num2;
		float num4 = preferredWidth / preferredHeight;
		// Example: a 1920x1080 screen (aspect 1.78) with a 4:3 image (1.33) takes this branch and
		// scales by 1.78/1.33 ≈ 1.33.
		if (num3 > num4)
		{
			global::UnityEngine.Debug.Log("高度填充");
			rectTransform.localScale = rectTransform.localScale * num / (num4 * num2);
		}
		else
		{
			global::UnityEngine.Debug.Log("宽度填充");
			rectTransform.localScale = rectTransform.localScale * (num2 / (num / num4));
		}
	}
}
