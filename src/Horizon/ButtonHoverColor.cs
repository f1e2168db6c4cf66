/*
 * Tints the material of a MeshRenderer under a Selectable between white and a warm highlight
 * colour when the object is hovered or selected, and reverts it when the pointer leaves or
 * selection is lost. Awake looks up the renderer once. Every handler kills the one shared tween
 * before starting a new 0.8 second colour tween, so the newest event decides the final colour.
 * OnDisable snaps the colour back without animation and drops EventSystem focus.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
using UnityEngine.EventSystems;
namespace Horizon
{
    //Sprite颜色渐变
    public class ButtonHoverColor : MonoBehaviour,IPointerEnterHandler,IPointerExitHandler,ISelectHandler,IDeselectHandler
    {
        bool m_Started = false;//控制防止awake nullException
        Tweener _tweener;
        public GameObject _HoverSprite;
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
        Color _InitColor=Color.white;
        Color _SelectColor = new Color(1f, 0.9882353f, 0.8745098f);//fffcdf

		public MeshRenderer _MeshRender;

        Selectable _CurrentBtn;
        /// <summary>
        /// Expects a Selectable on this GameObject, because the renderer search starts from it;
        /// GetComponentInChildren also checks the Selectable's own object. If no renderer is found,
        /// every handler returns early and the component does nothing.
        /// </summary>
        public void Awake()
        {
            if (!m_Started)
            {
                m_Started = true;
                _CurrentBtn = gameObject.GetComponent<Selectable>();
                _MeshRender = _CurrentBtn.GetComponentInChildren<MeshRenderer>();
                if (_MeshRender != null)
                {
                    _MeshRender.material.color = _InitColor;
                }
            }

        }
        public void OnDisable()
        {
            if (_tweener != null)
            {
                _tweener.Kill();
            }
            if (_MeshRender != null)
            {
                _MeshRender.material.color =_InitColor;
            }
            // Clearing the EventSystem selection stops a disabled object from remaining the
            // focused element for keyboard or gamepad navigation.
            if (EventSystem.current != null &&
                EventSystem.current.currentSelectedGameObject == gameObject)
            {
                EventSystem.current.SetSelectedGameObject(null);
            }
        }

        public void OnSelect(BaseEventData eventData)
        {
            if (_MeshRender == null)
            {
                return;
            }

            if (_tweener != null)
            {
                _tweener.Kill();
            }

            // DOColor tweens from whatever colour the material has now, so a fade that was cut off
            // mid-way continues from that point rather than jumping.
            _tweener = _MeshRender.material.DOColor(_SelectColor, durTime);
        }

        public void OnDeselect(BaseEventData eventData)
        {
            if (_MeshRender == null)
            {
                return;
            }

            if (_tweener != null)
            {
                _tweener.Kill();
            }

            _tweener = _MeshRender.material.DOColor(_InitColor, durTime);
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (_MeshRender == null)
            {
                return;
            }

            isPointerInside = true;
            if (_tweener != null)
            {
                _tweener.Kill();
            }

            // Hover and selection share one target colour and one tween, so leaving with the
            // pointer fades back to white even while the object stays selected.
            _tweener = _MeshRender.material.DOColor(_SelectColor, durTime);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (_MeshRender == null)
            {
                return;
            }

            if (_tweener != null)
            {
                _tweener.Kill();
            }
            isPointerInside = false;
            _tweener = _MeshRender.material.DOColor(_InitColor, durTime);
        }
    }
}
