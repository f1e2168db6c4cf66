/*
 * Fades a hover image in when its button is hovered or selected, and out again when the pointer
 * leaves or selection is lost; only alpha changes and the image's RGB is kept. Awake resolves the
 * image once and starts it fully transparent. If no image is assigned, it falls back to
 * Util.GetObjectExactMatch with "HoverSprite". Each handler kills the shared tween before starting
 * a 0.8 second DOFade, so overlapping events never run two fades on one Image.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
using UnityEngine.EventSystems;
namespace Horizon
{
    //NoramlSprite隐藏 HoverSprite 显示
    public class ButtonHoverSprite : MonoBehaviour,IPointerEnterHandler,IPointerExitHandler,ISelectHandler,IDeselectHandler
    {
        bool m_Started = false;//控制防止awake nullException
        Tweener _tweener;
        public GameObject _HoverSprite;
        Image _HoverImage;
        float durTime = .8f;
        private bool isPointerInside {
            get; set;
        }
        private bool isPointerDown {
            get; set;
        }
        private bool hasSelection {
            get;set;
        }

        Selectable _CurrentBtn;
        public void Awake()
        {
            if (!m_Started)
            {
                m_Started = true;
                _CurrentBtn = gameObject.GetComponent<Selectable>();
                // An Inspector-assigned _HoverSprite takes precedence over the lookup. If neither
                // yields an object, _HoverImage stays null and every handler returns without doing
                // anything.
                if (_HoverSprite == null)
                {
                    _HoverSprite = Util.GetObjectExactMatch(gameObject,"HoverSprite");
                }
                if (_HoverSprite == null)
                {
                    return;
                }
                // The found object must carry an Image, because its colour is read and written
                // straight away.
                _HoverImage = _HoverSprite.GetComponent<Image>();
                _HoverImage.color = new Color(_HoverImage.color.r, _HoverImage.color.g, _HoverImage.color.b, 0);
            }

        }
        public void OnDisable()
        {
            if (_tweener != null)
            {
                _tweener.Kill();
            }
            // The image is hidden instantly rather than faded, so re-enabling the button always
            // starts from the transparent resting state; the alpha check skips the write when it
            // is already hidden.
            if (_HoverImage != null && _HoverImage.color.a > 0)
            {
                _HoverImage.color = new Color(_HoverImage.color.r, _HoverImage.color.g, _HoverImage.color.b, 0);
            }
            if (EventSystem.current != null &&
                EventSystem.current.currentSelectedGameObject == gameObject)
            {
                EventSystem.current.SetSelectedGameObject(null);
            }

        }

        public void OnSelect(BaseEventData eventData)
        {
            if (_HoverImage == null)
            {
                return;
            }

            if (_tweener != null)
            {
                _tweener.Kill();
            }

            _tweener = _HoverImage.DOFade(1.0f, durTime);
        }

        public void OnDeselect(BaseEventData eventData)
        {
            if (_HoverImage == null)
            {
                return;
            }

            if (_tweener != null)
            {
                _tweener.Kill();
            }

            _tweener = _HoverImage.DOFade(0f, durTime);
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (_HoverImage == null)
            {
                return;
            }

            isPointerInside = true;
            if (_tweener != null)
            {
                _tweener.Kill();
            }

            _tweener = _HoverImage.DOFade(1.0f, durTime);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (_HoverImage == null)
            {
                return;
            }

            if (_tweener != null)
            {
                _tweener.Kill();
            }
            // Pointer exit fades out even while the object is still selected, because hover and
            // selection drive the same tween.
            isPointerInside = false;
            _tweener = _HoverImage.DOFade(0f, durTime);
        }

    }
}
