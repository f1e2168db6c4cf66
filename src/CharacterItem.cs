/*
 * Fills one character upgrade card. Init writes the name, spawns the character's effect under
 * icon, loads up to three skill models with their images and wires every button. The skill buttons
 * fill a shared description panel from the matching model. The upgrade button asks the game
 * manager to upgrade; on success it shows the confirm button and calls RefreshXinghunHandler.
 * Cost, lock and stars catch up only when that confirm button is pressed, through SetUpgradeBtn
 * and SetStars. Close clears the spawned entity.
 */
using Valsania.Effect;
using Valsania.Entity;
using Valsania.Manager;
using Horizon;
using Horizon.Model;
using Horizon.SkillEditor;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CharacterItem : MonoBehaviour
{
    public List<Image> starList = new List<Image>();
    public CharacterItemInfo itemInfo;

    //头像视图
    public CharacterView view;
    public Text name;

    //特效父物体
    public Transform icon;

    //技能图片
    public Image specialSkillImage;

    public Image skill1Image;
    public Image skill2Image; //技能

    //技能图片按钮
    public HButton specialSkillBtn;

    public HButton skill1Btn;
    public HButton skill2Btn; //技能

    //解锁按钮
    public HButton duigouBtn;

    //升级按钮
    public HButton upgradeBtn;

    //加锁
    public Transform lockImage;

    //消耗
    public Text number;

    //技能介绍
    public Text skillDiscription;

    //升星回调
    public Action RefreshXinghunHandler;

    /// <summary>
    /// Each skill model stays null when the matching id in CharacterItemInfo is 0, and its click
    /// handler then returns at once.
    /// </summary>
    private SkillResourceModel __specialSkillModel;
    private SkillResourceModel _skill1Model;
    private SkillResourceModel _skill2Model;
    /// <summary>
    /// Holds the config for the level after the current one, set by SetUpgradeBtn. It is null when
    /// there is no next level.
    /// </summary>
    private CharacterLevelPropertyConfig _currentConfig;
    private BaseStageEntity _characterEntity;

    public void Init(CharacterItemInfo itemInfo)
    {
        name.text = itemInfo.characterName;
        this.itemInfo = itemInfo;
        // The description panel is the grandparent of skillDiscription. skillName, cdName and cd
        // must be children of skillDiscription's parent, because Find looks them up there by name.
        // The three skill handlers differ only in which model they read.
        specialSkillBtn.onClickAction = (a) =>
        {
            if (__specialSkillModel == null)
            {
                return;
            }
            skillDiscription.text = TranslateConfig.GetLValue(__specialSkillModel.propertyModel.discripTranslateID);
            skillDiscription.transform.parent.parent.gameObject.SetActive(true);
            var name = skillDiscription.transform.parent.Find("skillName").GetComponent<Text>();
            name.text = TranslateConfig.GetLValue(__specialSkillModel.propertyModel.nameTranslateID);

            var cdName = skillDiscription.transform.parent.Find("cdName").GetComponent<Text>();
            cdName.text = TranslateConfig.GetLValue(2);

            var cdNum = skillDiscription.transform.parent.Find("cd").GetComponent<Text>();
            cdNum.text = __specialSkillModel.propertyModel.cd + "秒";
        };

        skill1Btn.onClickAction = (a) =>
        {
            if (_skill1Model == null)
            {
                return;
            }
            skillDiscription.text = TranslateConfig.GetLValue(_skill1Model.propertyModel.discripTranslateID);
            skillDiscription.transform.parent.parent.gameObject.SetActive(true);
            var name = skillDiscription.transform.parent.Find("skillName").GetComponent<Text>();
            name.text = TranslateConfig.GetLValue(_skill1Model.propertyModel.nameTranslateID);

            var cdName = skillDiscription.transform.parent.Find("cdName").GetComponent<Text>();
            cdName.text = TranslateConfig.GetLValue(2);

            var cdNum = skillDiscription.transform.parent.Find("cd").GetComponent<Text>();
            cdNum.text = _skill1Model.propertyModel.cd + "秒";
        };

        skill2Btn.onClickAction = (a) =>
        {
            if (_skill2Model == null)
            {
                return;
            }
            skillDiscription.text = TranslateConfig.GetLValue(_skill2Model.propertyModel.discripTranslateID);
            skillDiscription.transform.parent.parent.gameObject.SetActive(true);
            var name = skillDiscription.transform.parent.Find("skillName").GetComponent<Text>();
            name.text = TranslateConfig.GetLValue(_skill2Model.propertyModel.nameTranslateID);

            var cdName = skillDiscription.transform.parent.Find("cdName").GetComponent<Text>();
            cdName.text = TranslateConfig.GetLValue(2);

            var cdNum = skillDiscription.transform.parent.Find("cd").GetComponent<Text>();
            cdNum.text = _skill2Model.propertyModel.cd + "秒";
        };

        upgradeBtn.onClickAction = (a) =>
        {
            // Only result 0 shows the confirm button and calls RefreshXinghunHandler. Results 1
            // and 2 only log an error, and any other value does nothing.
            var result = Main.GetGameManager().Upgrade(itemInfo.characterType);
            if (result == 0)
            {
                duigouBtn.gameObject.SetActive(true);
                if (RefreshXinghunHandler != null)
                {
                    RefreshXinghunHandler();
                }
            }
            else if (result == 1)
            {
                Debug.LogError("星魂不足");
            }
            else if (result == 2)
            {
                Debug.LogError("达到最大等级");
            }
        };

        // Pressing confirm re-reads the level so the cost, lock image and stars match the upgrade.
        // It then hides itself until the next successful upgrade.
        duigouBtn.onClickAction = (a) =>
        {
            SetUpgradeBtn();
            duigouBtn.gameObject.SetActive(false);
        };

        if (!string.IsNullOrEmpty(itemInfo.charactericon))
        {
            // Each spawn gets a fresh id from the entity manager. The entity is parented under
            // icon at zero local position and unit scale, and the loaded object's own scale is
            // reset again in the load callback.
            var effectModel = new EffectModel();
            effectModel.id = Main.GetEntityManager().CreateID();
            effectModel.path = itemInfo.charactericon;
            effectModel.play = true;
            effectModel.push = true;
            effectModel.isOnSocket = true;
            effectModel.isStageLayer = false;
            effectModel.localPosition = Vector3.zero;
            effectModel.localEular = Vector3.zero;
            effectModel.localScale = Vector3.one;
            effectModel.loadFinishCallback = delegate (UnityEngine.Object a)
            {
                ((GameObject)a).transform.localScale = Vector3.one;
            };
            _characterEntity = Main.GetEntityManager().OnSpawn<BaseStageEntity>(effectModel);
            _characterEntity.transform.parent = icon.transform;
            _characterEntity.transform.localPosition = Vector3.zero;
            _characterEntity.transform.localScale = Vector3.one;
        }

        // A skill id of 0 leaves that model and image untouched.
        if (itemInfo.specialSkillId != 0)
        {
            //技能
            __specialSkillModel = SkillDataReadHelper.ReadSkillData(itemInfo.specialSkillId);
            specialSkillImage.sprite = Main.GetResourceManager().GetSprite(__specialSkillModel.propertyModel.image);
        }

        if (itemInfo.skill1Id != 0)
        {
            _skill1Model = SkillDataReadHelper.ReadSkillData(itemInfo.skill1Id);
            skill1Image.sprite = Main.GetResourceManager().GetSprite(_skill1Model.propertyModel.image);
        }

        if (itemInfo.skill2Id != 0)
        {
            _skill2Model = SkillDataReadHelper.ReadSkillData(itemInfo.skill2Id);
            skill2Image.sprite = Main.GetResourceManager().GetSprite(_skill2Model.propertyModel.image);
        }

        // Runs last so the cost, lock and stars show the character's current level when the card
        // opens.
        SetUpgradeBtn();
    }

    /// <summary>
    /// Cards without a charactericon spawned no entity, so for them this does nothing.
    /// </summary>
    public void Close()
    {
        if (_characterEntity != null)
        {
            _characterEntity.Clear();
        }
    }

    /// <summary>
    /// Looks up the config for the current level + 1; for example, level 3 looks up level 4. With
    /// no config the upgrade button is hidden. Otherwise the button shows that config's cost, and
    /// the lock image follows the unlock state. Stars are refreshed at the end in both cases.
    /// </summary>
    private void SetUpgradeBtn()
    {
        int level = Main.GetGameManager().GetLevel(itemInfo.characterType);
        _currentConfig = CharacterLevelPropertyConfig.GetConfig(itemInfo.characterType, level + 1);
        if (_currentConfig == null)
        {
            upgradeBtn.gameObject.SetActive(false);
        }
        else
        {
            upgradeBtn.gameObject.SetActive(true);
            if (UnlockManager.IsUnlock(itemInfo.characterType))
            {
                lockImage.gameObject.SetActive(false);
            }
            else
            {
                lockImage.gameObject.SetActive(true);
            }
            number.text = _currentConfig.cost.ToString();
        }
        SetStars();
    }

    /// <summary>
    /// Hides child 0 on the first `level` stars and shows it on the rest. With level 2 and five
    /// stars, i = 0 and 1 give 1 &lt;= 2 and 2 &lt;= 2, so child 0 is hidden there, while i = 2 to
    /// 4 show it.
    /// </summary>
    private void SetStars()
    {
        int level = Main.GetGameManager().GetLevel(itemInfo.characterType);
        for (int i = 0; i < starList.Count; i++)
        {
            starList[i].transform.GetChild(0).gameObject.SetActive(!(i + 1 <= level));
        }
    }
}
