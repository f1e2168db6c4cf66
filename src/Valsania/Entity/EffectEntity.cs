/*
 * Timed visual effects, plus a pool of their settings objects. EffectModelPool hands out
 * EffectModel instances and starts with 1000 pre-made ones. An EffectEntity either plays its
 * object for duration seconds of unpaused time or, when play is false, keeps it at local
 * (1000,1000,1000) for one second and then hides it. When an effect ends, a push model goes back
 * to the pool and the entity is cleared. Otherwise the object is hidden and its local transform is
 * restored for reuse.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Horizon.Model;

namespace Valsania.Entity
{
    //效果数据
    public class EffectModel : EntityModel
    {
        /// <summary>
        /// 是否挂在挂点上跟随
        /// </summary>
        public bool isOnSocket;

        public Vector3 localPosition;

        public Vector3 localEular;

        public Vector3 localScale;

        public bool play;

        public bool push;

        public Transform target;

        public float duration;
    }

    //存储特效数据模板的数据
    public class EffectModelPool
    {
        private static EffectModelPool _instance;
        private List<EffectModel> _list = new List<EffectModel>();

        public static EffectModelPool GetInstance()
        {
            if (_instance == null)
            {
                _instance = new EffectModelPool();
                for (var i = 0; i < 1000; i++)
                {
                    _instance.Push(new EffectModel());
                }
            }
            return _instance;
        }

        public void Push(EffectModel model)
        {
            _list.Add(model);
        }

        /// <summary>
        /// Takes models from the front of the list, and an empty pool returns a new model instead
        /// of failing. Push never resets fields, so a popped model keeps whatever values it had
        /// when it was pushed.
        /// </summary>
        public EffectModel Pop()
        {
            if (_list.Count == 0)
                return new EffectModel();
            EffectModel model = _list[0];
            _list.RemoveAt(0);
            return model;
        }

    }

    // 特效
    public class EffectEntity : BaseStageEntity
    {
        private bool _isOnSocket;

        private WaitForSeconds _waitForSeconds;
        private Coroutine _coroutine;
        private float _duration;

        public override void OnInit(EntityModel bmodel)
        {
            // isOnSocket is read before base.OnInit because BaseStageEntity.OnInit can call
            // LoadFinish, and so start the effect, straight away. duration is safe to read
            // afterwards because StartCor reads it only after its first frame.
            _isOnSocket = ((EffectModel)bmodel).isOnSocket;
            base.OnInit(bmodel);
            _duration = ((EffectModel)bmodel).duration;
            _waitForSeconds = new WaitForSeconds(1f);
        }

        public override void LoadFinish()
        {
            base.LoadFinish();
            IsLoadFinish = true;
            if (((EffectModel)_model).play)
            {
                // Unity cannot start a coroutine on an inactive GameObject, so both go and this
                // entity must be active.
                if (go.activeSelf && gameObject.activeSelf)
                {
                    StartEffect();
                }
            }
            else
            {
                if (go.activeSelf && gameObject.activeSelf)
                    StartCoroutine(LoadFinishCor());
            }
        }

        private IEnumerator LoadFinishCor()
        {
            var position = go.transform.localPosition;
            go.transform.localPosition = new Vector3(1000, 1000, 1000);
            yield return _waitForSeconds;
            go.SetActive(false);
            go.transform.localPosition = position;
        }

        public void StartEffect()
        {
            _coroutine = StartCoroutine(StartCor());
        }

        /// <summary>
        /// Acts only while StartCor is running. Stopping early still runs the end step exactly
        /// once.
        /// </summary>
        public void StopEffect()
        {
            if (_coroutine != null)
            {
                StopCoroutine(_coroutine);
                _coroutine = null;
                StopEffectCor();
            }
        }

        private IEnumerator StartCor()
        {
            yield return 0;

            // Effects not attached to a socket are unparented but keep their world position, so
            // they stay where they appeared while this entity moves.
            if (!_isOnSocket && go != null)
            {
                var transPosition = transform.position;
                go.transform.parent = null;
                go.transform.position = transPosition;
            }

            if (go != null)
            {
                // Turning go off and back on one frame later restarts it, even if it was already
                // active.
                if (go.activeSelf)
                    go.SetActive(false);
                yield return 0;
                go.SetActive(true);
            }

            var tick = 0f;

            while (tick < _duration)
            {
                // While isStop is set, frames pass without adding to tick, so a pause lengthens
                // the effect. For example, duration 2 with a 0.5 s pause ends after about 2.5 s.
                if (isStop)
                    yield return 0;
                else
                {
                    tick += Time.deltaTime;
                    go.transform.eulerAngles = Vector3.zero;
                    yield return 0;
                }
            }

            _coroutine = null;
            StopEffectCor();
        }

        private void StopEffectCor()
        {
            // For a push model, the model returns to EffectModelPool and Clear returns go to
            // PoolMgr and removes the entity. Neither should be used after this.
            if (((EffectModel)_model).push)
            {
                EffectModelPool.GetInstance().Push(((EffectModel)_model));
                Clear();
            }
            else
            {
                if (go != null)
                {
                    go.SetActive(false);
                    if (!_isOnSocket)
                    {
                        // Detached effects are put back under this entity with the model's local
                        // position, rotation and scale, so the next start begins from the same
                        // placement.
                        go.transform.parent = transform;
                        go.transform.localPosition = ((EffectModel)_model).localPosition;
                        go.transform.localEulerAngles = ((EffectModel)_model).localEular;
                        go.transform.localScale = ((EffectModel)_model).localScale;
                    }
                }
            }
        }
    }
}
