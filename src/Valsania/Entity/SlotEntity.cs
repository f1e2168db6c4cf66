/*
 * Manages one guard slot, identified by index, that can hold one of several guard types, spawning
 * each type once and caching it for later switches. OnEnable resets the slot and adds it to the
 * self team manager's slot list. TurnTo either swaps in a cached guard (TurnToCor) or despawns the
 * current one and creates the new type (CreateGuardCor), in both cases after a switch effect and a
 * 0.8 second delay. Update periodically heals the cached guards that are not current, and
 * GuardDead or ClearCurrentEntity drops the current type from the slot.
 */
using UnityEngine;
using System.Collections.Generic;
using Valsania.Manager;

namespace Valsania.Entity
{
	public class SlotEntity : MonoBehaviour
	{
		public int index;

		public GameObject originalObject;

		/// <summary>
		/// Shared by every slot: the guard types spawned so far, without duplicates.
		/// </summary>
		public static List<int> loadedGuardList = new List<int> ();

		public List<int> guardTypeList = new List<int> ();

        public int currentGuardIndex = -1;

        /// <summary>
        /// Spawned guards keyed by type. Entries persist after a despawn and are removed only by
        /// ClearCurrentEntity or OnEnable.
        /// </summary>
        public Dictionary<int,CharacterEntity> guardEntityList = new Dictionary<int, CharacterEntity>();

		public CharacterEntity currentGuard;

        /// <summary>
        /// hp and maxhp of the last guard despawned by CreateGuardCor. TurnToCor restores them when
        /// no guard is active.
        /// </summary>
        public long hp;

        public long maxhp;

        private static float _delayTime = 0.8f;

        /// <summary>
        /// Seconds since the last heal tick. It resets to 0 once above 1, so the fraction past one
        /// second is dropped.
        /// </summary>
        private float _tick;

        public SlotEntity()
		{
		}

		public void OnEnable()
		{
            currentGuardIndex = -1;
            guardEntityList.Clear();
			originalObject.gameObject.SetActive (true);
			Main.GetSelfTeamManager ().slotList.Add (this);
		}

        public void Update()
        {
            _tick += Time.deltaTime;
            if (_tick > 1)
            {
                _tick = 0;
                for (int i = 0; i < guardTypeList.Count; i++)
                {
                    int type = guardTypeList[i];
                    if (guardEntityList.ContainsKey(type))
                    {
                        CharacterEntity entity = guardEntityList[type];
                        if (entity != null && entity != currentGuard)
                        {
                            // Heals by a fraction of the current hp, capped at maxHP. Example: hp
                            // 200 with selfCurvePercent 0.05 gains 10. The long cast truncates, so
                            // hp 10 gains 0, and a guard at 0 hp gains nothing.
                            entity.fightData.hp += (long)(entity.fightData.hp * MyGameManager.selfCurvePercent);
                            if (entity.fightData.hp > entity.fightData.maxHP)
                            {
                                entity.fightData.hp = entity.fightData.maxHP;
                            }
                        }
                    }
                }
            }
        }

        public void ShowSwitchPanel()
		{
			int c0 = 0;
			int c1 = 0;
			// Absent slots are sent as 0, and a list longer than two sends two zeros.
			if (guardTypeList.Count == 2) {
				c0 = guardTypeList [0];
				c1 = guardTypeList [1];
			} else if (guardTypeList.Count == 1) {
				c0 = guardTypeList [0];
			}

			Main.GetNotificationManager ().SendNotification ("OpenSwitchCareerViewAction", this, c0, c1, currentGuardIndex);
		}

        /// <summary>
        /// Removes the current type from guardTypeList, the cache and the shared list, which shifts
        /// later types down one index. The entity is not despawned here, and the index ends at -1
        /// whenever an entity was current.
        /// </summary>
        public void ClearCurrentEntity()
        {
            if (currentGuardIndex == -1)
            {
                return;
            }
            if (guardTypeList.Count > currentGuardIndex)
            {
                int type = guardTypeList[currentGuardIndex];
                guardTypeList.RemoveAt(currentGuardIndex);
                if (guardEntityList.ContainsKey(type))
                {
                    guardEntityList.Remove(type);
                }
                if (loadedGuardList.Contains(type))
                {
                    loadedGuardList.Remove(type);
                }
                currentGuard = null;
            }
            currentGuardIndex = -1;
        }

		/// <summary>
		/// Returns true only when a cached guard is being swapped in. It returns false when a new
		/// guard is being created or the type is not listed. originalObject is hidden in both found
		/// cases.
		/// </summary>
		public bool TurnTo(int type)
		{
			for (int i = 0; i < guardTypeList.Count; i++) 
			{
				if (guardTypeList [i] == type) {
                    currentGuardIndex = i;

                    if (guardEntityList.ContainsKey(type))
                    {
                        StartCoroutine(TurnToCor(type));
                        if (originalObject != null && originalObject.activeInHierarchy)
                        {
                            originalObject.SetActive(false);
                        }
                        return true;
                    }
                    else {
						StartCoroutine (CreateGuardCor ());
                        if (originalObject != null && originalObject.activeInHierarchy)
                        {
                            originalObject.SetActive(false);
                        }
                        return false;
					}
				}
			}
            return false;
		}

        /// <summary>
        /// Shows originalObject again and removes the dead guard's type from the slot.
        /// </summary>
        public void GuardDead()
        {
            originalObject.SetActive(true);
            ClearCurrentEntity();
        }

        /// <summary>
        /// Saves the outgoing guard's hp and maxhp into the slot before despawning it. When no
        /// guard is active, nothing is saved and CreateGuard runs directly after the delay.
        /// </summary>
        System.Collections.IEnumerator CreateGuardCor()
        {
            CreateSwitchCareerEffect();
            yield return new WaitForSeconds(_delayTime);

            while (currentGuard != null && currentGuard.isStop)
            {
                yield return 0;
            }

            if (currentGuard != null)
            {
                hp = currentGuard.fightData.hp;
                maxhp = currentGuard.fightData.maxHP;
                if (currentGuard.state == StateType.SkillState)
                {
                    currentGuard.skillController.StopCurrentSkill();
                }
                currentGuard.OnDeSpawn();
            }
            CreateGuard();
        }

        /// <summary>
        /// The current guard cannot be attacked during the delay.
        /// </summary>
        System.Collections.IEnumerator TurnToCor(int type)
        {
            CreateSwitchCareerEffect();
            if (currentGuard != null)
            {
                currentGuard.characterInfo.canBeAttack = false;
            }

            yield return new WaitForSeconds(_delayTime);

            // With no active guard, the cached guard gets the hp and maxhp last saved by
            // CreateGuardCor and is spawned directly.
            if (currentGuard == null)
            {
                currentGuard = guardEntityList[type];
                currentGuard.fightData.hp = hp;
                currentGuard.fightData.maxHP = maxhp;
                currentGuard.OnSpawn();
                ((GuardEntity)currentGuard).slotEntity = this;
                yield break;
            }

            while (currentGuard.isStop)
            {
                yield return 0;
            }

            if (currentGuard.state == StateType.SkillState)
            {
                currentGuard.skillController.StopCurrentSkill();
            }
            // Attackability is restored before the despawn, so the cached guard is not left
            // unattackable when it is swapped back in.
            currentGuard.characterInfo.canBeAttack = true;
            currentGuard.OnDeSpawn();

            // The incoming guard keeps the hp in its own fightData, which Update may have raised
            // while it was inactive.
            currentGuard = guardEntityList[type];
            currentGuard.OnSpawn();

            ((GuardEntity)currentGuard).slotEntity = this;
        }

        private void CreateSwitchCareerEffect()
        {
            EffectModel model = EffectModelPool.GetInstance().Pop();
            model.path = "Go/switchcareer/switchcareer";
            model.play = true;
            model.push = true;
            model.duration = 10;
            model.isOnSocket = true;
            model.id = Main.GetEntityManager().CreateID();
            model.position = transform.position;
            Main.GetEntityManager().OnSpawn<EffectEntity>(model);
        }

        /// <summary>
        /// Spawns a GuardEntity of the current type at the slot's position and links it back to
        /// this slot. It returns without spawning when the config is missing or its path is empty.
        /// Dictionary.Add throws on a type that is already cached; TurnTo starts creation only for
        /// uncached types.
        /// </summary>
        void CreateGuard()
		{
			CharacterInfoConfig config = CharacterInfoConfig.GetCharacterInfoConfig (guardTypeList[currentGuardIndex]);
			if (config == null || config.path == string.Empty)
				return;

			EntityModel model = new EntityModel ();
			model.id = Main.GetEntityManager ().CreateID ();
			model.position = transform.position;
			model.scale = new Vector3 (1, 1, 1);
			model.path = config.path;
			currentGuard = (CharacterEntity)Main.GetEntityManager ().OnSpawn<GuardEntity> (model);

            ((GuardEntity)currentGuard).index = index;
			((GuardEntity)currentGuard).slotEntity = this;

            currentGuard.type = config.type;

            guardEntityList.Add(guardTypeList[currentGuardIndex], currentGuard);

            if (!loadedGuardList.Contains(guardTypeList[currentGuardIndex]))
            {
                loadedGuardList.Add(guardTypeList[currentGuardIndex]);
            }
        }
	}
}
