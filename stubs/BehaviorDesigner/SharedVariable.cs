// Replacement of the Behavior Designer runtime: SharedVariable, a named value a task field holds (shared by name within a tree).
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    [Serializable]
    public abstract class SharedVariable
    {
        [SerializeField] private string mName;

        // A non-empty name makes task fields with that name use the behavior's one variable.
        public string Name { get { return mName; } set { mName = value; } }

        public abstract object GetValue();
        public abstract void SetValue(object value);
    }

    [Serializable]
    public abstract class SharedVariable<T> : SharedVariable
    {
        [SerializeField] protected T mValue;

        public T Value { get { return mValue; } set { mValue = value; } }

        public override object GetValue() { return mValue; }
        public override void SetValue(object value) { mValue = (T)value; }

        public override string ToString() { return mValue == null ? "null" : mValue.ToString(); }
    }
}
