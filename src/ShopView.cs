/*
 * Shows the player's zuanshi, jinbi and star counts, plays timed reward popups on a shared
 * baoxiang overlay, and on close returns to whichever view opened the shop. InitValue must run
 * before any popup, because it fetches the HButton on baoxiang that every popup uses. It also
 * stores the source view index, wires the close button and fills the counters. Each popup starts a
 * coroutine on Main's instance, clears the overlay's click handler, reveals its visuals, waits,
 * and only then attaches a handler that hides them. The tianfu and xunzhang popups share iconList,
 * while the jinbi and zuanshi popups use their own lists and also hide themselves after a further
 * second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Valsania.Manager;
using DG.Tweening;

public class ShopView : BaseView {

	public Transform cItem;

	public HButton okBtn;
	public Text jinbiText;
	public Text zuanshiText;
	public Text starText;
	public GameObject baoxiang;
	public Text jinbi_Jiangli_Text;
	public Text zuanshi_Jiangli_Text;
	public GameObject realBaoxiang;
	public GameObject realXunzhangBaoxiang;

	public GameObject line;

	public List<Transform> targetList = new List<Transform>();
	public List<Image> iconList = new List<Image>();

	public List<GameObject> jinbiList = new List<GameObject>();
	public List<GameObject> zuanshiList = new List<GameObject>();

	private HButton _jiangliBtn;

	private int _sourceView;

	public void InitValue(int sourceView){

		_sourceView = sourceView;
		
		_jiangliBtn = baoxiang.GetComponent<HButton>();

		// Closing sends CloseShopView and then reopens the caller chosen by the index given to
		// InitValue: 0 reopens the game view with false, 1 reopens the char view and closes its
		// tips, and 2 reopens the talent view; any other value only closes the shop.
		okBtn.onClickAction = delegate(HButton a){
			Main.GetAudioManager().PlayAudio("audio/ui/closeview");
			Main.GetNotificationManager().SendNotification("CloseShopView");
			if(_sourceView == 0)
				Main.GetNotificationManager().SendNotification("OpenGameView", false);
			else if(_sourceView == 1){
				Main.GetNotificationManager().SendNotification("OpenCharView");
				Main.GetNotificationManager().SendNotification("CloseCharTips");
			}else if(_sourceView == 2)
				Main.GetNotificationManager().SendNotification("OpenTalentView");
		};

		ResetShopValue();
	}

	/// <summary>
	/// Reads the counts from CoinManager on every call, so a ResetShopValue notification re-reads
	/// them without reopening the shop.
	/// </summary>
	public void ResetShopValue(){
		zuanshiText.text = CoinManager.GetInstance().GetCoin(CoinType.zuanshi).ToString();
		jinbiText.text = CoinManager.GetInstance().GetCoin(CoinType.jinbi).ToString();
		starText.text = CoinManager.GetInstance().totalStars.ToString();
	}

	/// <summary>
	/// talenttypeList and tList are read in pairs by index, so tList and iconList need at least as
	/// many entries as talenttypeList.
	/// </summary>
	public void OpenTianfuBaoxiang(List<int> talenttypeList, List<int> tList){
		Main.GetInstance().StartCoroutine(OpenTianfuCor(talenttypeList, tList));
	}

	private IEnumerator OpenTianfuCor(List<int> talenttypeList, List<int> tList){
		Main.GetAudioManager().PlayAudio("audio/ui/char_upgrade_btn_click");
		baoxiang.gameObject.SetActive(true);
		realBaoxiang.gameObject.SetActive(true);
		realXunzhangBaoxiang.gameObject.SetActive(false);
		line.gameObject.SetActive(true);
		// With the handler cleared, taps on the overlay during the reveal do nothing; dismissal
		// becomes possible only after 0.7 s + 0.5 s = 1.2 s.
		_jiangliBtn.onClickAction = null;
		yield return new WaitForSeconds(0.7f);
		for(int i = 0; i < talenttypeList.Count; i++){
			iconList[i].rectTransform.sizeDelta = new Vector2(58f, 58f);
			// The sprite path puts the tList value above the talent type, e.g. tList[i] = 2 and
			// talenttypeList[i] = 5 load "Tex/UI/TalentView/icon/2/5".
			iconList[i].sprite = Main.GetResourceManager().GetSprite("Tex/UI/TalentView/icon/" + tList[i] + "/" + talenttypeList[i]);
			iconList[i].gameObject.SetActive(true);
		}
		yield return new WaitForSeconds(0.5f);
		// The dismiss handler hides the first five icons however many were shown, so iconList must
		// hold at least five entries.
		_jiangliBtn.onClickAction = delegate(HButton a){
			for(int c = 0; c < 5; c++){
				iconList[c].gameObject.SetActive(false);
			}
			baoxiang.gameObject.SetActive(false);
		};

	}

	public void OpenXunzhangBaoxiang(List<string> xunzhangList){
		Main.GetInstance().StartCoroutine(OpenXunzhangCor(xunzhangList));
	}

	/// <summary>
	/// Same sequence as OpenTianfuCor, but with the xunzhang chest, icons sized 58 by 44, and each
	/// list entry used directly as the sprite path.
	/// </summary>
	private IEnumerator OpenXunzhangCor(List<string> xunzhangList){
		Main.GetAudioManager().PlayAudio("audio/ui/char_upgrade_btn_click");
		baoxiang.gameObject.SetActive(true);
		realBaoxiang.gameObject.SetActive(false);
		realXunzhangBaoxiang.gameObject.SetActive(true);
		line.gameObject.SetActive(true);
		_jiangliBtn.onClickAction = null;
		yield return new WaitForSeconds(0.7f);
		for(int i = 0; i < xunzhangList.Count; i++){
			iconList[i].rectTransform.sizeDelta = new Vector2(58f, 44f);
			iconList[i].sprite = Main.GetResourceManager().GetSprite(xunzhangList[i]);
			iconList[i].gameObject.SetActive(true);
		}
		yield return new WaitForSeconds(0.5f);
		_jiangliBtn.onClickAction = delegate(HButton a){
			for(int c = 0; c < 5; c++){
				iconList[c].gameObject.SetActive(false);
			}
			baoxiang.gameObject.SetActive(false);
		};
	}

	/// <summary>
	/// Kept so the dismiss handler can stop this coroutine before its automatic close.
	/// </summary>
	private Coroutine _openJinbiCor;
	public void OpenJinbiBaoxiang(int jinbi){
		_openJinbiCor = Main.GetInstance().StartCoroutine(OpenJinbiCor(jinbi));
	}

	/// <summary>
	/// Timeline: the visuals appear at once, tapping is enabled at 1.2 s, and the popup hides
	/// itself at 2.2 s unless a tap has already hidden it.
	/// </summary>
	private IEnumerator OpenJinbiCor(int jinbi){
		_jiangliBtn.onClickAction = null;
		realBaoxiang.gameObject.SetActive(false);
		realXunzhangBaoxiang.gameObject.SetActive(false);
		baoxiang.gameObject.SetActive(true);
		line.gameObject.SetActive(false);
		jinbi_Jiangli_Text.text = "+ " + jinbi.ToString();
		jinbi_Jiangli_Text.gameObject.SetActive(true);
		for(int i = 0; i < jinbiList.Count; i++){
			jinbiList[i].gameObject.SetActive(true);
		}
		Main.GetAudioManager().PlayAudio("audio/ui/shop_fly_jinbi");
		yield return new WaitForSeconds(1.2f);
		_jiangliBtn.onClickAction = delegate(HButton a){
			jinbi_Jiangli_Text.gameObject.SetActive(false);
			for(int c = 0; c < jinbiList.Count; c++){
				jinbiList[c].gameObject.SetActive(false);
			}
			baoxiang.gameObject.SetActive(false);
			// Stopping the coroutine skips its trailing wait and hide; clearing the field means a
			// later tap on the same handler hides the visuals again without stopping anything.
			if(_openJinbiCor != null){
				Main.GetInstance().StopCoroutine(_openJinbiCor);
				_openJinbiCor = null;
			}
		};
		yield return new WaitForSeconds(1.0f);
		jinbi_Jiangli_Text.gameObject.SetActive(false);
		for(int i = 0; i < jinbiList.Count; i++){
			jinbiList[i].gameObject.SetActive(false);
		}
		baoxiang.gameObject.SetActive(false);
	}

	private Coroutine _openZuanshiCor;
	/// <summary>
	/// Same flow as OpenJinbiBaoxiang for the zuanshi reward; the argument named jinbi reaches the
	/// coroutine as zuanshi.
	/// </summary>
	public void OpenZuanshiBaoxiang(int jinbi){
		_openZuanshiCor = Main.GetInstance().StartCoroutine(OpenZuanshiCor(jinbi));
	}

	private IEnumerator OpenZuanshiCor(int zuanshi){
		_jiangliBtn.onClickAction = null;
		realBaoxiang.gameObject.SetActive(false);
		realXunzhangBaoxiang.gameObject.SetActive(false);
		baoxiang.gameObject.SetActive(true);
		line.gameObject.SetActive(false);
		zuanshi_Jiangli_Text.text = "+ " + zuanshi.ToString();
		zuanshi_Jiangli_Text.gameObject.SetActive(true);
		for(int i = 0; i < zuanshiList.Count; i++){
			zuanshiList[i].gameObject.SetActive(true);
		}
		Main.GetAudioManager().PlayAudio("audio/ui/shop_fly_jinbi");
		yield return new WaitForSeconds(1.2f);
		_jiangliBtn.onClickAction = delegate(HButton a){
			zuanshi_Jiangli_Text.gameObject.SetActive(false);
			for(int c = 0; c < zuanshiList.Count; c++){
				zuanshiList[c].gameObject.SetActive(false);
			}
			baoxiang.gameObject.SetActive(false);
			if(_openZuanshiCor != null){
				Main.GetInstance().StopCoroutine(_openZuanshiCor);
				_openZuanshiCor = null;
			}
		};
		yield return new WaitForSeconds(1.0f);
		baoxiang.gameObject.SetActive(false);
		zuanshi_Jiangli_Text.gameObject.SetActive(false);
		for(int i = 0; i < zuanshiList.Count; i++){
			zuanshiList[i].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Called by ShopViewAction on CloseShopView. It hides the first five icons, both reward texts
	/// and every jinbi and zuanshi object, so the next popup starts from a hidden state.
	/// </summary>
	public void Close(){
		for(int i = 0; i < 5; i++){
			iconList[i].gameObject.SetActive(false);
		}
		jinbi_Jiangli_Text.gameObject.SetActive(false);
		zuanshi_Jiangli_Text.gameObject.SetActive(false);
		for(int i = 0; i < jinbiList.Count; i++){
			jinbiList[i].gameObject.SetActive(false);
		}
		for(int i = 0; i < zuanshiList.Count; i++){
			zuanshiList[i].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Registering ShopViewAction by type name links the shop notifications to this view.
	/// </summary>
	public override void ViewBind ()
	{
		base.ViewBind ();
		RegisterAction(typeof(ShopViewAction).Name);
	}
}
