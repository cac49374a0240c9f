/*
 * Two-level dictionary keyed by T1, then T2. Its indexer adds an empty inner dictionary for an
 * unseen outer key, so d[a][b] = v needs no setup.
 */
using System.Collections.Generic;

public class MultiKeyDictionary<T1, T2, T3> : Dictionary<T1, Dictionary<T2, T3>>
{
    public new Dictionary<T2, T3> this[T1 key]
    {
        get
        {
            if (!ContainsKey(key))
            {
                Add(key, new Dictionary<T2, T3>());
            }
            Dictionary<T2, T3> val;
            TryGetValue(key, out val);
            return val;
        }
    }

    public bool ContainsKey(T1 key1, T2 key2)
    {
        Dictionary<T2, T3> val;
        TryGetValue(key1, out val);
        // A missing outer key returns false here and, unlike the indexer, adds nothing.
        if (val == null)
        {
            return false;
        }
        return val.ContainsKey(key2);
    }
}
