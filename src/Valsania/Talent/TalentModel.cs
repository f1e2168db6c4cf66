/*
 * Carries the argument array passed to every talent's Deal; several of them cast element 0 to
 * CharacterEntity.
 */
using Valsania.Entity;
using Valsania.Manager;
using UnityEngine;

namespace Valsania.Talent
{
    public class TalentModel
    {
        public object[] data;
    }
}
