/*
 * Defines one serializable SharedVariable<T> subclass per value type used here. The types run from
 * bool and int through Unity types such as Color, Transform and Vector4, plus lists of GameObject,
 * Object and Transform. Each class adds only a static conversion operator that builds a fresh
 * wrapper around a raw value, so code can assign a plain value where the shared wrapper type is
 * expected. All of these operators are implicit except the one for UnityEngine.Object, which is
 * explicit.
 */
namespace BehaviorDesigner.Runtime
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Marked Serializable so serializers that honor System.SerializableAttribute, such as Unity's,
    /// can store instances held in fields.
    /// </summary>
    [Serializable]
    public class SharedBool : SharedVariable<bool>
    {
        /// <summary>
        /// Implicit, so "SharedBool flag = true;" compiles. Each conversion makes a new object, so
        /// assigning a literal to an existing field replaces the wrapper instead of changing the
        /// old one's value.
        /// </summary>
        public static implicit operator SharedBool(bool value)
        {
            return new SharedBool { mValue = value };
        }
    }

    [Serializable]
    public class SharedColor : SharedVariable<Color>
    {
        /// <summary>
        /// Color is a struct, so the wrapper gets a copy, and later edits to the caller's Color do
        /// not reach it.
        /// </summary>
        public static implicit operator SharedColor(Color value)
        {
            return new SharedColor { mValue = value };
        }
    }

    [Serializable]
    public class SharedFloat : SharedVariable<float>
    {
        public static implicit operator SharedFloat(float value)
        {
            // Unlike the sibling operators, this one sets the Value property rather than writing
            // mValue directly.
            return new SharedFloat { Value = value };
        }
    }

    [Serializable]
    public class SharedGameObject : SharedVariable<GameObject>
    {
        public static implicit operator SharedGameObject(GameObject value)
        {
            return new SharedGameObject { mValue = value };
        }
    }

    [Serializable]
    public class SharedGameObjectList : SharedVariable<List<GameObject>>
    {
        /// <summary>
        /// No new list is made here; the caller's List is handed to mValue as is.
        /// </summary>
        public static implicit operator SharedGameObjectList(List<GameObject> value)
        {
            return new SharedGameObjectList { mValue = value };
        }
    }

    [Serializable]
    public class SharedInt : SharedVariable<int>
    {
        public static implicit operator SharedInt(int value)
        {
            return new SharedInt { mValue = value };
        }
    }

    [Serializable]
    public class SharedMaterial : SharedVariable<Material>
    {
        public static implicit operator SharedMaterial(Material value)
        {
            return new SharedMaterial { mValue = value };
        }
    }

    [Serializable]
    public class SharedObject : SharedVariable<UnityEngine.Object>
    {
        /// <summary>
        /// Explicit, so a cast is required, as in "(SharedObject)obj"; a bare UnityEngine.Object
        /// does not convert on plain assignment.
        /// </summary>
        public static explicit operator SharedObject(UnityEngine.Object value)
        {
            return new SharedObject { mValue = value };
        }
    }

    [Serializable]
    public class SharedObjectList : SharedVariable<List<UnityEngine.Object>>
    {
        public static implicit operator SharedObjectList(List<UnityEngine.Object> value)
        {
            return new SharedObjectList { mValue = value };
        }
    }

    [Serializable]
    public class SharedQuaternion : SharedVariable<Quaternion>
    {
        public static implicit operator SharedQuaternion(Quaternion value)
        {
            return new SharedQuaternion { mValue = value };
        }
    }

    [Serializable]
    public class SharedRect : SharedVariable<Rect>
    {
        public static implicit operator SharedRect(Rect value)
        {
            return new SharedRect { mValue = value };
        }
    }

    [Serializable]
    public class SharedString : SharedVariable<string>
    {
        public static implicit operator SharedString(string value)
        {
            return new SharedString { mValue = value };
        }
    }

    [Serializable]
    public class SharedTransform : SharedVariable<Transform>
    {
        public static implicit operator SharedTransform(Transform value)
        {
            return new SharedTransform { mValue = value };
        }
    }

    [Serializable]
    public class SharedTransformList : SharedVariable<List<Transform>>
    {
        public static implicit operator SharedTransformList(List<Transform> value)
        {
            return new SharedTransformList { mValue = value };
        }
    }

    [Serializable]
    public class SharedVector2 : SharedVariable<Vector2>
    {
        public static implicit operator SharedVector2(Vector2 value)
        {
            return new SharedVector2 { mValue = value };
        }
    }

    [Serializable]
    public class SharedVector3 : SharedVariable<Vector3>
    {
        public static implicit operator SharedVector3(Vector3 value)
        {
            return new SharedVector3 { mValue = value };
        }
    }

    [Serializable]
    public class SharedVector4 : SharedVariable<Vector4>
    {
        public static implicit operator SharedVector4(Vector4 value)
        {
            return new SharedVector4 { mValue = value };
        }
    }
}
