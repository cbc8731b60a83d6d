/*
 * Adds an eager ForEach and a DistinctBy built on GroupBy to any sequence; both reject a null
 * source or delegate with ArgumentNullException.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rallato.Common.Helpers
{
    public static class EnumerableHelper
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            if (source == null || action == null)
                throw new ArgumentNullException();

            foreach (var item in source)
                action(item);
        }

        public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            if (source == null || keySelector == null)
                throw new ArgumentNullException();

            // This is not an iterator, so the null checks run at call time while grouping stays
            // deferred. GroupBy keeps keys in first-seen order, so each key's first element comes
            // back in source order.
            return source.GroupBy(keySelector).Select(g => g.First());
        }
    }
}
