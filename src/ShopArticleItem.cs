/*
 * Renders one shop entry from a ShopArticleConfig row and binds its buy button. OnEnable looks the
 * row up by shopItemId and passes it to OnInit. OnInit toggles the name, price and icon widgets by
 * config.type, then installs a click handler on btn that branches on the same type. Purchases paid
 * in zuanshi compare config.pay with the current balance, spend through CoinManager and report
 * through named notifications such as ResetShopValue and the Open...Baoxiang messages. A shortfall
 * sends ShowHintTip with a translated text. Type 3 entries also pass a product id and count to
 * shopItemClick and are credited through BuyZuanshi.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using Valsania;
using Valsania.Entity;
using Valsania.Manager;

public class ShopArticleItem : MonoBehaviour
{
    public Image nameZuanshiImage;
    public Text nameZuanshiText;
    public Image nameJinbiImage;
    public Text nameJinbiText;
    public Text nameText;
    public Text getNumberText;
    public Text payText;
    public Image icon;
    public Image zuanshiImage;
    public Text zuanshiPayText;
    public Image baoxiangOpen;
    public Image xunzhangBaoxiangImage;
    public Image tianfushiBaoxiangImage;
    /// <summary>
    /// Optional: OnInit writes to it only for type 3, and only when it is assigned.
    /// </summary>
    public ShopItemClick shopItemClick;
    /// <summary>
    /// Optional: when it is null, OnInit only updates the display and installs no purchase handler.
    /// </summary>
    public HButton btn;

    /// <summary>
    /// Key into ShopArticleConfig.dataMap. It has to be set before the object is enabled, because
    /// OnEnable reads it straight away.
    /// </summary>
    public int shopItemId;

    public void OnEnable()
    {
        // Runs on every enable, so reopening the shop rebuilds the entry from the current config
        // row and replaces the click handler.
        var config = ShopArticleConfig.dataMap[shopItemId];
        OnInit(config);
    }

    /// <summary>
    /// Each branch sets the visibility of every widget it touches rather than relying on earlier
    /// state, so the same item can be reinitialised with a different type. Type 5 changes nothing
    /// beyond the translated name, so its widgets keep whatever state they already had.
    /// </summary>
    public void OnInit(ShopArticleConfig config)
    {
        // Set for every type. Type 3 with giveNumber 0 overwrites it with the plain amount.
        nameText.text = TranslateConfig.GetLValue(config.nameTranslateId);
        switch (config.type)
        {
            //勋章
            case 1:
                nameText.gameObject.SetActive(true);
                nameZuanshiImage.gameObject.SetActive(false);
                nameZuanshiText.gameObject.SetActive(false);
                zuanshiImage.gameObject.SetActive(true);
                zuanshiPayText.gameObject.SetActive(true);
                zuanshiPayText.text = config.pay.ToString();
                payText.gameObject.SetActive(false);
                nameJinbiImage.gameObject.SetActive(false);
                nameJinbiText.gameObject.SetActive(false);
                getNumberText.text = "+" + config.getNumber.ToString();
                icon.gameObject.SetActive(false);
                xunzhangBaoxiangImage.gameObject.SetActive(true);
                tianfushiBaoxiangImage.gameObject.SetActive(false);
                break;
            //天赋
            case 2:
                nameText.gameObject.SetActive(true);
                nameZuanshiImage.gameObject.SetActive(false);
                nameZuanshiText.gameObject.SetActive(false);
                zuanshiImage.gameObject.SetActive(true);
                zuanshiPayText.gameObject.SetActive(true);
                zuanshiPayText.text = config.pay.ToString();
                payText.gameObject.SetActive(false);
                getNumberText.text = "+" + config.getNumber.ToString();
                nameJinbiImage.gameObject.SetActive(false);
                nameJinbiText.gameObject.SetActive(false);
                icon.gameObject.SetActive(false);
                xunzhangBaoxiangImage.gameObject.SetActive(false);
                tianfushiBaoxiangImage.gameObject.SetActive(true);
                break;
            //钻石
            case 3:
                // giveNumber picks the label. With 0, nameText shows getNumber; otherwise
                // nameZuanshiText shows the total with the bonus. For getNumber 60 and giveValue
                // 10, giveNumber 1 shows 70 and giveNumber 3 shows 90. A negative giveNumber also
                // lands in the last branch.
                if (config.giveNumber == 0)
                {
                    nameText.gameObject.SetActive(true);
                    nameZuanshiText.gameObject.SetActive(false);
                    nameText.text = config.getNumber.ToString();
                }
                else if (config.giveNumber == 1)
                {
                    nameText.gameObject.SetActive(false);
                    nameZuanshiText.gameObject.SetActive(true);
                    nameZuanshiText.text = (config.getNumber + config.giveValue).ToString();
                }
                else
                {
                    nameText.gameObject.SetActive(false);
                    nameZuanshiText.gameObject.SetActive(true);
                    nameZuanshiText.text = (config.getNumber + config.giveValue * config.giveNumber).ToString();
                }

                // count uses the same total as BuyZuanshi. With getNumber 60, giveValue 10 and
                // giveNumber 2 it is 80; with giveNumber 0 it equals getNumber.
                if (shopItemClick != null)
                {
                    shopItemClick.productId = config.pruductID;
                    shopItemClick.count = config.getNumber + config.giveValue * config.giveNumber;
                }

                zuanshiImage.gameObject.SetActive(false);
                zuanshiPayText.gameObject.SetActive(false);
                payText.gameObject.SetActive(true);
                // Here config.pay is used as a translation id for the price text rather than
                // printed as a number. Outside Chinese, "USD" is appended directly, with no space.
                if (LanguageManager.Language == LanguageType.chinese)
                {
                    payText.text = TranslateConfig.GetLValue(config.pay);
                }else
                {
                    payText.text = TranslateConfig.GetLValue(config.pay) + "USD";
                }
                
                nameZuanshiImage.gameObject.SetActive(true);
                getNumberText.gameObject.SetActive(false);
                nameJinbiImage.gameObject.SetActive(false);
                nameJinbiText.gameObject.SetActive(false);
                // Only types 3 and 4 load a sprite into icon. Types 1 and 2 hide it and show one
                // of the two baoxiang images instead.
                icon.sprite = Main.GetResourceManager().GetSprite(config.icon);
                icon.gameObject.SetActive(true);
                xunzhangBaoxiangImage.gameObject.SetActive(false);
                tianfushiBaoxiangImage.gameObject.SetActive(false);
                break;
            //晶石
            case 4:
                nameJinbiImage.gameObject.SetActive(true);
                nameJinbiText.gameObject.SetActive(true);

                nameText.gameObject.SetActive(false);
                nameZuanshiImage.gameObject.SetActive(false);
                nameZuanshiText.gameObject.SetActive(false);
                zuanshiImage.gameObject.SetActive(true);
                zuanshiPayText.gameObject.SetActive(true);
                zuanshiPayText.text = config.pay.ToString();
                payText.gameObject.SetActive(false);
                nameJinbiText.text = config.getNumber.ToString();
                getNumberText.gameObject.SetActive(false);
                icon.sprite = Main.GetResourceManager().GetSprite(config.icon);
                icon.gameObject.SetActive(true);
                xunzhangBaoxiangImage.gameObject.SetActive(false);
                tianfushiBaoxiangImage.gameObject.SetActive(false);
                break;
            //星星
            case 5:
                break;
        }

        // The handler is reassigned on each OnInit and captures this call's config, so a click
        // always acts on the row last passed in.
        if (btn != null)
        {
            btn.onClickAction = (a) =>
            {
                // The click sound plays before any check, so it is heard even when the purchase is
                // refused.
                Main.GetAudioManager().PlayAudio("audio/ui/shop_buy_btn_click", false, UnityEngine.Camera.main.transform, false);
                switch (config.type)
                {
                    //勋章
                    case 1:
                        // The balance test allows spending down to exactly zero: pay 100 with 100
                        // zuanshi passes, and with 99 it fails.
                        if (config.pay <= CoinManager.GetInstance().GetCoin(CoinType.zuanshi))
                        {
                            // Medals are granted one per returned type before the coin is taken.
                            // An empty list means nothing is granted or charged, and a hint is
                            // shown instead.
                            var typeList = CoinManager.GetInstance().CanBayXunzhang();
                            if (typeList.Count > 0)
                            {
                                var iconList = new List<string>();
                                // iconList stays index-aligned with typeList and is handed to the
                                // OpenXunzhangBaoxiang listener.
                                for (int i = 0; i < typeList.Count; i++)
                                {
                                    var xunzhangConfig = CharacterInfoConfig.GetCharacterInfoConfig(typeList[i]);
                                    iconList.Add(xunzhangConfig.xunzhangicon);
                                    CoinManager.GetInstance().SetXunzhang((XunzhangType)typeList[i], 1);
                                }

                                CoinManager.GetInstance().UseCoin(CoinType.zuanshi, config.pay);
                                Main.GetNotificationManager().SendNotification("OpenXunzhangBaoxiang", new object[] { iconList });
                                Main.GetNotificationManager().SendNotification("ResetShopValue");
                            }
                            else
                            {
                                Main.GetNotificationManager().SendNotification("ShowHintTip", new object[] { TranslateConfig.GetLValue(1019) });
                            }
                        }
                        else
                        {
                            Main.GetNotificationManager().SendNotification("ShowHintTip", new object[] { TranslateConfig.GetLValue(1010) });
                        }

                        break;
                    //天赋
                    case 2:
                        if (config.pay <= CoinManager.GetInstance().GetCoin(CoinType.zuanshi))
                        {
                            List<int> talentStarList = new List<int>();
                            List<int> talentTypeList = new List<int>();
                            // The drop list is requested before the emptiness check. The two lists
                            // built from it are parallel: entry i holds the level and type of the
                            // same talent.
                            var talentList = Main.GetTalentManager().DropItemList();
                            for (int i = 0; i < talentList.Count; i++)
                            {
                                talentStarList.Add(talentList[i].talentLevel);
                                talentTypeList.Add(talentList[i].talentType);
                            }

                            if (talentList.Count == 0)
                            {
                                Main.GetNotificationManager().SendNotification("ShowHintTip", new object[] { TranslateConfig.GetLValue(1020) });
                                // This break leaves the switch inside the handler, so no zuanshi
                                // is spent when the list is empty.
                                break;
                            }

                            CoinManager.GetInstance().UseCoin(CoinType.zuanshi, config.pay);
                            // Unlike type 1, ResetShopValue is sent here before the box-opening
                            // notification.
                            Main.GetNotificationManager().SendNotification("ResetShopValue");
                            Main.GetNotificationManager().SendNotification("OpenTianfuBaoxiang", new object[] { talentStarList, talentTypeList });
                        }
                        else
                        {
                            Main.GetNotificationManager().SendNotification("ShowHintTip", new object[] { TranslateConfig.GetLValue(1010) });
                        }
                        break;
                    //钻石
                    case 3:
                        BuyZuanshi(config);
                        break;
                    //晶石
                    case 4:
                        // Spends config.pay zuanshi and credits config.getNumber jinbi. The same
                        // getNumber is passed to the OpenJinbiBaoxiang listener.
                        if (config.pay <= CoinManager.GetInstance().GetCoin(CoinType.zuanshi))
                        {
                            CoinManager.GetInstance().UseCoin(CoinType.zuanshi, config.pay);
                            CoinManager.GetInstance().AddCoin(CoinType.jinbi, config.getNumber);
                            Main.GetNotificationManager().SendNotification("ResetShopValue");
                            Main.GetNotificationManager().SendNotification("OpenJinbiBaoxiang", new object[] { config.getNumber });
                        }
                        else
                        {
                            Main.GetNotificationManager().SendNotification("ShowHintTip", new object[] { TranslateConfig.GetLValue(1010) });
                        }
                        break;
                    //星星
                    case 5:
                        // Paid in stars through IsStarEnough and UseStar instead of a coin
                        // balance. getNumber zuanshi is added, while the notification carries the
                        // getNumber + giveValue * giveNumber total.
                        if (CoinManager.GetInstance().IsStarEnough(config.pay))
                        {
                            CoinManager.GetInstance().UseStar(config.pay);
                            CoinManager.GetInstance().AddCoin(CoinType.zuanshi, config.getNumber);
                            Main.GetNotificationManager().SendNotification("ResetShopValue");
                            Main.GetNotificationManager().SendNotification("OpenZuanshiBaoxiang", new object[] { config.getNumber + config.giveValue * config.giveNumber });
                        }
                        else
                        {
                            Main.GetNotificationManager().SendNotification("ShowHintTip", new object[] { TranslateConfig.GetLValue(1022) });
                        }
                        break;
                }
            };
        }

    }

    /// <summary>
    /// Credits the full bundle total, getNumber + giveValue * giveNumber, in zuanshi. It then
    /// refreshes the shop and opens the box display with the same total. This method makes no
    /// balance check.
    /// </summary>
    private void BuyZuanshi(ShopArticleConfig config)
    {
        //购买钻石
        CoinManager.GetInstance().AddCoin(CoinType.zuanshi, config.getNumber + config.giveValue * config.giveNumber);
        Main.GetNotificationManager().SendNotification("ResetShopValue");
        Main.GetNotificationManager().SendNotification("OpenZuanshiBaoxiang", new object[] { config.getNumber + config.giveValue * config.giveNumber });
    }
}
