/*
 * On each enable, waits 0.2 seconds, then spawns the entity at entityPath through the entity
 * manager under a fresh id and parents it at this object's origin. The manager's load-finish
 * callback is passed on to LoadFinish when one is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Valsania.Entity;

namespace Valsania.Components
{
    public class LoadEntityController : MonoBehaviour
    {
        public System.Action LoadFinish;
        public string entityPath;

        private void OnEnable()
        {
            // Each enable starts a new coroutine, so re-enabling spawns another entity.
            StartCoroutine(LoadEntityCor());
        }

        IEnumerator LoadEntityCor()
        {
            yield return new WaitForSeconds(0.2f);

            EntityModel model = new EntityModel();
            model.path = entityPath;
            model.id = Main.GetEntityManager().CreateID();
            model.position = Vector3.zero;
            model.loadFinishCallback = LoadingFinish;
            BaseStageEntity entity = Main.GetEntityManager().OnSpawn<BaseStageEntity>(model);
            entity.transform.parent = transform;
            entity.transform.localPosition = Vector3.zero;
        }

        private void LoadingFinish(UnityEngine.Object obj)
        {
            if (LoadFinish != null)
            {
                LoadFinish();
            }
        }


    }
}
