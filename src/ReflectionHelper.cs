using System;
using System.Reflection;

/// <summary>
/// 反射辅助: 列出已加载的程序集和类型, 判断继承关系
/// </summary>
public static class ReflectionHelper
{
    public static Assembly[] GetAssemblies()
    {
        return AppDomain.CurrentDomain.GetAssemblies();
    }

    /// <summary>
    /// Throws ReflectionTypeLoadException when some types of the assembly can't be loaded.
    /// </summary>
    public static Type[] GetTypes(Assembly assembly)
    {
        return assembly.GetTypes();
    }

    /// <summary>
    /// True when type derives from parentType (directly or not); false for parentType itself.
    /// </summary>
    public static bool IsSubclassOf(Type type, Type parentType)
    {
        return type.IsSubclassOf(parentType);
    }
}
