/*
 * A missile skill's event data, together with its owning character, attachment transform and
 * target character.
 */
using UnityEngine;
using Valsania.Components;
using Horizon.Model;

namespace Valsania.Entity
{
    public class MissileEntityModel : EntityModel
    {
        public MissileSkillEventModel missileSkillEventModel;
        public CharacterEntity owner;
        public Transform attachingObject;
        public CharacterEntity target;
    }

}
