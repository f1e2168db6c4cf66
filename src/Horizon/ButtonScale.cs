/*
 * Scales a UI element on hover, press and selection with 0.2 second DOScale tweens, and scales it
 * back on exit, release or deselection. Awake records the target's resting scale. Hover and
 * selection go to the absolute hightlight scale and a press goes to pressed. On release, the
 * element goes to hightlight if the pointer is still over it, otherwise to the resting scale.
 * OnDisable clears selection state and EventSystem focus.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
using UnityEngine.EventSystems;

namespace Horizon
{
    //UI按钮Scale
    public class ButtonScale : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler,
        IPointerDownHandler, IPointerUpHandler, IPointerClickHandler, ISelectHandler, IDeselectHandler, IMoveHandler
    {
        /// <summary>
        /// Defaults to this transform in Awake. It must carry a RectTransform, because its scale is
        /// read through one.
        /// </summary>
        public Transform scaleTarget;//item缩放图片

        private Vector3 m_Scale;

        bool m_Started = false;//控制防止awake nullException
        Selectable _CurrentBtn;
        /// <summary>
        /// These are absolute scales, not factors of the resting scale. An element resting at
        /// (2,2,2) shrinks to 0.9 when pressed rather than to 1.8, and with the default hightlight
        /// of 1 a unit-scale element shows no hover change.
        /// </summary>
        public Vector3 hightlight = new Vector3(1.0f, 1.0f, 1.0f);

        public Vector3 pressed = new Vector3(.9f, .9f, .9f);
        public float duration = 0.2f;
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
                 _CurrentBtn = scaleTarget.GetComponent<Selectable>();
                m_Scale = scaleTarget.GetComponent<RectTransform>().localScale;
            }

        }
        public void OnDisable()
        {
            hasSelection = false;
            // A button disabled mid-press or mid-hover starts its return to the resting scale
            // here.
            if (scaleTarget.GetComponent<RectTransform>().localScale != m_Scale)
            {
                scaleTarget.DOScale(m_Scale, duration);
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
            scaleTarget.DOScale(hightlight, duration);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            isPointerInside = false;
            scaleTarget.DOScale(m_Scale, duration);
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (isPointerDown)
            {
                return;
            }
            isPointerDown = true;

            scaleTarget.DOScale(pressed, duration);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            isPointerDown = false;

            // A release outside the element, after dragging away, returns to the resting scale
            // instead of the hover scale.
            if (isPointerInside)
            {
                scaleTarget.DOScale(hightlight, duration);
            }
            else
            {
                scaleTarget.DOScale(m_Scale, duration);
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
            // While the pointer is held, selection leaves the pressed scale in place, and the
            // release then decides the final scale.
            if (isPointerDown == false)
            {
                scaleTarget.DOScale(hightlight, duration);
            }
        }

        public void OnDeselect(BaseEventData eventData)
        {
            hasSelection = false;
            scaleTarget.DOScale(m_Scale, duration);
        }

        public void OnMove(AxisEventData eventData)
        {
        }
    }
}
