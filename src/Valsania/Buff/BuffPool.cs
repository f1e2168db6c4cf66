/*
 * Keeps per-type stacks of reusable buff objects behind a lazily created single instance. OnInit
 * preloads 100 of each of the six types. Pop hands back the most recently pushed buff of a type or
 * builds a new one, and Push returns a buff to the stack named by its model's buffType. CreateBuff
 * both constructs the object and makes sure the type has a list.
 */
using UnityEngine;
using Horizon.Model;
using System.Collections.Generic;

namespace Valsania.Buff
{
    public class BuffPool
    {
        private static BuffPool _instance;
        private Dictionary<BuffType, List<BaseBuff>> _buffPool = new Dictionary<BuffType, List<BaseBuff>>();

        public static BuffPool GetInstance()
        {
            if (_instance == null)
            {
                _instance = new BuffPool();
            }
            return _instance;
        }

        public void OnInit()
        {
			// Creates 600 objects in total. Indexing _buffPool here works only because CreateBuff
			// adds the type's list before returning.
			for (int i = 0; i < 100; i++)
			{
				BaseBuff item = CreateBuff(BuffType.Attribute);
				_buffPool[BuffType.Attribute].Add(item);
				
				BaseBuff item1 = CreateBuff(BuffType.Halo);
				_buffPool[BuffType.Halo].Add(item1);
				
				BaseBuff item2 = CreateBuff(BuffType.Immune);
				_buffPool[BuffType.Immune].Add(item2);

				BaseBuff item3 = CreateBuff(BuffType.Shield);
				_buffPool[BuffType.Shield].Add(item3);

				BaseBuff item4 = CreateBuff(BuffType.State);
				_buffPool[BuffType.State].Add(item4);

				BaseBuff item5 = CreateBuff(BuffType.Clear);
				_buffPool[BuffType.Clear].Add(item5);
			}
        }

        public BaseBuff Pop(BuffType buffType)
        {
            if (_buffPool.ContainsKey(buffType) && _buffPool[buffType].Count > 0)
            {
				// Takes from the end so that the removal does not shift the list.
				int lastIndex = _buffPool[buffType].Count - 1;
				BaseBuff buff = _buffPool[buffType][lastIndex];
                _buffPool[buffType].RemoveAt(lastIndex);
				return buff;
            }
            else
            {
				// A type with no pooled buffs gets a new object; a type outside the switch gives
				// null.
				return CreateBuff(buffType);
            }
        }

        public void Push(BaseBuff buff)
        {
            // The key comes from buff.model, so a buff must have its model set before it is
            // pushed.
            if (!_buffPool.ContainsKey(buff.model.buffType))
            {
                _buffPool.Add(buff.model.buffType, new List<BaseBuff>());
            }
            _buffPool[buff.model.buffType].Add(buff);
        }

        /// <summary>
        /// 创建Buff
        /// </summary>
        /// <returns>The buff.</returns>
        /// <param name="buffType">Buff type.</param>
        public BaseBuff CreateBuff(BuffType buffType)
        {
            BaseBuff buff = null;
            switch (buffType)
            {
                case BuffType.Attribute:
                    buff = new AttributeBuff();
					break;
				case BuffType.Halo:
					buff = new HaloBuff();
					break;
                case BuffType.Immune:
					buff = new ImmuneBuff();
					break;
                case BuffType.Shield:
					buff = new ShieldBuff();
					break;
                case BuffType.State:
					buff = new StateBuff();
					break;
                case BuffType.Clear:
					buff = new ClearBuff();
					break;
            }

			// Registering the empty list here is what lets OnInit index the dictionary directly.
			if (!_buffPool.ContainsKey(buffType))
			{
				_buffPool.Add(buffType, new List<BaseBuff>());
			}

			return buff;
        }
    }
}
