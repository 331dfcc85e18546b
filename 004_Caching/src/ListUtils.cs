using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

/// <summary>
/// Small list helpers that the modules share.
/// </summary>
public static class ListUtils
{
    /// <summary>
    /// Joins the strings with the separator between them: ", " and ["a"; "b"] give "a, b".
    /// </summary>
    public static string aggregateStringList(string separator, IEnumerable<string> l)
    {
        return string.Join(separator, l);
    }

    /// <summary>
    /// The one element that satisfies the predicate; none or more than one is an error.
    /// </summary>
    public static a pickUnico<a>(FSharpFunc<a, bool> predicate, IEnumerable<a> l)
    {
        List<a> found = l.Where(x => predicate.Invoke(x)).Take(2).ToList();
        if (found.Count != 1)
        {
            return Tabbles_decl.fail2<a>("pickUnico: " + found.Count + " elements found instead of one");
        }
        return found[0];
    }

    /// <summary>
    /// The elements, each turned into text by f, separated by "; ".
    /// </summary>
    public static string string_of_list<a>(IEnumerable<a> l, FSharpFunc<a, string> f)
    {
        return aggregateStringList("; ", l.Select(x => f.Invoke(x)));
    }
}
