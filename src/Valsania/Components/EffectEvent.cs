/*
 * Spawns a pooled effect attached to one of the entity's sockets, gated by the model's
 * orientationType against the sprite's flipX.
 */
using Valsania.Entity;
using Horizon.Model;
using UnityEngine;

namespace Valsania.Components
{
	public class EffectEvent : BaseSAEvent
	{
		public EffectEvent()
		{
			skillEventType = SkillEventType.Effect;
		}
		
		public override void OnEventStart()
		{
			base.OnEventStart();
			
			var curModel = (EffectSkillEventModel) model;

			//经常固定播放方向的，直接配置为0
			if (curModel.orientationType == 0)
			{
				PlayEffect(curModel);
			}
			//效果方向为正
			else if(curModel.orientationType == 1)
			{
				// Type 1 plays only when flipX is true, type 2 only when it is false; any other
				// value plays nothing.
				if (_entity.spriteRenderer.flipX)
				{
					PlayEffect(curModel);
				}
			}
			//效果方向为反
			else if (curModel.orientationType == 2)
			{
				if (!_entity.spriteRenderer.flipX)
				{
					PlayEffect(curModel);
				}
			}
		}
		
		private void PlayEffect(EffectSkillEventModel effectModel)
		{
			EffectModel data = EffectModelPool.GetInstance().Pop();
			data.path = effectModel.effectName;
			data.play = true;
			data.push = true;
			
			data.isOnSocket = true;
			data.target = _entity.socketList[effectModel.socket].transform;
			// Lifetime is fixed at 10, whatever the model holds.
			data.duration = 10;
			data.id = Main.GetEntityManager().CreateID();
			
			var entity = Main.GetEntityManager().OnSpawn<EffectEntity>(data);
			// Also placed directly at the socket's current world position right after spawning.
			entity.transform.position = _entity.socketList[effectModel.socket].transform.position;
		}
	}
}
