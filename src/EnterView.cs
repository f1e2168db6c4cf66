/// <summary>
/// Runs the intro screen. InitValue starts a shooting-star loop, fades in the icon, wires the OK
/// button and shows the one title image that matches the current language. Pressing OK runs OkCor,
/// which raises the star count, scrolls the background down, hides it, stops the star loop, zooms
/// and fades sky1, then sends CloseEnterView and destroys the view. Stars come from a pool in
/// liuxingList: SendLiuxingCor takes from it and each star's finish callback refills it, while
/// midu, raised by OkCor, sets the burst size. Every coroutine here runs on Main's instance, not on
/// this object.
/// </summary>
public class EnterView : BaseView
{
    public UnityEngine.Transform pos1;
    public UnityEngine.Transform pos2;
    public UnityEngine.Transform pos3;
    public UnityEngine.Transform pos4;
    public UnityEngine.RectTransform bgRectTransform;
    public System.Collections.Generic.List<Valsania.Effect.LiuxingCom> liuxingList = new System.Collections.Generic.List<Valsania.Effect.LiuxingCom>();
    public HButton okBtn;

    /// <summary>
    /// Seconds the background scroll in OkCor lasts; at zero or below the scroll loop doesn't run
    /// and the background stays where it is.
    /// </summary>
    public float duration;
    /// <summary>
    /// Maps the elapsed fraction of duration to the scroll fraction, so reshaping it changes the
    /// easing but not the length of the scroll.
    /// </summary>
    public UnityEngine.AnimationCurve curve = UnityEngine.AnimationCurve.Linear(0, 0, 1, 1);
    public UnityEngine.Transform icon;
    public UnityEngine.Transform startBtn;
    public UnityEngine.Transform sky1;
    public UnityEngine.RectTransform donghua;
    public UnityEngine.Transform chineseImage;  //切换语言画面
    public UnityEngine.Transform englishImage;  //切换语言画面
    public UnityEngine.Transform fanwenImage;   //切换语言画面
    public UnityEngine.Transform japaneseImage; //切换语言画面
    public UnityEngine.Transform germanyImage;  //切换语言画面
    public UnityEngine.Transform koreaImage;  //切换语言画面
    public UnityEngine.Transform russianImage;  //切换语言画面
    public UnityEngine.Transform portugueseImage;  //切换语言画面
    public UnityEngine.Transform franceImage;  //切换语言画面
    public UnityEngine.Transform spanishImage;  //切换语言画面

    /// <summary>
    /// Smallest number of stars per burst; Random.Range(midu, midu + 2) with int arguments excludes
    /// the upper bound, so a burst is 1 or 2 stars before OK and 5 or 6 after.
    /// </summary>
    private int midu = 1;
    /// <summary>
    /// Handle to the endless star loop, kept so OkCor can stop it on Main's instance, where it was
    /// started.
    /// </summary>
    private UnityEngine.Coroutine _liuxingCor;

    public override void ViewBind()
    {
        base.ViewBind();

        RegisterAction(typeof(EnterViewAction).Name);
    }

    public void InitValue()
    {
        var icon1Image = icon.GetComponent<UnityEngine.UI.Image>();
        var color = icon1Image.color;
        color.a = 0;
        // Fills the star pool with every LiuxingCom under this view; SendLiuxingCor draws from
        // this pool and each star's callback returns the star to it.
        liuxingList.AddRange(GetComponentsInChildren<Valsania.Effect.LiuxingCom>());
        // Started on Main's instance, so the loop has to be stopped there as well.
        _liuxingCor = Main.GetInstance().StartCoroutine(this.SendLiuxingCor());

        Main.GetInstance().StartCoroutine(InitOkBtn());

        // After this chain exactly one language image is active; any language not matched, English
        // included, falls to the last branch and shows englishImage.
        if (Valsania.Manager.LanguageManager.Language == LanguageType.chinese)
        {
            chineseImage.gameObject.SetActive(true);
            englishImage.gameObject.SetActive(false);
            fanwenImage.gameObject.SetActive(false);
            japaneseImage.gameObject.SetActive(false);
            germanyImage.gameObject.SetActive(false);
            koreaImage.gameObject.SetActive(false);
            russianImage.gameObject.SetActive(false);
            portugueseImage.gameObject.SetActive(false);
            franceImage.gameObject.SetActive(false);
            spanishImage.gameObject.SetActive(false);
        }
        else if (Valsania.Manager.LanguageManager.Language == LanguageType.fanwen)
        {
            chineseImage.gameObject.SetActive(false);
            englishImage.gameObject.SetActive(false);
            fanwenImage.gameObject.SetActive(true);
            japaneseImage.gameObject.SetActive(false);
            germanyImage.gameObject.SetActive(false);
            koreaImage.gameObject.SetActive(false);
            russianImage.gameObject.SetActive(false);
            portugueseImage.gameObject.SetActive(false);
            franceImage.gameObject.SetActive(false);
            spanishImage.gameObject.SetActive(false);
        }
        else if (Valsania.Manager.LanguageManager.Language == LanguageType.japanese)
        {
            chineseImage.gameObject.SetActive(false);
            englishImage.gameObject.SetActive(false);
            fanwenImage.gameObject.SetActive(false);
            japaneseImage.gameObject.SetActive(true);
            germanyImage.gameObject.SetActive(false);
            koreaImage.gameObject.SetActive(false);
            russianImage.gameObject.SetActive(false);
            portugueseImage.gameObject.SetActive(false);
            franceImage.gameObject.SetActive(false);
            spanishImage.gameObject.SetActive(false);
        }
        else if (Valsania.Manager.LanguageManager.Language == LanguageType.germany)
        {
            chineseImage.gameObject.SetActive(false);
            englishImage.gameObject.SetActive(false);
            fanwenImage.gameObject.SetActive(false);
            japaneseImage.gameObject.SetActive(false);
            germanyImage.gameObject.SetActive(true);
            koreaImage.gameObject.SetActive(false);
            russianImage.gameObject.SetActive(false);
            portugueseImage.gameObject.SetActive(false);
            franceImage.gameObject.SetActive(false);
            spanishImage.gameObject.SetActive(false);
        }
        else if (Valsania.Manager.LanguageManager.Language == LanguageType.korea)
        {
            chineseImage.gameObject.SetActive(false);
            englishImage.gameObject.SetActive(false);
            fanwenImage.gameObject.SetActive(false);
            japaneseImage.gameObject.SetActive(false);
            germanyImage.gameObject.SetActive(false);
            koreaImage.gameObject.SetActive(true);
            russianImage.gameObject.SetActive(false);
            portugueseImage.gameObject.SetActive(false);
            franceImage.gameObject.SetActive(false);
            spanishImage.gameObject.SetActive(false);
        }
        else if (Valsania.Manager.LanguageManager.Language == LanguageType.russian)
        {
            chineseImage.gameObject.SetActive(false);
            englishImage.gameObject.SetActive(false);
            fanwenImage.gameObject.SetActive(false);
            japaneseImage.gameObject.SetActive(false);
            germanyImage.gameObject.SetActive(false);
            koreaImage.gameObject.SetActive(false);
            russianImage.gameObject.SetActive(true);
            portugueseImage.gameObject.SetActive(false);
            franceImage.gameObject.SetActive(false);
            spanishImage.gameObject.SetActive(false);
        }
        else if (Valsania.Manager.LanguageManager.Language == LanguageType.portuguese)
        {
            chineseImage.gameObject.SetActive(false);
            englishImage.gameObject.SetActive(false);
            fanwenImage.gameObject.SetActive(false);
            japaneseImage.gameObject.SetActive(false);
            germanyImage.gameObject.SetActive(false);
            koreaImage.gameObject.SetActive(false);
            russianImage.gameObject.SetActive(false);
            portugueseImage.gameObject.SetActive(true);
            franceImage.gameObject.SetActive(false);
            spanishImage.gameObject.SetActive(false);
        }
        else if (Valsania.Manager.LanguageManager.Language == LanguageType.france)
        {
            chineseImage.gameObject.SetActive(false);
            englishImage.gameObject.SetActive(false);
            fanwenImage.gameObject.SetActive(false);
            japaneseImage.gameObject.SetActive(false);
            germanyImage.gameObject.SetActive(false);
            koreaImage.gameObject.SetActive(false);
            russianImage.gameObject.SetActive(false);
            portugueseImage.gameObject.SetActive(false);
            franceImage.gameObject.SetActive(true);
            spanishImage.gameObject.SetActive(false);
        }
        else if (Valsania.Manager.LanguageManager.Language == LanguageType.spanish)
        {
            chineseImage.gameObject.SetActive(false);
            englishImage.gameObject.SetActive(false);
            fanwenImage.gameObject.SetActive(false);
            japaneseImage.gameObject.SetActive(false);
            germanyImage.gameObject.SetActive(false);
            koreaImage.gameObject.SetActive(false);
            russianImage.gameObject.SetActive(false);
            portugueseImage.gameObject.SetActive(false);
            franceImage.gameObject.SetActive(false);
            spanishImage.gameObject.SetActive(true);
        }
        else
        {
            fanwenImage.gameObject.SetActive(false);
            chineseImage.gameObject.SetActive(false);
            englishImage.gameObject.SetActive(true);
            japaneseImage.gameObject.SetActive(false);
            germanyImage.gameObject.SetActive(false);
            koreaImage.gameObject.SetActive(false);
            russianImage.gameObject.SetActive(false);
            portugueseImage.gameObject.SetActive(false);
            franceImage.gameObject.SetActive(false);
            spanishImage.gameObject.SetActive(false);
        }
    }

    private System.Collections.IEnumerator InitOkBtn()
    {
        // Also counts the fade's elapsed seconds; the icon alpha is tick / 3, so it goes from 0 to
        // 1 over three seconds, for example 0.5 at 1.5 s.
        float tick = 0;

        // OK gets its handler only after this delay.
        yield return new UnityEngine.WaitForSeconds(0.1f);

        okBtn.onClickAction = (obj) =>
        {
            Main.GetInstance().StartCoroutine(OkCor());
            // Disabling the button at once stops a second tap from starting OkCor a second time.
            okBtn.interactable = false;
        };

        var iconImage = icon.GetComponent<UnityEngine.UI.Image>();
        var color = iconImage.color;
        color.a = tick;
        iconImage.color = color;
        
        while (tick < 3)
        {
            tick += UnityEngine.Time.deltaTime;
            color.a = tick / 3;
            iconImage.color = color;
            yield return null;
        }
    }

    private System.Collections.IEnumerator OkCor()
    {
        // Raises the burst size, so more stars fly during the transition.
        midu = 5;

        float tick = 0;

        icon.gameObject.SetActive(false);
        startBtn.gameObject.SetActive(false);
        // Reparenting donghua under the background makes it scroll along with it.
        donghua.transform.parent = bgRectTransform.transform;

        while (tick < duration)
        {
            tick += UnityEngine.Time.deltaTime;
            // With the default linear curve and a duration of 2, tick 1 gives v 0.5 and y -2160;
            // at the end v is 1 and the background sits at -4320.
            var v = curve.Evaluate(tick / duration);

            var y = UnityEngine.Mathf.Lerp(0, -4320, v);
            var anchored = bgRectTransform.anchoredPosition;
            anchored.y = y;
            bgRectTransform.anchoredPosition = anchored;
            yield return null;
        }

        //图片底部内容清除
        yield return new UnityEngine.WaitForSeconds(1f);

        // The background becomes fully transparent in a single step after the one-second wait, not
        // through a fade.
        var bgImage = bgRectTransform.GetComponent<UnityEngine.UI.Image>();
        var color = bgImage.color;
        color.a = 0;
        bgImage.color = color;

        var sky1Image = sky1.GetComponent<UnityEngine.UI.Image>();

        // The star loop stops here, so no new bursts start.
        if (_liuxingCor != null)
        {
            Main.GetInstance().StopCoroutine(_liuxingCor);
        }

        tick = 0;
        // FirstEnter is sent before the sky zoom begins, not after the view closes.
        Main.GetNotificationManager().SendNotification("FirstEnter");
        while (tick < 2)
        {
            // Each frame adds 4 × deltaTime to every axis, so sky1's scale grows by about 4 per
            // second until the loop ends.
            var addValue = UnityEngine.Time.deltaTime * 4;
            sky1.localScale += new UnityEngine.Vector3(addValue, addValue, addValue);
            tick += UnityEngine.Time.deltaTime;
            // Once tick passes 1 it advances by two frame deltas per frame, so alpha falls from 1
            // at tick 1 to 0.5 at tick 2 in about half a second; in this loop alpha does not go
            // below 0.5.
            if (tick > 1)
            {
                var colortmp = sky1Image.color;
                colortmp.a = (2 - tick) * 0.5f + 0.5f;
                sky1Image.color = colortmp;
                tick += UnityEngine.Time.deltaTime;
            }
            yield return null;
        }

        // The action hides the view and stops the intro audio before this object is destroyed.
        Main.GetNotificationManager().SendNotification("CloseEnterView");

        // The coroutine keeps running after this because it belongs to Main's instance, so the
        // wait and the asset unload below still happen.
        UnityEngine.Object.Destroy(gameObject);

        yield return new UnityEngine.WaitForSeconds(1f);
        UnityEngine.Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Loops without end: after a first wait of three seconds it launches a burst from the pool
    /// every 0.2 to 0.5 seconds; if the pool empties during a burst, the rest of that burst is
    /// skipped.
    /// </summary>
    private System.Collections.IEnumerator SendLiuxingCor()
    {
        yield return new UnityEngine.WaitForSeconds(3f);
        while (true)
        {
            var random = UnityEngine.Random.Range(0.2f, 0.5f);
            yield return new UnityEngine.WaitForSeconds(random);
            var count = UnityEngine.Random.Range(midu, midu + 2);

            for (int i = 0; i < count; i++)
            {
                Valsania.Effect.LiuxingCom effectCom = null;
                if (liuxingList.Count > 0)
                {
                    // The star is taken from the front and removed, so it can't be launched again
                    // until its callback adds it back at the end of the list.
                    effectCom = liuxingList[0];
                    liuxingList.RemoveAt(0);
                }
                else
                {
                    continue;
                }
                // The same percent is used on both lines, so a star that starts near pos1 ends
                // near pos3; with 0.25 it starts a quarter of the way from pos1 to pos2 and ends a
                // quarter of the way from pos3 to pos4.
                var percent = UnityEngine.Random.Range(0f, 1f);
                var startV3 = UnityEngine.Vector3.Lerp(this.pos1.position, this.pos2.position, percent);
                var endV3 = UnityEngine.Vector3.Lerp(this.pos3.position, this.pos4.position, percent);

                var directionV3 = endV3 - startV3;
                effectCom.gameObject.transform.position = startV3;
                // The direction is normalized, so OnStart gets only the heading and not the
                // distance between the start and end points.
                effectCom.OnStart(directionV3.normalized, (com) => {
                    liuxingList.Add(com);
                });
                    
            }
        }
    }

    /// <summary>
    /// Called by the action on CloseEnterView; stops the intro background audio by its resource
    /// path.
    /// </summary>
    public void Close()
    {
        Main.GetAudioManager().StopAudio("audio/bg/fengmian");
    }
}
