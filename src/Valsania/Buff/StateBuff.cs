/*
 * Applies a state effect to the buff's target when the buff starts and undoes it when the buff is
 * destroyed, choosing the effect from the model's stateBuffType. Control puts the target in
 * ControlState and halts its animation until the end returns it to idle; the other types set or
 * clear flags on characterInfo. OnStart does nothing for a target already in DeadState, while
 * OnDestroy reverses by type with no state check and then calls base.OnDestroy.
 */
using UnityEngine;
using Horizon.Model;
using Valsania.Entity;

namespace Valsania.Buff
{
	public class StateBuff : BaseBuff
	{
		private BaseStageEntity _animationEffectEntity;
		private StateType _state;

		public override void OnStart ()
		{
			base.OnStart ();
			if (target.state == StateType.DeadState) {
				return;
			}
			// The same cast and type test are repeated in OnDestroy, so start and end always
			// select matching branches.
			StateBuffModel stateBuffModel = model as StateBuffModel;
			if (stateBuffModel.stateBuffType == StateBuffType.Control) {
				ControlStart (stateBuffModel);
			} else if (stateBuffModel.stateBuffType == StateBuffType.Silence) {
				SilenceStart (stateBuffModel);
			}else if (stateBuffModel.stateBuffType == StateBuffType.DamageAddBlood) {
				target.characterInfo.damageChangeToBlood = true;
			} else if (stateBuffModel.stateBuffType == StateBuffType.Curse) {
				target.characterInfo.curse = true;
            } else if (stateBuffModel.stateBuffType == StateBuffType.BreakDun) {
                // Breaking only affects targets whose character type is dun; any other target is
                // left unchanged, and OnDestroy applies the same test before clearing the flag.
                if(target.characterResource.characterType == CharacterType.dun)
                {
                    Debug.LogError("podun : " + target.gameObject.name);

                    target.characterInfo.breakDun = true;
                    // A dun that is casting when broken has its current skill cut off at once.
                    if(target.state == StateType.SkillState)
                    {
                        target.StopCurrentSkill();
                    }
                }
            }else if(stateBuffModel.stateBuffType == StateBuffType.ImmuneBack) {
                target.characterInfo.immuneBack = true;
            }
		}

		public override void OnDestroy ()
		{
			StateBuffModel stateBuffModel = model as StateBuffModel;
			// Each branch here reverses the matching branch in OnStart.
			if (stateBuffModel.stateBuffType == StateBuffType.Control) {
				ControlEnd ();
			} else if (stateBuffModel.stateBuffType == StateBuffType.Silence) {
				SilenceEnd ();
			}else if (stateBuffModel.stateBuffType == StateBuffType.DamageAddBlood) {
				target.characterInfo.damageChangeToBlood = false;
			} else if (stateBuffModel.stateBuffType == StateBuffType.Curse) {
				target.characterInfo.curse = false;
            } else if (stateBuffModel.stateBuffType == StateBuffType.BreakDun) {
                if(target.characterResource.characterType == CharacterType.dun)
                {
                    target.characterInfo.breakDun = false;
                }
            } else if (stateBuffModel.stateBuffType == StateBuffType.ImmuneBack) {
                target.characterInfo.immuneBack = false;
            }
			base.OnDestroy ();
		}
		
		private void ControlStart (StateBuffModel stateBuffModel)
		{
			// A casting target has its skill stopped first and Idle is recorded; any other target
			// records the state it was in.
			if (target.state == StateType.SkillState) {
				target.skillController.StopCurrentSkill ();
				_state = StateType.IdleState;
			} else {
				_state = target.state;
			}
			// The state is switched before the animation is halted, so the target is in
			// ControlState by the time its animation stops.
			target.state = StateType.ControlState;
			target.StopAnimationWithoutIsStop ();

		}

		private void ControlEnd ()
		{
			// A target that died while controlled keeps DeadState and its halted animation.
			if (target.state == StateType.DeadState) {
				return;
			}
				// Animation is restarted before the state is forced to Idle and the idle animation
				// is played.
				target.StartAnimationWitoutIsStop ();
				target.state = StateType.IdleState;
			    target.PlayIdleAnimation (true);
			
		}

		private void SilenceStart (StateBuffModel stateBuffModel)
		{
			target.characterInfo.silence = true;
		}

		private void SilenceEnd ()
		{
			target.characterInfo.silence = false;
		}
	}

}
