/*
 * Builds a list of CharacterItem entries, one per configured character, and shows the player's
 * jinbi balance in xinghunText. Each InitValue destroys the previous entries and clones new ones
 * from the cItem template. Every item gets this view and RefreshXinghun as its callback, so it can
 * update the balance. Close is forwarded to every item, and the OK button sends
 * "CloseCharacterView".
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CharacterView : BaseView
{
    public HButton containerBtn;
    public Transform cItem;
    public Text xinghunText;
    public HButton okBtn;
    public Transform skillDiscription;

    /// <summary>
    /// The two lists are filled in step: itemList holds the cloned objects and characterItemList
    /// their CharacterItem components.
    /// </summary>
    private List<GameObject> itemList = new List<GameObject>();
    private List<CharacterItem> characterItemList = new List<CharacterItem>();

    public override void ViewBind()
    {
        base.ViewBind();
        RegisterAction(typeof(CharacterViewAction).Name);
    }

    public void InitValue()
    {
        // Destroying every clone and clearing both lists first means repeated opens never stack
        // duplicate entries.
        for (int i = itemList.Count - 1; i >= 0; i--)
        {
            UnityEngine.Object.Destroy(itemList[i]);
        }
        characterItemList.Clear();
        itemList.Clear();

        CharacterItemInfo itemInfo = null;
        foreach (int type in CharacterInfoConfig.characterInfoMap.Keys)
        {
            CharacterInfoConfig infoConfig = CharacterInfoConfig.characterInfoMap[type];
            GameObject cItem0 = GameObject.Instantiate(this.cItem.gameObject);
            cItem0.transform.parent = this.cItem.transform.parent;
            cItem0.transform.localScale = new Vector3(1, 1, 1);
            cItem0.transform.localPosition = new Vector3(0, 0, 0);
            cItem0.SetActive(true);

            // GetComponentInChildren also checks the clone itself, not only its children.
            CharacterItem item = cItem0.GetComponentInChildren<CharacterItem>();
            itemInfo = new CharacterItemInfo();
            itemInfo.characterName = infoConfig.name;
            itemInfo.characterType = type;
            itemInfo.icon = infoConfig.icon;
            itemInfo.charactericon = infoConfig.charactericon;
            itemInfo.specialSkillId = infoConfig.specialSkill;
            itemInfo.skill1Id = infoConfig.skill1;
            itemInfo.skill2Id = infoConfig.skill2;
            item.RefreshXinghunHandler = RefreshXinghun;
            item.view = this;
            item.Init(itemInfo);
            itemList.Add(cItem0);
            characterItemList.Add(item);
        }

        InitAction();
        okBtn.onClickAction = (HButton btn) =>
        {
            Main.GetNotificationManager().SendNotification("CloseCharacterView");
        };
        RefreshXinghun();
    }

    public void InitAction()
    {
        // Tapping the container hides the skill description panel.
        containerBtn.onClickAction = (HButton btn) =>
        {
            skillDiscription.gameObject.SetActive(false);
        };
    }

    public void RefreshXinghun()
    {
        // Shows the jinbi balance. Items can call this through RefreshXinghunHandler to refresh
        // it.
        xinghunText.text = Valsania.Manager.CoinManager.GetInstance().GetCoin(Valsania.Manager.CoinType.jinbi).ToString();
    }

    public void Close()
    {
        for (int i = 0; i < characterItemList.Count; i++)
        {
            characterItemList[i].Close();
        }
    }
}
