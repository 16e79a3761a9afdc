/*
 * Returns the names of a type's public static fields, which for an enum are its members.
 */
using System;
using System.Linq;
using System.Reflection;

public static class EnumHelper
{
    public static string[] GetNames(Type enumType)
    {
        var fieldInfos = enumType.GetFields(BindingFlags.Static | BindingFlags.Public);
        return fieldInfos.Select(f => f.Name).ToArray();
    }
}
