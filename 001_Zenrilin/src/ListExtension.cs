using System.Collections.Generic;

public static class ListExtension
{
    /// <summary>
    /// The last element, or null when the list is empty.
    /// </summary>
    public static T Peek<T>(this List<T> list) where T : class
    {
        return list.Count > 0 ? list[list.Count - 1] : null;
    }
}
