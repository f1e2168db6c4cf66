/// <summary>
/// Shows a paged list of enemies. Pages come from EnemyLevelPropertyConfig.sceneMap, keyed by page
/// number, and fill a fixed set of enemy slots; the chosen slot's name and spawned icon entity
/// appear in the detail area. InitValue must run first: it wires the buttons and opens the first
/// page. InitPage fills the slots, selects the first slot through ShowInfo, and updates the page
/// highlights and the markers on the previous and next buttons. _page is shared between InitPage
/// and the previous and next handlers, and _characterEntity holds the one spawned entity that
/// ShowInfo replaces and Close clears.
/// </summary>
public class EnemyBaikeView : BaseView
{
    public UnityEngine.UI.Text zurenText;
    public HButton okBtn;

    public HButton page1Btn;
    public HButton page2Btn;
    public HButton page3Btn;
    public HButton page4Btn;
    public HButton page5Btn;
    public HButton lastPageBtn;
    public HButton nextPageBtn;

    public UnityEngine.Transform icon;
    public UnityEngine.UI.Text nameText;
    public UnityEngine.UI.Text discText;

    public System.Collections.Generic.List<EnemyBaikeItem> enemyBaikeItemList = new System.Collections.Generic.List<EnemyBaikeItem>();
    public System.Collections.Generic.List<EnemyBaikePageItem> pageItemList = new System.Collections.Generic.List<EnemyBaikePageItem>();

    /// <summary>
    /// Current page number, counted from 1; the previous and next handlers index pageItemList with
    /// _page - 1, so page 3 maps to pageItemList[2].
    /// </summary>
    private int _page = 1;

    /// <summary>
    /// The one entity spawned under icon for the selected enemy; it is cleared before each
    /// replacement and on Close, so only one is alive at a time.
    /// </summary>
    private Valsania.Entity.BaseStageEntity _characterEntity;

    public override void ViewBind()
    {
        base.ViewBind();

        RegisterAction(typeof(EnemyBaikeViewAction).Name);
    }

    public void InitValue()
    {
        zurenText.text = TranslateConfig.GetLValue(184);

        okBtn.onClickAction = (obj) =>
        {
            //点击确定
            Main.GetNotificationManager().SendNotification("CloseEnemyBaikeView");
            // Closing this view is followed by the OpenBaikeView notification, so OK hands control
            // to that view.
            Main.GetNotificationManager().SendNotification("OpenBaikeView");
        };

        //page初始化
        for (int i = 0; i < pageItemList.Count; i++)
        {
            pageItemList[i].Init();
        }
        // Starts at pageItemList[0]; InitPage takes _page from that item's pageNumber instead of
        // assuming 1.
        InitPage(pageItemList[0]);    //初始化第1个page

        lastPageBtn.onClickAction = (obj) =>
        {
            // Clamped at 1, so pressing previous on page 1 leaves _page at 1 and rebuilds the same
            // page.
            if (_page > 1)
            {
                _page -= 1;
            }
            InitPage(pageItemList[_page-1]);
        };
        nextPageBtn.onClickAction = (obj) =>
        {
            // Clamped at 5, so pressing next on page 5 rebuilds page 5 again; reaching page 5
            // needs at least five entries in pageItemList.
            if (_page < 5)
            {
                _page += 1;
            }
            InitPage(pageItemList[_page - 1]);
        };
    }

    public void Close()
    {
        if (_characterEntity != null)
        {
            _characterEntity.Clear();
        }
    }

    /// <summary>
    /// Highlights only the slot that is the same object as item and shows its name. If the item has
    /// a charactericon path, it replaces the spawned icon entity; with an empty path the previous
    /// entity stays on screen.
    /// </summary>
    public void ShowInfo(EnemyBaikeItem item)
    {
        for (int i = 0; i < enemyBaikeItemList.Count; i++)
        {
            if (enemyBaikeItemList[i] == item)
            {
                enemyBaikeItemList[i].Select();
            }
            else
            {
                enemyBaikeItemList[i].Unselect();
            }
        }

        nameText.text = item.characterInfo.name;
        discText.text = item.characterInfo.name;

        if (!string.IsNullOrEmpty(item.characterInfo.charactericon))
        {
            if (_characterEntity != null)
            {
                _characterEntity.Clear();
            }

            // The model places the loaded path at zero offset and unit scale, and the callback
            // sets the loaded object's scale to one again once loading finishes.
            var effectModel = new Valsania.Entity.EffectModel();
            effectModel.id = Main.GetEntityManager().CreateID();
            effectModel.path = item.characterInfo.charactericon;
            effectModel.play = true;
            effectModel.push = true;
            effectModel.isOnSocket = true;
            effectModel.isStageLayer = false;
            effectModel.localPosition = UnityEngine.Vector3.zero;
            effectModel.localEular = UnityEngine.Vector3.zero;
            effectModel.localScale = UnityEngine.Vector3.one;
            effectModel.loadFinishCallback = (loadObj) => {
                var go = loadObj as UnityEngine.GameObject;
                go.transform.localScale = UnityEngine.Vector3.one;
            };
            _characterEntity = Main.GetEntityManager().OnSpawn<Valsania.Entity.BaseStageEntity>(effectModel);
            // Parenting under icon keeps the entity inside the detail area; position and scale are
            // reset afterwards because setting a Transform's parent keeps its world transform.
            _characterEntity.transform.parent = icon.transform;
            _characterEntity.transform.localPosition = UnityEngine.Vector3.zero;
            _characterEntity.transform.localScale = UnityEngine.Vector3.one;
        }
    }

    public void InitPage(EnemyBaikePageItem pageItem)
    {
        // Taking _page from the item keeps previous and next in step when a page is chosen through
        // the EnemyPage notification.
        _page = pageItem.pageNumber;

        //信息初始化
        var itemIndex = 0;
        if (EnemyLevelPropertyConfig.sceneMap.ContainsKey(pageItem.pageNumber))
        {
            var list = EnemyLevelPropertyConfig.sceneMap[pageItem.pageNumber];
            for (int i = 0; i < list.Count; i++)
            {
                // Entries without an icon are skipped and use no slot. Example: 7 entries, 2 of
                // them without an icon, and 4 slots; the first 4 entries with icons fill slots 0
                // to 3, the fifth is dropped, and itemIndex ends at 4.
                if (string.IsNullOrEmpty(list[i].icon))
                {
                    continue;
                }
                if (enemyBaikeItemList.Count > itemIndex)
                {
                    enemyBaikeItemList[itemIndex++].Init(list[i]);
                }
            }
        }
        // Slots past the filled count are hidden, so none keeps an enemy of another page.
        for (int i = 0; i < enemyBaikeItemList.Count; i++)
        {
            enemyBaikeItemList[i].gameObject.SetActive(i < itemIndex);
        }

        // Requires at least one slot.
        ShowInfo(enemyBaikeItemList[0]);

        //page状态
        for (int i = 0; i < pageItemList.Count; i++)
        {
            if (pageItemList[i] == pageItem)
            {
                pageItemList[i].Select();
            }
            else
            {
                pageItemList[i].UnSelect();
            }
        }

        // The second child of each edge button is shown only at its limit: on page 1 for previous,
        // and on page 5 for next.
        var lastPageBtnUnlock = lastPageBtn.transform.GetChild(1);
        lastPageBtnUnlock.gameObject.SetActive(_page == 1);
        var nextPageBtnUnlock = nextPageBtn.transform.GetChild(1);
        nextPageBtnUnlock.gameObject.SetActive(_page == 5);
    }
}
