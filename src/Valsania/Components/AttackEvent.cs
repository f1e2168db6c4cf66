/*
 * Creates an attack entity for the owner each time the skill event starts. The AttackEntityModel
 * carries the event model, the owner and its position. It attaches to the owner's BosomSocket
 * transform, so the owner's socket list must reach that index.
 */
using Horizon.Model;
using UnityEngine;
using Valsania.Entity;

namespace Valsania.Components
{
    public class AttackEvent : BaseSAEvent
    {
        public AttackEvent()
        {
            skillEventType = SkillEventType.Attack;
        }

        public override void OnEventStart()
        {
            base.OnEventStart();
            AttackSkillEventModel attackModel = this.model as AttackSkillEventModel;
            CreateAttackEntity(attackModel);
        }

        void CreateAttackEntity(AttackSkillEventModel attackModel)
        {
            AttackEntityModel eModel = new AttackEntityModel();
            eModel.path = string.Empty;
            eModel.attackSkillEventModel = attackModel;
            eModel.owner = _entity;
            eModel.attachingObject = _entity.socketList[(int)SocketID.BosomSocket].transform;
            eModel.id = Main.GetEntityManager().CreateID();
            eModel.position = _entity.GetPosition();
            Main.GetEntityManager().OnSpawn<AttackEntity>(eModel);
        }
    }
}
