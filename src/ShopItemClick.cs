/*
 * Handles the result of an in-app purchase. On success it adds count of the zuanshi coin type and
 * sends "ResetShopValue", then "OpenZuanshiBaoxiang" with count. On failure it sends "ShowHintTip"
 * with the failure reason.
 */
using Valsania.Manager;
using UnityEngine;
using UnityEngine.Purchasing;

public class ShopItemClick : MonoBehaviour
{

    public string productId;
    public int count;

    public void OnPurchaseComplete(Product item)
    {
        Debug.LogError("OnPurchaseComplete success : " + item.definition.id);
        CoinManager.GetInstance().AddCoin(CoinType.zuanshi, count);
        Main.GetNotificationManager().SendNotification("ResetShopValue");
        Main.GetNotificationManager().SendNotification("OpenZuanshiBaoxiang", count);
    }

    public void OnPurchaseFailed(Product item, PurchaseFailureReason r)
    {
        Main.GetNotificationManager().SendNotification("ShowHintTip", "OnPurchaseFailed : " + r.ToString());
        Debug.LogError("OnPurchaseFailedOnPurchaseFailedOnPurchaseFailedOnPurchaseFailedOnPurchaseFailed  : " + r.ToString());
    }

}
