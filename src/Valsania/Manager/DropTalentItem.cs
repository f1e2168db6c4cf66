/*
 * Plain data holder pairing a dropped talent's type with its level.
 */
using UnityEngine;

namespace Valsania.Manager
{
    public class DropTalentItem
    {
        public int talentType;
        public int talentLevel;
    }
}
