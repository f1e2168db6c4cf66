/*
 * Pulses a highlight image tied to one NewTeachType step. OnStart hides it if the manager reports
 * that step as passed; otherwise it shows the image and starts a coroutine that scales it between
 * 0.9 and 1.1 times its starting scale. SetClick records the step as passed and hides the image,
 * while OnStop also stops the coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using Valsania;
using UnityEngine;

using Valsania.Manager;
using UnityEngine.UI;

namespace Valsania.Effect
{
    public class BlinkCom : MonoBehaviour
    {
        private Image _image;
        private Text _text;
        private float _duration = 1f;
        private Vector3 _originalScale;
        private Coroutine _cor;

        private NewTeachType _teachType;

        public void OnEnable()
        {
        }

        /// <summary>
        /// Each call that shows the object starts a new pulse coroutine and reads the current scale
        /// as the base.
        /// </summary>
        public void OnStart(NewTeachType teachId)
        {
            _teachType = teachId;
            var isPass = Main.GetNewTeachManager().IsPass(teachId);
            if (isPass)
            {
                gameObject.SetActive(false);
                return;
            }
            gameObject.SetActive(true);
            _image = GetComponent<Image>();
            _text = GetComponentInChildren<Text>();
            _originalScale = _image.transform.localScale;
            _cor = StartCoroutine(StartCor());
        }

        /// <summary>
        /// Deactivating the object also halts its coroutines, so the pulse stops here too.
        /// </summary>
        public void OnClose()
        {
            gameObject.SetActive(false);
        }

        public void SetClick()
        {
            Main.GetNewTeachManager().SetPass(_teachType);
            OnClose();
        }

        public void OnStop()
        {
            if (_cor != null)
            {
                StopCoroutine(_cor);
            }
            gameObject.SetActive(false);
        }

        /// <summary>
        /// tick climbs to _duration and falls back to 0; value = 0.9 + tick * 0.2 gives 0.9 at 0,
        /// 1.0 at 0.5 and 1.1 at 1.
        /// </summary>
        private IEnumerator StartCor()
        {
            float tick = 0;
            var _isAdd = true;
            while (true)
            {
                if (_isAdd)
                {
                    tick += Time.deltaTime;
                    if (tick > _duration)
                    {
                        // Clamped to 1 at the top, which matches _duration's value of 1.
                        tick = 1;
                        _isAdd = false;
                    }
                }
                else
                {
                    tick -= Time.deltaTime;
                    if (tick < 0)
                    {
                        tick = 0;
                        _isAdd = true;
                    }
                }
                var value = 0.9f + tick * 0.2f;
                _image.transform.localScale = _originalScale * value;
                yield return null;
            }
        }
    }
}
