/*
 * Plain data model for an area-of-effect entity: its skill event, owning character, target, skill
 * object and the transform it attaches to.
 */
using UnityEngine;
using Valsania.Entity;
using Valsania.Components;
using Horizon.Model;

namespace Valsania.Entity
{
    public class AOEEntityModel : EntityModel
    {
        public AOESkillEventModel aoeSkillEventModel;
        public CharacterEntity owner;
        public Transform attachingObject;
        public CharacterEntity target;

        public SkillObject skillObject;
    }
}
