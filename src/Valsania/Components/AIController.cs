/*
 * Runs a character's AI. OnInit binds the entity and its CharacterController, then loads a
 * behaviour-tree prefab from the resource manager or Resources, registers it, instantiates it
 * under the entity and enables it. StartAI and StopAI switch that tree on and off, and do nothing
 * if no tree loaded. OnUpdate counts fightIntervel down while the entity is not casting, and
 * MoveTo turns and moves the entity one step toward a point.
 */
using UnityEngine;
using System;
using BehaviorDesigner.Runtime;

namespace Valsania.Components
{
	public class AIController
	{
		public static int fightAIType = 1;
		public static int youdangAIType;
		public static int xunluoAIType = 2;
		public static int leaveFightAIType = 3;
		public static int deadAIType = 4;

		public Entity.CharacterEntity entity;
		public float fightIntervel = 0.5f;
		public Vector3 originalFightPosition;
		public Entity.CharacterEntity attacker;

		public int AIType;
		private CharacterController _characterController;
		private BehaviorTree _hehaviour;
		private Entity.CharacterEntity _nearestTarget;

		public void OnInit (Entity.CharacterEntity entity, string aiFile)
		{
			this.entity = entity;
			_characterController = entity.go.GetComponent<CharacterController> ();
			UnityEngine.Object aiAsset = Main.GetResourceManager ().GetAsset (aiFile);
			if (aiAsset == null) {
				// Fallback load when the resource manager has no asset under aiFile.
				aiAsset = Resources.Load (aiFile, typeof(GameObject));
			}
			if (aiAsset != null) 
			{
                Main.GetResourceManager().AddAsset(aiFile, aiAsset);
				GameObject aiGo = GameObject.Instantiate (aiAsset) as GameObject;
				_hehaviour = aiGo.GetComponent<BehaviorTree> ();
				// Parenting under the entity means the tree object is destroyed along with it.
				_hehaviour.transform.parent = this.entity.transform;
				_hehaviour.mBaseEntity = entity;
				_hehaviour.EnableBehavior ();
			} else
			{
				Debug.LogError ("ai asset is null : " + aiFile);
			}
		}
		
		public void OnUpdate (float deltaTime)
		{
			// The countdown pauses during SkillState and stops once the value reaches zero or
			// below.
			if (entity.state != Entity.StateType.SkillState && fightIntervel > 0)
			{
				fightIntervel -= Time.deltaTime;
			}
		}
		

		public void SetAIType (int aiType)
		{
			AIType = aiType;
		}
		
		public void StartAI ()
		{
			if (_hehaviour != null)
			{
				_hehaviour.EnableBehavior ();
			}
		}
		
		public void StopAI ()
		{
			if (_hehaviour != null)
			{
				_hehaviour.DisableBehavior ();
			}
			
		}
		
		public void MoveTo (Vector3 targetPosition, float dt)
		{
			this.entity.PlayMoveAnimation ();
			Vector3 direction = targetPosition - this.entity.GetPosition(); 
			Vector3 directionNormaliaze = direction.normalized;
			// A point one unit ahead along the direction; lerping toward it with t = speed * dt
			// (clamped to 1) gives a probe point, e.g. speed 5, dt 0.02 gives t 0.1 and a probe
			// 0.1 units ahead.
			Vector3 rotationTargetPosition = this.entity.GetPosition() + directionNormaliaze;
			Vector3 skillMovePosition = Vector3.Lerp(this.entity.GetPosition(), rotationTargetPosition, this.entity.fightData.speed * dt);
			Horizon.PathFinding.Vector3 sp2 = Horizon.PathFinding.Vector3.Create();
			sp2.x = skillMovePosition.x;
			sp2.y = skillMovePosition.y;
			sp2.z = skillMovePosition.z;
			
			float height = Horizon.PathFinding.World.GetInstance().GetHeight(sp2);
			// The entity turns and moves only when the path-finding height at the probe point is
			// above -100; otherwise this call does neither.
			if (height > -100) {
				// The y component is dropped so the entity turns only around the vertical axis;
				// the rotation eases in at a factor of 10 * Time.deltaTime each call.
				Vector3 directionBack = new Vector3(directionNormaliaze.x, 0, directionNormaliaze.z);
				Quaternion targetRotation = Quaternion.LookRotation(directionBack);
				this.entity.go.transform.rotation = Quaternion.Lerp(this.entity.go.transform.rotation, targetRotation, 10 * Time.deltaTime);
				// SimpleMove takes a velocity in units per second, ignores its y and applies
				// gravity, so the speed is passed unscaled by dt.
				_characterController.SimpleMove (new Vector3 (directionNormaliaze.x, 0, directionNormaliaze.z) * this.entity.fightData.speed);

				sp2.Clear();
			}
			
		}
		

	}
}
