using System.Collections.Generic;
using UnityEngine;

namespace Horizon
{
    /// <summary>
    /// 查找子物体/组件, 挂子物体, 设置层级的通用方法
    /// </summary>
    public static class Util
    {
        /// <summary>
        /// The nearest descendant of parent (breadth first, inactive ones included) whose name is
        /// exactly name; name may be a path such as "MainCanvas/Root", matched below any
        /// descendant. Null when nothing matches or parent is null.
        /// </summary>
        public static GameObject GetObjectExactMatch(GameObject parent, string name)
        {
            if (parent == null || string.IsNullOrEmpty(name))
                return null;
            Queue<Transform> queue = new Queue<Transform>();
            queue.Enqueue(parent.transform);
            while (queue.Count > 0)
            {
                Transform t = queue.Dequeue();
                Transform found = t.Find(name);
                if (found != null)
                    return found.gameObject;
                for (int i = 0; i < t.childCount; i++)
                    queue.Enqueue(t.GetChild(i));
            }
            return null;
        }

        /// <summary>
        /// The component on go, or else the first one below it.
        /// </summary>
        public static T FindComponent<T>(GameObject go) where T : Component
        {
            if (go == null)
                return null;
            T component = go.GetComponent<T>();
            if (component == null)
                component = go.GetComponentInChildren<T>();
            return component;
        }

        /// <summary>
        /// Puts child under parent, keeping its local position, rotation and scale.
        /// </summary>
        public static void AddChild(GameObject parent, GameObject child)
        {
            if (parent == null || child == null)
                return;
            child.transform.SetParent(parent.transform, false);
        }

        public static void SetLayerRecursive(GameObject go, int layer)
        {
            if (go == null)
                return;
            go.layer = layer;
            Transform t = go.transform;
            for (int i = 0; i < t.childCount; i++)
                SetLayerRecursive(t.GetChild(i).gameObject, layer);
        }
    }
}
