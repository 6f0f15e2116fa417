/*
 * Keeps a one-to-one mapping that can be looked up in both directions by holding a forward and a
 * reverse Dictionary. Add, Remove and Clear change both maps together. Lookups by key use the
 * forward map; GetKeyOfValue uses the reverse map. Count, Keys and Values all come from the
 * forward map.
 */
using System;
using System.Collections.Generic;

namespace ManagedCore
{
    public class TwoWayDictionary<KEY, VALUE>
    {
        public TwoWayDictionary()
        {
            _keyToValueDict = new Dictionary<KEY,VALUE>();
            _valueToKeyDict = new Dictionary<VALUE,KEY>();
        }

        public void Add(KEY k, VALUE v)
        {
            // The value becomes a key of the reverse map, so values must be unique just like keys,
            // and neither can be null.
            _keyToValueDict.Add(k, v);
            _valueToKeyDict.Add(v, k);
        }

        public bool Remove(KEY k)
        {
            if (!_keyToValueDict.ContainsKey(k))
                return false;

            VALUE v = _keyToValueDict[k];
            bool result = _keyToValueDict.Remove(k);
            if (!result)
                return false;

            // The reverse entry is found by comparing each value with the default equality
            // comparer; returning right after the removal means the loop never continues over the
            // changed key collection.
            foreach (VALUE value in _valueToKeyDict.Keys)
            {
                if (EqualityComparer<VALUE>.Default.Equals(value, v))
                {
                    result = _valueToKeyDict.Remove(value);
                    if (!result)
                        throw new Exception("Bijective dictionary push failed" ); // shouldn't ever happen
                    return true;
                }
            }

            return false;
        }

        public VALUE GetValueOfKey(KEY k)
        {
            return this[k];
        }

        public KEY GetKeyOfValue(VALUE v)
        {
            if (!_valueToKeyDict.ContainsKey(v))
                throw new KeyNotFoundException();

            return _valueToKeyDict[v];
        }

        public bool ContainsKey(KEY k)
        {
            return _keyToValueDict.ContainsKey(k);
        }

        public bool ContainsValue(VALUE v)
        {
            // This scans the forward map's values one by one, so it is linear in Count, unlike the
            // reverse-map lookup in GetKeyOfValue.
            return _keyToValueDict.ContainsValue(v);
        }

        public void Clear()
        {
            _keyToValueDict.Clear();
            _valueToKeyDict.Clear();
        }

        public int Count
        {
            get
            {
                return _keyToValueDict.Count;
            }
        }

        public VALUE this[KEY k]
        {
            get
            {
                // A missing key throws KeyNotFoundException, so ContainsKey is the check to use
                // when a key may be absent.
                if (!_keyToValueDict.ContainsKey(k))
                    throw new KeyNotFoundException();

                return _keyToValueDict[k];
            }
        }

        /// <summary>
        /// Keys and Values are live views of the forward map and reflect later Add, Remove and
        /// Clear calls.
        /// </summary>
        public Dictionary<KEY, VALUE>.KeyCollection Keys
        {
            get
            {
                return _keyToValueDict.Keys;
            }
        }

        public Dictionary<KEY, VALUE>.ValueCollection Values
        {
            get
            {
                return _keyToValueDict.Values;
            }
        }

        private Dictionary<KEY, VALUE> _keyToValueDict;
        private Dictionary<VALUE, KEY> _valueToKeyDict;
    }
}
