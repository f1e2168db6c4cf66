/*
 * Projectile entity that drives a MissileMoveController on its loaded object toward a target
 * character. It clears itself when the target is gone, or when its hit point comes within one unit
 * of the target's BosomSocket.
 */
using UnityEngine;
using Valsania.Components;
using Horizon.Model;

namespace Valsania.Entity
{
    public class EmptyMissileEntityModel:EntityModel
    {
        public CharacterEntity owner;
        public Transform attachingObject;
        public CharacterEntity target;
        public float speed;
    }

    public class EmptyMissileEntity : BaseAttackEntity
    {
        public float speed;
        private CharacterEntity _target;
        private SocketController _socketController;

        public override void OnInit(EntityModel bmodel)
        {
            // Model fields are copied before base.OnInit because LoadFinish, which throws the
            // missile using speed and target, may run inside that call.
            owner = ((EmptyMissileEntityModel)bmodel).owner;
            _target = ((EmptyMissileEntityModel)bmodel).target;
            speed = ((EmptyMissileEntityModel)bmodel).speed;
            base.OnInit(bmodel);
        }

        public override void LoadFinish()
        {
            base.LoadFinish();
            Throw();
        }

        public void Throw()
        {
            StartEffect();
        }

        /// <summary>
        /// This method hides BaseAttackEntity.StartEffect instead of overriding it. The base
        /// LoadFinish therefore still runs the base version, which activates go, and this version
        /// runs afterwards through Throw.
        /// </summary>
        public void StartEffect()
        {
            _socketController = go.GetComponent<SocketController>();
            MissileMoveController mmc = go.GetComponent<MissileMoveController>();
            mmc.speed = speed;
            mmc.entityTarget = _target;
            mmc.StartPlay();
        }

        public void Update()
        {
            base.Update();

            if(isStop)
                return;
            if (IsLoadFinish)
            {
                if (_target == null)
                {
                    Clear();
                    return;
                }

                var position = GetHitPosition();
                // 这种飞行攻击需要处理穿过目的地问题
                if ((position - _target.socketList[SocketID.BosomSocket].transform.position).sqrMagnitude < 1)
                {
                    Clear();
                }
            }
        }

        public Vector3 GetHitPosition()
        {
            // Uses the first socket if there is one, then go, then this entity. _socketController
            // is assigned in StartEffect, so this must not run before it.
            if (_socketController.socketList.Count > 0)
                return _socketController.socketList[0].transform.position;
            if (go != null)
                return go.transform.position;
            return transform.position;
        }
    }

}
