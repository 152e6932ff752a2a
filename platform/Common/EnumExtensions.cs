using System.Reflection;

namespace MyApp.Common.Extensions;

public static class EnumExtensions
{
    /// <summary>
    /// The attribute of type T on the enum member that the value names.
    /// </summary>
    public static T GetAttribute<T>(this Enum value) where T : Attribute
        => value.GetType().GetField(value.ToString())!.GetCustomAttribute<T>()!;
}
