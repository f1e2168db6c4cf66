/*
 * Gathers, by reflection, the types in the assemblies that ReflectionHelper.GetAssemblies returns
 * which ReflectionHelper.IsSubclassOf matches against a given parent type. It also flattens a
 * Unity transform hierarchy into a list; the two static methods share no state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Reflection;
namespace GameEditor
{
    public static class SubTypeHelper
    {
        public static Type[] GetAllSubTypes(Type ParentType)
        {
            List<Type> AllTypes = new List<Type>();

            Assembly[] assemblies = ReflectionHelper.GetAssemblies();
            for (int i = 0; i < assemblies.Length; i++)
            {
                // Starts empty so an assembly whose types fail to load adds nothing; the catch
                // logs it and the loop moves on to the next assembly.
                Type[] types = new Type[0];
                try
                {
                    types = ReflectionHelper.GetTypes(assemblies[i]);
                }
                catch (ReflectionTypeLoadException e)
                {
                    Debug.LogError("Cinema Director: Could not load types from assembly \"" + assemblies[i] + "\"\n" + e.Message + "\n" + e.StackTrace);
                    continue;
                }

                for (int j = 0; j < types.Length; j++)
                {
                    Type type = types[j];
                    // Null entries in the returned array are skipped before the subclass test.
                    if (type != null && ReflectionHelper.IsSubclassOf(type, ParentType))
                    {
                        AllTypes.Add(type);
                    }
                }
            }
            return AllTypes.ToArray();
        }

        public static List<Transform> GetAllTransformsInHierarchy(Transform parent)
        {
            List<Transform> all = new List<Transform>();

            // Depth-first: each child's descendants are added before the child itself, and parent
            // is never in the result, so a childless parent gives an empty list. Example: parent
            // with child A, which holds B, yields [B, A].
            for (int i = 0; i < parent.childCount; i++)
            {
                Transform transform = parent.GetChild(i);
                all.AddRange(GetAllTransformsInHierarchy(transform));
                all.Add(transform);
            }
            return all;
        }
    }
}
