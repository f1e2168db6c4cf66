/*
 * Works as the inverse of ButtonHoverSprite: it keeps a normal-state image opaque at rest, fades
 * it out while the button is hovered or selected, and fades it back in when the pointer leaves or
 * selection is lost. Awake resolves the image once and forces its alpha to 1. If no image is
 * assigned, it falls back to Util.GetObjectExactMatch with "NormalSprite". The fields keep the
 * names _HoverSprite and _HoverImage although they hold this normal image. Each handler kills the
 * one shared tween before starting a 0.8 second DOFade, so fades never overlap.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
using UnityEngine.EventSystems;
namespace Horizon
{
    //NoramlSprite显示 HoverSprite 隐藏
    public class ButtonNormalSprite : MonoBehaviour,IPointerEnterHandler,IPointerExitHandler,ISelectHandler,IDeselectHandler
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
                if (_HoverSprite == null)
                {
                    _HoverSprite = Util.GetObjectExactMatch(gameObject,"NormalSprite");
                }
                // Without an object here _HoverImage stays null, which turns every handler into a
                // no-op.
                if (_HoverSprite == null)
                {
                    return;
                }
                _HoverImage = _HoverSprite.GetComponent<Image>();
                // Only alpha is touched and the image's own RGB tint is kept, so an image starting
                // at alpha 0.5 becomes fully opaque here.
                _HoverImage.color = new Color(_HoverImage.color.r, _HoverImage.color.g, _HoverImage.color.b, 1);
            }

        }
        public void OnDisable()
        {
            if (_tweener != null)
            {
                _tweener.Kill();
            }
            // Restores full opacity instantly, so a button disabled mid-fade reappears in its
            // resting state; the alpha check skips the write when the image is already opaque.
            if (_HoverImage != null && _HoverImage.color.a < 1)
            {
                _HoverImage.color = new Color(_HoverImage.color.r, _HoverImage.color.g, _HoverImage.color.b, 1);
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

            _tweener = _HoverImage.DOFade(0f, durTime);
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

            _tweener = _HoverImage.DOFade(1f, durTime);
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

            // DOFade starts from the current alpha, so after a half-finished fade-in at alpha 0.6
            // this fades from 0.6 down to 0.
            _tweener = _HoverImage.DOFade(0f, durTime);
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
            isPointerInside = false;
            _tweener = _HoverImage.DOFade(1f, durTime);
        }

    }
}
