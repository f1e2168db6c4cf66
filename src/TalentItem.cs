/*
 * Shows one talent node as a lock overlay plus a star for its level. OnRegist must run before
 * OnInit: it fetches the node for talentType from the talent manager and gives it this item's
 * upgradeMonengList, and OnInit does nothing without a node. A click makes the owning TalentView
 * treat this item as current. UpgradeBtnClick upgrades the node only when CanUpgrade returns 0,
 * then redraws the stars and the lock.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Valsania.Manager;
using Valsania.Talent;
using System.Collections;

public class TalentItem : MonoBehaviour
{
    public TalentType talentType;
    public int talentNameTranslateID;
    public int talentDisTranslateID;
    public HButton btn;
    public Image lockImage;
    public GameObject unlockImage;
    public Text itemName;
    public BaseTalentNode talentNode;
    public List<int> upgradeMonengList = new List<int>();
    public List<Image> stars = new List<Image>();
    public Sprite currentSprite;
    public Image currentImage;
    TalentView _talentView;
    public void OnRegist()
    {
        talentNode = Main.GetTalentManager().GetNode (talentType);
        talentNode.upgradeMonengList = upgradeMonengList;
    }

    public void OnInit(TalentView talentView)
    {
        if (talentNode == null)
        {
            return;
        }
        // Needs a direct child named UnLock, which replaces any value assigned in the inspector.
        unlockImage = transform.Find ("UnLock").gameObject;
        _talentView = talentView;
        btn = GetComponent<HButton> ();
        btn.gameObject.SetActive (true);
        Reset ();
        btn.onClickAction = (HButton a) => {
            _talentView.SetCurrentItem(this, true);
        };
        SetStars ();
    }

    void Reset()
    {
        // Level 0 shows the lock. Any higher level hides both overlays, because UpgradeBtnClick
        // shows the unlock flash on its own.
        if (talentNode.talentLevel == 0)
        {
            lockImage.gameObject.SetActive (true);
            unlockImage.gameObject.SetActive (false);
        }
        else
        {
            lockImage.gameObject.SetActive (false);
            unlockImage.gameObject.SetActive (false);
        }
    }

    public int UpgradeBtnClick()
    {
        // The CanUpgrade code is returned unchanged so the caller can react to it; only 0 leads to
        // an upgrade.
        int state =  talentNode.CanUpgrade ();
        if (state == 0)
        {
            talentNode.Upgrade ();
            SetStars ();
            Reset ();
            // Reaching level 1 is the first unlock, so the unlock image shows for one second
            // through UnlockCor.
            if (talentNode.talentLevel == 1)
            {
                unlockImage.gameObject.SetActive (true);
                StartCoroutine (UnlockCor ());
            }
        }
        return state;
    }

    IEnumerator UnlockCor()
    {
        yield return new WaitForSeconds (1);
        unlockImage.gameObject.SetActive (false);
    }

    void SetStars()
    {
        // Level 0 needs at least four stars and shows only stars[0]. Level n shows only
        // stars[n-1]; for example, level 3 shows stars[2]. A level above stars.Count hides every
        // star and keeps the previous currentSprite.
        if (talentNode.talentLevel == 0)
        {
            stars [0].gameObject.SetActive (true);
            stars [1].gameObject.SetActive (false);
            stars [2].gameObject.SetActive (false);
            stars [3].gameObject.SetActive (false);
            currentSprite = stars [0].sprite;
            currentImage = stars [0];
        }
        else
        {
            for (int i = 0; i < stars.Count; i++)
            {
                if ((i+1) == talentNode.talentLevel )
                {
                    stars [i].gameObject.SetActive (true);
                    currentSprite = stars [i].sprite;
                    currentImage = stars [i];
                }
                else
                {
                    stars [i].gameObject.SetActive (false);
                }
            }
        }
    }
}
