/*
 * Makes the Image on this object fade in and out without end. The coroutine moves tick up and down
 * between 0 and duration (2 seconds each way) and sets the alpha to tick/duration every frame.
 * Disabling the object stops it, and each enable starts again from fully transparent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TransparentCom : MonoBehaviour {

	Image _image;
	float duration = 2;


	public void OnEnable()
	{
		_image = GetComponent<Image>();

		StartCoroutine(StartCor());
	}

	public void OnDisable()
	{
		StopAllCoroutines();
	}

	IEnumerator StartCor()
	{
		float tick = 0;
		bool _isAdd = true;
		while (true)
		{
			if (_isAdd)
			{
				tick += Time.deltaTime;
				if (tick > duration)
				{
					tick = duration;
					_isAdd = false;
				}
			}
			else
			{
				tick -= Time.deltaTime;
				if (tick < 0)
				{
					tick = 0;
					_isAdd = true;
				}
			}
			Color color = _image.color;
			color.a = tick / duration;
			_image.color = color;
			yield return null;
		}
	}
}
