/*
 * Plays the startup screen. After one frame it hides the logo, opens the game and enter views,
 * starts the cover music, and fades the background before deactivating itself.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MainView : MonoBehaviour
{
	public Image bgImage;

	public Image logoImage;

	public float waitTime = 2f;

	public float lerpTime = 1f;

	private float _tick;

	public void Awake()
	{
		StartCoroutine(StartCor());
	}

	private IEnumerator StartCor()
	{
		yield return 0;
		logoImage.color = new Color(logoImage.color.r, logoImage.color.g, logoImage.color.b, 1f);
		Main.GetNotificationManager().SendNotification("OpenGameView", false);
		Main.GetNotificationManager().SendNotification("OpenEnterView");
		Main.GetAudioManager().PlayAudio("audio/bg/fengmian", true, Camera.main.transform, true);
		logoImage.gameObject.SetActive(false);
		_tick = 0f;
		while (_tick < lerpTime)
		{
			_tick += Time.deltaTime;
			yield return 0;
			// The alpha is set after the yield, and each frame subtracts the running elapsed time,
			// so the fade speeds up as _tick grows.
			bgImage.color = new Color(bgImage.color.r, bgImage.color.g, bgImage.color.b, bgImage.color.a - _tick);
		}
		bgImage.gameObject.SetActive(false);
		base.gameObject.SetActive(false);
	}
}
