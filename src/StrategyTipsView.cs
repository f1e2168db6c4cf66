/*
 * Pages through StrategyTipsConfig.dataList one tip at a time, keeping _index between 0 and Count
 * - 1, so the list must not be empty. At each end a placeholder image covers the arrow that cannot
 * move further. numberText shows the page counting from 1, e.g. index 2 of 5 reads "3/5".
 */
using UnityEngine;
using UnityEngine.UI;

public class StrategyTipsView : BaseView {

	public Text title;
	public Text discription;
	public HButton nextBtn;
	public HButton lastBtn;
	public HButton okBtn;
	public Image lastNullImage;
	public Image nextNullImage;
	public Text numberText;

	private int _index = 0;

	public void InitValue(){

		_index = 0;

		title.text = "提示";
		ShowDiscription();
		// On the last page the index stays put and the same tip is drawn again.
		nextBtn.onClickAction = delegate(HButton a){
			if(_index < StrategyTipsConfig.dataList.Count - 1)
				_index++;
			ShowDiscription();
		};
		lastBtn.onClickAction = delegate(HButton a){
			if(_index > 0)
				_index--;
			ShowDiscription();
		};

		okBtn.onClickAction = delegate(HButton a){
			Main.GetUIManager().HidePersistentView("StrategyTipsView");
		};

	}

	private void ShowDiscription(){
		SetFanyeBtn();
		discription.text = TranslateConfig.GetLValue(StrategyTipsConfig.dataList[_index].contentid);
	}

	private void SetFanyeBtn(){
		lastNullImage.gameObject.SetActive(_index == 0);
		nextNullImage.gameObject.SetActive(_index == StrategyTipsConfig.dataList.Count - 1);
		numberText.text = (_index + 1) + "/" + StrategyTipsConfig.dataList.Count;
	}

	public override void ViewBind ()
	{
		base.ViewBind ();
		RegisterAction(typeof(StrategyTipsViewAction).Name);
	}
}
