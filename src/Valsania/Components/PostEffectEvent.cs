/*
 * For motion-blur models, enables the main camera's MotionBlurEffects to follow the caster. It
 * then freezes every other entity's animation and starts a coroutine that later resumes them.
 * Other post types do nothing.
 */
using Valsania.Manager;
using Horizon.Model;
using System.Collections;
using UnityEngine;

namespace Valsania.Components
{
    public class PostEffectEvent : BaseSAEvent
    {
        public PostEffectEvent()
        {
            skillEventType = SkillEventType.PostEffect;
        }

        public override void OnEventStart()
        {
            base.OnEventStart();
            PostEffectSkillEventModel postEffectModel = model as PostEffectSkillEventModel;
            if(postEffectModel.postType == PostType.motionBlur)
            {
                MotionBlurEffects motionBlurEffects = Camera.main.GetComponent<MotionBlurEffects>();
                motionBlurEffects.ob = _entity.go.transform;
                motionBlurEffects.duration = postEffectModel.motionBlurDuration;
                motionBlurEffects.enabled = true;
                Main.GetEntityManager().StopOthersAnimationWithoutEntity(_entity);
                // The coroutine runs on the Main instance rather than on the caster.
                Main.GetInstance().StartCoroutine(StartAnimationCor(motionBlurEffects.duration));
            }
        }

        /// <summary>
        /// Others resume only after two phases: a WaitForSeconds of duration, then another duration
        /// counted only on frames when the game is not paused. For example, 0.5 s gives 0.5 s of
        /// waiting plus 0.5 s of unpaused time.
        /// </summary>
        private IEnumerator StartAnimationCor(float duration)
        {
            float tick = 0;
            yield return new WaitForSeconds(duration);
            while(tick < duration)
            {
                if(Main.GetGameManager().isPause)
                {
                    yield return null;
                }
                else
                {
                    tick += Time.deltaTime;
                    yield return null;
                }
            }
            Main.GetEntityManager().StartOthersAnimationWithoutEntity(_entity);
        }
    }
}
