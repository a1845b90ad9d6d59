/*
 * Wraps a dictionary as a key-to-value table in which adding never overwrites. Add returns false
 * for an existing key, and the protected indexer setter silently ignores one. For a missing key,
 * GetValue leaves the ref argument unchanged, while the public indexer getter throws
 * KeyNotFoundException.
 */
using System.Collections.Generic;
using UnityEngine;


public class FSM<KEY, VALUE>
{
    Dictionary<KEY, VALUE> msgGroup = new Dictionary<KEY, VALUE>();

    public bool Add(KEY key, VALUE val)
    {
        if (msgGroup.ContainsKey(key))
        {
            return false;
        }

        msgGroup.Add(key, val);

        return true;
    }

    public void Remove(KEY key)
    {
        if (msgGroup.ContainsKey(key))
        {
            msgGroup.Remove(key);
        }
    }

    public void Clear()
    {
        msgGroup.Clear();
    }

    public void GetValue(KEY Key, ref VALUE value)
    {
        if (msgGroup.ContainsKey(Key) == true)
        {
            value = msgGroup[Key];
        }
    }

    public bool IsKey(KEY key)
    {
        if (msgGroup.ContainsKey(key))
        {
            return true;
        }

        return false;
    }

    public VALUE this[KEY key]
    {
        get
        {
            return msgGroup[key];
        }

        protected set
        {
            if (!msgGroup.ContainsKey(key))
            {
                msgGroup.Add(key, value);
            }
        }
    }
}
