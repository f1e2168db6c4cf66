/*
 * Settings panel. InitValue syncs the mute icons with AudioManager's flags, attaches every button
 * handler, and shows the current zuanshi count. OpenZuanshiBaoxiang plays a reward animation and
 * credits the coins. SettingViewAction calls InitValue when the panel opens and ResetZuanshiValue
 * on request. OkBtnClick hides the panel, reopens the game view and clears any reward effects
 * still on screen.
 */
using System.Collections;
using System.Collections.Generic;
using Valsania.Manager;
using UnityEngine;
using UnityEngine.UI;

public class SettingView : BaseView
{
	public HButton okBtn;

	public HButton languageBtn;

	public HButton yunBtn;

	public HButton chengjiuBtn;

	public HButton rBtn;

	public HButton soundBtn;

	public HButton musicBtn;

	public HButton lianshuBtn;

	public HButton tuiteBtn;

	public Image sound_open;

	public Image sound_close;

	public Image music_open;

	public Image music_close;

	public Text zuanshiText;

	public GameObject baoxiang;

	public List<GameObject> zuanshiList = new List<GameObject>();

	public Text zuanshi_Jiangli_Text;

	public HButton renyuanBtn;

	public HButton myEmailBtn;

	private HButton _jiangliBtn;

	private BloomRenderer _bloomRenderer;

	private Coroutine _openZuanshiCor;

	public override void ViewBind()
	{
		base.ViewBind();
		RegisterAction(typeof(SettingViewAction).Name);
	}

	public void InitValue()
	{
		_jiangliBtn = baoxiang.GetComponent<HButton>();
		Transform child = musicBtn.transform.GetChild(0);
		// Each button's first child and the open/close icon pairs show the current mute state, so
		// they stay correct when the panel is reopened.
		child.gameObject.SetActive(AudioManager.isMusicMute);
		Transform child2 = soundBtn.transform.GetChild(0);
		child2.gameObject.SetActive(AudioManager.isSoundMute);
		music_open.gameObject.SetActive(!AudioManager.isMusicMute);
		music_close.gameObject.SetActive(AudioManager.isMusicMute);
		sound_open.gameObject.SetActive(!AudioManager.isSoundMute);
		sound_close.gameObject.SetActive(AudioManager.isSoundMute);
		// The first child of yunBtn is hidden once the "share" key exists in PlayerPrefs.
		if (PlayerPrefs.HasKey("share"))
		{
			yunBtn.transform.GetChild(0).gameObject.SetActive(false);
		}
		languageBtn.onClickAction = delegate
		{
			Main.GetNotificationManager().SendNotification("OpenLanguageView");
		};
		yunBtn.onClickAction = delegate
		{
			Main.GetAudioManager().PlayAudio("audio/ui/char_skill_btn_click", false, Camera.main.transform);
		};
		chengjiuBtn.onClickAction = delegate
		{
			Main.GetAudioManager().PlayAudio("audio/ui/char_skill_btn_click", false, Camera.main.transform);
		};
		rBtn.onClickAction = delegate
		{
			Main.GetAudioManager().PlayAudio("audio/ui/char_skill_btn_click", false, Camera.main.transform);
			renyuanBtn.gameObject.SetActive(true);
		};
		soundBtn.onClickAction = delegate
		{
			Main.GetAudioManager().PlayAudio("audio/ui/char_skill_btn_click", false, Camera.main.transform);
			Transform child3 = soundBtn.transform.GetChild(0);
			// The icons are refreshed from AudioManager.isSoundMute after SetSoundMute runs, so
			// they always follow the stored flag rather than a local toggle.
			Main.GetAudioManager().SetSoundMute();
			sound_open.gameObject.SetActive(!AudioManager.isSoundMute);
			sound_close.gameObject.SetActive(AudioManager.isSoundMute);
		};
		musicBtn.onClickAction = delegate
		{
			Main.GetAudioManager().PlayAudio("audio/ui/char_skill_btn_click", false, Camera.main.transform);
			Transform child4 = musicBtn.transform.GetChild(0);
			Main.GetAudioManager().SetMusicMute();
			music_open.gameObject.SetActive(!AudioManager.isMusicMute);
			music_close.gameObject.SetActive(AudioManager.isMusicMute);
		};
		lianshuBtn.onClickAction = delegate
		{
			Main.GetAudioManager().PlayAudio("audio/ui/char_skill_btn_click", false, Camera.main.transform);
			Application.OpenURL("https://www.facebook.com/QuareviaStudio");
		};
		tuiteBtn.onClickAction = delegate
		{
			Main.GetAudioManager().PlayAudio("audio/ui/char_skill_btn_click", false, Camera.main.transform);
			Application.OpenURL("https://twitter.com/QuareviaGames");
		};
		myEmailBtn.onClickAction = delegate
		{
		};
		okBtn.onClickAction = OkBtnClick;
		renyuanBtn.onClickAction = delegate
		{
			renyuanBtn.gameObject.SetActive(false);
		};
		ResetZuanshiValue();
	}

	public void ResetZuanshiValue()
	{
		zuanshiText.text = CoinManager.GetInstance().GetCoin(CoinType.zuanshi).ToString();
	}

	public void OpenZuanshiBaoxiang(int jinbi)
	{
		// Runs on Main's instance rather than on this view, so the animation keeps going even if
		// this panel's GameObject is deactivated.
		_openZuanshiCor = Main.GetInstance().StartCoroutine(OpenZuanshiCor(jinbi));
	}

	private IEnumerator OpenZuanshiCor(int zuanshi)
	{
		// The chest ignores clicks during the first 1.2 seconds of the animation.
		_jiangliBtn.onClickAction = null;
		baoxiang.gameObject.SetActive(true);
		zuanshi_Jiangli_Text.text = "+ " + zuanshi;
		zuanshi_Jiangli_Text.gameObject.SetActive(true);
		for (int i = 0; i < zuanshiList.Count; i++)
		{
			zuanshiList[i].gameObject.SetActive(true);
		}
		Main.GetAudioManager().PlayAudio("audio/ui/shop_fly_jinbi", false, Camera.main.transform);
		yield return new WaitForSeconds(1.2f);
		// After the delay, a click hides the effects at once and stops this coroutine, which skips
		// the timed cleanup below. The coins are already credited by then.
		_jiangliBtn.onClickAction = delegate
		{
			zuanshi_Jiangli_Text.gameObject.SetActive(false);
			for (int j = 0; j < zuanshiList.Count; j++)
			{
				zuanshiList[j].gameObject.SetActive(false);
			}
			baoxiang.gameObject.SetActive(false);
			if (_openZuanshiCor != null)
			{
				Main.GetInstance().StopCoroutine(_openZuanshiCor);
				_openZuanshiCor = null;
			}
		};
		// The coins are added only after the 1.2-second wait. The counter text is then refreshed
		// to match.
		CoinManager.GetInstance().AddCoin(CoinType.zuanshi, zuanshi);
		ResetZuanshiValue();
		yield return new WaitForSeconds(1f);
		baoxiang.gameObject.SetActive(false);
		zuanshi_Jiangli_Text.gameObject.SetActive(false);
		for (int k = 0; k < zuanshiList.Count; k++)
		{
			zuanshiList[k].gameObject.SetActive(false);
		}
	}

	private void OkBtnClick(HButton btn)
	{
		Main.GetAudioManager().PlayAudio("audio/ui/closeview", false, Camera.main.transform);
		Main.GetUIManager().HidePersistentView("SettingView");
		Main.GetNotificationManager().SendNotification("OpenGameView", false);
		// The reward effects are hidden here so they do not reappear the next time the panel
		// opens.
		zuanshi_Jiangli_Text.gameObject.SetActive(false);
		for (int i = 0; i < zuanshiList.Count; i++)
		{
			zuanshiList[i].gameObject.SetActive(false);
		}
	}
}
