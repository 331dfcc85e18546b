using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

/// <summary>
/// Small list helpers that the modules share.
/// </summary>
public static partial class ListUtils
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
    /// <summary>
    /// The first element that satisfies the predicate, or None.
    /// </summary>
    public static FSharpOption<a> pick<a>(FSharpFunc<a, bool> predicate, IEnumerable<a> l)
    {
        foreach (a x in l)
        {
            if (predicate.Invoke(x))
            {
                return FSharpOption<a>.Some(x);
            }
        }
        return null;
    }

    /// <summary>
    /// The elements combined from the left with f: [a; b; c] gives f (f a b) c. An empty list
    /// is an error.
    /// </summary>
    public static a aggrega<a>(FSharpFunc<a, FSharpFunc<a, a>> f, FSharpList<a> l)
    {
        return ListModule.Reduce(f, l);
    }

    /// <summary>
    /// The list without repeated elements (by F# structural equality), each kept where it
    /// first appears.
    /// </summary>
    public static FSharpList<a> removeDuplicates<a>(FSharpList<a> l)
    {
        HashSet<a> seen = new HashSet<a>(HashIdentity.Structural<a>());
        List<a> kept = new List<a>();
        foreach (a x in l)
        {
            if (seen.Add(x))
            {
                kept.Add(x);
            }
        }
        return ListModule.OfSeq(kept);
    }

    /// <summary>
    /// The first element; an empty list is an error that names id, the place that asked.
    /// </summary>
    public static a headSafe2<a>(string id, FSharpList<a> l)
    {
        if (l.IsEmpty)
        {
            return Tabbles_decl.fail2<a>("headSafe2: empty list, id = " + id);
        }
        return l.Head;
    }

    /// <summary>
    /// Runs f on each element in order.
    /// </summary>
    public static void iter2<a>(FSharpList<a> l, FSharpFunc<a, Unit> f)
    {
        foreach (a x in l)
        {
            f.Invoke(x);
        }
    }

    /// <summary>
    /// The last element; an empty list is an error.
    /// </summary>
    public static a lastElement<a>(FSharpList<a> l)
    {
        if (l.IsEmpty)
        {
            return Tabbles_decl.fail2<a>("lastElement: empty list");
        }
        return ListModule.Last(l);
    }

    /// <summary>
    /// The first n elements, or the whole list when it is shorter.
    /// </summary>
    public static FSharpList<a> first_n_elements<a>(int n, FSharpList<a> l)
    {
        return ListModule.Truncate(Math.Max(0, n), l);
    }

    /// <summary>
    /// The list without its first n elements; empty when it is not longer than n.
    /// </summary>
    public static FSharpList<a> skip_n_elements<a>(int n, FSharpList<a> l)
    {
        return ListModule.OfSeq(l.Skip(Math.Max(0, n)));
    }

    /// <summary>
    /// The list without the elements that satisfy the predicate.
    /// </summary>
    public static FSharpList<a> rimuoviDallaLista<a>(FSharpList<a> l, FSharpFunc<a, bool> predicate)
    {
        return ListModule.Filter(FSharpFunc<a, bool>.FromConverter(x => !predicate.Invoke(x)), l);
    }
}
