/*
 * Applies a configured attribute change to a character's fight data and undoes it when the buff
 * ends. AttributeBuff holds a list of AttributeItem objects. It fills that list when the base
 * start calls OnAdd, settles every unfinished item on add and then once per interval in OnUpdate,
 * and on destroy asks every item to reverse its value. Each item reads its buff's model for the
 * sign and the buff's target for HP and attributes, so attributeBuff and attributeBuffItem must be
 * set before the item's OnStart. HP, the MAX_MP branch and percent-of-max HP are handled directly,
 * other attribute types go through addAttr or setAttr, and speed is then rebuilt from attribute
 * 18.
 */
using UnityEngine;
using Horizon.Model;
using System.Collections.Generic;
using Valsania.Entity;
using Valsania.Buff;
using Valsania.Components;


namespace Valsania.Buff
{
	/// <summary>
	/// Attribute item.
	/// 单个属性buff
	/// </summary>
	public class AttributeItem
	{
		public AttributeBuff attributeBuff;
		public AttributeBuffItem attributeBuffItem;
		/// <summary>
		/// Set by Calculate on a once item so that later settles through the buff skip it; recover
		/// clears it again.
		/// </summary>
		public bool isFinish;

		/// <summary>
		/// Per-item copy of the configured value, so AddValue can double it without changing
		/// attributeBuffItem.value.
		/// </summary>
		public int itemValue;
		
		public AttributeItem ()
		{
		}

        public void OnStart()
        {
            itemValue = attributeBuffItem.value;
        }

		/// OnDeal属性buff结算属性值
        public void OnDeal()
        {
			// HP is read before Calculate so that SendMessage receives the value from before this
			// change.
			long lastHP = attributeBuff.target.fightData.hp;
			
			Calculate ();

			SendMessage (lastHP);
        }

        /// 结算单个属性buff的具体属性
        public void Calculate()
        {
            // A once item is marked finished before it is applied, so this call still takes effect
            // but the buff's later OnDeal passes skip it.
            if (attributeBuffItem.once)
            {
                isFinish = true;
            }
            AttributeBuffModel m = (AttributeBuffModel)attributeBuff.model;
            // The model's positive flag picks the sign: itemValue 30 gives +30 on a positive buff
            // and -30 otherwise.
            int temp = m.positive ? itemValue : -1 * itemValue;

			long lastHP = attributeBuff.target.fightData.hp;
			
			if (attributeBuffItem.attributeType == AttributeType.HP)
            {
                // A cursed target turns a positive flat HP change into a loss. MAX_HP_PER has no
                // such check.
                if (m.positive && attributeBuff.target.characterInfo.curse)
                {
                    temp *= -1;
                }
                long hp = lastHP + temp;
                // When isAdd is false the value replaces HP instead of adding to it. For example,
                // HP 100 with temp -30 gives 70 when adding, but -30 when setting, which then
                // leads to death.
                if (!attributeBuffItem.isAdd)
                {
                    hp = temp;
                }
                // HP is clamped to maxHP. At or below zero, the target gets Dead(), HP is stored as 0
                // and the method returns before the speed refresh. Exactly 0 also calls Dead().
                if (hp > attributeBuff.target.fightData.maxHP)
                {
                    hp = attributeBuff.target.fightData.maxHP;
                }
                else if (hp <= 0)
                {
                    hp = 0;
                    attributeBuff.target.Dead();
                    attributeBuff.target.fightData.hp = hp;
                    return;
                }
                attributeBuff.target.fightData.hp = hp;
            }
            else if (attributeBuffItem.attributeType == AttributeType.MAX_MP)
            {
                // This branch adds to or sets maxHP with no clamp and leaves current HP unchanged.
                long maxhp = attributeBuff.target.fightData.maxHP;
                long realHP = maxhp + temp;

                if (!attributeBuffItem.isAdd)
                {
                    realHP = temp;
                }
                attributeBuff.target.fightData.maxHP = realHP;
            }
            else if (attributeBuffItem.attributeType == AttributeType.MAX_HP_PER)
            {
				long hp = attributeBuff.target.fightData.maxHP;
				// Percent of max HP uses integer division: maxHP 500 and temp 10 add 50, and temp
				// -3 gives 500*-3/100 = -15.
				long realHP = lastHP + hp * temp / 100;
                if (!attributeBuffItem.isAdd)
                {
                    realHP = hp * temp / 100;
                }

                if (realHP > attributeBuff.target.fightData.maxHP)
                {
                    realHP = attributeBuff.target.fightData.maxHP;
                }
                else if (realHP <= 0)
                {
                    realHP = 0;
                    attributeBuff.target.Dead();
                    attributeBuff.target.fightData.hp = realHP;
                    return;
                }
                attributeBuff.target.fightData.hp = realHP;
            }
            else
            {
                // Any other attribute type is passed by its enum value, as a short id, to the
                // fight data's add or set method.
                if (attributeBuffItem.isAdd)
                {
                    attributeBuff.target.fightData.addAttr((short)attributeBuffItem.attributeType, temp);
                }
                else
                {
                    attributeBuff.target.fightData.setAttr((short)attributeBuffItem.attributeType, temp);
                }
            }
			// Speed is rebuilt from attribute 18 divided by 100, e.g. 150 gives 1.5, so a change
			// to that attribute takes effect here.
			attributeBuff.target.fightData.speed = attributeBuff.target.fightData.getAttr(18) / 100f;
        }
		
		/// 结算单个属性buff的UI
        public void SendMessage(long lastHP)
        {
			AttributeBuffModel m = (AttributeBuffModel)attributeBuff.model;
			
            // Only the two HP-changing types refresh the target's progress display.
            if (attributeBuffItem.attributeType == AttributeType.HP || attributeBuffItem.attributeType == AttributeType.MAX_HP_PER)
            {
				attributeBuff.target.ShowProgress();
            }
        }
		
		/// <summary>
		/// Reverses the item when the buff ends, but only if the config allows recovery. The sign
		/// is flipped relative to Calculate, so a positive 30 is taken back as -30.
		/// </summary>
		public void recover()
		{
		    if (attributeBuffItem.recover)
            {
                AttributeBuffModel m = (AttributeBuffModel)attributeBuff.model;
                int temp = m.positive ? -1 * itemValue : itemValue;
                if (attributeBuffItem.attributeType == AttributeType.HP)
                {
                    // HP is restored here without the maxHP clamp or the death check used in
                    // Calculate.
                    long hp = attributeBuff.target.fightData.hp;
                    long realHP = hp + temp;
                    if (!attributeBuffItem.isAdd)
                    {
                        realHP = temp;
                    }
                    attributeBuff.target.fightData.hp = realHP;
                }
                else if (attributeBuffItem.attributeType == AttributeType.MAX_MP)
                {
                    long hp = attributeBuff.target.fightData.maxHP;
                    long realHP = hp + temp;
                    if (!attributeBuffItem.isAdd)
                    {
                        realHP = temp;
                    }
                    attributeBuff.target.fightData.maxHP = realHP;
                }
                else if (attributeBuffItem.attributeType == AttributeType.MAX_HP_PER)
                {
					// Starts from current HP and clamps to maxHP; a result at or below zero is
					// stored as it is.
					long hp = attributeBuff.target.fightData.hp;
					long maxHp = attributeBuff.target.fightData.maxHP;
					long realHP = hp + maxHp * temp / 100;
                    if (!attributeBuffItem.isAdd)
                    {
                        realHP = maxHp * temp / 100;
                    }
                    if (realHP > attributeBuff.target.fightData.maxHP)
                    {
                        realHP = attributeBuff.target.fightData.maxHP;
                    }
                    attributeBuff.target.fightData.hp = realHP;
                }
                else
                {
					// Other attributes are always reversed with addAttr, including items that set
					// their value.
					attributeBuff.target.fightData.addAttr((short)attributeBuffItem.attributeType, temp);
                }
            }
			
			// Cleared whether or not recovery ran.
			isFinish = false;
			attributeBuff.target.fightData.speed = attributeBuff.target.fightData.getAttr(18) / 100f;
		}
	}
	
	/// <summary>
	/// 属性Buff
	/// </summary>
	public class AttributeBuff : BaseBuff 
	{
		/// <summary>
		/// Items for this buff. They are cleared in OnStart before the base start runs OnAdd, which
		/// appends the item, so a reused buff does not keep items from an earlier use.
		/// </summary>
		private List<AttributeItem> _attributeItemList = new List<AttributeItem>();

		public int addCount;
		
		/// <summary>
		/// Seconds since the last interval settle.
		/// </summary>
		private float _timeTemp;
		
		public AttributeBuff ()
		{
		}
		
		public override void OnStart ()
		{
			// Must come before base.OnStart, because base.OnStart calls OnAdd, which appends the
			// item. Clearing afterwards would leave the list empty.
			_attributeItemList.Clear ();
			base.OnStart ();

			// Reset after OnAdd has already settled once.
			addCount = 1;
			
			_timeTemp = 0;
		}

		/// <summary>
		/// Builds one item from the model's item config, initialises its value and settles it at
		/// once, so the effect lands on the frame the buff starts.
		/// </summary>
		public override void OnAdd()
		{
            base.OnAdd();
			AttributeBuffModel m = (AttributeBuffModel)model;
			
			AttributeItem item = new AttributeItem();
            item.attributeBuff = this;
            item.attributeBuffItem = m.buffItemList;
            item.OnStart();
            _attributeItemList.Add(item);
			
			OnDeal ();
        }
		
		public override void OnUpdate (float deltaTime)
		{
			// The base call advances the lifetime and may destroy the buff before this interval
			// check runs.
			base.OnUpdate (deltaTime);
			
			AttributeBuffModel m = (AttributeBuffModel)model;
			
			/// 持续和永恒时间buff不为0属性buff是没有duration的,一直会有interval的.所以判断buff持续时间是为0还是大于0
			if(m.interval == 0)
			{
				return;
			}
			
			_timeTemp += deltaTime;
			// The strict comparison and the reset to zero drop any leftover time. With interval 1
			// and 0.4 s steps, the item settles on the third step (1.2), and the next count starts
			// again from 0.
			if (_timeTemp > m.interval)
			{
				_timeTemp = 0;
				
				/// 单个属性结算
				OnDeal ();
			}
		}
		
		/// 一下属性buff
		public void Complete()
		{
			// Fast-forwards the rest of the buff's lifetime in fixed 0.1 s steps, applying each
			// interval's change with Calculate and showing UI only once at the end. With interval
			// 0 it returns early without any UI.
			long lastHP = target.fightData.hp;
			float deltaTime = 0.1f;
			// Each step goes through base.OnUpdate, which advances _timeTick and calls OnDestroy
			// once it passes duration.
			while(_timeTick < duration)
			{
				base.OnUpdate (deltaTime);
				
				AttributeBuffModel m = (AttributeBuffModel)model;
				
				/// 持续和永恒时间buff不为0属性buff是没有duration的,一直会有interval的.所以判断buff持续时间是为0还是大于0
				if(m.interval == 0)
				{
					return;
				}
				
				_timeTemp += deltaTime;
				if (_timeTemp > m.interval)
				{
					_timeTemp = 0;
					
					// 单个属性结算
					Calculate ();
				}
			}
			
			/// 持续时间 > buff结算持续时间.
			SendMessage (lastHP);
		}
		
		public override void OnDeal ()
		{
			base.OnDeal ();
			
			// Only unfinished items are settled; a once item settles on add and is skipped
			// afterwards.
			for (int i = 0; i < _attributeItemList.Count; i++) 
			{
				AttributeItem attributeItem = _attributeItemList[i];
				if(!attributeItem.isFinish)
				{
					_attributeItemList[i].OnDeal ();
				}
			}
		}

		/// 结算单个属性buff的具体属性
		public void Calculate()
		{
			for (int i = 0; i < _attributeItemList.Count; i++) 
			{
				AttributeItem attributeItem = _attributeItemList[i];
				if(!attributeItem.isFinish)
				{
					_attributeItemList[i].Calculate();
				}
			}
		}

		/// 结算单个属性buff的UI
		public void SendMessage(long lastHP)
		{
			for (int i = 0; i < _attributeItemList.Count; i++) 
			{
				AttributeItem attributeItem = _attributeItemList[i];
				if(!attributeItem.isFinish)
				{
					_attributeItemList[i].SendMessage (lastHP);
				}
			}
		}

		public override void OnDestroy ()
		{
			// Every item is reversed, finished ones included, before the base removes the buff and
			// adds its end buffs.
			for (int i = 0; i < _attributeItemList.Count; i++) 
			{
				_attributeItemList[i].recover();
			}

			base.OnDestroy ();
		}

		/// 将每个属性值翻倍
		public void AddValue()
		{
			// Current values are settled first and then doubled, so the doubled value shows only
			// from the next settle. For example, 10 settles as 10, later ticks use 20, and a
			// second call raises it to 40.
			OnDeal ();

			for (int i = 0; i < _attributeItemList.Count; i++) 
			{
				_attributeItemList[i].itemValue *= 2;
			} 
			
		}
	}
}
