/*
 * Talent upgrade panel: lists TalentItems, enlarges the selected one and shows its zuanshi and
 * tianfushi requirements. InitValue registers and initialises every item, wires the close and
 * upgrade buttons, then selects the first item. An upgrade click asks the current item for a
 * result code. Code 0 refreshes the panel, flashes the item and upgrade button, and reports a
 * STRENGTHEN task step. Codes 1 and 4 open the tip panel with zuanshi or tianfushi icons, and 3
 * shows a hint. The tip's shop button opens the shop with source 2, so closing the shop reopens
 * this view.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Valsania.Manager;

public class TalentView : BaseView {

	public HButton okBtn;


	public Text nameText;
	public Text discriptionText;
	public Text zuanshiText;
	public Image tianfuImage;
	public Text tianfushiText;
	public HButton upgradeBtn;
	public Text upgradeText;
	public Slider slider;


	public Transform tipTransform; 
	public Text tipName;
	public Text tipContent;
	public HButton tipOKBtn;
	public HButton toShopBtn;
	public List<Image> tipZuanshiImageList = new List<Image>();
	public List<Image> tipTianfushiImageList = new List<Image>();

	public List<TalentItem> talentList = new List<TalentItem>();

	public TalentItem currentItem;


	private Image _upgradeImage;

	public override void ViewBind ()
	{
		base.ViewBind ();
		RegisterAction(typeof(TalentViewAction).Name);
	}

	public void InitValue(){
		tipTransform.gameObject.SetActive(false);
		_upgradeImage = upgradeBtn.GetComponent<Image>();
		// Every item runs OnRegist before any item runs OnInit with this view.
		for(int i = 0; i < talentList.Count; i++){
			talentList[i].OnRegist();
		}

		for(int i = 0; i < talentList.Count; i++){
			talentList[i].OnInit(this);
		}
		okBtn.onClickAction = delegate(HButton a){
			Main.GetAudioManager().PlayAudio("audio/ui/closeview");
			Main.GetUIManager().HidePersistentView("TalentView"); // 关闭当前界面
			Main.GetNotificationManager().SendNotification("OpenGameView", false);
		};


		upgradeBtn.onClickAction = delegate(HButton a){
			
			if(currentItem == null){
				Main.GetNotificationManager().SendNotification("ShowHintTip", TranslateConfig.GetLValue(20003));
				return;
			}

			Main.GetAudioManager().PlayAudio("audio/ui/talent_upgrade_btn_click");
			List<Image> imageList = new List<Image>();
			Text toShopText = toShopBtn.transform.GetChild(0).GetComponent<Text>();
			int v = currentItem.UpgradeBtnClick(); // 看能否升级

			if(v == 0){
				// Selecting the same item again divides its scale by 1.25 and multiplies it back,
				// so only the labels refresh to the new level.
				SetCurrentItem(currentItem, true);//升级
				imageList.Add(currentItem.currentImage);// + 特效
				imageList.Add(_upgradeImage);
				UIUtils.GetInstance().BrightListCopy(imageList);
				Main.GetTaskManager().CheckTaskFinish(Horizon.Model.TaskType.STRENGTHEN,1);
				
			}else if(v == 1){

				tipTransform.gameObject.SetActive(true);
				tipName.text = TranslateConfig.GetLValue(1010);
				tipContent.text = TranslateConfig.GetLValue(1013);
				
				for(int i = 0; i < tipZuanshiImageList.Count; i++)
					tipZuanshiImageList[i].gameObject.SetActive(true);
				for(int i = 0; i < tipTianfushiImageList.Count; i++)
					tipTianfushiImageList[i].gameObject.SetActive(false);

				toShopText.text = TranslateConfig.GetLValue(1018);
			}
			else if(v == 3){
				Main.GetNotificationManager().SendNotification("ShowHintTip", TranslateConfig.GetLValue(1020));
			}else if(v == 4){
				tipTransform.gameObject.SetActive(true);
				tipName.text = TranslateConfig.GetLValue(1011);
				tipContent.text = TranslateConfig.GetLValue(1014);
				
				for(int i = 0; i < tipZuanshiImageList.Count; i++)
					tipZuanshiImageList[i].gameObject.SetActive(false);
				for(int i = 0; i < tipTianfushiImageList.Count; i++){
					tipTianfushiImageList[i].gameObject.SetActive(true);
					tipTianfushiImageList[i].sprite = currentItem.currentSprite;
				}				
				toShopText.text = TranslateConfig.GetLValue(1017);
				
			}
			
			//按键回调
			tipOKBtn.onClickAction = (HButton btn) => {
				Main.GetAudioManager().PlayAudio("audio/ui/char_skill_btn_click");
				tipTransform.gameObject.SetActive(false);
			};
			toShopBtn.onClickAction = (HButton btn1) => {
				Main.GetAudioManager().PlayAudio("audio/ui/char_skill_btn_click");
				Main.GetNotificationManager().SendNotification("CloseTalentView");
				Main.GetNotificationManager().SendNotification("OpenShopView", 2);
			};


			
		};
		// Selects the first item without sound; talentList must not be empty.
		SetCurrentItem(talentList[0], false);

	}

	// 设置当前选中的天赋
	public void SetCurrentItem(TalentItem item, bool playAudio){
		if(playAudio)
			Main.GetAudioManager().PlayAudio("audio/ui/char_skill_btn_click");
		// Scale example: an item at scale 1 grows to 1.25 when selected and returns to 1 when
		// another item is chosen.
		if(currentItem != null)
			currentItem.transform.localScale /= 1.25f;
		
		currentItem = item;
		currentItem.transform.localScale *= 1.25f;

		nameText.text = TranslateConfig.GetLValue(item.talentNameTranslateID);
		discriptionText.text = TranslateConfig.GetLValue(item.talentDisTranslateID);

		int needZuanshi = item.talentNode.GetNeedZuanshi();
		if(item.talentNode.talentLevel == 0)
			upgradeText.text = TranslateConfig.GetLValue(20001);
		else
			upgradeText.text = TranslateConfig.GetLValue(20002);
		// A value of -1 shows the translated text 12; otherwise the label reads needed over owned,
		// e.g. "30/120".
		if(needZuanshi == -1){
			zuanshiText.text = TranslateConfig.GetLValue(12);
		}
		else{
			zuanshiText.text = needZuanshi + "/" + CoinManager.GetInstance().GetCoin(CoinType.zuanshi);
		}

		int needTianfushi = item.talentNode.GetNeedTianfishi();
		// With -1 the owned count is shown against 3 (e.g. 2 gives "2/3" and a slider value of
		// 0.667), and the counter, slider and image are shown only at level 0.
		if(needTianfushi == -1){
			bool shun = item.talentNode.talentLevel == 0;
			tianfushiText.text = item.talentNode.GetHasTianfushi() + "/" + 3;
			slider.value = item.talentNode.GetHasTianfushi() / 3f;
			tianfushiText.transform.parent.gameObject.SetActive(shun);
			slider.gameObject.SetActive(shun);
			tianfuImage.gameObject.SetActive(shun);
			tianfuImage.sprite = item.currentSprite;
		}else{
			tianfushiText.transform.parent.gameObject.SetActive(true);
			tianfushiText.text = item.talentNode.GetHasTianfushi() + "/" + needTianfushi;
			slider.gameObject.SetActive(true);
			tianfuImage.gameObject.SetActive(true);
			// Casting to float keeps the fraction: integer division would give 0 for 1/4 instead
			// of 0.25.
			slider.value = (float)item.talentNode.GetHasTianfushi() / (float)needTianfushi;
			tianfuImage.sprite = item.currentSprite;
		}
	}

	public void RefreshMoneng(){

	}
}
