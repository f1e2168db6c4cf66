/*
 * Keeps the buffs on one CharacterEntity in five lists, one per kind, and applies each kind's
 * stacking and immunity rules when a buff arrives. AddBuff(int) builds a pooled buff from its
 * model and passes it to AddBuff(BaseBuff). That overload merges the buff into a matching one,
 * drops it, or starts and stores it. removeBuff only queues a buff; OnUpdate applies the queue
 * before ticking the remaining buffs, so a buff ended during a tick stays listed until the next
 * update. Visual effects for buffs are tracked separately, keyed by buff id.
 */
using System.Collections.Generic;
using Valsania.Entity;
using Valsania.Buff;
using UnityEngine;
using Valsania.Manager;
using Horizon.Model;

namespace Valsania.Components
{
    public class BuffController
    {


        /// <summary>
        /// Must be set before use; immunity counters, sockets and CanBuffBeAdded are all read from
        /// it.
        /// </summary>
        public CharacterEntity entity;

        /// <summary>
        /// Kind codes; clearBuffs compares its buffType argument only with Attribute and State.
        /// </summary>
        public static int Halo = 1;

        public static int Immune = 2;

        public static int Shield = 3;

        public static int State = 4;

        public static int Clear = 5;

        public static int Attribute = 0;

        /// <summary>
        /// Immune sub-kind codes; ImmuneControl shares the value 0 with Attribute.
        /// </summary>
        public static int ImmuneControl = 0;

        public static int ImmuneDamage = 1;

        public static int ImmuneBeaten = 2;

        public static int ImmuneDebuff = 3;

        public static int ImmuneWuxing = 4;

        public List<ShieldBuff> shieldBuffList = new List<ShieldBuff>();

        public List<ImmuneBuff> immuneBuffList = new List<ImmuneBuff>();

		public List<AttributeBuff> attributeBuffList = new List<AttributeBuff>();

		public List<HaloBuff> haloBuffList = new List<HaloBuff>();

		public List<StateBuff> stateBuffList = new List<StateBuff>();

        /// <summary>
        /// Buffs queued by removeBuff; the list is emptied at the start of each OnUpdate.
        /// </summary>
        private List<BaseBuff> _removeBuffList = new List<BaseBuff>();

        /// <summary>
        /// Holds at most one spawned effect per buff id, so repeated AddBuffEffect calls for an
        /// active id spawn nothing.
        /// </summary>
        private Dictionary<int, BaseStageEntity> _effectDic
            = new Dictionary<int, BaseStageEntity>();

        public BuffController()
        {

        }

        /// <summary>
        /// Returns without a buff when the id has no model or the entity rejects it. Otherwise the
        /// pooled instance is linked to this controller, the attacker and the target before the
        /// rules in AddBuff(BaseBuff) run.
        /// </summary>
        public void AddBuff(int buffID, CharacterEntity attacker, bool isInHalo)
        {
            BaseBuffModel model = BuffModelMgr.GetBuff(buffID);
            if (model == null)
            {
                Debug.LogError("buff : " + buffID + "  is null");
                return;
            }
            if (!entity.CanBuffBeAdded(model))
            {
                return;
            }
            BaseBuff buff = BuffPool.GetInstance().Pop(model.buffType);
            buff.model = model;
            buff.buffController = this;
            buff.attacker = attacker;
            buff.isInHalo = isInHalo;

            buff.target = entity;

            AddBuff(buff);
        }

		/// <summary>
		/// Each branch casts the model and the buff to the kind's subtype, so a model whose
		/// buffType disagrees with its class throws InvalidCastException.
		/// </summary>
		public void AddBuff(BaseBuff buff)
		{
            if (buff.model.buffType == Horizon.Model.BuffType.Immune)
            {
                // Keeps one immune buff per immuneType. On a match the new buff replaces the old
                // one at the end of the list, with no OnStart on the new buff and no OnDestroy on
                // the old.
                for (int i = 0; i < immuneBuffList.Count; ++i)
                {
                    ImmuneBuffModel newBuffModel = (ImmuneBuffModel)buff.model;
                    ImmuneBuffModel oldBuffModel = (ImmuneBuffModel)immuneBuffList[i].model;
                    if (oldBuffModel.immuneType == newBuffModel.immuneType)
                    {
                        immuneBuffList.RemoveAt(i);
                        immuneBuffList.Add((ImmuneBuff)buff);
                        return;
                    }
                }


                buff.OnStart();
                immuneBuffList.Add((ImmuneBuff)buff);
            }
            else if(buff.model.buffType == Horizon.Model.BuffType.Shield)
            {
                // The same id stacks up to model.max, each stack adding duration and hp to the
                // existing shield; at max the new buff is dropped. A new id is appended behind any
                // shield already at index 0.
                for (int i = 0; i < shieldBuffList.Count; ++i)
                {
                    ShieldBuff haloBuff = shieldBuffList[i];
                    ShieldBuffModel model = (ShieldBuffModel)haloBuff.model;
                    if (model.id == buff.model.id)
                    {
                        if (haloBuff.addCount < model.max)
                        {
                            haloBuff.addCount++;
                            haloBuff.AddDuration(model.duration);
                            haloBuff.AddHP(model.hp);
                        }
                        return;
                    }
                }

                shieldBuffList.Add((ShieldBuff)buff);
                buff.OnStart();
            }
            else if (buff.model.buffType == Horizon.Model.BuffType.Attribute)
            {
                AttributeBuffModel atrModel = (AttributeBuffModel)buff.model;

                // Debuffs are dropped while the entity's debuff immunity counter is above zero.
                if (!atrModel.positive)
                {
                    if (entity.characterInfo.immuneDebuffIndex > 0)
                    {
                        return;
                    }
                }

                for (int i = 0; i < attributeBuffList.Count; ++i)
                {
                    AttributeBuff attrBuff = attributeBuffList[i];
                    AttributeBuffModel model = (AttributeBuffModel)attrBuff.model;
                    if (model.id == buff.model.id)
                    {
                        // Repeats of the same attribute id follow buffAddType until max stacks;
                        // None leaves the existing buff unchanged. The incoming instance is
                        // never added.
                        if (attrBuff.addCount < model.max)
                        {
                            if (model.buffAddType == BuffAddType.None)
                            {

                            }
                            else if (model.buffAddType == BuffAddType.AddTime)
                            {
                                attrBuff.addCount++;
                                attrBuff.AddDuration(buff.model.duration);
                            }
                            else if (model.buffAddType == BuffAddType.FreshTime)
                            {
                                attrBuff.addCount++;
                                attrBuff.RefreshDuration(buff.model.duration);
                            }
                            else if (model.buffAddType == BuffAddType.AddValue)
                            {
                                attrBuff.addCount++;
                                attrBuff.OnAdd();
                            }
                            else if (model.buffAddType == BuffAddType.AddTimeAndValue)
                            {
                                attrBuff.addCount++;
                                attrBuff.OnAdd();
                                attrBuff.AddDuration(buff.model.duration);
                            }
                            
                        }

                        return;
                    }
                }

                buff.OnStart();
                attributeBuffList.Add((AttributeBuff)buff);
            }
            else if (buff.model.buffType == Horizon.Model.BuffType.State)
            {
                // Control, Silence and Curse states are each blocked while the matching immunity
                // counter is above zero; other state types always pass.
                if (this.entity.characterInfo.immuneControlIndex > 0)
                {
                    if (((StateBuffModel)buff.model).stateBuffType == StateBuffType.Control)
                    {
                        return;
                    }
                }

                if (this.entity.characterInfo.immuneSilenceIndex > 0)
                {
                    if (((StateBuffModel)buff.model).stateBuffType == StateBuffType.Silence)
                    {
                        return;
                    }
                }

                if (this.entity.characterInfo.immuneCurseIndex > 0)
                {
                    if (((StateBuffModel)buff.model).stateBuffType == StateBuffType.Curse)
                    {
                        return;
                    }
                }

                for (int i = 0; i < stateBuffList.Count; ++i)
                {
                    // The same id only refreshes the existing state's duration, and the incoming
                    // buff is discarded.
                    if (stateBuffList[i].model.id == buff.model.id)
                    {
                        stateBuffList[i].RefreshDuration(buff.model.duration);
                        return;
                    }
                }

                buff.OnStart();
                stateBuffList.Add((StateBuff)buff);
            }
            else if (buff.model.buffType == Horizon.Model.BuffType.Halo)
            {
                // Halos are never merged, so the same id can appear in the list more than once.
                buff.OnStart();
                haloBuffList.Add((HaloBuff)buff);
            }
            else if (buff.model.buffType == Horizon.Model.BuffType.Clear)
            {
                // Clear buffs act once: they are started and ended at once and never stored.
                buff.OnStart();
                buff.OnDestroy();
            }
		}

        public void AddBuffEffect(int buffID)
        {
            BaseBuffModel model = BuffModelMgr.GetBuff(buffID);
            if (model == null)
            {
                Debug.LogError("buffid : " + buffID + "  is null");
                return;
            }
            // A model with an empty effect path gets no visual.
            if(model.effect != string.Empty)
            {
                if (!_effectDic.ContainsKey(buffID))
                {
                    // effectSocketID indexes the entity's socket list, so it must be within that
                    // list's range.
                    Vector3 pos = entity.socketList[model.effectSocketID].transform.position;
                
                    EffectModel eModel = new EffectModel();
                    eModel.id = Main.GetEntityManager().CreateID();

                    eModel.path = model.effect;
                    eModel.play = true;
                    eModel.push = true;
                    eModel.duration = 20f;
                    eModel.isOnSocket = true;
                    eModel.localPosition = Vector3.zero;
                    eModel.localEular = Vector3.zero;
                    eModel.localScale = Vector3.one;
                
                    BaseStageEntity e = Main.GetEntityManager().OnSpawn<BaseStageEntity>(eModel);
                    // Parenting to the socket makes the effect follow it until RemoveBuffEffect
                    // clears it.
                    e.transform.parent = entity.socketList[model.effectSocketID].transform;
                    e.transform.localPosition = Vector3.zero;
                    _effectDic.Add(buffID, e);
                }
            }
        }

        /// <summary>
        /// Ids with no spawned effect are ignored.
        /// </summary>
        public void RemoveBuffEffect(int buffID)
        {
            if(_effectDic.ContainsKey(buffID))
            {
                _effectDic[buffID].Clear();

                _effectDic.Remove(buffID);
            }
            
        }

        /// <summary>
        /// Searches the attribute, state, halo, immune and shield lists in that order and calls
        /// OnDestroy on the first match only; nothing is taken out of a list here.
        /// </summary>
        public void RemoveBuff(int buffID)
        {
            for (int i = 0; i < attributeBuffList.Count; ++i)
			{
                AttributeBuff atrbuff = attributeBuffList[i];
                if (atrbuff.model.id == buffID)
				{
					atrbuff.OnDestroy();
					return;
				}
			}

            for (int i = 0; i < stateBuffList.Count; ++i)
            {
                StateBuff _stateBuff = stateBuffList[i];
                if (_stateBuff.model.id == buffID)
                {
                    _stateBuff.OnDestroy();
                    return;
                }
            }

            for (int i = 0; i < haloBuffList.Count; ++i)
            {
                HaloBuff haloBuff = haloBuffList[i];
                if (haloBuff.model.id == buffID)
                {
                    haloBuff.OnDestroy();
                    return;
                }
            }

            for (int i = 0; i < immuneBuffList.Count; ++i)
            {
                BaseBuff immuneBuff = immuneBuffList[i];
                if (immuneBuff.model.id == buffID)
                {
                    immuneBuff.OnDestroy();
                    return;
                }
            }

            for (int i = 0; i < shieldBuffList.Count; ++i)
            {
                BaseBuff shieldBuff = shieldBuffList[i];
                if (shieldBuff.model.id == buffID)
                {
                    shieldBuff.OnDestroy();
                    return;
                }
            }
		}

		/// <summary>
		/// Attribute buffs are filtered by isPositive and, unless isAllAttributeType is set, by
		/// buffItemList.attributeType. For the other kinds every listed buff is ended and the
		/// remaining arguments are ignored; the Clear kind has no branch.
		/// </summary>
		public void RemoveBuffByType(Horizon.Model.BuffType buffType, Horizon.Model.AttributeType attributeType, bool isPositive, bool isAllAttributeType)
        {
            if (buffType == Horizon.Model.BuffType.Attribute)
			{
                // Loops forward over the live lists and calls OnDestroy without removing entries
                // here.
                for (int i = 0; i < attributeBuffList.Count; i++)
				{
                    AttributeBuffModel model = (AttributeBuffModel)attributeBuffList[i].model;
                    if (model.positive == isPositive)
					{
						if (isAllAttributeType)
						{
							attributeBuffList[i].OnDestroy();
						}
						else
						{
                            if (model.buffItemList.attributeType == attributeType)
							{
								attributeBuffList[i].OnDestroy();
							}
						}
					}
				}
			}
			else if (buffType == Horizon.Model.BuffType.State)
			{
				for (int i = 0; i < stateBuffList.Count; i++)
				{
					stateBuffList[i].OnDestroy();
				}
			}
			else if (buffType == Horizon.Model.BuffType.Halo)
			{
				for (int i = 0; i < haloBuffList.Count; i++)
				{
					haloBuffList[i].OnDestroy();
				}
			}
			else if (buffType == Horizon.Model.BuffType.Immune)
			{
				for (int i = 0; i < immuneBuffList.Count; i++)
				{
					immuneBuffList[i].OnDestroy();
				}
			}
            else if (buffType == Horizon.Model.BuffType.Shield)
			{
				for (int i = 0; i < shieldBuffList.Count; i++)
				{
					shieldBuffList[i].OnDestroy();
				}
			}
        }

        /// <summary>
        /// Only the shield at index 0 counts; its hp is truncated to int, and 0 also means no
        /// shield.
        /// </summary>
        public int getShieldHP()
        {
            if (shieldBuffList.Count == 0)
            {
                return 0;
            }
            return (int)shieldBuffList[0].hp;
        }

        /// <summary>
        /// Returns true with no shield; otherwise returns the first shield's own Attack result, and
        /// later shields are untouched.
        /// </summary>
        public bool Attack(int damage)
        {
            if (shieldBuffList.Count == 0)
            {
                return true;
            }
            return shieldBuffList[0].Attack(damage);
        }

        public bool IsReboundDamage()
        {
            if (shieldBuffList.Count == 0)
            {
                return false;
            }
            return shieldBuffList[0].IsReboundDamage();
        }

        /// <summary>
        /// Only the Attribute and State codes are handled, and buffs granted by a halo are kept.
        /// </summary>
        public void clearBuffs(int buffType, bool positive)
        {
            if (buffType == Attribute)
            {
                // Walks backward so RemoveAt does not shift entries not yet visited; entries are
                // removed directly, without OnDestroy.
                for (int i = attributeBuffList.Count - 1; i >= 0; --i)
                {
                    if (attributeBuffList[i].isInHalo)
                    {
                        continue;
                    }

                    if (positive == ((AttributeBuffModel)attributeBuffList[i].model).positive)
                    {
                        attributeBuffList.RemoveAt(i);
                    }
                }
            }
            else if (buffType == State)
            {
                // Same backward removal for states, regardless of the positive flag.
                for (int i = stateBuffList.Count - 1; i >= 0; --i)
                {
                    if (stateBuffList[i].isInHalo)
                    {
                        continue;
                    }
                    stateBuffList.RemoveAt(i);
                }
            }
        }

		/// <summary>
		/// Every buff gets OnDestroy before the lists are emptied, so entries still in
		/// _removeBuffList later match nothing and are skipped.
		/// </summary>
		public void ClearAllBuffs()
		{
            for (int i = 0; i < shieldBuffList.Count; ++i)
            {
                shieldBuffList[i].OnDestroy();
            }

            for (int i = 0; i < immuneBuffList.Count; ++i)
            {
                immuneBuffList[i].OnDestroy();
            }

            for (int i = 0; i < attributeBuffList.Count; ++i)
			{
				attributeBuffList[i].OnDestroy();
			}

			for (int i = 0; i < haloBuffList.Count; ++i)
			{
				haloBuffList[i].OnDestroy();
			}

			for (int i = 0; i < stateBuffList.Count; ++i)
			{
				stateBuffList[i].OnDestroy();
			}

            shieldBuffList.Clear();
            immuneBuffList.Clear();
			attributeBuffList.Clear();
			haloBuffList.Clear();
			stateBuffList.Clear();
		}

		/// <summary>
		/// Removal is deferred to the next OnUpdate, so calls made while a list is being ticked do
		/// not change it mid-loop.
		/// </summary>
		public void removeBuff(BaseBuff buff)
		{
			_removeBuffList.Add(buff);
		}

		public void OnUpdate(float deltaTime)
		{
			// The Contains checks skip entries queued twice or already cleared.
			for (int i = 0; i < _removeBuffList.Count; ++i)
			{
                BaseBuff buff = _removeBuffList[i];
                if (buff.model.buffType == Horizon.Model.BuffType.Attribute)
				{
					if (attributeBuffList.Contains((AttributeBuff)buff))
					{
						attributeBuffList.Remove((AttributeBuff)buff);
					}
				}
                else if (buff.model.buffType == Horizon.Model.BuffType.Halo)
				{
					if (haloBuffList.Contains((HaloBuff)buff))
					{
						haloBuffList.Remove((HaloBuff)buff);
					}
				}
                else if (buff.model.buffType == Horizon.Model.BuffType.State)
				{
					if (stateBuffList.Contains((StateBuff)buff))
					{
						stateBuffList.Remove((StateBuff)buff);
					}
				}
                else if (buff.model.buffType == Horizon.Model.BuffType.Immune)
				{
					if (immuneBuffList.Contains((ImmuneBuff)buff))
						{
						immuneBuffList.Remove((ImmuneBuff)buff);
					}
				}
                else if (buff.model.buffType == Horizon.Model.BuffType.Shield)
				{
					if (shieldBuffList.Contains((ShieldBuff)buff))
						{
						shieldBuffList.Remove((ShieldBuff)buff);
						}
				}
            }

            _removeBuffList.Clear();

			// Ticks in the order attribute, halo, state, immune, shield; removals requested during
			// these ticks wait for the next call.
			for (int i = 0; i < attributeBuffList.Count; ++i)
			{
				attributeBuffList[i].OnUpdate(deltaTime);
			}

			for (int i = 0; i < haloBuffList.Count; ++i)
			{
				haloBuffList[i].OnUpdate(deltaTime);
			}

			for (int i = 0; i < stateBuffList.Count; ++i)
			{
				stateBuffList[i].OnUpdate(deltaTime);
			}

            for (int i = 0; i < immuneBuffList.Count; ++i)
            {
                immuneBuffList[i].OnUpdate(deltaTime);
            }

            for (int i = 0; i < shieldBuffList.Count; ++i)
            {
                shieldBuffList[i].OnUpdate(deltaTime);
            }
		}
    }

}
