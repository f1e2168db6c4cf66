/*
 * Runs the movement tutorial. InitValue places a hand image over targetTransform, and Update
 * slides it toward targetImage in one-second loops. Once the player comes within reach of
 * targetPosition, Close plays a sound, calls SetPass for teach_3, hides the view and starts the
 * enemy team.
 */
using DG.Tweening;
using Valsania.Manager;
using UnityEngine;
using UnityEngine.UI;

public class TeachMoveView : BaseView
{
    public Transform targetTransform;
    public Vector3 targetPosition;
    public Image moveImage;
    public Image targetImage;
    public Text titleText;
    private float _duration = 1;

    public override void ViewBind()
    {
        base.ViewBind();
        RegisterAction(typeof(TeachMoveViewAction).Name);
    }

    private float _tick;
    private Vector3 _originalPosition;

    public void InitValue()
    {
        titleText.text = TranslateConfig.GetLValue(2002);
        // World position goes to pixels, then to canvas units. For example, x 960 on a 1920-wide
        // screen with a 1080-wide canvas gives 540.
        Vector2 v = Camera.main.WorldToScreenPoint(targetTransform.position);
        float x = v.x * Main.GetInstance().mainCanvasRectTransform.rect.width / Screen.width;
        float y = v.y * Main.GetInstance().mainCanvasRectTransform.rect.height / Screen.height;
        var rectTransform =  moveImage.GetComponent<RectTransform>();
        rectTransform.anchoredPosition = new Vector2(x, y);
        // Read after the hand is placed, so each sweep starts from the target's spot.
        _originalPosition = moveImage.transform.position;
    }

    /// <summary>
    /// Once set, _hideHand is never cleared here, not even by InitValue.
    /// </summary>
    private bool _hideHand;
    public void HideHand()
    {
        _hideHand = true;
        moveImage.gameObject.SetActive(false);
    }

    public void Update()
    {
        // A squared distance below 3 means the player is within about 1.73 units. The distance
        // check runs before the _hideHand return, so it still works after the hand is hidden.
        float v = (Main.GetEntityManager().playerEntity.GetPosition() - targetPosition).sqrMagnitude;
        if (v < 3)
        {
            Close();
        }
        if (this._hideHand)
        {
            return;
        }
        this._tick += Time.deltaTime;
        // _tick wraps to 0 after passing _duration. Since _duration is 1, _tick also serves as
        // Lerp's t, so at 0.5 s the hand is halfway to the target.
        if (this._tick > this._duration)
        {
            this._tick = 0;
        }
        moveImage.transform.position = Vector3.Lerp(_originalPosition, targetImage.transform.position,this._tick);
    }
    

    /// <summary>
    /// This is reached from Update when the player gets close, and from the action's close
    /// notification.
    /// </summary>
    public void Close()
    {
        Main.GetAudioManager().PlayAudio("audio/ui/new_teach_move", false, Camera.main.transform, false);
        Main.GetNewTeachManager().SetPass(NewTeachType.teach_3);
        Main.GetUIManager().HidePersistentView(typeof(TeachMoveView).Name);
        Main.GetEnemyTeamManager().StartGame();

    }
}
