/*
 * Runs a chain-lightning effect from this object to a target through a LightController created at
 * runtime. CreateTargetEmpty must run before StartLightning, because the lightning aims at that
 * empty object, which Update moves onto target each frame. StartLightning waits one frame in a
 * coroutine, finds the owning BaseStageEntity among the parents, adds a child LightController and
 * configures it from the public fields. While the owner is stopped, the material is dimmed and the
 * controller paused. Otherwise duration counts down, and when it passes zero or the target is
 * gone, the controller, prefab and empty are destroyed and the owner is cleared.
 */
using System.Collections;
using System.Collections.Generic;
using Valsania.Entity;
using UnityEngine;

namespace Valsania.Components
{
    public class LightingEffectController : MonoBehaviour
    {
        public BaseStageEntity owner;
        public Transform target;
        public float minStrikeCooldownPair;
        public AnimationCurve widthCurve = new AnimationCurve();
        public Material material;

        public Color tintColor = new Color(0.5f, 0.75f, 1f);
        public float stepLength = 1f;
        public int minCount = 1;
        public int maxCount = 1;
        public float segmentSpreadCoeff = 0.65f;
        public float maxStrikeCooldownPair = 0.5f;
        public float zigZagValue = 3;
        public float duration;

        private LightController _lController;
        private GameObject _prefab;
        private GameObject _go;
        private Color _color;
        private GameObject _targetEmpty;

        public void Start()
        {
            // Caches the material's starting tint so Update can put it back after dimming and can
            // derive the dimmed colour from it.
            _color = material.GetColor("_TintColor");
        }

        public void CreateTargetEmpty()
        {
            _targetEmpty = new GameObject();
            _targetEmpty.name = "lightEmptyGo";
            _targetEmpty.transform.position = target.position;
        }

        public void Update()
        {
            if (owner == null)
                return;
            if (_lController != null)
                _lController.isStop = this.owner.isStop;
            if (this.owner.isStop)
            {
                // Paused look: each colour channel is a third of the cached tint, e.g. (0.6, 0.9,
                // 0.3) becomes (0.2, 0.3, 0.1), with alpha 1.
                material.SetColor("_TintColor", new Color(_color.r / 3, _color.g / 3, _color.b / 3, 1));
            }
            else
            {
                material.SetColor("_TintColor", _color);

                if (target != null)
                {
                    _targetEmpty.transform.position = target.transform.position;
                }
                else
                {
                    ResetChainLightning();
                    if (this.owner != null)
                        this.owner.Clear();
                    return;
                }
                // Duration only runs down while the owner is not stopped, so pauses lengthen the
                // effect's lifetime.
                duration -= Time.deltaTime;
                if (duration < 0)
                {
                    ResetChainLightning();
                    if (this.owner != null)
                        this.owner.Clear();
                }
            }
        }

        public void StartLightning()
        {
            // Coroutines can only start on an active object, so calling this while inactive starts
            // no lightning.
            if (this.gameObject.activeInHierarchy)
                StartCoroutine(StartLightningCor());
        }

        public void OnDestory()
        {
            ResetChainLightning();
        }

        public void OnDisable()
        {
            ResetChainLightning();
        }

        IEnumerator StartLightningCor()
        {
            yield return 0;
            owner = GetComponentInParent<BaseStageEntity>();

            _go = new GameObject();
            _go.transform.parent = transform;
            _go.transform.localPosition = Vector3.zero;
            _lController = _go.AddComponent<LightController>();

            InitController();
        }

        private void InitController()
        {
            // An empty object with a LineRenderer on the shared material serves as the bolt
            // prefab; ResetChainLightning destroys it.
            _prefab = new GameObject();
            LineRenderer lineRenderer = _prefab.AddComponent<LineRenderer>();
            lineRenderer.material = material;
            _lController.SetLightningBoltPrefab(_prefab);
            // _targetEmpty comes from CreateTargetEmpty and must already exist here.
            _lController.AddTarget(_targetEmpty.transform);
            _lController.SetLightningBoltMaterial(material);
            _lController.SetColor(tintColor);
            _lController.SetBoltStepLenght(stepLength);
            _lController.SetBoltsOnTarget(minCount, maxCount);
            _lController.SetSegmentSpreadCoeff(segmentSpreadCoeff);
            _lController.SetStrikeCooldownPair(minStrikeCooldownPair, maxStrikeCooldownPair);
            _lController.SetZigZagValue(zigZagValue);
            _lController.SetWidthCurve(widthCurve);
            _lController.SetFrom(transform);
            _lController.CreateLightningPool();
        }

        private void ResetChainLightning()
        {
            ResetController(_lController);
            Destroy(_prefab);
            if (_targetEmpty != null)
            {
                Destroy(_targetEmpty.gameObject);
            }
        }

        /// <summary>
        /// Unhooks the targets and the source before clearing and destroying the controller's
        /// object. A null controller, as when the lightning never started, is ignored.
        /// </summary>
        private void ResetController(LightController lightController)
        {
            if (lightController == null)
                return;
            lightController.ClearTargets();
            lightController.SetFrom(null);
            lightController.Clear();
            Destroy(lightController.gameObject);
        }
    }
}
