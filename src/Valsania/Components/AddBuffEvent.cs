/*
 * Applies the buffs configured on an add-buff skill event when the event starts. OnEventStart
 * walks the model's buff list and picks recipients for each entry by its target type. It then
 * calls AddBuff on each recipient, with the event's entity as the source. Recipients come from the
 * entity manager, except in the self and target cases, and the minHpFriend choice is made by
 * GetMinHpCharacter. The base OnEventStart runs first, before model and _entity are read here.
 */
#pragma warning disable 0219, 1591
using Valsania.Entity;
using Horizon.Model;
using System.Collections.Generic;

namespace Valsania.Components
{
    public class AddBuffEvent : BaseSAEvent
    {
        public AddBuffEvent()
        {
            // Sets the event kind in the constructor, so it is fixed for every instance.
            skillEventType = SkillEventType.AddBuff;
        }
        public override void OnEventStart()
        {
            base.OnEventStart();
            // Casts the shared model to the add-buff model; a model of any other type makes this
            // cast throw InvalidCastException.
            var model = (AddBuffSkillEventModel)this.model;
            for (int i = 0;i < model.buffList.Count;i++)
            {
                BuffItemInSkillEvent buffItemInSkillEvent = model.buffList[i];
                // An entry whose target type matches no branch below adds nothing.
                if(buffItemInSkillEvent.targetType == TargetType.self)
                {
                    _entity.AddBuff(buffItemInSkillEvent.buffID, _entity);
                }
                else if(buffItemInSkillEvent.targetType == TargetType.friend)
                {
                    // The friend branch passes the caster's own isEnemy flag, while the enemy
                    // branch passes its negation; every entity returned gets the buff.
                    var target = Main.GetEntityManager().GetTargets(_entity.isEnemy);
                    for (int j = 0;j < target.Count;j++)
                    {
                        target[j].AddBuff(buffItemInSkillEvent.buffID, _entity);
                    }
                }
                else if(buffItemInSkillEvent.targetType == TargetType.enemy)
                {
                    var target = Main.GetEntityManager().GetTargets(!_entity.isEnemy);
                    for (int j = 0;j < target.Count;j++)
                    {
                        target[j].AddBuff(buffItemInSkillEvent.buffID, _entity);
                    }
                }
                else if(buffItemInSkillEvent.targetType == TargetType.target)
                {
                    // With no current target, this entry is skipped.
                    if(_entity.target != null)
                    {
                        _entity.target.AddBuff(buffItemInSkillEvent.buffID, _entity);
                    }
                }
                else if(buffItemInSkillEvent.targetType == TargetType.minHpFriend)
                {
                    var targets = Main.GetEntityManager().GetTargets(_entity.isEnemy);
                    CharacterEntity character = GetMinHpCharacter(targets);
                    if (character != null)
                    {
                        character.AddBuff(buffItemInSkillEvent.buffID, _entity);
                    }
                }
                else if (buffItemInSkillEvent.targetType == TargetType.front)
                {
                    // Passes false whatever side the caster is on.
                    var targets = Main.GetEntityManager().GetTargets(false);
                    // Walks backwards so that RemoveAt does not shift entries not yet visited;
                    // only entries that are both front and attackable stay.
                    for(int j = targets.Count - 1; j >= 0;j--)
                    {
                        if(!targets[j].characterInfo.isFront || !targets[j].characterInfo.canBeAttack)
                        {
                            targets.RemoveAt(j);
                        }
                    }
                    // The self team's shuijingEntity never receives a front or back buff.
                    if(targets.Contains(Main.GetSelfTeamManager().shuijingEntity))
                    {
                        targets.Remove(Main.GetSelfTeamManager().shuijingEntity);
                    }
                    for (int j = 0; j < targets.Count; j++)
                    {
                        targets[j].AddBuff(buffItemInSkillEvent.buffID, _entity);
                    }
                }
                else if (buffItemInSkillEvent.targetType == TargetType.back)
                {
                    var targets = Main.GetEntityManager().GetTargets(false);
                    // Keeps every entry that is not front, with no canBeAttack check.
                    for(int j = targets.Count - 1; j >= 0;j--)
                    {
                        if(targets[j].characterInfo.isFront)
                        {
                            targets.RemoveAt(j);
                        }
                    }
                    if (targets.Contains(Main.GetSelfTeamManager().shuijingEntity))
                    {
                        targets.Remove(Main.GetSelfTeamManager().shuijingEntity);
                    }
                    for (int j = 0; j < targets.Count; j++)
                    {
                        targets[j].AddBuff(buffItemInSkillEvent.buffID, _entity);
                    }
                }

            }
        }
        /// <summary>
        /// Returns the non-General entity with the lowest hp, or null for an empty list or one
        /// holding only Generals. maxHp holds the lowest hp seen so far, and 0 means nothing is
        /// picked yet. A later entity at 0 hp can't replace a pick, but a first pick at 0 hp is
        /// replaced by the next candidate. Example: hp 50, 0, 30 picks 50, skips 0, then picks 30.
        /// </summary>
        private CharacterEntity GetMinHpCharacter(List<CharacterEntity> characters)
        {
            long maxHp = 0;
            CharacterEntity character = null;
            for(int i = 0;i < characters.Count;i++)
            {
                var current = characters[i];
                if(current.entityType == EntityType.General)
                {
                    continue;
                }
                if(maxHp == 0 || (maxHp > current.fightData.hp && current.fightData.hp != 0))
                {
                    maxHp = current.fightData.hp;
                    character = current;
                }
            }
            return character;
        }
    }
}
