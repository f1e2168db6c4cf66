/*
 * Moves a UI button toward the camera on hover or selection, and back to its resting local
 * position on exit, press or deselection, each move being a 0.3 second DOLocalMove. Awake records
 * the resting position once, and every later target is that position or that position plus an
 * offset of (0,0,-80). Pointer-inside and pointer-down flags link the handlers. Releasing the
 * pointer returns the button to the offset only if the pointer is still over it, and selection
 * does not push the button out while it is held. OnDisable clears selection state and focus.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
using UnityEngine.EventSystems;

namespace Horizon
{
    //UI按钮Position
    public class ButtonPosition : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler,
        IPointerDownHandler, IPointerUpHandler, IPointerClickHandler, ISelectHandler, IDeselectHandler, IMoveHandler
    {
        public Transform scaleTarget;//item缩放图片

        /// <summary>
        /// Resting local position captured in Awake. If other code moves the button afterwards,
        /// this is not updated, so hover returns the button to the old spot.
        /// </summary>
        private Vector3 m_startLocalPos ;

        bool m_Started = false;//控制防止awake nullException

        /// <summary>
        /// Added to the resting position, never to the current one, so repeated hovers cannot
        /// drift: with rest (10, 20, 0), hover always targets (10, 20, -80).
        /// </summary>
        private Vector3 hightlight = new Vector3(0, 0, -80);

        private Vector3 pressed = new Vector3(0, 0, -30);
        private float duration = 0.3f;
        private bool isPointerInside
        {
            get; set;
        }
        private bool isPointerDown
        {
            get; set;
        }
        private bool hasSelection
        {
            get; set;
        }
        public void Awake()
        {
            if (!m_Started)
            {
                m_Started = true;
                if (scaleTarget == null)
                {
                    scaleTarget = transform;
                }
                // The resting position is read from this transform, which the tweens move.
                m_startLocalPos = transform.GetComponent<RectTransform>().localPosition;
            }

        }
        public void OnDisable()
        {
            hasSelection = false;
            if (transform.GetComponent<RectTransform>().localPosition != m_startLocalPos)
            {
                transform.DOLocalMove(m_startLocalPos, duration);
            }

            if (EventSystem.current != null &&
                EventSystem.current.currentSelectedGameObject == gameObject)
            {
                EventSystem.current.SetSelectedGameObject(null);
            }

        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            isPointerInside = true;
            // hightlight is an offset from the resting position, so hover moves the button
            // by (0,0,-80).
            transform.DOLocalMove(m_startLocalPos + hightlight, duration);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            isPointerInside = false;
            transform.DOLocalMove(m_startLocalPos, duration);
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            // Ignores a second down event before the matching up, so the flag is only set once per
            // press.
            if (isPointerDown)
            {
                return;
            }
            isPointerDown = true;

            // Pressing pulls the button back from the hover offset to its resting position.
            transform.DOLocalMove(m_startLocalPos, duration);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            isPointerDown = false;

            if (isPointerInside)
            {
                transform.DOLocalMove(m_startLocalPos + hightlight, duration);
            }
            else
            {
                transform.DOLocalMove(m_startLocalPos, duration);
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (Application.isMobilePlatform)
            {
            }
        }

        public void OnSelect(BaseEventData eventData)
        {
            hasSelection = true;
            if (isPointerDown == false)
            {
                transform.DOLocalMove(m_startLocalPos + hightlight, duration);
            }
        }

        public void OnDeselect(BaseEventData eventData)
        {
            hasSelection = false;
            transform.DOLocalMove(m_startLocalPos, duration);
        }

        public void OnMove(AxisEventData eventData)
        {
        }
    }
}
