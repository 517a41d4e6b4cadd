// Stand-in for the maker's SDK list extension: only what the plug-in calls.
using System.Collections.Generic;

namespace Torritix.TechHub.Sdk.Common.Utilities.Extensions
{
    /// <summary>
    /// Purpose: Lets a collection initializer add a whole sequence to a list
    /// </summary>
    public static class ListExtensions
    {
        public static void Add<T>(this List<T> list, IEnumerable<T> items)
        {
            list.AddRange(items);
        }
    }
}
