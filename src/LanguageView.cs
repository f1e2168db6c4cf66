/*
 * Runs a language picker panel whose ten language buttons each own a marker image.
 * LanguageViewAction reacts to "OpenLanguageView" by showing the persistent view and calling
 * InitValue, which rebuilds the language-to-marker map and wires the click handlers. A language
 * click plays a sound, hands the new language to the game manager, then calls SetSelectImage.
 * SetSelectImage lights only the marker whose key equals LanguageManager.Language and reloads the
 * OK label. The close button hides the view, and it applies nothing itself because each click has
 * already set the language.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Valsania.Manager;

public class LanguageView : BaseView
{
    public HButton chineseBtn;
    public HButton englishBtn;
    public HButton japanBtn;
    public HButton garmanyBtn;
    public HButton koreaBtn;
    public HButton italyBtn;
    public HButton russianBtn;
    public HButton portugueseBtn;
    public HButton frenceBtn;
    public HButton spanishBtn;
    public HButton obBtn;

    public Text okText;
    
    /// <summary>
    /// Maps each language to the marker image on its button. InitValue fills it with ten entries
    /// and SetSelectImage reads it, so a language missing here can never show a marker.
    /// </summary>
    private Dictionary<LanguageType,Image> _selectImageMap = new Dictionary<LanguageType,Image>();

    private Image _chineseSelectImage;
    private Image _englishSelectImage;
    private Image _japanSelectImage;
    private Image _garmanySelectImage;
    private Image _koreaSelectImage;
    private Image _italySelectImage;
    private Image _russianSelectImage;
    private Image _portugueseSelectImage;
    private Image _frenceSelectImage;
    private Image _spanishSelectImage;

    public override void ViewBind()
    {
        base.ViewBind();

        RegisterAction(typeof(LanguageViewAction).Name);
    }

    public void InitValue()
    {
        // Dictionary.Add throws on a duplicate key, and InitValue runs on every
        // "OpenLanguageView". Without this clear, the second opening would fail at the first Add.
        _selectImageMap.Clear();

        // Expects the marker image to be the first child of each button; the same pattern holds
        // for all ten buttons below.
        Image chineseImage = chineseBtn.transform.GetChild(0).GetComponent<Image>();
        _selectImageMap.Add(LanguageType.chinese, chineseImage);
        
        Image englishImage = englishBtn.transform.GetChild(0).GetComponent<Image>();
        _selectImageMap.Add(LanguageType.english,englishImage);
        
        Image  japanImage = japanBtn.transform.GetChild(0).GetComponent<Image>();
        _selectImageMap.Add(LanguageType.japanese,japanImage);
        
        Image garmanyImage = garmanyBtn.transform.GetChild(0).GetComponent<Image>();
        _selectImageMap.Add(LanguageType.germany,garmanyImage);
        
        Image koreaImage = koreaBtn.transform.GetChild(0).GetComponent<Image>();
        _selectImageMap.Add(LanguageType.korea,koreaImage);
        
        Image italyImage = italyBtn.transform.GetChild(0).GetComponent<Image>();
        _selectImageMap.Add(LanguageType.fanwen,italyImage);
        
        Image russianImage = russianBtn.transform.GetChild(0).GetComponent<Image>();
        _selectImageMap.Add(LanguageType.russian,russianImage);
        
        Image portugueseImage = portugueseBtn.transform.GetChild(0).GetComponent<Image>();
        _selectImageMap.Add(LanguageType.portuguese,portugueseImage);
        
        Image frenceImage = frenceBtn.transform.GetChild(0).GetComponent<Image>();
        _selectImageMap.Add(LanguageType.france,frenceImage);
        
        Image spanishImage = spanishBtn.transform.GetChild(0).GetComponent<Image>();
        _selectImageMap.Add(LanguageType.spanish,spanishImage);

        // Syncs the markers to the language already in effect, so the panel is right before any
        // click.
        SetSelectImage();

        // SetSelectImage just above already set this label from key 4010, and each click sets it
        // again after the language changes.
        okText.text = TranslateConfig.GetLValue(4010);
        
        // Every language handler follows the same order: sound, SetLanguage, then SetSelectImage.
        // The marker is chosen from LanguageManager.Language afterwards, not from the clicked
        // button, so the highlight shows whatever language the manager ends up holding.
        chineseBtn.onClickAction = (a) =>
        {
            Main.GetAudioManager().PlayAudio("audio/ui/char_skill_btn_click", false,
                Camera.main.transform);
            Main.GetGameManager().SetLanguage(LanguageType.chinese);
            SetSelectImage();
        };
        
        englishBtn.onClickAction = (a) =>
        {
            Main.GetAudioManager().PlayAudio("audio/ui/char_skill_btn_click", false,
                Camera.main.transform);
            Main.GetGameManager().SetLanguage(LanguageType.english);
            SetSelectImage();
        };
        
        japanBtn.onClickAction = (a) =>
        {
            Main.GetAudioManager().PlayAudio("audio/ui/char_skill_btn_click", false,
                Camera.main.transform);
            Main.GetGameManager().SetLanguage(LanguageType.japanese);
            SetSelectImage();
        };
        
        garmanyBtn.onClickAction = (a) =>
        {
            Main.GetAudioManager().PlayAudio("audio/ui/char_skill_btn_click", false,
                Camera.main.transform);
            Main.GetGameManager().SetLanguage(LanguageType.germany);
            SetSelectImage();
        };
        
        koreaBtn.onClickAction = (a) =>
        {
            Main.GetAudioManager().PlayAudio("audio/ui/char_skill_btn_click", false,
                Camera.main.transform);
            Main.GetGameManager().SetLanguage(LanguageType.korea);
            SetSelectImage();
        };
        
        italyBtn.onClickAction = (a) =>
        {
            Main.GetAudioManager().PlayAudio("audio/ui/char_skill_btn_click", false,
                Camera.main.transform);
            Main.GetGameManager().SetLanguage(LanguageType.fanwen);
            SetSelectImage();
        };
        
        russianBtn.onClickAction = (a) =>
        {
            Main.GetAudioManager().PlayAudio("audio/ui/char_skill_btn_click", false,
                Camera.main.transform);
            Main.GetGameManager().SetLanguage(LanguageType.russian);
            SetSelectImage();
        };
        
        portugueseBtn.onClickAction = (a) =>
        {
            Main.GetAudioManager().PlayAudio("audio/ui/char_skill_btn_click", false,
                Camera.main.transform);
            Main.GetGameManager().SetLanguage(LanguageType.portuguese);
            SetSelectImage();
        };
        
        frenceBtn.onClickAction = (a) =>
        {
            Main.GetAudioManager().PlayAudio("audio/ui/char_skill_btn_click", false,
                Camera.main.transform);
            Main.GetGameManager().SetLanguage(LanguageType.france);
            SetSelectImage();
        };
        
        spanishBtn.onClickAction = (a) =>
        {
            Main.GetAudioManager().PlayAudio("audio/ui/char_skill_btn_click", false,
                Camera.main.transform);
            Main.GetGameManager().SetLanguage(LanguageType.spanish);
            SetSelectImage();
        };

        // Hides the panel only; there is no confirm step, because the language was applied at
        // click time.
        obBtn.onClickAction = (a) =>
        {
            Main.GetUIManager().HidePersistentView("LanguageView");
        };
    }
    
    void SetSelectImage()
    {
        // Iterates over a copied key list, and every marker is switched on or off. For example,
        // after clicking englishBtn, only the english entry matches, so one marker shows and the
        // other nine hide. If the current language is not a key in the map, all ten hide.
        foreach (LanguageType language in _selectImageMap.Keys.ToList())
        {
            _selectImageMap[language].gameObject.SetActive(language == LanguageManager.Language);
        }
        
        okText.text = TranslateConfig.GetLValue(4010);
    }
}

public class LanguageViewAction : BaseViewAction
{
    private LanguageView _view;

    /// <summary>
    /// Looks up the view from ViewComponent the first time and caches it in _view, which every
    /// later notification reuses.
    /// </summary>
    public override void HandleNotification(NotificationData notification)
    {
        if (_view == null)
        {
            _view = (LanguageView)ViewComponent;
        }

        switch (notification.Name)
        {
            //换语言
            case "OpenLanguageView":
                Main.GetUIManager().ShowPersistentView("LanguageView");

                // Checked again after ShowPersistentView, so if the first lookup found no view,
                // InitValue still runs on the view that was just shown.
                if (_view == null)
                {
                    _view = (LanguageView)ViewComponent;
                }

                _view.InitValue();
                break;
        }
    }

    /// <summary>
    /// Lists only "OpenLanguageView", which matches the single case handled by HandleNotification.
    /// </summary>
    public override List<string> ListNotificationString()
    {
        List<string> list = new List<string>();
        list.Add("OpenLanguageView");
        return list;
    }
}
