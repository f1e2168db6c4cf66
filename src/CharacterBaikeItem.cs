/*
 * Shows one character entry in a browsable list. Init sets the icon, lock and selection
 * backgrounds from the unlock state. A click broadcasts "ShowCharacterBaikeInfo" with this item,
 * so the listener can move the highlight with Select and Unselect.
 */
using UnityEngine;
using UnityEngine.UI;
using Valsania.Entity;
using Valsania.Manager;
using UnityEngine.EventSystems;
using Valsania.Effect;

public class CharacterBaikeItem : MonoBehaviour
{
    public HButton btn;
    public Image icon;
    public Image selectbg;
    public Image unselectbg;
    public Image lockbg;

    public CharacterInfoConfig characterInfo;

    public void Init(CharacterInfoConfig info)
    {
        characterInfo = info;
        // A locked character hides the icon and shows the lock background. The sprite is loaded
        // only for unlocked characters with a non-empty fighticon.
        if (!UnlockManager.IsUnlock(info.type))
        {
            icon.gameObject.SetActive(false);
            lockbg.gameObject.SetActive(true);
            selectbg.gameObject.SetActive(false);
        }
        else
        {
            icon.gameObject.SetActive(true);
            selectbg.gameObject.SetActive(false);
            lockbg.gameObject.SetActive(false);
            if (!string.IsNullOrEmpty(info.fighticon))
            {
                icon.sprite = Main.GetResourceManager().GetSprite(info.fighticon);
            }
        }

        btn = GetComponent<HButton>();
        btn.onClickAction = (a) =>
        {
            Main.GetNotificationManager().SendNotification("ShowCharacterBaikeInfo", this);
        };
    }

    public void Select()
    {
        selectbg.gameObject.SetActive(true);
    }

    public void Unselect()
    {
        selectbg.gameObject.SetActive(false);
    }
}
