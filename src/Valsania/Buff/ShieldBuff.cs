/*
 * Gives a character a shield with its own HP pool, set on start from the model as a flat value or
 * as a percent of max HP; Attack drains the pool and destroys the buff once it reaches zero.
 */
using UnityEngine;
using Horizon.Model;

namespace Valsania.Buff
{
	/// <summary>
	/// Shield buff.
	/// 带血条buff
	/// </summary>
	public class ShieldBuff : BaseBuff
	{
		public int addCount;

		public long hp;
		
		public ShieldBuff ()
		{
		}

		public override void OnStart ()
		{
			base.OnStart ();
			ShieldBuffModel m = (ShieldBuffModel)model;
			
			hp = 0;

			AddHP(m.hp);
			
			addCount = 0;
		}

		public void AddHP(float deltaHP)
		{
			ShieldBuffModel m = (ShieldBuffModel)model;
			if(m.isPrecent)
			{
				// The percent is cast to int first, so maxHP 800 with 25.5 gives 800*25/100 = 200.
				hp += target.fightData.maxHP * (int)deltaHP / 100;
			}
			else {
				hp += (long)deltaHP;
			}
		}
		
		public bool IsReboundDamage()
		{
			ShieldBuffModel m = (ShieldBuffModel)model;
			return m.isReboundDamage;
		}

		public bool Attack(int damage)
		{
			hp -= damage;
			if(hp <= 0)
			{
				// Returns true when the shield is used up.
				OnDestroy();
				return true;
			}
			return false;
		}
	}
}
