/*
 * Base class for scene entities whose visuals come from a prefab loaded by path. OnInit takes the
 * asset from the shared resource manager's cache, or starts an async Resources load that Update
 * polls. Either way, CreateGo instantiates the asset as an inactive child. LoadFinishWait then
 * waits model.delayTime, pausing while isStop is set. After that, LoadFinish activates the child,
 * collects its renderers, animators and collider, applies the model's position and scale, and
 * fires loadFinishCallback. SetDark and SetBright tint the sprites and freeze or restore animator
 * speeds.
 */
using Horizon.Model;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace Valsania.Entity
{
    /// <summary>
    /// Describes what to load and where. path is both the resource manager's cache key and the
    /// Resources path, and delayTime is the number of unpaused seconds between instantiation and
    /// LoadFinish.
    /// </summary>
    public class EntityModel
    {
        public Int64 id;
        public string path;
        public Vector3 position = Vector3.zero;
        public Vector3 direction = new Vector3();
        public Vector3 scale = new Vector3(1, 1, 1);
        public Action<UnityEngine.Object> loadFinishCallback;
        public float delayTime=0;
        public bool isStageLayer = true;
    }

    public class BaseEntity : MonoBehaviour
    {
        public EntityModel _model;

        public GameObject go;

        public bool IsLoadFinish = false;

        public EntityType entityType;

        public BaseShapeInfo shapeData;

        public bool isEnemy = false;

        public bool isMagic = false;

        public SpriteRenderer spriteRenderer;

        public List<SpriteRenderer> spriteRendererList = new List<SpriteRenderer>();

        protected BoxCollider2D boxCollider2D;

        public float fieldOfView = 20;

        public float halfHeight;

        public bool isStop = false;

        public bool sort=true;

        public Animator animator;

        protected Coroutine _loadCor;
        protected Color _color;
        ResourceRequest _rr;

        private float _animatorSpeed;
        private List<float> _animatorSpeedList = new List<float>();
        private List<Animator> _animatorList = new List<Animator>();
        /// <summary>
        /// Set while the animators are frozen. It can be set before loading completes, when no
        /// animators exist yet. In that case LoadFinish clears it and applies the freeze again to
        /// the newly found animators.
        /// </summary>
        private bool _stopWithoutIsStop=false;

        public virtual void OnInit(EntityModel model)
        {
            _model = model;
            UnityEngine.Object obj= Main.GetResourceManager().GetAsset(model.path);
            if (obj == null)
            {
                // On a cache miss the load finishes on a later frame. UpdateResourceRequest picks
                // it up, caches it and builds the object.
                _rr = Resources.LoadAsync(model.path, typeof(GameObject));
            }
            else
            {
                CreateGo(obj);
            }
        }

        public void Update()
        {
            UpdateResourceRequest();
        }

        public virtual void LoadFinish()
        {
            IsLoadFinish = true;
            if (go == null)
            {
                Debug.LogError("LoadFinish go is null : " + _model.path + "   name : " + name);
            }
            go.SetActive(true);
            spriteRenderer = go.GetComponentInChildren<SpriteRenderer>();

            spriteRendererList.Clear();
            spriteRendererList.AddRange(go.GetComponentsInChildren<SpriteRenderer>());
            _animatorList.Clear();
            _animatorList.AddRange(go.GetComponentsInChildren<Animator>());

            if (spriteRenderer != null)
            {
                // Reading .material gives this renderer its own material instance, so the tint
                // affects only this entity. White is stored as the base colour that SetDark and
                // SetBright work from.
                spriteRenderer.material.SetColor("_Color", Color.white);
                _color = Color.white;
            }
            boxCollider2D = go.GetComponentInChildren<BoxCollider2D>();
            animator = go.GetComponentInChildren<Animator>();
            if (_stopWithoutIsStop)
            {
                _stopWithoutIsStop = false;
                StopAnimationWithoutIsStop();
            }
            go.transform.position = _model.position;
            go.transform.localScale = _model.scale;
            if (boxCollider2D != null)
            {
                // halfHeight is half the collider's height times the vertical scale. For example,
                // size.y 2 with scale y 1.5 gives 1.5.
                halfHeight = boxCollider2D.size.y / 2 * go.transform.localScale.y;
            }
            name = go.name;
            if (_model.loadFinishCallback != null)
            {
                _model.loadFinishCallback(go);
            }
        }

        public virtual void OnSpawn(){ }

        public virtual void OnDeSpawn() { }

        /// <summary>
        /// Clear and OnLeaveScene release this entity's path from the resource manager. They do
        /// nothing if OnInit never set a model.
        /// </summary>
        public virtual void Clear()
        {
            if (_model == null)
                return;
            Main.GetResourceManager().RemoveAsset(_model.path);
        }

        public virtual void OnLeaveScene()
        {
            if (_model == null)
                return;
            Main.GetResourceManager().RemoveAsset(_model.path);
        }

        /// <summary>
        /// Applies the named layer to the object and, by recursion, to every descendant.
        /// </summary>
        public void SetLayer(string layer, GameObject gameObj)
        {
            gameObj.layer = LayerMask.NameToLayer(layer);
            for (int i = 0; i < gameObj.transform.childCount; i++)
            {
                SetLayer(layer, gameObj.transform.GetChild(i).gameObject);
            }
        }

        public Vector3 GetPosition()
        {
            if (go != null)
            {
                return go.transform.position;
            }
            return transform.position;
        }

        public virtual Vector3 GetAttackPosition()
        {
            return transform.position;
        }

        public virtual void SetDark()
        {
            if (spriteRenderer != null)
            {
                // Divides the stored base colour's RGB by 3 and keeps the alpha, so white becomes
                // about 0.33 grey. Because it starts from _color and not the current colour,
                // repeated calls do not darken the sprite further.
                spriteRenderer.material.SetColor("_Color", new Color(_color.r / 3, _color.g / 3, _color.b / 3, _color.a));
            }
            for (int i = 0;i < spriteRendererList.Count;i++)
            {
                if (spriteRendererList[i] == null)
                    continue;
                spriteRendererList[i].material.SetColor("_Color", new Color(_color.r / 3, _color.g / 3, _color.b / 3, _color.a));
            }
            StopAnimation();
        }

        /// <summary>
        /// isStop is the public pause flag, which LoadFinishWait and CallEntity.Update also read.
        /// This sets it and then freezes the animators.
        /// </summary>
        public void StopAnimation()
        {
            if (isStop)
                return;
            isStop = true;
            StopAnimationWithoutIsStop();
        }

        public void StopAnimationWithoutIsStop()
        {
            if (_stopWithoutIsStop)
                return;
            _stopWithoutIsStop = true;
            // With exactly one animator, only its speed is saved, in _animatorSpeed. Otherwise
            // every speed is saved by index in _animatorSpeedList, and StartAnimationWitoutIsStop
            // restores them in the same order.
            if (_animatorList.Count == 1)
            {
                if (animator != null)
                {
                    _animatorSpeed = animator.speed;
                    animator.speed = 0;
                }
            }
            else
            {
                _animatorSpeedList.Clear();
                for (int i = 0; i < _animatorList.Count; i++)
                {
                    _animatorSpeedList.Add(_animatorList[i].speed);
                    _animatorList[i].speed = 0;
                }
            }
        }

        public virtual void SetBright()
        {
            if (spriteRenderer != null)
            {
                spriteRenderer.material.SetColor("_Color", _color);
            }
            for (int i = 0; i < spriteRendererList.Count; i++)
            {
                if (spriteRendererList[i] == null)
                    continue;
                spriteRendererList[i].material.SetColor("_Color", _color);
            }
            StartAnimation();
        }

        public void StartAnimation()
        {
            if (!isStop)
                return;
            isStop = false;
            StartAnimationWitoutIsStop();
        }

        public void StartAnimationWitoutIsStop()
        {
            if (!_stopWithoutIsStop)
                return;
            _stopWithoutIsStop = false;
            if (_animatorList.Count == 1)
            {
                if (animator != null)
                {
                    animator.speed = _animatorSpeed;
                }
            }
            else
            {
                // Saved speeds are matched by index, so _animatorList must not have changed since
                // the freeze.
                for (int i = 0; i < _animatorList.Count; i++)
                {
                    _animatorList[i].speed = _animatorSpeedList[i];
                }
            }
        }

        public void SetLarge()
        {
            go.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        }

        public void SetSmall()
        {
            go.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        }

        public virtual Vector3 GetForward()
        {
            // Facing comes from the main sprite's flipX: a flipped sprite faces -X, and an
            // unflipped one faces +X.
            return spriteRenderer.flipX ? new Vector3(-1, 0, 0) : new Vector3(1, 0, 0);
        }

        #region private method

        private void UpdateResourceRequest()
        {
            if (_rr != null && _rr.isDone)
            {
                // Caches the loaded asset under its path, so later entities with the same path can
                // instantiate it directly in OnInit.
                Main.GetResourceManager().AddAsset(_model.path, _rr.asset);
                CreateGo(_rr.asset);
                _rr = null;
            }
        }

        private void CreateGo(UnityEngine.Object asset)
        {
            // The clone is made a child of this entity and kept inactive until LoadFinish has set
            // its position and scale.
            go = Instantiate(asset) as GameObject;
            go.name = asset.name;
            go.transform.parent = transform;
            go.SetActive(false);
            _loadCor = StartCoroutine(LoadFinishWait());
        }

        private IEnumerator LoadFinishWait()
        {
            // StartCoroutine runs up to the first yield straight away, so with delayTime 0 the
            // loop is skipped and LoadFinish runs inside CreateGo.
            float loadTick = 0;
            while (loadTick < _model.delayTime)
            {
                // While isStop is set, frames pass without advancing loadTick, so the delay counts
                // only unpaused time.
                if (isStop)
                {
                    yield return null;
                }
                else
                {
                    loadTick += Time.deltaTime;
                    yield return null;
                }
            }
            _loadCor = null;
            LoadFinish();
        }

        #endregion
    }
}
