/*
 * Draws one task row from a BaseTaskItem in one of three states: unfinished, finished and
 * claimable, or collected. For a finished task, the button collects the reward: it credits the
 * model's jinbi or zuanshi amount through CoinManager depending on isJinbi, sets the task to
 * Collect, and calls OnInit again so the row redraws as collected. Every state then loads the icon
 * sprite and the translated name and content texts.
 */
using UnityEngine;
using UnityEngine.UI;
using Valsania.Manager;
using DG.Tweening;
using System.Collections;
using UnityEngine.Purchasing;

public class TaskItem : MonoBehaviour
{
    public Text nameText;
    public Text contentText;
    public Text jiangliText;
    public Image jinbiImage;
    public Image zuanshiImage;
    public Image icon;
    public HButton btn;
    public Image finishBG;
    public Image unfinishBG;
    public Image collectedBG;
    public GameObject effect;
    public void OnInit(BaseTaskItem baseTaskItem)
    {
        switch (baseTaskItem.taskFinishType)
        {
            case TaskFinishType.UnFinish:
                // An unfinished task shows its reward amount but leaves the button's onClickAction
                // as it was.
                if (baseTaskItem.model.isJinbi)
                {
                    jinbiImage.gameObject.SetActive(true);
                    zuanshiImage.gameObject.SetActive(false);
                    jiangliText.text = baseTaskItem.model.jinbi.ToString();
                }
                else
                {
                    jinbiImage.gameObject.SetActive(false);
                    zuanshiImage.gameObject.SetActive(true);
                    jiangliText.text = baseTaskItem.model.zuanshi.ToString();
                }
                unfinishBG.gameObject.SetActive(true);
                finishBG.gameObject.SetActive(false);
                collectedBG.gameObject.SetActive(false);
                break;
            case TaskFinishType.Finish:
                unfinishBG.gameObject.SetActive(false);
                finishBG.gameObject.SetActive(true);
                collectedBG.gameObject.SetActive(false);
                jiangliText.gameObject.SetActive(true);
                if (baseTaskItem.model.isJinbi)
                {
                    jinbiImage.gameObject.SetActive(true);
                    zuanshiImage.gameObject.SetActive(false);
                    jiangliText.text = baseTaskItem.model.jinbi.ToString();
                }
                else
                {
                    jinbiImage.gameObject.SetActive(false);
                    zuanshiImage.gameObject.SetActive(true);
                    jiangliText.text = baseTaskItem.model.zuanshi.ToString();
                }
                // Assigning onClickAction replaces any earlier handler instead of adding one.
                btn.onClickAction = a => { 
                    StartCoroutine(EffectCor());
                    baseTaskItem.OnCollect(); 
                    if (baseTaskItem.model.isJinbi)
                    {
                        CoinManager.GetInstance().AddCoin(CoinType.jinbi, baseTaskItem.model.jinbi);
                    }
                    else
                    {
                        CoinManager.GetInstance().AddCoin(CoinType.zuanshi, baseTaskItem.model.zuanshi);
                    }
                    Main.GetNotificationManager().SendNotification("TaskShowRecieveValue");  
                    UIUtils.GetInstance().Bright(finishBG);
                    // Setting Collect before calling OnInit again hides the button, so this row
                    // cannot grant the reward a second time.
                    baseTaskItem.taskFinishType = TaskFinishType.Collect;
                    OnInit(baseTaskItem);
                    Main.GetAudioManager().PlayAudio("audio/ui/char_upgrade_btn_click", false, Camera.main.transform, false);
                   
                };
                break;
            case TaskFinishType.Collect:
                btn.gameObject.SetActive(false);
                unfinishBG.gameObject.SetActive(false);
                finishBG.gameObject.SetActive(false);
                collectedBG.gameObject.SetActive(true);
                jinbiImage.gameObject.SetActive(false);
                zuanshiImage.gameObject.SetActive(false);
                jiangliText.gameObject.SetActive(false);

                // Multiplying by a color built from the current RGB squares each channel and
                // scales alpha by 0.6; for example, red 0.8 becomes 0.64 and alpha 1 becomes 0.6.
                // Each later OnInit in this state darkens the row further.
                icon.color *= new Color(icon.color.r, icon.color.g, icon.color.b, 0.6f);
                nameText.color *= new Color(nameText.color.r, nameText.color.g, nameText.color.b, 0.6f);
                contentText.color *= new Color(contentText.color.r, contentText.color.g, contentText.color.b, 0.6f);
                break;
        }
        // A missing sprite hides the icon instead of leaving the previous sprite visible.
        Sprite s = Main.GetResourceManager().GetSprite(baseTaskItem.model.icon);
        if (s == null)
        {
            icon.gameObject.SetActive(false);
        }
        else
        {
            icon.gameObject.SetActive(true);
            icon.sprite = s;
        }
        
        nameText.text = TranslateConfig.GetLValue(baseTaskItem.model.translateId);
        contentText.text = TranslateConfig.GetLValue(baseTaskItem.model.translateContentId);
    }

    IEnumerator EffectCor()
    {
        // Shows the effect for one second. The coroutine belongs to this MonoBehaviour, so it
        // stops if the object is disabled before the second ends.
        effect.gameObject.SetActive(true);
        yield return new WaitForSeconds(1);
        effect.gameObject.SetActive(false);
    }
}
