// Stand-in for the CloneExtensions package, which no registry here serves. It offers only the
// member the program calls, GetClone(), written from its callers: a deep copy of an entity graph.
using System.Collections;
using System.Reflection;

namespace CloneExtensions;

public static class ObjectCloneExtensions
{
    /// <summary>
    /// A deep copy: every reachable object and list is copied once, so shared references stay
    /// shared in the copy. Strings and value types are kept as they are.
    /// </summary>
    public static T GetClone<T>(this T source)
    {
        return (T)Clone(source, new Dictionary<object, object>(ReferenceEqualityComparer.Instance))!;
    }

    private static object? Clone(object? source, Dictionary<object, object> copies)
    {
        if (source is null || source is string || source.GetType().IsValueType)
            return source;
        if (copies.TryGetValue(source, out var existing))
            return existing;

        var type = source.GetType();
        if (source is Array array)
        {
            var arrayCopy = Array.CreateInstance(type.GetElementType()!, array.Length);
            copies[source] = arrayCopy;
            for (int i = 0; i < array.Length; i++)
                arrayCopy.SetValue(Clone(array.GetValue(i), copies), i);
            return arrayCopy;
        }
        if (source is IList list)
        {
            var listCopy = (IList)Activator.CreateInstance(type)!;
            copies[source] = listCopy;
            foreach (var item in list)
                listCopy.Add(Clone(item, copies));
            return listCopy;
        }

        var copy = Activator.CreateInstance(type)!;
        copies[source] = copy;
        foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
        {
            if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0)
                property.SetValue(copy, Clone(property.GetValue(source), copies));
        }
        return copy;
    }
}
