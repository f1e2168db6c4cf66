/*
 * Base for scene objects whose visible GameObject, go, is taken from PoolMgr and returned to it
 * under the model's path. OnInit reuses a pooled object when one exists and calls LoadFinish at
 * once; otherwise it hands loading to BaseEntity. LoadFinish parents go under this entity and
 * places it from the model. Clear and OnLeaveScene both push go back into the pool and remove the
 * entity from the entity manager by model id.
 */
using UnityEngine;
using Horizon.Model;
using Horizon.Mgr;
using Valsania.Manager;

namespace Valsania.Entity
{
    // 场景类物品父类
    public class BaseStageEntity : BaseEntity
    {
        /// <summary>
        /// Set when go was taken from the pool instead of being newly loaded.
        /// </summary>
        protected bool _isInPool = false;
        protected bool isEffectStart = true;

        public BaseStageEntity()
        {
            entityType = EntityType.Stage;
        }

        public override void OnInit(EntityModel bmodel = null)
        {
            this._model = bmodel;

            // An empty path means there is nothing to pop or load, so LoadFinish is called
            // directly.
            if (bmodel.path == string.Empty)
            {
                LoadFinish();
                return;
            }

            Transform tran = PoolMgr.GetInstance().Pop(_model.path);
            if (tran != null)
            {
                _isInPool = true;
                go = tran.gameObject;
                LoadFinish();
            }
            else
            {
                base.OnInit(bmodel);
            }
        }

        public override void Clear()
        {
            base.Clear();
            if (go != null)
            {
                // go is detached from this entity before it is pushed, then set to null, so a
                // later Clear or OnLeaveScene does not push it a second time.
                go.transform.parent = null;
                PoolMgr.GetInstance().Push(_model.path, go.transform);
                go = null;
            }

            if (_model != null)
            {
                Main.GetEntityManager().RemoveEntity(_model.id);
            }
            else
            {
                // Logs when there is no model id to remove, instead of failing.
                Debug.LogError("_model is null" + "   : " + name);
            }
        }

        public override void OnLeaveScene()
        {
            base.OnLeaveScene();
            if (go != null)
            {
                go.transform.parent = null;
                PoolMgr.GetInstance().Push(_model.path, go.transform);
                go = null;
            }

            if (_model != null)
            {
                Main.GetEntityManager().RemoveEntity(_model.id);
            }
            else
            {
                Debug.LogError("_model is null" + "   : " + name);
            }
        }

        public override void LoadFinish()
        {
            base.LoadFinish();
            go.transform.parent = transform;
            go.transform.localPosition = _model.position;
            // The local rotation is reset on every load, so a reused pooled object does not carry
            // over its old rotation.
            go.transform.localEulerAngles = Vector3.zero;
            go.SetActive(true);
            if (_model.isStageLayer)
                SetLayer(LayerNameType.StageObject, go);
        }
    }
}
