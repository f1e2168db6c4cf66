/*
 * Page button for the enemy list. A click broadcasts "EnemyPage" with this item, and Select and
 * UnSelect toggle a highlight that Init starts hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyBaikePageItem : MonoBehaviour
{
    public HButton pageBtn;
    public Transform selectImage;
    public int pageNumber;

    public void Init()
    {
        pageBtn.onClickAction = (a) =>
        {
            Main.GetNotificationManager().SendNotification("EnemyPage", this);
        };

        selectImage.gameObject.SetActive(false);
    }

    public void Select()
    {
        selectImage.gameObject.SetActive(true);
    }

    public void UnSelect()
    {
        selectImage.gameObject.SetActive(false);
    }
}
