/*
 * Reflection and hierarchy helpers. GetAllSubTypes scans every assembly that ReflectionHelper
 * returns and collects the types that are subclasses of a given type. It skips, with an error log,
 * any assembly whose types fail to load with ReflectionTypeLoadException, so one bad assembly does
 * not stop the scan. GetAllTransformsInHierarchy walks a transform tree recursively and returns
 * every descendant.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using GameEditor;

namespace Valsania
{
    public static class DirectorRuntimeHelper
    {
        public static Type[] GetAllSubTypes(Type ParentType)
        {
            List<Type> types = new List<Type>();
            Assembly[] assemblies = ReflectionHelper.GetAssemblies();
            for (int i = 0; i < assemblies.Length; ++i)
            {
                Type[] assemblyTypes = new Type[0];
                try
                {
                    assemblyTypes = ReflectionHelper.GetTypes(assemblies[i]);
                }
                catch (ReflectionTypeLoadException e)
                {
                    Debug.LogError("Cinema Director: Could not load types from assembly \"" + assemblies[i] + "\"\n" + e.Message + "\n" + e.StackTrace);
                    continue; //types will just be an empty array so this assembly will never be searched. Moving on...
                }

                for (int j = 0; j < assemblyTypes.Length; ++j)
                {
                    // Null entries are skipped before the subclass test.
                    if (assemblyTypes[j] == null) continue;
                    if (ReflectionHelper.IsSubclassOf(assemblyTypes[j], ParentType))
                        types.Add(assemblyTypes[j]);
                }
            }
            return types.ToArray();
        }

        /// <summary>
        /// Excludes parent itself. Each child's descendants are added before the child, so for
        /// parent P with children A (holding B) and C, the result is B, A, C. With no children it
        /// returns an empty list.
        /// </summary>
        public static List<Transform> GetAllTransformsInHierarchy(Transform parent)
        {
            List<Transform> transforms = new List<Transform>();

            for (int i = 0; i < parent.childCount; ++i)
            {
                Transform child = parent.GetChild(i);
                transforms.AddRange(GetAllTransformsInHierarchy(child));
                transforms.Add(child);
            }
            return transforms;
        }
    }
}
