/*
 * Holds per-character settings on a Unity component, such as skill lists, sockets and hit flags.
 * In the editor it also draws a marker at the progress height.
 */
using System.Collections.Generic;
using UnityEngine;
using Valsania.Entity;

namespace Horizon.Model
{
	public class CharacterResource : MonoBehaviour
	{
		public string aiFile;
		public int deadSkill;
		public float progressHeight = 0.0f;
		public int jingshi = 0;
		public bool isBlock;
		public bool isBlockFront;
		public int blockSkillId;
		public float effectScale = 1f;
		public float missTime = 1f;
		public float enemy_duration = -1f;
		public EnemyType enemyType;
		public CharacterType characterType;
		public List<int> normalSkillList = new List<int>();
		public List<int> skillList = new List<int>();
		public List<GameObject> socketList = new List<GameObject>();
		public bool enemyCanBeiXunhua = true;
		public bool canBeHitback = true;
		public bool canBeAttach = true;
		public bool canBeAttack = true;

		public bool isDebug = true;

		public void Start()
		{
		}

		/// <summary>
		/// When isDebug is on, draws a red sphere of radius 0.2 at the parent's position raised by
		/// progressHeight, then restores the earlier Gizmos color. It needs the object to have a
		/// parent.
		/// </summary>
		public void OnDrawGizmos()
		{
			if (!isDebug)
			{
				return;
			}
			var color = Gizmos.color;
			Gizmos.color = Color.red;
			Gizmos.DrawSphere(transform.parent.position + new Vector3(0, progressHeight, 0), 0.2f);
			Gizmos.color = color;
		}
	}
}
