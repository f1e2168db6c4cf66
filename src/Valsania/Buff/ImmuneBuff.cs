/*
 * Grants a character immunity of one type by raising the matching counter on its character info
 * when the buff starts, and lowering the same counter when it ends. Counters let overlapping
 * immunities of one type nest: two Control buffs give 2, and after one ends the counter is still
 * 1. An immune type not listed here leaves every counter unchanged.
 */
using UnityEngine;
using Horizon.Model;

namespace Valsania.Buff
{
	/// <summary>
	/// Immune buff.
	/// 免疫buff
	/// </summary>
	public class ImmuneBuff : BaseBuff
	{
		public ImmuneBuff ()
		{
		}

		public override void OnStart ()
		{
			// The base start runs first, so the effect is spawned before the counter changes.
			base.OnStart ();
			ImmuneBuffModel m = (ImmuneBuffModel)model;
			if(m.immuneType == ImmuneType.Control)
			{
				target.characterInfo.immuneControlIndex++;
			}
			else if(m.immuneType == ImmuneType.Beaten)
			{
				target.characterInfo.immuneBeatenIndex++;
			}
			else if(m.immuneType == ImmuneType.Damage)
			{
				target.characterInfo.immuneDamageIndex++;
			}
			else if(m.immuneType == ImmuneType.Debuff)
			{
				target.characterInfo.immuneDebuffIndex++;
			}
			else if(m.immuneType == ImmuneType.Wuxing)
			{
				target.characterInfo.immuneWuxingIndex++;
			}
			else if(m.immuneType == ImmuneType.Silence)
			{
				target.characterInfo.immuneSilenceIndex++;
			}
            else if (m.immuneType == ImmuneType.Curse)
            {
                target.characterInfo.immuneCurseIndex++;
            }
		}

		public override void OnDestroy ()
		{
            // Decrements before base.OnDestroy, so the counter is already lowered when the end
            // buffs are added to the target.
            ImmuneBuffModel m = (ImmuneBuffModel)model;
            if (m.immuneType == ImmuneType.Control)
            {
                target.characterInfo.immuneControlIndex--;
            }
            else if (m.immuneType == ImmuneType.Beaten)
            {
                target.characterInfo.immuneBeatenIndex--;
            }
            else if (m.immuneType == ImmuneType.Damage)
            {
                target.characterInfo.immuneDamageIndex--;
            }
            else if (m.immuneType == ImmuneType.Debuff)
            {
                target.characterInfo.immuneDebuffIndex--;
            }
            else if (m.immuneType == ImmuneType.Wuxing)
            {
                target.characterInfo.immuneWuxingIndex--;
            }
            else if (m.immuneType == ImmuneType.Silence)
            {
                target.characterInfo.immuneSilenceIndex--;
            }
            else if (m.immuneType == ImmuneType.Curse)
            {
                target.characterInfo.immuneCurseIndex--;
            }
			base.OnDestroy ();
		}
	}
}
