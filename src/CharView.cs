/*
 * Drives the character roster screen. On first use InitValue creates one button per configured
 * character, and Select fills the portrait, level, medal progress, stats, skill icons and the
 * upgrade or buy button for the chosen character. Select rebinds the upgrade button through
 * SetUpdateBtn or SetBuyBtn. Their handlers call the game manager; on success they brighten
 * images, block clicks for a second through UpgradeWait and call Select again to redraw. Failures
 * open a tip panel whose buttons either close it or move to the shop.
 */
using DG.Tweening;
using Horizon.Model;
using Horizon.SkillEditor;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CharView : BaseView
{
    public HButton cItemBtn;
    public Image bigImage;
    public Text levelText;
    public Text levelNameText;
    public Slider slider;
    public Text xunzhangText;
    public Image xunzhangIcon;
    public Text nameText;

    public Text hpText;
    public Text magicText;
    public Text physicText;
    public Text magicDefText;
    public Text physicDefText;
    public Text attackSpeedText;
    public Text critText;
    public Text needJinbiText;
    public Text hasJinbiText;

    public HButton skill1Btn;
    public HButton skill2Btn;
    public HButton skill3Btn;
    public HButton okBtn;
    public HButton upgradeBtn;
    public Text upgradeText;
    public Image buyZuanshiIcon;
    public Text buyText;

    public Transform discriptionTrans;
    public Text skillNameText;
    public Text skillDisText;
    public Text skillcdText;
    public Text unlockText;
    public Text zidongText;
    public HButton containerBtn;

    public Image skill1LockImage;
    public Image skill2LockImage;
    public Image skill3LockImage;

    public Transform tipTransform;
    public Text tipName;
    public Text tipContent;
    public HButton okTipBtn;
    public HButton toShopViewBtn;
    public Transform lockImage;

    /// <summary>
    /// First character in characterInfoMap's key order; it is selected when the roster is built.
    /// </summary>
    private CharacterInfoConfig _firstConfig;
    /// <summary>
    /// Character currently shown. InitValue reselects it on later opens, so the screen keeps the
    /// last choice.
    /// </summary>
    private CharacterInfoConfig _currentConfig;
    /// <summary>
    /// Image components of the skill and upgrade buttons, fetched in InitValue. SetSkillInfo and
    /// the upgrade handlers use them, so InitValue must run before Select.
    /// </summary>
    private Image _skill1Image;
    private Image _skill2Image;
    private Image _skill3Image;
    private Image _upgradeImage;
    /// <summary>
    /// Icon slots in the tip panel. Each failure tip shows either these or tipXunzhangList and
    /// hides the other set.
    /// </summary>
    public List<Image> tipJinbiList = new List<Image>();
    public List<Image> tipXunzhangList = new List<Image>();

    /// <summary>
    /// Roster button currently enlarged by 1.25 to mark it as selected.
    /// </summary>
    private HButton selectItem;
    /// <summary>
    /// True for one second after a successful upgrade or buy; the upgrade button's handlers ignore
    /// clicks while it is set.
    /// </summary>
    private bool _waitUpgrade;

    /// <summary>
    /// Created roster buttons. A non-empty list means the roster has already been built.
    /// </summary>
    private List<GameObject> itemList = new List<GameObject>();

    public override void ViewBind()
    {
        base.ViewBind();
        RegisterAction(typeof(CharViewAction).Name);
    }

    public void InitValue()
    {
        // Reset on every open, so a skill description or click lock left from the last visit does
        // not carry over.
        discriptionTrans.gameObject.SetActive(false);
        _waitUpgrade = false;
        // Later opens only redraw the current character, which picks up level or coin changes made
        // since the last visit.
        if(itemList.Count != 0)
        {
            Select(_currentConfig);
            return;
        }

        _skill1Image = skill1Btn.GetComponent<Image>();
        _skill2Image = skill2Btn.GetComponent<Image>();
        _skill3Image = skill3Btn.GetComponent<Image>();
        _upgradeImage = upgradeBtn.GetComponent<Image>();
        // Creates one button per entry in characterInfoMap, cloned from the cItemBtn template
        // under the same parent. Scale and position are reset after reparenting.
        foreach (int type in CharacterInfoConfig.characterInfoMap.Keys)
        {
            CharacterInfoConfig infoConfig = CharacterInfoConfig.characterInfoMap[type];
            GameObject cItem = GameObject.Instantiate(cItemBtn.gameObject);
            cItem.transform.parent = cItemBtn.transform.parent;
            cItem.transform.localScale = new Vector3(1, 1, 1);
            cItem.transform.localPosition = new Vector3(0, 0, 0);
            cItem.SetActive(true);
            itemList.Add(cItem);

            HButton newBtn = cItem.GetComponent<HButton>();
            Image icon = cItem.GetComponent<Image>();
            if (infoConfig.icon != null)
            {
                icon.sprite = Main.GetResourceManager().GetSprite(infoConfig.icon);
            }
            // infoConfig is a new variable in each iteration, so every button's closure selects
            // its own character.
            newBtn.onClickAction = (HButton btn) =>
            {
                Select(infoConfig);
                SelectBtn(newBtn, true);
            };
            // The first created button is highlighted without a sound, because code selects it
            // rather than a click.
            if(_firstConfig == null)
            {
                _firstConfig = infoConfig;
                SelectBtn(newBtn, false);
            }
        }
        okBtn.onClickAction = (HButton btn) =>
        {
            Main.GetAudioManager().PlayAudio("audio/ui/closeview", false, Camera.main.transform,false);
            // Closing goes through a coroutine, so the close sound starts while the view is still
            // shown.
            StartCoroutine(OKBtnCor());
        };
        Select(_firstConfig);
    }

    private IEnumerator OKBtnCor()
    {
        yield return new WaitForSeconds(0.1f);
        Main.GetNotificationManager().SendNotification("CloseCharView");
        Main.GetNotificationManager().SendNotification("OpenGameView", false);
    }

    /// <summary>
    /// Moves the highlight. The old button shrinks by the same 1.25 factor it grew by (1 → 1.25 →
    /// 1) and the new one grows. Clicking the selected button again divides and then multiplies, so
    /// it stays at 1.25.
    /// </summary>
    private void SelectBtn(HButton btn,bool playAudio)
    {
        if (playAudio)
        {
            Main.GetAudioManager().PlayAudio("audio/ui/char_skill_btn_click", false, Camera.main.transform,false);
        }
        if (selectItem != null)
        {
            selectItem.transform.localScale /= 1.25f;
        }
        selectItem = btn;
        selectItem.transform.localScale *= 1.25f;
    }

    /// <summary>
    /// Only clears the click lock; the roster and the current selection remain for the next open.
    /// </summary>
    public void Close()
    {
        _waitUpgrade = false;
    }

    /// <summary>
    /// Redraws every part of the screen for one character. It also rebinds the upgrade button, so
    /// that button's handler always acts on the character being shown.
    /// </summary>
    private void Select(CharacterInfoConfig infoConfig)
    {
        _currentConfig = infoConfig;
        if(!string.IsNullOrEmpty(infoConfig.bigimage))
        {
            bigImage.sprite = Main.GetResourceManager().GetSprite(infoConfig.bigimage);
        }
        levelNameText.text = TranslateConfig.GetLValue(6);
        int level = Main.GetGameManager().GetLevel(infoConfig.type);
        levelText.text = level.ToString();
        nameText.text = TranslateConfig.GetLValue(infoConfig.nameTranslateID);
        CharacterLevelPropertyConfig config = CharacterLevelPropertyConfig.GetConfig(infoConfig.type, level);
        // A null next-level row marks the highest level; both the slider and the medal text below
        // branch on it.
        CharacterLevelPropertyConfig nextconfig = CharacterLevelPropertyConfig.GetConfig(infoConfig.type, level + 1);

        // The medal count is read by casting the character type to XunzhangType, so that enum's
        // values must match the character type ids.
        int xunzhang = Valsania.Manager.CoinManager.GetInstance().GetXunzhang((Valsania.Manager.XunzhangType)infoConfig.type);
        if (nextconfig !=null)
        {
            // The float cast stops the division from truncating: 3 medals toward a cost of 10
            // gives 0.3, not 0.
            float value = xunzhang / (float)nextconfig.cost_card;
            slider.value = value;
        }
        else
        {
            // At the highest level the bar shows full and the medal count text is cleared.
            slider.value = 1;
        }
        if (nextconfig != null)
        {
            xunzhangText.text = xunzhang.ToString() + "/" + nextconfig.cost_card.ToString();
        }
        else
        {
            xunzhangText.text = string.Empty;
        }
        xunzhangIcon.sprite = Main.GetResourceManager().GetSprite(infoConfig.xunzhangicon);

        hpText.text = config.hp.ToString();
        if(config.isMagic == 1)
        {
            magicText.transform.parent.gameObject.SetActive(true);
            physicText.transform.parent.gameObject.SetActive(false);
            magicText.text = config.mag.ToString();
        }
        else
        {
            magicText.transform.parent.gameObject.SetActive(false);
            physicText.transform.parent.gameObject.SetActive(true);
            physicText.text = config.atk.ToString();
        }
        magicDefText.text = config.mag_def.ToString();
        physicDefText.text = config.def.ToString();
        attackSpeedText.text = TranslateConfig.GetLValue(infoConfig.attackSpeedTranslateID);
        critText.text = config.crt + "%";
        // Shows this level's coin cost next to the player's current jinbi balance, for example
        // "500 / 1200".
        needJinbiText.text = config.cost.ToString() + " / " + Valsania.Manager.CoinManager.GetInstance().GetCoin(Valsania.Manager.CoinType.jinbi).ToString();

        SetSkillInfo(_currentConfig,level);

        // A character that must be bought and has not been bought yet gets the buy layout. Any
        // other character gets the upgrade layout or the locked layout.
        if (Main.GetGameManager().characterLevelManager.isNeedtoBuy(_currentConfig.type) && !Main.GetGameManager().characterLevelManager.isBuy(_currentConfig.type))
        {
            buyZuanshiIcon.gameObject.SetActive(true);
            buyText.gameObject.SetActive(true);
            upgradeText.gameObject.SetActive(false);
            // The price shown is the negated unlockLevel, so an unlockLevel of -300 displays 300.
            buyText.text = (_currentConfig.unlockLevel * -1).ToString();
            lockImage.gameObject.SetActive(false);
            upgradeBtn.interactable = true;
            SetBuyBtn(_currentConfig);
        }
        else
        {
            buyZuanshiIcon.gameObject.SetActive(false);
            buyText.gameObject.SetActive(false);
            // Upgrading is offered only when unlockLevel is below the first entry of diffLevelDic.
            // Otherwise the lock image shows and the button is disabled, but it keeps whatever
            // handler it already had.
            if (infoConfig.unlockLevel < Valsania.Manager.LevelManager.diffLevelDic[0])
            {
                lockImage.gameObject.SetActive(false);
                upgradeBtn.interactable = true;
                upgradeText.gameObject.SetActive(true);
                upgradeText.text = TranslateConfig.GetLValue(84);
                SetUpdateBtn(infoConfig);
            }
            else
            {
                lockImage.gameObject.SetActive(true);
                upgradeText.gameObject.SetActive(false);
                upgradeBtn.interactable = false;
            }
        }

        // Tapping the container plays a click and hides any open skill description.
        containerBtn.onClickAction = (HButton btn) =>
        {
            Main.GetAudioManager().PlayAudio("audio/ui/char_skill_btn_click", false, Camera.main.transform,false);
            discriptionTrans.gameObject.SetActive(false);
        };
    }

    /// <summary>
    /// Loads the character's two normal skills and its special skill, sets their icons and lock
    /// overlays, and binds each skill button to fill the shared description panel.
    /// </summary>
    private void SetSkillInfo(CharacterInfoConfig infoConfig,int level)
    {
        SkillResourceModel skill1Model = SkillDataReadHelper.ReadSkillData(infoConfig.skill1);
        _skill1Image.sprite = Main.GetResourceManager().GetSprite(skill1Model.propertyModel.image);
        // The lock overlay shows while level is at or below levelUnlock, and the description lists
        // levelUnlock + 1. With levelUnlock 2, the skill is locked at levels 1 and 2 and shown as
        // unlocking at 3.
        skill1LockImage.gameObject.SetActive(level <= skill1Model.propertyModel.levelUnlock);

        SkillResourceModel skill2Model = SkillDataReadHelper.ReadSkillData(infoConfig.skill2);
        _skill2Image.sprite = Main.GetResourceManager().GetSprite(skill2Model.propertyModel.image);
        skill2LockImage.gameObject.SetActive(level <= skill2Model.propertyModel.levelUnlock);

        SkillResourceModel skill3Model = SkillDataReadHelper.ReadSkillData(infoConfig.specialSkill);
        _skill3Image.sprite = Main.GetResourceManager().GetSprite(skill3Model.propertyModel.image);
        skill3LockImage.gameObject.SetActive(level <= skill3Model.propertyModel.levelUnlock);

        // Each handler captures the model loaded by this call, so the panel shows data from the
        // latest Select.
        skill1Btn.onClickAction = (HButton btn) =>
        {
            discriptionTrans.gameObject.SetActive(true);
            if (skill1Model == null)
            {
                return;
            }
            skillDisText.text = TranslateConfig.GetLValue(skill1Model.propertyModel.discripTranslateID);
            skillNameText.text = TranslateConfig.GetLValue(skill1Model.propertyModel.nameTranslateID);
            skillcdText.text = TranslateConfig.GetLValue(2) + " : " + TranslateConfig.GetLValue(skill1Model.propertyModel.cdTranslateID);
            unlockText.text = TranslateConfig.GetLValue(5) + " :  " + (skill1Model.propertyModel.levelUnlock + 1);
            zidongText.text = TranslateConfig.GetLValue(4);
            Main.GetAudioManager().PlayAudio("audio/ui/char_skill_btn_click", false, Camera.main.transform,false);
        };
        skill2Btn.onClickAction = (HButton btn) =>
        {
            discriptionTrans.gameObject.SetActive(true);
            if (skill2Model == null)
            {
                return;
            }
            skillDisText.text = TranslateConfig.GetLValue(skill2Model.propertyModel.discripTranslateID);
            skillNameText.text = TranslateConfig.GetLValue(skill2Model.propertyModel.nameTranslateID);
            skillcdText.text = TranslateConfig.GetLValue(2) + " : " + TranslateConfig.GetLValue(skill2Model.propertyModel.cdTranslateID);
            unlockText.text = TranslateConfig.GetLValue(5) + " :  " + (skill2Model.propertyModel.levelUnlock + 1);
            zidongText.text = TranslateConfig.GetLValue(4);
            Main.GetAudioManager().PlayAudio("audio/ui/char_skill_btn_click", false, Camera.main.transform,false);
        };
        skill3Btn.onClickAction = (HButton btn) =>
        {
            discriptionTrans.gameObject.SetActive(true);
            if (skill3Model == null)
            {
                return;
            }
            skillDisText.text = TranslateConfig.GetLValue(skill3Model.propertyModel.discripTranslateID);
            skillNameText.text = TranslateConfig.GetLValue(skill3Model.propertyModel.nameTranslateID);
            skillcdText.text = TranslateConfig.GetLValue(2) + " : " + TranslateConfig.GetLValue(skill3Model.propertyModel.cdTranslateID);
            // The special skill uses translation 3 for its zidong line, where the two normal
            // skills use 4.
            zidongText.text = TranslateConfig.GetLValue(3);
            unlockText.text = TranslateConfig.GetLValue(5) + " :  " + (skill3Model.propertyModel.levelUnlock + 1);
            Main.GetAudioManager().PlayAudio("audio/ui/char_skill_btn_click", false, Camera.main.transform,false);
        };
    }
    /// <summary>
    /// Sets the click lock, waits one second, then clears it. Close and InitValue can clear the
    /// lock sooner.
    /// </summary>
    private IEnumerator UpgradeWait()
    {
        _waitUpgrade = true;
        yield return new WaitForSeconds(1);
        _waitUpgrade = false;
    }

    /// <summary>
    /// Binds the upgrade button to GameManager.Upgrade and acts on the state it returns. State 0
    /// plays the upgrade sound, brightens the portrait and button, starts the one-second lock,
    /// redraws and runs a STRENGTHEN task check. State 1 opens the tip with jinbi icons, 2 shows a
    /// hint text, and 3 opens the tip with the character's medal icon.
    /// </summary>
    private void SetUpdateBtn(CharacterInfoConfig infoConfig)
    {
        upgradeBtn.onClickAction = (HButton btn) =>
        {
            if (!_waitUpgrade)
            {
                // Label of the shop button in the tip; each failure tip rewrites it to match.
                Text text = toShopViewBtn.transform.GetChild(0).GetComponent<Text>();
                int state = Main.GetGameManager().Upgrade(infoConfig.type);
                if (state == 0)
                {
                    Main.GetAudioManager().PlayAudio("audio/ui/char_upgrade_btn_click", false, Camera.main.transform,false);
                    List<Image> imageList = new List<Image>();
                    imageList.Add(bigImage);
                    imageList.Add(_upgradeImage);

                    UIUtils.GetInstance().BrightList(imageList);
                    StartCoroutine(UpgradeWait());
                    // Redrawing after the upgrade refreshes level, stats and costs and rebinds
                    // this button.
                    Select(infoConfig);

                    Main.GetTaskManager().CheckTaskFinish(Horizon.Model.TaskType.STRENGTHEN, 0);
                }
                else if (state == 1)
                {
                    tipTransform.gameObject.SetActive(true);
                    tipName.text = TranslateConfig.GetLValue(1005);
                    tipContent.text = TranslateConfig.GetLValue(1008);
                    for (int i = 0; i < tipJinbiList.Count; i++)
                    {
                        tipJinbiList[i].sprite = Main.GetResourceManager().GetSprite("Tex/UI/TaskView/jinbi");
                        tipJinbiList[i].gameObject.SetActive(true);
                    }
                    for (int i = 0; i < tipXunzhangList.Count; i++)
                    {
                        tipXunzhangList[i].gameObject.SetActive(false);
                    }

                    text.text = TranslateConfig.GetLValue(1016);
                }
                else if (state == 2)
                {
                    Main.GetNotificationManager().SendNotification("ShowHintTip", TranslateConfig.GetLValue(1019));
                }
                else if (state == 3)
                {
                    tipTransform.gameObject.SetActive(true);
                    tipName.text = TranslateConfig.GetLValue(1006);
                    tipContent.text = TranslateConfig.GetLValue(1009);
                    for (int i = 0; i < tipJinbiList.Count; i++)
                    {
                        tipJinbiList[i].gameObject.SetActive(false);
                    }
                    for (int i = 0; i < tipXunzhangList.Count; i++)
                    {
                        tipXunzhangList[i].gameObject.SetActive(true);
                        tipXunzhangList[i].sprite = xunzhangIcon.sprite;
                    }
                    text.text = TranslateConfig.GetLValue(1015);
                }
                // The tip buttons are rebound on every accepted click, whatever the state.
                okTipBtn.onClickAction = (HButton a) =>
                {
                    Main.GetAudioManager().PlayAudio("audio/ui/char_skill_btn_click", false, Camera.main.transform,false);
                    CloseTips();
                };
                // Both shop buttons close this view and send "OpenShopView" with argument 1.
                toShopViewBtn.onClickAction = (HButton a) =>
                {
                    Main.GetAudioManager().PlayAudio("audio/ui/char_skill_btn_click", false, Camera.main.transform,false);
                    Main.GetNotificationManager().SendNotification("CloseCharView");
                    Main.GetNotificationManager().SendNotification("OpenShopView", 1);
                };
            }
        };
    }

    /// <summary>
    /// Follows the same flow as SetUpdateBtn for a character that has not been bought. If SetBuy
    /// returns 0, the handler brightens, locks and redraws, which switches to the upgrade layout
    /// once isBuy reports the purchase. State 1 opens the tip with tianfushi icons. The upgrade
    /// sound plays on every accepted click, whatever the state.
    /// </summary>
    private void SetBuyBtn(CharacterInfoConfig infoConfig)
    {
        upgradeBtn.onClickAction = (HButton btn) =>
        {
            if (!_waitUpgrade)
            {
                Text text = toShopViewBtn.transform.GetChild(0).GetComponent<Text>();
                int state = Main.GetGameManager().characterLevelManager.SetBuy(infoConfig.type);
                if (state == 0)
                {
                    List<Image> imageList = new List<Image>();
                    imageList.Add(bigImage);
                    imageList.Add(_upgradeImage);

                    UIUtils.GetInstance().BrightList(imageList);
                    StartCoroutine(UpgradeWait());
                    Select(infoConfig);
                    Debug.LogError("buy finish");
                }
                else if (state == 1)
                {
                    tipTransform.gameObject.SetActive(true);
                    tipName.text = TranslateConfig.GetLValue(1010);
                    tipContent.text = TranslateConfig.GetLValue(1013);
                    for (int i = 0; i < tipJinbiList.Count; i++)
                    {
                        tipJinbiList[i].sprite = Main.GetResourceManager().GetSprite("Tex/UI/TaskView/tianfushi");
                        tipJinbiList[i].gameObject.SetActive(true);
                    }
                    for (int i = 0; i < tipXunzhangList.Count; i++)
                    {
                        tipXunzhangList[i].gameObject.SetActive(false);
                    }
                    text.text = TranslateConfig.GetLValue(1018);
                }
                okTipBtn.onClickAction = (HButton a) =>
                {
                    Main.GetAudioManager().PlayAudio("audio/ui/char_skill_btn_click", false, Camera.main.transform,false);
                    CloseTips();
                };
                toShopViewBtn.onClickAction = (HButton a) =>
                {
                    Main.GetAudioManager().PlayAudio("audio/ui/char_skill_btn_click", false, Camera.main.transform,false);
                    Main.GetNotificationManager().SendNotification("CloseCharView");
                    Main.GetNotificationManager().SendNotification("OpenShopView", 1);
                };
                Main.GetAudioManager().PlayAudio("audio/ui/char_upgrade_btn_click", false, Camera.main.transform,false);
            }
        };
    }

    /// <summary>
    /// Hides the tip panel. It is called from the tip's OK button and from the "CloseCharTips"
    /// notification.
    /// </summary>
    public void CloseTips()
    {
        tipTransform.gameObject.SetActive(false);
    }
}
