/*
 * Replaces the owner's visible body with a newly loaded character prefab and sets its shield
 * state. OnEventStart writes the character type and shield values chosen by isPodun, then spawns
 * the new model. The swap runs in loadFinishCallback once loading finishes. The callback moves the
 * owner's renderer, animator and go to the loaded object, reinitializes the state controller and
 * clears the target. If the loaded object has its own CharacterEntity, the old body is handed to
 * it and removed from the scene a frame later.
 */
using Valsania.Entity;
using Horizon.Model;
using UnityEngine;

namespace Valsania.Components
{
    public class ChangeBodyEvent : BaseSAEvent
    {
        public ChangeBodyEvent()
        {
            skillEventType = SkillEventType.ChangeBody;
        }

        public override void OnEventStart()
        {
            base.OnEventStart();
            ChangeBodySkillEventModel model = this.model as ChangeBodySkillEventModel;
            EntityModel cmodel = new EntityModel();
            cmodel.id = Main.GetEntityManager().CreateID();
            cmodel.position = _entity.GetPosition();
            cmodel.path = model.path;
            cmodel.delayTime = 0;
            cmodel.loadFinishCallback = delegate (Object a)
            {
                GameObject rTarget = (GameObject)a;
                CharacterEntity tmp = rTarget.GetComponentInParent<CharacterEntity>();
                // Dark runs before the renderer is replaced and Bright runs after, but only when
                // this enemy is the team's selected target.
                if (_entity is EnemyEntity && Main.GetSelfTeamManager().target == _entity)
                {
                    ((EnemyEntity)_entity).Dark();
                }
                CharacterResource resource = rTarget.GetComponentInChildren<CharacterResource>();
                // flipX is read from the old renderer before it is replaced, and written to the
                // new one below.
                bool flipX = _entity.spriteRenderer.flipX;
                _entity.spriteRenderer = rTarget.GetComponentInChildren<SpriteRenderer>();
                _entity.animator = rTarget.GetComponentInChildren<Animator>();
                // The old body is kept in tGo so it can be reparented under the loaded entity.
                GameObject tGo = _entity.go;
                rTarget.transform.parent = _entity.transform;
                rTarget.transform.position = _entity.GetPosition();
                _entity.go = rTarget;
                // The state controller is reinitialized only after go and animator point at the
                // new body.
                _entity.stateController.OnInit(_entity);
                // 切换身体，重置一下目标
                _entity.target = null;
                if (_entity is EnemyEntity && Main.GetSelfTeamManager().target == _entity)
                {
                    ((EnemyEntity)_entity).Bright();
                }
                _entity.SetLayer("Enemy",_entity.go);
                _entity.ShowProgress();
                _entity.spriteRenderer.flipX = flipX;
                if (tmp != null)
                {
                    // 克隆身体、留住影子
                    _entity.socketList = resource.socketList;
                    tGo.transform.parent = tmp.transform;
                    tmp.go = tGo;
                    Main.GetInstance().StartCoroutine(LeaveScene(tmp, flipX));
                }
            };
            if (model.isPodun)
            {
                // 可以被攻击
                _entity.characterInfo.characterType = CharacterType.normal;
                // 破盾
                _entity.fightData.fightData[(int)FightDataType.Shield] = 9;
                _entity.fightData.fightData[(int)FightDataType.HalfShield] = 9;
                _entity.fightData.refreshFightPerData();
            }
            else
            {
                // 不能被攻击
                _entity.characterInfo.characterType = CharacterType.dun;
                _entity.fightData.fightData[(int)FightDataType.Shield] = 999999;
                _entity.fightData.fightData[(int)FightDataType.HalfShield] = 999999;
                _entity.fightData.refreshFightPerData();
            }
            // The shield values above apply at once; the body swap happens later, in the callback.
            Main.GetEntityManager().OnSpawn<CharacterEntity>(cmodel);
        }

        System.Collections.IEnumerator LeaveScene(CharacterEntity entity, bool flipX)
        {
            yield return 0;
            entity.OnLeaveScene();
        }
    }
}
