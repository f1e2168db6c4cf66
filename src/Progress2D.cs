/*
 * Resets the UISlider on its GameObject to 0 in Awake and on each SetContentAutoProgress call;
 * DelayDestroy fades child alpha from 1 to 0 over the given seconds, then destroys the GameObject.
 */
using System;
using System.Collections;
using UnityEngine;

public class Progress2D : MonoBehaviour
{
	private UISlider _silder;

	public void Awake()
	{
		this.Init();
	}

	public void Init()
	{
		this._silder = base.gameObject.GetComponent<UISlider>();
		this._silder.value = 0f;
	}

	public void SetContentAutoProgress(float time)
	{
		this.Init();
	}

	private void UpdatePathValue(float value)
	{
		this._silder.value = value;
	}

	private void FinishUpdate()
	{
		base.StartCoroutine(this.DelayDestroy(3f));
	}

	public void SetContent()
	{
	}

	public IEnumerator DelayDestroy(float time = 0.5f)
	{
		UIUtil.TweenAlphaChild(base.gameObject, time, 1f, 0f);
		yield return new WaitForSeconds(time);
		// Unity's null check skips the destroy if this component died during the wait.
		if (this != null)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
		yield break;
	}
}
