/*
 * Shows one floating text label in the UI layer over a point in the 3D scene. SetContent stores
 * the cameras and an anchor, activates the object and, for animated types, starts a coroutine.
 * Each LateUpdate then maps anchor plus offset through the game camera's viewport into the UI
 * camera's world space. When an animation ends, comp returns the anchor and the label to
 * Label3DManager's pools, chosen by object name.
 */
using System;
using System.Collections;
using UnityEngine;

public class Label3D : MonoBehaviour
{
	private Vector3 _offset = Vector3.zero;
	private Transform _transform;
	public Transform _targetAnchor;
	private Camera _gameCamera;
	private Camera _uiCamera;
	/// <summary>
	/// One object shared by every Label3D and created by the first Start; SetContent passes it to
	/// Label3DManager._labelPosCache as the source for anchor objects.
	/// </summary>
	private static GameObject _LabelPositionTransform;
	private bool isInit;
	private bool isStart;
	[Tooltip("1 刚出来的时候透明度从0到1的持续时间")]
	public float _1_alpha_duration = 0.05f;
	[Tooltip("1 起始缩放值")]
	public float _1_scale_start = 0.8f;
	[Tooltip("1 结束缩放值")]
	public float _1_scale_end = 1.6f;
	[Tooltip("1 缩放持续时间")]
	public float _1_scale_duration = 0.01f;
	[Tooltip("1 第1阶段缩放结束停留时间")]
	public float _1_scale_end_delay = 0.3f;
	[Tooltip("2 起始缩放值")]
	public float _2_scale_start = 1.6f;
	[Tooltip("2 结束缩放值")]
	public float _2_scale_end = 1f;
	[Tooltip("2 缩放持续时间")]
	public float _2_scale_duration = 0.06f;
	[Tooltip("2 第2阶段缩放结束停留时间")]
	public float _2_scale_end_delay;
	[Tooltip("3 起始缩放值")]
	public float _3_scale_start = 1f;
	[Tooltip("3 结束缩放值")]
	public float _3_scale_end = 1f;
	[Tooltip("3 缩放持续时间")]
	public float _3_scale_duration = 0.05f;
	[Tooltip("3 第3阶段缩放结束停留时间")]
	public float _3_scale_end_delay = 0.2f;
	private float _5_move_probability = 8f;
	[Tooltip("5 向上飘动的距离")]
	public float _5_PosRadioRange = 18f;
	[Tooltip("5 向上飘动的持续时间")]
	public float _5_moveposition_up_duration = 0.4f;
	[Tooltip("5 渐变消失的相对于向上飘动的延迟时间点")]
	public float _5_move_fadeout_delay = 0.1f;
	[Tooltip("加血字的持续时间")]
	public float _5_bloodrecovery_duration = 0.4f;
	private static EZAnimation.Interpolator ka;
	private static EZAnimation.Interpolator kb;
	private static EZAnimation.Interpolator kc;
	private static EZAnimation.Interpolator kd;
	private static EZAnimation.Interpolator ke;
	/// <summary>
	/// Captured once in Awake because the animations move the child label; the recovery animation
	/// restores this position so a pooled label starts from its prefab layout each time.
	/// </summary>
	private Vector3 _labelStartLocalPosition;

	private void Awake()
	{
		this._transform = base.transform;
		this._labelStartLocalPosition = base.gameObject.GetComponentInChildren<UILabel>().transform.localPosition;
	}

	private void Start()
	{
		// Start runs its body once, whether Unity or ShowLabel calls it first: if SetContent runs
		// before Unity's own Start, the later engine call returns here instead of hiding a label
		// that is already showing.
		if (this.isStart)
		{
			return;
		}
		this.isStart = true;
		this.ShowLabel(false);
		if (Label3D._LabelPositionTransform == null)
		{
			Label3D._LabelPositionTransform = new GameObject();
			Label3D._LabelPositionTransform.name = "Label3DAnchorTemp";
		}
	}

	public void ShowLabel(bool isShow)
	{
		this.Start();
		this.isInit = isShow;
		if (!this.isInit)
		{
			base.gameObject.SetActive(false);
		}
		else
		{
			base.gameObject.SetActive(true);
		}
	}

	private void LateUpdate()
	{
		if (!this.isInit || this._gameCamera == null || this._targetAnchor == null)
		{
			return;
		}
		if (this._gameCamera == null)
		{
			global::UnityEngine.Debug.LogError("the gameCamera is null");
			return;
		}
		if (this._uiCamera == null)
		{
			global::UnityEngine.Debug.LogError("the uiCamera is null");
			return;
		}
		// The viewport z (distance in front of the game camera) is reused as the distance in front
		// of the UI camera; the resulting local z is then flattened to 0.
		Vector3 viewportPoint = this._gameCamera.WorldToViewportPoint(this._targetAnchor.position + this._offset);
		base.transform.position = this._uiCamera.ViewportToWorldPoint(viewportPoint);
		viewportPoint = this._transform.localPosition;
		// FloorToInt rounds toward negative infinity: local x 12.7 becomes 12 and -3.2 becomes -4.
		viewportPoint.x = (float)Mathf.FloorToInt(viewportPoint.x);
		viewportPoint.y = (float)Mathf.FloorToInt(viewportPoint.y);
		viewportPoint.z = 0f;
		this._transform.localPosition = viewportPoint;
	}

	public void SetContent(ELabel3DType labelType, Camera gameCamera, Camera uiCamera, Transform targetAnchor)
	{
		if (Label3D._LabelPositionTransform == null)
		{
			this.Start();
		}
		GameObject gameObject = null;
		// Every type except headLabel gets a pooled anchor under Label3DManager.go, placed at the
		// target's position at this moment, so the label stays where it appeared even if the
		// target moves; headLabel follows the target's own transform.
		if (labelType != ELabel3DType.headLabel)
		{
			gameObject = Label3DManager._labelPosCache.GetFromCacheWithoutIndex(Label3D._LabelPositionTransform);
			gameObject.name = "Label3DAnchor";
			gameObject.transform.parent = Label3DManager.go.transform;
			gameObject.transform.position = targetAnchor.position;
		}
		else
		{
			gameObject = targetAnchor.gameObject;
		}
		this._gameCamera = gameCamera;
		this._uiCamera = uiCamera;
		this._targetAnchor = gameObject.transform;
		// Activation comes before StartCoroutine, which Unity will not run on an inactive
		// GameObject.
		this.ShowLabel(true);
		if (labelType == ELabel3DType.headLabel)
		{
		}
		else if (labelType == ELabel3DType.recoveryBloodLabel)
		{
			base.StartCoroutine(this.ShowRecoveryLabelAnimation());
		}
		else
		{
			base.StartCoroutine(this.ShowLabelAnimation());
		}
	}

	public void SetContent(ELabel3DType labelType, Camera gameCamera, Camera uiCamera, Transform targetAnchor, Vector3 offset)
	{
		this._offset = offset;
		// The supplied offset is raised by 0.2 world units on y, e.g. (0, 1.5, 0) becomes (0, 1.7,
		// 0).
		this._offset = new Vector3(this._offset.x, this._offset.y + 0.2f, this._offset.z);
		this.SetContent(labelType, gameCamera, uiCamera, targetAnchor);
	}

	public void comp(EZAnimation ani)
	{
		if (base.gameObject == null)
		{
			return;
		}
		// Only anchors created by SetContent carry the name Label3DAnchor; a head label's anchor
		// is the target's own object and is never pooled.
		if (this._targetAnchor != null && this._targetAnchor.name == "Label3DAnchor")
		{
			Label3DManager._labelPosCache.RecycleToCache(this._targetAnchor.gameObject);
		}
		// The names HeadLabel and BloodLabel set by Label3DManager.Show3DLabel decide the pool;
		// any other name is logged and destroyed.
		if (base.gameObject.name.Contains("Head"))
		{
			Label3DManager._unityHeadLabelPrefabCache.RecycleToCache(base.gameObject);
		}
		else if (base.gameObject.name.Contains("Blood"))
		{
			Label3DManager._bloodLabelPrefabPrefabCache.RecycleToCache(base.gameObject);
		}
		else
		{
			global::UnityEngine.Debug.LogError("destroy" + base.gameObject.name);
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	public IEnumerator ShowLabelAnimation()
	{
		GameObject labelObj = base.gameObject.GetComponentInChildren<UILabel>().gameObject;
		// Reset because a pooled label keeps the position its previous upward move left it at.
		labelObj.transform.localPosition = new Vector3(0f, 50f, 0f);
		UIUtil.Begin(labelObj, this._1_alpha_duration, 0f, 1f);
		AnimateScale.Do(labelObj, EZAnimation.ANIM_MODE.FromTo, new Vector3(this._1_scale_start, this._1_scale_start, this._1_scale_start), new Vector3(this._1_scale_end, this._1_scale_end, this._1_scale_end), EZAnimation.linear, this._1_scale_duration, 0f, null, null);
		AnimateScale.Do(labelObj, EZAnimation.ANIM_MODE.FromTo, new Vector3(this._2_scale_start, this._2_scale_start, this._2_scale_start), new Vector3(this._2_scale_end, this._2_scale_end, this._2_scale_end), EZAnimation.linear, this._2_scale_duration, this._1_scale_duration + this._1_scale_end_delay, null, null);
		AnimateScale.Do(labelObj, EZAnimation.ANIM_MODE.FromTo, new Vector3(this._3_scale_start, this._3_scale_start, this._3_scale_start), new Vector3(this._3_scale_end, this._3_scale_end, this._3_scale_end), EZAnimation.linear, this._3_scale_duration, this._2_scale_duration + this._1_scale_duration + this._1_scale_end_delay + this._2_scale_end_delay, null, null);
		// With the default fields the scale steps start at 0, 0.31 and 0.37 s, the last ending at
		// 0.42 s; this wait totals 0.57 s.
		yield return new WaitForSeconds(this._1_scale_duration + this._1_scale_duration + this._3_scale_duration + this._1_scale_end_delay + this._2_scale_end_delay + this._3_scale_end_delay);
		// Moves up by _5_PosRadioRange × 8, 144 units by default, over
		// _5_moveposition_up_duration.
		EZAnimation aa = AnimatePosition.Do(labelObj, EZAnimation.ANIM_MODE.To, labelObj.transform.localPosition + new Vector3(0f, this._5_PosRadioRange * 8f, 0f), EZAnimation.linear, this._5_moveposition_up_duration, 0f, null, null);
		yield return new WaitForSeconds(this._5_move_fadeout_delay);
		// The fade starts _5_move_fadeout_delay into the move and lasts the rest of it (0.4 − 0.1
		// = 0.3 s by default), so move and fade end together before the label is recycled.
		UIUtil.Begin(labelObj, this._5_moveposition_up_duration - this._5_move_fadeout_delay, 1f, 0f);
		yield return new WaitForSeconds(this._5_moveposition_up_duration - this._5_move_fadeout_delay);
		this.comp(null);
		yield break;
	}

	public IEnumerator ShowRecoveryLabelAnimation()
	{
		GameObject labelObj = base.gameObject.GetComponentInChildren<UILabel>().gameObject;
		labelObj.transform.localPosition = this._labelStartLocalPosition;
		// Slides right by _5_PosRadioRange × 6 (108 units by default) on the spring curve, then
		// fades over the same duration, 0.8 s in all before recycling.
		EZAnimation aa = AnimatePosition.Do(labelObj, EZAnimation.ANIM_MODE.To, labelObj.transform.localPosition + new Vector3(this._5_PosRadioRange * 6f, 0f, 0f), EZAnimation.spring, this._5_bloodrecovery_duration, 0f, null, null);
		yield return new WaitForSeconds(this._5_bloodrecovery_duration);
		UIUtil.Begin(labelObj, this._5_bloodrecovery_duration, 1f, 0f);
		yield return new WaitForSeconds(this._5_bloodrecovery_duration);
		this.comp(null);
		yield break;
	}

	public void OnDestroy()
	{
	}
}
