/*
 * Extends BaseBuffModel with timing and stacking fields for a buff that changes one attribute.
 * buffItemList is a single AttributeBuffItem, created with the model so it is never null after
 * construction.
 */
using UnityEngine;

namespace Horizon.Model
{
    public class AttributeBuffModel : BaseBuffModel
    {
        public float interval;
        public bool positive;
        public BuffAddType buffAddType;
        public int max;
        public AttributeBuffItem buffItemList = new AttributeBuffItem();
        public AttributeBuffModel()
        {
        }
        
    }

    public class AttributeBuffItem
    {
        public AttributeType attributeType;
        public int value;
        public bool recover;//结束 回到之前的值
        public bool once;//一次 还是 没间隔时间 一直添加
        public bool isAdd;//设置和添加的区别
        public AttributeBuffItem()
        {
        }
    }
}
