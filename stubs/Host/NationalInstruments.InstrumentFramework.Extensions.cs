// Stand-in for the instrument host framework's collection helpers (namespace NationalInstruments.InstrumentFramework):
// only the extension methods the RF signal generator plug-in calls.
using System;
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework
{
    public static class CollectionExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (var item in items)
            {
                action(item);
            }
        }

        /// <summary>The item alone, as a sequence.</summary>
        public static IEnumerable<T> ToEnumerable<T>(this T item)
        {
            yield return item;
        }

        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                collection.Add(item);
            }
        }

        /// <summary>Adds the pairs whose keys the dictionary does not hold yet.</summary>
        public static void AddRangeIfNew<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, IDictionary<TKey, TValue> pairs)
        {
            foreach (var pair in pairs)
            {
                dictionary.TryAdd(pair.Key, pair.Value);
            }
        }

        /// <summary>The position of the first item equal to the value, or -1.</summary>
        public static int IndexOf<T>(this IEnumerable<T> items, T value)
        {
            var index = 0;
            foreach (var item in items)
            {
                if (EqualityComparer<T>.Default.Equals(item, value))
                {
                    return index;
                }

                index++;
            }

            return -1;
        }
    }
}
