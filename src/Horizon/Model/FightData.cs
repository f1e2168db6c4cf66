/*
 * Holds a fighter's stats in an int array indexed by CharacterDataType and computes damage between
 * two characters. OnInit must run first, since it records the owner and allocates the array every
 * other method reads. Derived stats live in the same array: setAttr and addAttr change a stored
 * value, then SetAttr recomputes the one derived stat it feeds. refreshFightPerData recomputes all
 * of them at once. getAttr scales any stored value by rootParam, and Calculate uses it on both
 * sides to turn attack against defense into damage, with a random crit.
 */
using UnityEngine;
using Valsania.Entity;
using Valsania.Manager;

namespace Horizon.Model {
[System.Serializable]
public class FightData {
	/// <summary>
	/// Extra multiplier applied to every attribute read through getAttr; 0 leaves values unchanged.
	/// </summary>
	public float rootParam;
	public long hp = 100;
	public long maxHP;
	public float speed;
	public int[] fightData;
	public BaseEntity owner;
	public void OnInit (BaseEntity owner) {
		this.owner = owner;

		fightData = new int[(int)CharacterDataType.Length];
	}

	/// <summary>
	/// Copies hp, maxHP, rootParam and a fresh copy of the stat array. owner and speed stay at
	/// their defaults in the clone.
	/// </summary>
	public FightData Clone()
	{
		FightData target = new FightData();
		target.hp = hp;
		target.maxHP = maxHP;
		target.fightData = new int[(int)CharacterDataType.Length];
		for (int i = 0; i < (int)CharacterDataType.Length; ++i)
		{
			target.fightData[i] = this.fightData[i];
		}
		target.rootParam = this.rootParam;
		return target;
	}
		/// <summary>
		/// Magic owners compare stat 6 against the defender's stat 12; others compare stat 3
		/// against stat 9. Both are read through getAttr, so each side's rootParam applies.
		/// </summary>
		public int Calculate (CharacterEntity defender, float skillCof = 1f)
		{
		int damage = 0;
		FightData defdata = defender.fightData;
		if (owner.isMagic)
			{
				damage = getAttr(6) - defdata.getAttr(12);
			}
		else
			{
				damage = getAttr(3) - defdata.getAttr(9);
			}

		// Example: attack 50 against defense 20 with skillCof 1.5 gives 30 * 1.5 = 45; fractions
		// are dropped by the int cast.
		damage = (int)(damage * skillCof);

		// A hit never does less than 1, even when defense exceeds attack.
		if (damage <= 0)
			{
				damage = 1;
			}

			// Random.Range with ints excludes the upper bound, giving 0 to 99, so stat 15 acts as
			// a crit chance in percent. A value of 25 crits about one hit in four, doubling 45 to
			// 90.
			int randNum = UnityEngine.Random.Range(0, 100);
			if (randNum < getAttr(15))
			{
				damage *= 2;
				Crit(defender);
				EffectModel effectModel = EffectModelPool.GetInstance().Pop();
				effectModel.path = "Go/state_effect/crit/crit";
				effectModel.play = true;
				effectModel.push = true;
				effectModel.isOnSocket = true;
				// With fewer than three sockets, an error is logged and the effect attaches to the
				// second socket; otherwise it attaches to the third.
				if (defender.socketList.Count < 3)
				{
					Debug.LogError("defender socketlist < 2 : " + defender.name);
					effectModel.target = defender.socketList[1].transform;
				}
				else
				{
                    effectModel.target = defender.socketList[2].transform;
				}
				effectModel.duration = 10;
				effectModel.id = Main.GetEntityManager().CreateID();
				EffectEntity effect = Main.GetEntityManager().OnSpawn<EffectEntity>(effectModel);
				// The effect is placed 0.5 units above its target socket.
				effect.transform.position = effectModel.target.position + new Vector3(0, 0.5f, 0);
			}
			return damage;
	}

	/// <summary>
	/// Each derived stat is its addition value times (transformation + 100) / 100. Example:
	/// addition 200 with transformation 50 gives 200 * 1.5 = 300.
	/// </summary>
	public void refreshFightPerData() {
		fightData[(int)CharacterDataType.Movement_Speed_Percentage] = (int)(fightData[(int)CharacterDataType.Power_Addition] * ((fightData[(int)CharacterDataType.Power_Transformation] + 100) / 100.0f));
		fightData[(int)CharacterDataType.Intelligence_Basic_Result] = (int)(fightData[(int)CharacterDataType.Intelligence_Addition] * ((fightData[(int)CharacterDataType.Intelligence_Transformation] + 100) / 100.0f));
		fightData[(int)CharacterDataType.Inner_Power_Basic_Result] = (int)(fightData[(int)CharacterDataType.Inner_Power_Addition] * ((fightData[(int)CharacterDataType.Inner_Power_Transformation] + 100) / 100.0f));
		fightData[(int)CharacterDataType.AD] = (int)(fightData[(int)CharacterDataType.AD_Addition] * ((fightData[(int)CharacterDataType.AD_Transformation] + 100) / 100.0f));
		fightData[(int)CharacterDataType.AP] = (int)(fightData[(int)CharacterDataType.AP_Addition] * ((fightData[(int)CharacterDataType.AP_Transformation] + 100) / 100.0f));
		fightData[(int)CharacterDataType.StaminaValue] = (int)(fightData[(int)CharacterDataType.InnerPower] * ((fightData[(int)CharacterDataType.Stamina_Transformation] + 100) / 100.0f));
		// Speed is the scaled movement-speed percentage divided by 100, so 150 gives 1.5.
		speed = (int)getAttr((int)CharacterDataType.Movement_Speed_Percentage) / 100.0f;
	}

	/// <summary>
	/// Truncates toward zero: 40 with rootParam 0.25 gives 50, and 3 with rootParam 0.5 gives 4.
	/// </summary>
	public int getAttr (int index) {
		return (int)(fightData[index] * (1.0f + this.rootParam));
	}

		/// <summary>
		/// Returns the amount added, not the new total.
		/// </summary>
		public int addAttr(short idx, int value)
		{
            fightData[idx] += value;
		    SetAttr(idx);
			return value;

		}

		public int setAttr(short idx, int value)
		{
            fightData[idx] = value;
			SetAttr(idx);
			return value;
		}





	/// <summary>
	/// The numeric cases pick which single derived stat to recompute, using the same formula as
	/// refreshFightPerData. Any other index only refreshes speed.
	/// </summary>
	public void SetAttr (int idx) {
		switch (idx) {
			case 17:
			case 16:
				fightData[(int)CharacterDataType.Movement_Speed_Percentage] = (int)(fightData[(int)CharacterDataType.Power_Addition] * ((fightData[(int)CharacterDataType.Power_Transformation] + 100f) / 100.0f));
				break;
			case 4:
			case 5:
				fightData[(int)CharacterDataType.Intelligence_Basic_Result] = (int)(fightData[(int)CharacterDataType.Intelligence_Addition] * ((fightData[(int)CharacterDataType.Intelligence_Transformation] + 100) / 100.0f));
				break;
			case 10:
			case 11:
				fightData[(int)CharacterDataType.Inner_Power_Basic_Result] = (int)(fightData[(int)CharacterDataType.Inner_Power_Addition] * ((fightData[(int)CharacterDataType.Inner_Power_Transformation] + 100) / 100.0f));
				break;
			case 1:
			case 2:
				fightData[(int)CharacterDataType.AD] = (int)(fightData[(int)CharacterDataType.AD_Addition] * ((fightData[(int)CharacterDataType.AD_Transformation] + 100) / 100.0f));
				break;
			case 7:
			case 8:
				fightData[(int)CharacterDataType.AP] = (int)(fightData[(int)CharacterDataType.AP_Addition] * ((fightData[(int)CharacterDataType.AP_Transformation] + 100) / 100.0f));
				break;
			case 13:
			case 14:
				fightData[(int)CharacterDataType.StaminaValue] = (int)(fightData[(int)CharacterDataType.InnerPower] * ((fightData[(int)CharacterDataType.Stamina_Transformation] + 100) / 100.0f));
				break;
			default:
				break;
		}
		speed = (int)getAttr((int)CharacterDataType.Movement_Speed_Percentage) / 100.0f;
	}
	/// <summary>
	/// Crit talents are dealt only when the owner is not an enemy.
	/// </summary>
	void Crit(CharacterEntity defender)
	{
		if (!owner.isEnemy)
		{
			Main.GetTalentManager().Deal(TalentType.CritSlowTalent, defender);
			Main.GetTalentManager().Deal(TalentType.AddCritTalent, defender);
		}
	}
	}
}
