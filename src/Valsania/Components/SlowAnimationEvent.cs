/*
 * Temporarily sets the caster's animation speed to the model's speed. It saves the previous speed
 * and restores it after duration seconds, once the caster is no longer stopped.
 */
using Valsania.Manager;
using Horizon.Model;
using System.Collections;
using UnityEngine;

namespace Valsania.Components
{
    public class SlowAnimationEvent : BaseSAEvent
    {
        private float _speed;

        public SlowAnimationEvent()
        {
            skillEventType = SkillEventType.SlowAnimation;
        }

        public override void OnEventStart()
        {
            SlowAnimationSkillEventModel slowAnimationModel = model as SlowAnimationSkillEventModel;
            _speed = _entity.stateController.GetSpeed();
            _entity.stateController.SetSpeed(slowAnimationModel.speed);
            _entity.StartCoroutine(RecoverSpeed());
        }

        private IEnumerator RecoverSpeed()
        {
            SlowAnimationSkillEventModel slowAnimationModel = model as SlowAnimationSkillEventModel;
            yield return new WaitForSeconds(slowAnimationModel.duration);
            // Restoring is held back frame by frame while the caster is stopped, so a stop cannot
            // be undone by the speed reset.
            while (_entity.isStop)
            {
                yield return 0;
            }
            _entity.stateController.SetSpeed(_speed);
        }
    }
}
