/*
 * Shows a character catalogue. InitValue fills a fixed list of item buttons from
 * CharacterInfoConfig, sets the back button and selects the first item. ShowInfo then fills the
 * name, description, skill icons and a spawned character model for the chosen item, and the action
 * class calls it when a notification carries an item. The spawned model is held in one field, so
 * each new selection and Close clear the previous one.
 */
using Valsania.Entity;
using Valsania.Manager;
using UnityEngine;

using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class CharacterBaikeView : BaseView
{

    public List<CharacterBaikeItem> characterBtnList = new List<CharacterBaikeItem>();

    public Text zurenText;

    public Transform icon;
    public Text nameText;
    public Text discText;
    public Text skillTitle;
    public Image specialSkillIcon;
    public Image skill1Icon;
    public Image skill2Icon;
    public Text skillDisc;

    public HButton okBtn;

    private BaseStageEntity _characterEntity;

    public override void ViewBind()
    {
        base.ViewBind();
        this.RegisterAction(typeof(CharacterBaikeViewAction).Name);
    }

    public void InitValue()
    {
        int count = 0;
        // Pairs map entries with buttons by position: entries beyond the button count are skipped,
        // and buttons beyond the entry count are left as they were; with 5 entries and 4 buttons
        // the fifth entry gets no button.
        foreach (var type in CharacterInfoConfig.characterInfoMap.Keys)
        {
            if (characterBtnList.Count > count)
            {
                characterBtnList[count].Init(CharacterInfoConfig.characterInfoMap[type]);
            }

            count++;
        }

        zurenText.text = TranslateConfig.GetLValue(183);
        this.okBtn.onClickAction = (HButton a) =>
        {
            Main.GetNotificationManager().SendNotification("CloseCharacterBaikeView");
            Main.GetNotificationManager().SendNotification("OpenBaikeView");
        };

        // Needs at least one button in characterBtnList, or indexing element 0 throws.
        ShowInfo(characterBtnList[0]);
    }

    public void ShowInfo(CharacterBaikeItem baikeItem)
    {
        // Compares by reference, so only the passed item is selected and every other button is
        // unselected.
        for (int i = 0; i < characterBtnList.Count; i++)
        {
            if (characterBtnList[i] == baikeItem)
            {
                characterBtnList[i].Select();
            }
            else
            {
                characterBtnList[i].Unselect();
            }
        }
        nameText.text = baikeItem.characterInfo.name;
        discText.text = TranslateConfig.GetLValue(baikeItem.characterInfo.contentTranslateID);

        // The title is a fixed literal, not a TranslateConfig lookup like the other texts.
        skillTitle.text = "技能介绍";

        // Each slot with a non-zero skill id loads its skill data, shows its image and sets the
        // icon's HButton, so clicking it writes that skill's description into skillDisc.
        if (baikeItem.characterInfo.specialSkill != 0)
        {
            var specialSkillModel = Horizon.SkillEditor.SkillDataReadHelper.ReadSkillData(baikeItem.characterInfo.specialSkill);
            specialSkillIcon.sprite = Main.GetResourceManager().GetSprite(specialSkillModel.propertyModel.image);
            var btn = this.specialSkillIcon.GetComponent<HButton>();
            btn.onClickAction = (HButton a) =>
            {
                skillDisc.text = TranslateConfig.GetLValue(specialSkillModel.propertyModel.discripTranslateID);
            };
        }
        if (baikeItem.characterInfo.skill1 != 0)
        {
            var skill1Model = Horizon.SkillEditor.SkillDataReadHelper.ReadSkillData(baikeItem.characterInfo.skill1);
            skill1Icon.sprite = Main.GetResourceManager().GetSprite(skill1Model.propertyModel.image);
            var btn = this.skill1Icon.GetComponent<HButton>();
            btn.onClickAction = (HButton a) =>
            {
                skillDisc.text = TranslateConfig.GetLValue(skill1Model.propertyModel.discripTranslateID);
            };
        }
        if (baikeItem.characterInfo.skill2 != 0)
        {
            var skill2Model = Horizon.SkillEditor.SkillDataReadHelper.ReadSkillData(baikeItem.characterInfo.skill2);
            skill2Icon.sprite = Main.GetResourceManager().GetSprite(skill2Model.propertyModel.image);
            var btn = this.skill2Icon.GetComponent<HButton>();
            btn.onClickAction = (HButton a) =>
            {
                skillDisc.text = TranslateConfig.GetLValue(skill2Model.propertyModel.discripTranslateID);
            };
        }

        if (!string.IsNullOrEmpty(baikeItem.characterInfo.charactericon))
        {
            // Clears the model of the previous selection before spawning the new one, so only one
            // model sits under icon.
            if (_characterEntity != null)
            {
                _characterEntity.Clear();
            }

            EffectModel effectModel = new EffectModel();
            effectModel.id = Main.GetEntityManager().CreateID();
            effectModel.path = baikeItem.characterInfo.charactericon;
            effectModel.play = true;
            effectModel.push = true;
            effectModel.isOnSocket = true;
            effectModel.isStageLayer = false;
            effectModel.localPosition = Vector3.zero;
            effectModel.localEular = Vector3.zero;
            effectModel.localScale = Vector3.one;
            // Resets the loaded object's scale to one once its asset has loaded.
            effectModel.loadFinishCallback = (UnityEngine.Object obj) =>
            {
                ((GameObject)obj).transform.localScale = Vector3.one;
            };

            _characterEntity = Main.GetEntityManager().OnSpawn<BaseStageEntity>(effectModel);
            // Parents the spawned entity under icon, zeroes its local position and sets unit scale
            // so it sits at the icon's origin.
            _characterEntity.transform.parent = this.icon.transform;
            _characterEntity.transform.localPosition = Vector3.zero;
            _characterEntity.transform.localScale = Vector3.one;
        }
    }

    public void Close()
    {
        if (_characterEntity != null)
        {
            _characterEntity.Clear();
        }
    }
}
