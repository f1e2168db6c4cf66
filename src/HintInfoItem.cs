/*
 * Animates one pop-up hint in a vertical stack. OnEnter takes the owning NewHintTipsView, and
 * OnUpdate runs each frame. Through it the item walks from Begin through fade-in, rising to a
 * target height, a 1.5 s stay and fade-out, until OnFinish hands it back to the view. Neighbours
 * are linked through _UpItem and _DownItem. A rising item that gets within _StartFadePos of the
 * one above pushes that item up, and the push can chain upward. An item found at or above y 220
 * while moving or being pushed starts fading out.
 */
using UnityEngine;
using DG.Tweening;

public class HintInfoItem : MonoBehaviour
{
	private NewHintTipsView _TipsView;
	public int _CurrentShowIndex = 0;
	public RectTransform _DownItem;
	public RectTransform _UpItem;
	public HintInfoItem _UpHintItem;
	public HintInfoItem _DownHintItem;
	public HintInfoItem.HintInfoStateType _CurrentHintState;

	public float _Speed = 1f;
	public float _FadeInDuration = 0.5f;
	public float _FadeOutDuration = 0.3f;
	/// <summary>
	/// The spacing kept between neighbours: a pushed item is placed exactly this far above the item
	/// pushing it.
	/// </summary>
	private float _StartFadePos = 57f;
	private float _OneItemEndPos = 112f;
	private float _TwoItemEndPos = 131f;
	private float _ThreeItemEndPos = 165f;


	private float _StartPos;
	public Tweener _Tweener;
	private CanvasGroup _CanvasGroup;
	private RectTransform _RectTrans;
	public float _TargetEndYPos;
	private Vector2 _TempVec2;
	/// <summary>
	/// Times the Stay and FadeOutStay waits; SetState zeroes it on each change it accepts.
	/// </summary>
	private float _TimeTick;

	public enum HintInfoStateType
	{
		Begin,
		FadeIn,
		GetTarget,
		MoveUp,
		PushMoveUp,
		Stay,
		FadeOut,
		FadeOutStay,
		Finish,
	}

	public void Awake()
	{
		_CanvasGroup = GetComponent<CanvasGroup>();
		_TempVec2 = Vector2.zero;
	}

	public void OnEnter(NewHintTipsView tipsView)
	{
		if (_RectTrans == null)
		{
			_RectTrans = GetComponent<RectTransform>();
		}
		// A reused item restarts at y 0 with alpha 0, below the stack and invisible.
		_RectTrans.anchoredPosition = new Vector2(_RectTrans.anchoredPosition.x, 0);
		_CurrentHintState = HintInfoStateType.Begin;
		_TipsView = tipsView;
		_CurrentShowIndex = 0;
		_CanvasGroup.alpha = 0f;
	}

	public void OnStep()
	{
		_CurrentShowIndex ++;
		this.gameObject.name = _CurrentShowIndex.ToString();
	}

	/// <summary>
	/// The state checks run in sequence without else, so one call can pass through several states.
	/// GetTarget falls into the FadeIn block in the same frame, and a MoveUp that turns into Stay
	/// or FadeOut also runs that block's first step.
	/// </summary>
	public void OnUpdate(int totalCount)
	{
		if (_CurrentHintState == HintInfoStateType.GetTarget)
		{
			_TargetEndYPos = GetFirstTargetYPos(totalCount);
			SetState(HintInfoStateType.FadeIn);
		}
		if (_CurrentHintState == HintInfoStateType.MoveUp)
		{
			if (_RectTrans.anchoredPosition.y < _TargetEndYPos)
			{
				_TempVec2.x = _RectTrans.anchoredPosition.x;
				_TempVec2.y = Mathf.MoveTowards(_RectTrans.anchoredPosition.y, _TargetEndYPos, _Speed * Time.deltaTime);
				_RectTrans.anchoredPosition = _TempVec2;
				// Example: this item at 60 with the one above at 112 gives 60 > 112 - 57 = 55, so
				// the upper item is placed at 117 and set to PushMoveUp.
				if (_UpItem != null && IsTouchUpDistance(_TempVec2.y))
				{
					_UpItem.anchoredPosition = _RectTrans.anchoredPosition + new Vector2(0f, _StartFadePos);
					_UpHintItem.SetState(HintInfoStateType.PushMoveUp);
				}
				_TimeTick = 0f;
			}
			else //到达上限值
			{
				if (_RectTrans.anchoredPosition.y >= 220f) //移动到了上限
				{
					SetState(HintInfoStateType.FadeOut);
				}
				else //没有超过上限
				{
					// The target may rise only when the item above is finished or absent, e.g.
					// from 54.01 to 112 once totalCount is 1, so this item climbs into the freed
					// height.
					if ((_UpHintItem != null && _UpHintItem.IsFinish()) || _UpHintItem == null)
					{
						float targetYPos = GetFirstTargetYPos(totalCount);
						if (targetYPos > _TargetEndYPos)
						{
							_TargetEndYPos = targetYPos;
							_TempVec2.x = _RectTrans.anchoredPosition.x;
							_TempVec2.y = Mathf.MoveTowards(_RectTrans.anchoredPosition.y, _TargetEndYPos, _Speed * Time.deltaTime);
							_RectTrans.anchoredPosition = _TempVec2;
							return;
						}
					}

					SetState(HintInfoStateType.Stay);
					if (_UpHintItem != null && _UpHintItem._CurrentHintState == HintInfoStateType.PushMoveUp)
					{
						_UpHintItem.SetState(HintInfoStateType.Stay);
					}
				}
			}
		}
		if (_CurrentHintState == HintInfoStateType.PushMoveUp)
		{
			if (_RectTrans.anchoredPosition.y >= 220f)
			{
				SetState(HintInfoStateType.FadeOut);
			}
			return;
		}

		if (_CurrentHintState == HintInfoStateType.Begin)
		{
			// A new item waits in Begin until the one above has risen to 54 or is staying or
			// fading out; when _UpItem is set, _UpHintItem is read without a null check.
			if(_UpItem == null || ((_UpItem.anchoredPosition.y >= 54f) || (_UpHintItem._CurrentHintState == HintInfoStateType.FadeOut) || (_UpHintItem._CurrentHintState == HintInfoStateType.Stay)))
			{
				SetState(HintInfoStateType.GetTarget);
				return;
			}
		}
		if (_CurrentHintState == HintInfoStateType.Stay)
		{
			if (_UpHintItem != null && _UpHintItem._CurrentHintState == HintInfoStateType.PushMoveUp)
			{
				_UpHintItem.SetState(HintInfoStateType.Stay);
			}
			_TimeTick += Time.deltaTime;
			if(_TimeTick > 1.5f)
			{
				SetState(HintInfoStateType.FadeOut);
			}
			return;
		}
		if (_CurrentHintState == HintInfoStateType.FadeIn)
		{
			DoAnimFadeIn();
			SetState(HintInfoStateType.MoveUp);
			return;
		}
		if (_CurrentHintState == HintInfoStateType.FadeOut)
		{
			_TimeTick = 0f;
			DoAnimFadeOut();
			SetState(HintInfoStateType.FadeOutStay);
			return;
		}
		if (_CurrentHintState == HintInfoStateType.FadeOutStay)
		{
			_TimeTick += Time.deltaTime;
			// After a further second in FadeOutStay the item calls OnFinish itself, whether or not
			// the fade tween has completed.
			if (_TimeTick > 1f)
			{
				OnFinish();
				SetState(HintInfoStateType.Finish);
				_CurrentHintState = HintInfoStateType.Finish;
			}
		}
	}

	/// <summary>
	/// Picks the resting height from the hint count: 1 gives 112, 2 gives 86, and 0 or 3 and more
	/// give 54.01.
	/// </summary>
	public float GetFirstTargetYPos(int totalCount)
	{
		float reValue = 0;
		if(totalCount == 1)
		{
			reValue = _OneItemEndPos;
		}
		else if(totalCount == 2)
		{
			reValue = 86f;
		}
		else
		{
			reValue = 54.01f;
		}
		return reValue;
	}

	public void OnFinish()
	{
		// The Finish guard stops an item already in Finish from being removed and recycled again.
		if (_CurrentHintState == HintInfoStateType.Finish)
		{
			return;
		}
		ClearUpDownItem();
		this._TipsView.OnFinishRemoveItem(this);
		this._TipsView.OnFinishRecycleItem(this);
	}

	public void ClearUpDownItem()
	{
		// Relies on SetDownItem having set _DownHintItem together with _DownItem.
		if (_DownItem != null)
		{
			_DownHintItem.SetUpItem(null);
		}
		SetUpItem(null);
		SetDownItem(null);
	}

	public void SetDownItem(RectTransform downRect)
	{
		this._DownItem = downRect;
		if (_DownItem != null)
		{
			_DownHintItem = _DownItem.GetComponent<HintInfoItem>();
		}
		else
		{
			_DownHintItem = null;
		}
	}

	public void SetUpItem(RectTransform upRect)
	{
		this._UpItem = upRect;
		if (_UpItem != null)
		{
			_UpHintItem = _UpItem.GetComponent<HintInfoItem>();
		}
		else
		{
			_UpHintItem = null;
		}
	}

	private void DoAnimFadeIn()
	{
		_CanvasGroup.DOFade(1f, _FadeInDuration);
	}

	private void DoAnimFadeOut()
	{
		if (_Tweener != null)
		{
			_Tweener.Kill();
		}
		//最顶部的Tip淡出
		if (_RectTrans.anchoredPosition.y >= 220f)
		{
			_Tweener = _CanvasGroup.DOFade(0f, _FadeOutDuration)
				.OnComplete(OnFinish);
		}
		else
		{
			// diff counts list entries beyond this item's show index. With 5 items and index 2,
			// diff is 3, so the fade waits 0.6 s; a diff over 3 becomes 0, which means no delay.
			var diff = this._TipsView._HintInfoItemList.Count - _CurrentShowIndex;
			if (diff > 3)
			{
				diff = 0;
			}
			//前面有其他提示
			_Tweener = _CanvasGroup.DOFade(0f, _FadeOutDuration)
				.OnComplete(OnFinish).SetDelay(0.2f* diff);
		}
	}

	/// <summary>
	/// Stops the stored fade-out tween and reports whether the hint is still mostly visible, with
	/// alpha at least 0.7.
	/// </summary>
	public bool ResetAlpha()
	{
		if (_Tweener != null)
		{
			_Tweener.Kill();
		}
		if (_CanvasGroup.alpha < 0.7f)
		{
			return false;
		}
		return true;
	}

	public void SetState(HintInfoItem.HintInfoStateType state)
	{
		// An item at or above 220 refuses PushMoveUp, so pushing stops at the top; a refused call
		// leaves state and timer unchanged.
		if (_RectTrans.anchoredPosition.y >= 220f && state == HintInfoStateType.PushMoveUp)
		{
			return;
		}
		_TimeTick = 0f;
		_CurrentHintState = state;
		this.gameObject.name = _CurrentShowIndex + "-" + state;
		if (state == HintInfoStateType.PushMoveUp && _UpHintItem != null)
		{
			// Entering PushMoveUp repeats the touch test from this item's own position, so a push
			// passes up the chain.
			if (IsTouchUpDistance(_RectTrans.anchoredPosition.y))
			{
				_UpItem.anchoredPosition = _RectTrans.anchoredPosition + new Vector2(0f, _StartFadePos);
				_UpHintItem.SetState(HintInfoStateType.PushMoveUp);
			}
		}
	}

	public bool IsTouchUpDistance(float selfY)
	{
		if (_UpItem == null)
		{
			return false;
		}
		
		var diff = _StartFadePos;
		var dist = _UpItem.anchoredPosition.y - diff;
		if (selfY > dist)
		{
			return true;
		}
		return false;
	}

	private void DoAnimFadeStay()
	{
	}

	/// <summary>
	/// FadeOutStay counts as finished, so the item below may take a higher target while this one is
	/// still fading.
	/// </summary>
	public bool IsFinish()
	{
		if (_CurrentHintState == HintInfoStateType.Finish || _CurrentHintState == HintInfoStateType.FadeOutStay)
		{
			return true;
		}
		return false;
	}
}
