/*
 * Casts a chain lightning that hops from the caster through a set of targets one at a time.
 * OnEventStart builds _targets in one of three ways. For enemy targets it searches by
 * findTargetWay within the model radius. Otherwise it takes the player alone when containPlayer is
 * set, or every self-team member in range except crystal and call entities. FindTarget then runs
 * on Main. Each round it attacks the next target and waits attackIntervel plus any stop time,
 * until the list is empty. Each bolt is spawned on the previous hop's character, so the chain
 * links caster to first target, first to second, and so on.
 */
using System.Collections;
using System.Collections.Generic;
using Valsania.Entity;
using Horizon.Model;
using UnityEngine;

namespace Valsania.Components
{
	public class LightingEvent : BaseSAEvent
	{
		private List<CharacterEntity> _targets;

		private CharacterEntity _currentCharacter;
		
		private bool _isFirstTime = true;
		
		public LightingEvent()
		{
			skillEventType = SkillEventType.Lighting;
		}

		public override void OnEventStart()
		{
			// Reset on each start so the first bolt again leaves from the model's configured
			// socket.
			_isFirstTime = true;

			base.OnEventStart();

			var curModel = (LightingSkillEventModel) model;
			if (curModel.targetType == TargetType.self)
			{
				// A self target starts no chain and leaves _targets as it was.
				return;
			}
			else if (curModel.targetType == TargetType.enemy)
			{
				switch (curModel.findTargetWay)
				{
					case FindTargetWay.none:
						_targets = Main.GetEntityManager().GetTargets(_entity, curModel.radius);
						break;
					case FindTargetWay.nearest:
						_targets = Main.GetEntityManager().GetNearestTargets(_entity, curModel.radius, curModel.targetNumber);
						break;
					case FindTargetWay.minangle:
						_targets = Main.GetEntityManager().GetMinAngleTargets(_entity, curModel.radius, curModel.targetNumber);
						break;
					case FindTargetWay.nearestToShuijing:
						_targets = Main.GetEntityManager().GetNearestTargets(Main.GetSelfTeamManager().shuijingEntity, curModel.radius, curModel.targetNumber);
						break;
				}
			}
			else
			{
				_targets = new List<CharacterEntity>();
				if (curModel.containPlayer)
				{
					if (Main.GetEntityManager().playerEntity != null && Main.GetEntityManager().playerEntity.fightData.hp > 0)
					{
						// Compares squared distances, so a radius of 3 admits anything with
						// squared distance below 9.
						if ((Main.GetEntityManager().playerEntity.GetPosition() - _entity.GetPosition()).sqrMagnitude < curModel.radius * curModel.radius)
						{
							_targets.Add(Main.GetEntityManager().playerEntity);
						}
					}
				}
				else
				{
					for (int i = 0; i < Main.GetSelfTeamManager().teamList.Count; i++)
					{
						var entity = Main.GetSelfTeamManager().teamList[i];
						// Crystals, call entities and members without a GameObject are never chain
						// targets.
						if (entity is CrystalEntity || entity is CallEntity || entity.go == null)
						{
							continue;
						}

						if ((entity.GetPosition() - _entity.GetPosition()).sqrMagnitude < curModel.radius * curModel.radius)
						{
							_targets.Add(entity);
						}
					}
				}
			}

			// The first bolt leaves from the caster.
			_currentCharacter = _entity;
			
			Main.GetInstance().StartCoroutine(FindTarget());
		}
		
		private IEnumerator FindTarget()
		{
			while (_targets.Count > 0)
			{
				var lightModel = (LightingSkillEventModel) model;
				switch (lightModel.lightOrderType)
				{
					case LightOrderType.UpAndDown:
						FindTargetUpAndDown();
						break;
					case LightOrderType.DownAndUp:
						break;
					case LightOrderType.LeftAndRight:
						break;
					case LightOrderType.RightAndLeft:
						break;
					case LightOrderType.Random:
						break;
				}

				yield return new WaitForSeconds(lightModel.attackIntervel);
				while (_entity.isStop)
				{
					yield return 0;
				}
			}
		}

		/// <summary>
		/// Picks the target with the highest y, attacks it, removes it and makes it the next
		/// source. The start value is -10000, so any target above that counts. With targets at y 2
		/// and 1, the one at 2 is hit first; equal y keeps the earlier one because the comparison
		/// is strict.
		/// </summary>
		private void FindTargetUpAndDown()
		{
			float y = -10000f;
			CharacterEntity target = null;
			for (int i = 0; i < _targets.Count; i++)
			{
				if (_targets[i].GetPosition().y > y)
				{
					y = _targets[i].GetPosition().y;
					target = _targets[i];
				}
			}
			
			if (target != null)
			{
				// Attack runs before _currentCharacter changes, so this bolt is spawned on the
				// previous hop.
				Attack(target);

				_targets.Remove(target);
				_currentCharacter = target;
			}
		}

		private void Attack(CharacterEntity target)
		{
			var lightModel = (LightingSkillEventModel) model;
			
			// Only the first bolt uses the configured socket; later hops leave from the previous
			// target's BosomSocket.
			if (_isFirstTime)
			{
				_isFirstTime = false;
				PlayEffect(lightModel.effect, lightModel.socket, lightModel.effectDuration, target);
			}
			else
			{
				PlayEffect(lightModel.effect, SocketID.BosomSocket, lightModel.effectDuration, target);
			}
			
			for (int j = 0; j < lightModel.hitBuffList.Count; j++)
			{
				// Each buff rolls on its own: a rate of 30 applies when the 0-100 roll falls below
				// 30, about 30% of the time.
				float probability = UnityEngine.Random.Range(0, 100f);
				if (probability < lightModel.hitBuffList[j].rate)
				{
					target.AddBuff(lightModel.hitBuffList[j].buffID, _entity);
				}
			}	
		}

		private void PlayEffect(string path, int socket, float effectDuration, CharacterEntity target)
		{
			var lightModel = (LightingSkillEventModel) model;
			
			// An empty path spawns no bolt and therefore no beat effect, since that is started
			// from the load callback.
			if (path != string.Empty)
			{
				EffectModel effectModel = new EffectModel();
				effectModel.id = Main.GetEntityManager().CreateID();
				effectModel.path = path;
				effectModel.duration = 1f;
				effectModel.play = true;
				effectModel.isOnSocket = true;
				//设置一下LightningBoltAnimationScript， 让他的起点和终点都与角色相连，然后再去显示特效
				effectModel.loadFinishCallback = obj =>
				{
					// Runs after the effect loads. The bolt starts at its own transform, which is
					// parented on the source socket.
					classUVChainLightning lightningBoltAnimationScript = ((GameObject)obj).GetComponent<classUVChainLightning>();
					//也可能不是起始位置相连，预留一下设置
					lightningBoltAnimationScript.start = lightningBoltAnimationScript.transform;
					// The bolt always ends at the target's BosomSocket, whatever beatEffectSocket
					// is.
					lightningBoltAnimationScript.target = target.socketList[SocketID.BosomSocket].transform;

					// Started only from the callback, so the hit effect is timed from load, not
					// from spawn.
					Main.GetInstance().StartCoroutine(PlayBeatenEffectCor(lightModel, target.socketList[lightModel.beatEffectSocket].transform));
				};
				var entity = Main.GetEntityManager().OnSpawn<EffectEntity>(effectModel);
				// Attached to the source character's socket with a z offset of -0.5.
				entity.transform.parent = _currentCharacter.socketList[socket].transform;
				entity.transform.localPosition = new Vector3(0, 0, -0.5f);
			}
		}

		private IEnumerator PlayBeatenEffectCor(LightingSkillEventModel lightModel, Transform socket)
		{
			// Delay of 0.1s between the bolt loading and the hit effect.
			yield return new WaitForSeconds(0.1f);
			
			//播放bosom特效
			if (lightModel.beatEffect != string.Empty)
			{
				EffectModel effectModel = new EffectModel();
				effectModel.id = Main.GetEntityManager().CreateID();
				effectModel.path = lightModel.beatEffect;
				effectModel.duration = 1f;
				effectModel.play = true;
				effectModel.push = true;
				effectModel.isOnSocket = true;
				var e = Main.GetEntityManager().OnSpawn<EffectEntity>(effectModel);
				e.transform.parent = socket;
				// Sits exactly on the hit socket.
				e.transform.localPosition = Vector3.zero;
			}
		}
	}
}
