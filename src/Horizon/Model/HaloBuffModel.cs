/*
 * Area buff definition: an interval, an area shape that defaults to a RoundShape, and items that
 * each pair a target type and target count with the buff ID to apply.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Horizon.Model
{
    public class HaloBuffModel : BaseBuffModel
    {
        public float interval;
        public BaseShapeInfo areaShapeInfo=new RoundShape();
        public List<HaloBuffItem> haloBuffItemList = new List<HaloBuffItem>();
        public HaloBuffModel()
        {
        }
    }

    public class HaloBuffItem
    {
       public TargetType targetType;
       public int targetNumber;
       public int buffID;
       public HaloBuffItem()
        {
        }
    }
}
