/*
 * Wraps a set of option values copied into its own list at construction, so later changes to the
 * caller's array or list do not show here. It offers indexed reads, a count and a tab-joined text
 * dump.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class QOption<T>
{
    private IList<T> optionLst;

    public QOption(params T[] _options)
    {
        optionLst = new List<T>();
        for (int i = 0; i < _options.Length; i++)
        {
            optionLst.Add(_options[i]);
        }
    }

    public QOption(IList<T> _options)
    {
        optionLst = new List<T>();
        for (int i = 0; i < _options.Count; i++)
        {
            optionLst.Add(_options[i]);
        }
    }

    /// <summary>
    /// Returns the internal list itself, so callers that add or remove items change this option
    /// set.
    /// </summary>
    public IList<T> GetOptionLst()
    {
        return this.optionLst;
    }

    public T this[int _index]
    {
        get { return optionLst[_index]; }
    }

    public string GetString()
    {
        var _infoStr = string.Empty;
        for (int i = 0; i < optionLst.Count; i++)
        {
            _infoStr += optionLst[i].ToString() + "\t\t";
        }
        return _infoStr;
    }

    public int GetCount()
    {
        return null == optionLst ? 0 : optionLst.Count;
    }
}
