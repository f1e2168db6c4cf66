/*
 * Shows one enemy entry in a list. It has no unlock check, so the icon is always shown. A click
 * broadcasts "ShowEnemyBaikeInfo" with this item, so the listener can highlight it through Select
 * and Unselect.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyBaikeItem : MonoBehaviour
{
    public HButton btn;
    public Image icon;
    public Image selectbg;
    public Image unselectbg;
    public Image lockbg;

    public EnemyLevelPropertyConfig characterInfo;

    public void Init(EnemyLevelPropertyConfig info)
    {
        characterInfo = info;
        icon.gameObject.SetActive(true);
        selectbg.gameObject.SetActive(false);
        lockbg.gameObject.SetActive(false);
        // An empty icon path leaves the current sprite in place.
        if (!string.IsNullOrEmpty(info.icon))
        {
            icon.sprite = Main.GetResourceManager().GetSprite(info.icon);
        }
        btn = GetComponent<HButton>();
        btn.onClickAction = (a) =>
        {
            Main.GetNotificationManager().SendNotification("ShowEnemyBaikeInfo", this);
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
