using System.Collections.Generic;

/// <summary>
/// Provides extension methods for the IEnumerable interface.
/// </summary>
public static class IEnumerableExtension
{
    /// <summary>
    /// Converts the collection to a List collection.
    /// </summary>
    /// <typeparam name="T">The type of the elements in the collection.</typeparam>
    /// <param name="collection">The collection to convert.</param>
    /// <returns>Returns a list of all items.</returns>
    public static List<T> ToList<T>(this IEnumerable<T> collection)
    {
        List<T> result = new List<T>();

        foreach (T item in collection)
            result.Add(item);

        return result;
    }
}
