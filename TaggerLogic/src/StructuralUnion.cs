using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.FSharp.Core;

/// <summary>
/// The structural equality, hashing and ordering that F# gives a union or record, for the ones
/// whose generated members are missing: two values compare by their Tag (the case), then by the
/// fields of the case in declaration order, each through F#'s generic comparers.
/// </summary>
internal static class StructuralUnion
{
    private static readonly Dictionary<Type, FieldInfo[]> fieldsByType = new Dictionary<Type, FieldInfo[]>();

    /// <summary>
    /// The instance fields of the value's class and of its bases, base fields first.
    /// </summary>
    private static FieldInfo[] fieldsOf(Type t)
    {
        lock (fieldsByType)
        {
            FieldInfo[] fields;
            if (!fieldsByType.TryGetValue(t, out fields))
            {
                List<FieldInfo> all = new List<FieldInfo>();
                for (Type c = t; c != null && c != typeof(object); c = c.BaseType)
                {
                    all.InsertRange(0, c.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
                }
                fields = all.ToArray();
                fieldsByType[t] = fields;
            }
            return fields;
        }
    }

    private static int tagOf(object x)
    {
        foreach (PropertyInfo p in x.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
        {
            if (p.Name == "Tag" && p.PropertyType == typeof(int))
            {
                return (int)p.GetValue(x, null);
            }
        }
        return 0;
    }

    internal static bool Equals(object x, object y, IEqualityComparer comp)
    {
        if (x == null || y == null)
        {
            return x == null && y == null;
        }
        if (x.GetType() != y.GetType() || tagOf(x) != tagOf(y))
        {
            return false;
        }
        foreach (FieldInfo f in fieldsOf(x.GetType()))
        {
            if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<object>(comp, f.GetValue(x), f.GetValue(y)))
            {
                return false;
            }
        }
        return true;
    }

    internal static int GetHashCode(object x, IEqualityComparer comp)
    {
        if (x == null)
        {
            return 0;
        }
        int a = tagOf(x);
        foreach (FieldInfo f in fieldsOf(x.GetType()))
        {
            a = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<object>(comp, f.GetValue(x)) + ((a << 6) + (a >> 2)));
        }
        return a;
    }

    /// <summary>
    /// Null sorts first; values of different cases sort by tag.
    /// </summary>
    internal static int CompareTo(object x, object y, IComparer comp)
    {
        if (x == null || y == null)
        {
            return x == null ? (y == null ? 0 : -1) : 1;
        }
        int tagX = tagOf(x);
        int tagY = tagOf(y);
        if (tagX != tagY)
        {
            return tagX < tagY ? -1 : 1;
        }
        foreach (FieldInfo f in fieldsOf(x.GetType()))
        {
            int c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<object>(comp, f.GetValue(x), f.GetValue(y));
            if (c != 0)
            {
                return c;
            }
        }
        return 0;
    }
}

/// <summary>
/// Base of the unions and records written anew: a value's Tag is its case (0 for a record), and
/// it gets the structural equality, hashing and ordering of StructuralUnion.
/// </summary>
[Serializable]
public abstract class FsStructural<T> : IEquatable<T>, IStructuralEquatable, IComparable<T>, IComparable, IStructuralComparable
    where T : FsStructural<T>
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    internal FsStructural(int tag)
    {
        _tag = tag;
    }

    public int Tag => _tag;

    public bool Equals(T obj) => StructuralUnion.Equals(this, obj, LanguagePrimitives.GenericEqualityERComparer);
    public override bool Equals(object obj) => Equals(obj as T);
    public bool Equals(object obj, IEqualityComparer comp) => StructuralUnion.Equals(this, obj as T, comp);
    public override int GetHashCode() => StructuralUnion.GetHashCode(this, LanguagePrimitives.GenericEqualityComparer);
    public int GetHashCode(IEqualityComparer comp) => StructuralUnion.GetHashCode(this, comp);
    public int CompareTo(T obj) => StructuralUnion.CompareTo(this, obj, LanguagePrimitives.GenericComparer);
    public int CompareTo(object obj) => CompareTo((T)obj);
    public int CompareTo(object obj, IComparer comp) => StructuralUnion.CompareTo(this, (T)obj, comp);
}
