/*
 * Skill event that picks one of the caster's nearest targets by the model's index. It then queues
 * every configured animation whose angle range contains the direction from caster to target. More
 * than one item can match, and each match is added.
 */
using Valsania.Entity;
using Horizon.Model;
using System.Collections.Generic;
using UnityEngine;

namespace Valsania.Components
{
    public class PlayAnimationByTargetPositionEvent : BaseSAEvent
    {
        public PlayAnimationByTargetPositionEvent()
        {
            skillEventType = SkillEventType.PlayAnimationByTargetPosition;
        }

        public override void OnEventStart()
        {
            base.OnEventStart();
            PlayAnimationByTargetPositionEventModel model = this.model as PlayAnimationByTargetPositionEventModel;
            if(model.itemList.Count == 0)
            {
                return;
            }
            // If the first item's animation name contains this substring, the caster returns to
            // idle instead of aiming.
            if(model.itemList[0].animation.Contains("daiji"))
            {
                _entity.PlayIdleAnimation(true);
                return;
            }
            // It asks for index + 1 nearest targets within the field of view, so that list[index]
            // exists when enough targets are around.
            List<CharacterEntity> list = Main.GetEntityManager().GetNearestTargets(_entity, _entity.fieldOfView, model.index + 1, false);
            if (list == null || list.Count == 0)
            {
                return;
            }

            CharacterEntity target = null;
            int index = model.index;
            // When fewer targets came back, the index wraps around the list. For example, index 5
            // with 2 targets steps 5→3→1 and picks list[1].
            while (index >= 0)
            {
                if (list.Count > index)
                {
                    target = list[index];
                    break;
                }
                index -= list.Count;
            }

            if (target == null)
            {
                return;
            }

            for (int i = 0; i < model.itemList.Count; i++)
            {
                float minangle = model.itemList[i].angleMin;
                float maxangle = model.itemList[i].angleMax;
                Vector3 direction = target.GetPosition() - _entity.GetPosition();
                // Vector3.Angle against +x is unsigned (0 to 180). The sign comes from the y
                // component below.
                float tempAngle = Vector3.Angle(new Vector3(1, 0, 0), direction);

                // A target level with the caster (y exactly 0) matches no item.
                if (direction.y > 0)
                {
                    if (tempAngle > minangle && tempAngle < maxangle)
                    {
                        _entity.AddAnimation(model.itemList[i].animation, true);
                    }
                }
                else if (direction.y < 0)
                {
                    // Below the caster the angle is negated, so lower ranges are written in
                    // negative degrees. For example, a target 45° below-right is tested as -45.
                    if (-tempAngle > minangle && -tempAngle < maxangle)
                    {
                        _entity.AddAnimation(model.itemList[i].animation, true);
                    }
                }
            }
        }
    }
}
