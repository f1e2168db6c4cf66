/*
 * Keeps pools of inactive Transforms keyed by a string name, all parented under one root
 * GameObject that the constructor creates and keeps across scene loads. Init seeds a pool with a
 * given Transform plus clones of it. Push parks an object by reparenting and deactivating it. Pop
 * removes and returns the oldest entry. Destroy destroys every object under a name and empties
 * that list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Horizon.Mgr
{
    /// <summary>
    /// 游戏对象池
    /// </summary>
    public class PoolMgr
    {
        private Dictionary<string, List<Transform>> _pool = new Dictionary<string, List<Transform>>();
        private GameObject _parent;
        /// <summary>
        /// Set lazily by GetInstance; the constructor is public, and each instance it creates makes
        /// its own root object.
        /// </summary>
        private static PoolMgr _instance;

        public PoolMgr()
        {
            // Root for every pooled Transform; DontDestroyOnLoad keeps it and its pooled children
            // alive when scenes change.
            _parent = new GameObject();
            GameObject.DontDestroyOnLoad(_parent);
            _parent.name = "PoolManager";
        }

        public static PoolMgr GetInstance()
        {
            if (_instance == null)
            {
                _instance = new PoolMgr();
            }
            return _instance;
        }

        /// <summary>
        /// 初始化对象池
        /// </summary>
        /// <param name="name">对象的名字</param>
        /// <param name="transform">对象在场景中的位置 变换</param>
        /// <param name="count">需要创建的对象的个数</param>
        public void Init(string name, Transform transform, int count)
        {
            Push(name, transform);

            // Starts at 1 because the passed transform is itself the first pooled object: count 5
            // gives the original plus 4 clones, and a count of 0 or 1 gives just the original.
            for (int i = 1; i < count; ++i)
            {
                GameObject go = GameObject.Instantiate(transform.gameObject);
                Push(name, go.transform);

            }
        }

        /// <summary>
        /// 摧毁对象池里面的元素
        /// </summary>
        /// <param name="name">对象关联的名字</param>
        public void Destroy(string name)
        {
            if (_pool.ContainsKey(name))
            {
                List<Transform> list = _pool[name];
                for (int i = 0; i < list.Count; ++i)
                {
                    GameObject.Destroy(list[i].gameObject);
                }
                // The key stays in the dictionary with an empty list, so later Push calls reuse
                // it.
                _pool[name].Clear();
            }
        }

        /// <summary>
        /// 往对象池压入对象
        /// </summary>
        /// <param name="name"></param>
        /// <param name="transform"></param>
        public void Push(string name, Transform transform)
        {
            if (!_pool.ContainsKey(name))
            {
                _pool.Add(name, new List<Transform>());
            }
            _pool[name].Add(transform);
            transform.parent = _parent.transform;
            transform.gameObject.SetActive(false);
        }

        /// <summary>
        /// 弹出一个对象池中的元素
        /// 只弹出一个，需要多个的话需要多次调用这个方法
        /// </summary>
        /// <param name="name">对象关联的名字</param>
        /// <returns>返回弹出对象池中的第一个元素</returns>
        public Transform Pop(string name)
        {
            if (!_pool.ContainsKey(name))
            {
                // An unknown name registers an empty pool before returning null.
                _pool.Add(name, new List<Transform>());
                return null;
            }
            if (_pool[name].Count > 0)
            {
                // Takes index 0, so objects come out in the order they were pushed; the returned
                // object is still inactive and still parented under the pool root.
                var t = _pool[name][0];
                _pool[name].RemoveAt(0);
                return t;
            }
            return null;
        }
    }
}
