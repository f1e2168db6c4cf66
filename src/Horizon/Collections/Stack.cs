/*
 * A stack kept in a List whose last element is the top: Push appends, and Peek and Pop read and
 * drop that end, so no items shift. The indexer and the enumerator read the same list.
 */
using System.Collections;
using System.Collections.Generic;

namespace Horizon.Collections
{
    /// <summary>
    /// 可按下标访问的栈. this[0] is the bottom (first pushed), this[Count - 1] the top; enumeration
    /// goes from bottom to top.
    /// </summary>
    public class Stack<T> : IEnumerable<T>
    {
        private List<T> _items = new List<T>();

        public int Count { get { return _items.Count; } }

        public T this[int index]
        {
            // No bounds check of its own: an index outside 0 to Count - 1 gets List's
            // ArgumentOutOfRangeException.
            get { return _items[index]; }
        }

        public void Push(T item)
        {
            _items.Add(item);
        }

        public T Pop()
        {
            T item = Peek();
            _items.RemoveAt(_items.Count - 1);
            return item;
        }

        public T Peek()
        {
            // Pop reads through Peek, so popping an empty stack throws here too, before anything
            // is removed.
            if (_items.Count == 0)
                throw new System.InvalidOperationException("Stack is empty");
            return _items[_items.Count - 1];
        }

        public void Clear()
        {
            _items.Clear();
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
