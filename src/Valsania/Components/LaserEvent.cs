/*
 * Spawns a laser entity at the configured socket's world position, giving it the whole laser event
 * model and this entity as owner.
 */
using Valsania.Entity;
using Horizon.Model;
using UnityEngine;

namespace Valsania.Components
{
	public class LaserEvent : BaseSAEvent
	{
		public LaserEvent()
		{
			skillEventType = SkillEventType.Laser;
		}
		
		public override void OnEventStart()
		{
			base.OnEventStart();

			LaserSkillEventModel curModel = (LaserSkillEventModel) model;
			
			Vector3 sourcePos = _entity.socketList[curModel.socketId].transform.position;
			
			LaserEntityModel data = new LaserEntityModel();
			data.id = Main.GetEntityManager().CreateID();
			data.position = sourcePos;
			data.path = curModel.laserName;
			data.laserSkillEventModel = curModel;
			data.owner = _entity;

			var entity = Main.GetEntityManager().OnSpawn<LaserEntity>(data);
		}
	}
}
