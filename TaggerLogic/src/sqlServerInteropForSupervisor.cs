/*
 * Holds the record types for a supervisor's view of users, groups and the memberships between
 * them, along with small function objects for walking the rows of a DataRowCollection. The
 * function objects come in three kinds: one returns a new enumerator over a captured row
 * collection, one advances an enumerator, and one reads its current element as a DataRow. A caller
 * combines them in that order: create, then advance, then read only while advancing returned true.
 * The three records compare, hash and test equality field by field, and usersInfoForSupervisor
 * builds its results on the per-element methods of the other two through list comparison and
 * equality.
 */
using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

public static partial class sqlServerInterop
{
  /// <summary>
  /// A function from unit to an enumerator over the captured row collection. Each Invoke asks the
  /// collection for a new enumerator, so every call starts a fresh pass at the first row rather
  /// than resuming an earlier one.
  /// </summary>
  [Serializable]
  internal sealed class RowEnumeratorFactory4 : FSharpFunc<Unit, IEnumerator>
  {
    /// <summary>
    /// The row collection given to the constructor. Invoke reads it on every call, so it must be
    /// set before the first call.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public DataRowCollection inputSequence;

    [DebuggerNonUserCode]
    internal RowEnumeratorFactory4(DataRowCollection inputSequence)
    {
      this.inputSequence = inputSequence;
    }

    /// <summary>
    /// The unit argument carries no data and is ignored.
    /// </summary>
    public override IEnumerator Invoke(Unit unitVar)
    {
      return inputSequence.GetEnumerator();
    }
  }

  /// <summary>
  /// A stateless step that advances an enumerator by one element and reports whether a current
  /// element now exists.
  /// </summary>
  [Serializable]
  internal sealed class EnumeratorMoveNext2 : FSharpFunc<IEnumerator, bool>
  {
    [DebuggerNonUserCode]
    internal EnumeratorMoveNext2()
    {
    }

    /// <summary>
    /// Under the IEnumerator contract this must be called and return true before Current is read,
    /// so it runs before CurrentRowAccessor on each element.
    /// </summary>
    public override bool Invoke(IEnumerator enumerator)
    {
      return enumerator.MoveNext();
    }

    /// <summary>
    /// The class has no state, so one shared instance serves every caller.
    /// </summary>
    internal static readonly sqlServerInterop.EnumeratorMoveNext2 Instance = new EnumeratorMoveNext2();
  }

  /// <summary>
  /// Reads the enumerator's current element and casts it to DataRow. An element of any other type
  /// makes the cast throw InvalidCastException.
  /// </summary>
  [Serializable]
  internal sealed class CurrentRowAccessor : FSharpFunc<IEnumerator, DataRow>
  {
    [DebuggerNonUserCode]
    internal CurrentRowAccessor()
    {
    }

    public override DataRow Invoke(IEnumerator enumerator)
    {
      // Valid only after a MoveNext call that returned true. Before the first advance or past the
      // end, Current has no row to give.
      return (DataRow)enumerator.Current;
    }

    /// <summary>
    /// One shared instance, since the class holds no state.
    /// </summary>
    internal static readonly sqlServerInterop.CurrentRowAccessor Instance = new CurrentRowAccessor();
  }
  public sealed partial class userInfoForSupervisor : IEquatable<sqlServerInterop.userInfoForSupervisor>, IStructuralEquatable, IComparable<sqlServerInterop.userInfoForSupervisor>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// The optional activation key, at position 9 in the record's field order. None means the
    /// record carries no key value.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 9)]
    public FSharpOption<string> uifActivationKey
    {
      [DebuggerNonUserCode]
      get
      {
        return activationKey;
      }
    }

    /// <summary>
    /// The last field, at position 10, and the last constructor parameter.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 10)]
    public bool uifCanMoveSharedTags
    {
      [DebuggerNonUserCode]
      get 
      { 
        return canMoveSharedTags; 
      }
    }

    /// <summary>
    /// Stores all eleven arguments into the backing fields in parameter order, without checks. A
    /// null email or a null option is stored as given.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.NonPublicProperties | DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.PublicProperties, typeof(sqlServerInterop.userInfoForSupervisor))]
    public userInfoForSupervisor(int uifId, string uifUsernameEmail, bool uifIsSupervisor, bool uifCanCreateTags, bool uifCanShareTags, bool uifCanTagFiles, bool uifCanUntagFiles, bool uifCanDeleteTags, bool uifCanRenameTags, FSharpOption<string> uifActivationKey, bool uifCanMoveSharedTags)
    {
      userId = uifId;
      Email = uifUsernameEmail;
      IsSupervisor = uifIsSupervisor;
      canCreateTags = uifCanCreateTags;
      CanShareTags = uifCanShareTags;
      CanTagFiles = uifCanTagFiles;
      CanUntagFiles = uifCanUntagFiles;
      CanDeleteTags = uifCanDeleteTags;
      canRenameTags = uifCanRenameTags;
      activationKey = uifActivationKey;
      canMoveSharedTags = uifCanMoveSharedTags;
    }
    /// <summary>
    /// Formats the record with the F# %+A structured printer, which includes field names in the
    /// output.
    /// </summary>
    public override string ToString()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<sqlServerInterop.userInfoForSupervisor, string>>((PrintfFormat<FSharpFunc<sqlServerInterop.userInfoForSupervisor, string>, Unit, string, string>)new PrintfFormat<FSharpFunc<sqlServerInterop.userInfoForSupervisor, string>, Unit, string, string, sqlServerInterop.userInfoForSupervisor>("%+A")).Invoke(this);
    }
    /// <summary>
    /// Orders by userId, then by Email using ordinal comparison, then by the remaining fields
    /// through compareUserInfoRest. For example, ids 3 and 7 give -1 straight away. If both ids are
    /// 5, the emails decide, and only when those match too does the helper decide.
    /// </summary>
    public int CompareTo(sqlServerInterop.userInfoForSupervisor obj)
    {
      if (this == null)
        return obj == null ? 0 : -1;
      else if (obj == null)
        return 1;
      int num2 = this.userId;
      int num3 = obj.userId;
      // Builds the sign from two flags instead of subtracting the ids, so the result stays in
      // -1..1 and cannot overflow. For ids int.MinValue and 1, subtraction would wrap to a
      // positive number, but here 0 - 1 gives -1.
      int num4 = num2 > num3 ? 1 : 0;
      int num5 = num2 < num3 ? 1 : 0;
      int num6 = num4 - num5;
      if (num6 != 0)
        return num6;
      // Compares UTF-16 code units and ignores culture, so "Z" sorts before "a". A null email
      // sorts before any non-null one. The value can be any negative or positive int, not just -1
      // or 1.
      int num8 = string.CompareOrdinal(this.Email, obj.Email);
      if (num8 != 0)
        return num8;
      else
        return sqlServerInterop.compareUserInfoRest(this, obj, (IComparer)null);
    }
    /// <summary>
    /// Casts the argument first. An object of another type throws InvalidCastException, and null
    /// casts to null, which gives 1.
    /// </summary>
    public int CompareTo(object obj)
    {
      return this.CompareTo((sqlServerInterop.userInfoForSupervisor)obj);
    }
    /// <summary>
    /// Uses the same ordering as the typed CompareTo, except that the remaining fields are compared
    /// through compareUserInfoRestWith, which receives the supplied comparer.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      sqlServerInterop.userInfoForSupervisor obj1 = (sqlServerInterop.userInfoForSupervisor)obj;
      if (this == null)
        return (sqlServerInterop.userInfoForSupervisor)obj == null ? 0 : -1;
      else if ((sqlServerInterop.userInfoForSupervisor)obj == null)
        return 1;
      int num2 = this.userId;
      int num3 = obj1.userId;
      int num4 = num2 > num3 ? 1 : 0;
      int num5 = num2 < num3 ? 1 : 0;
      int num6 = num4 - num5;
      if (num6 != 0)
        return num6;
      int num8 = string.CompareOrdinal(this.Email, obj1.Email);
      if (num8 != 0)
        return num8;
      else
        return sqlServerInterop.compareUserInfoRestWith(comp, this, obj1, (IComparer)null);
    }
    /// <summary>
    /// Leaves every field to hashUserInfo with the given comparer.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      return this == null ? 0 : sqlServerInterop.hashUserInfo(comp, this, (IComparer)null);
    }
    /// <summary>
    /// The parameterless hash goes through the comparer overload with the F# generic equality
    /// comparer.
    /// </summary>
    public sealed override int GetHashCode()
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
    /// <summary>
    /// The as cast turns an argument of another type into null, so such an argument gives false.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if (this == null)
        return obj == null;
      sqlServerInterop.userInfoForSupervisor obj1 = obj as sqlServerInterop.userInfoForSupervisor;
      // userId is checked first as the cheapest test. Usernames are then compared ordinally with
      // string.Equals before the remaining fields go to userInfoRestEquals.
      if (obj1 == null || this.userId != obj1.userId)
        return false;
      // Static string.Equals is ordinal and treats two null emails as equal.
      if (string.Equals(this.Email, obj1.Email))
        return sqlServerInterop.userInfoRestEquals(this, obj1, comp, (IEqualityComparer)null);
      else
        return false;
    }
    /// <summary>
    /// A null argument gives false. When the ids match, userInfoEqualsAfterId decides the result
    /// alone.
    /// </summary>
    public bool Equals(sqlServerInterop.userInfoForSupervisor obj)
    {
      if (this == null)
        return obj == null;
      // This overload hands everything after userId to userInfoEqualsAfterId with a null comparer.
      if (obj == null || this.userId != obj.userId)
        return false;
      else
        return sqlServerInterop.userInfoEqualsAfterId(this, obj, (IEqualityComparer)null);
    }
    /// <summary>
    /// A null argument or one of another type gives false. Otherwise the call goes to the typed
    /// overload, not to the comparer overload.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      sqlServerInterop.userInfoForSupervisor obj1 = obj as sqlServerInterop.userInfoForSupervisor;
      return obj1 != null && this.Equals(obj1);
    }
  }
  /// <summary>
  /// A record linking a user id to a group id, with a flag for admin status in that group.
  /// Ordering, equality and hashing all use the three fields.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.RecordType)]
  [Serializable]
  public sealed class userGroupPair : IEquatable<sqlServerInterop.userGroupPair>, IStructuralEquatable, IComparable<sqlServerInterop.userGroupPair>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// Field 0, exposed through ugpUid.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int userId;

    /// <summary>
    /// Field 1, exposed through GroupId.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int groupId;

    /// <summary>
    /// Field 2, exposed through ugpIsAdmin.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool isAdmin;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int ugpUid
    {
      [DebuggerNonUserCode]
      get
      {
        return userId;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public int GroupId
    {
      [DebuggerNonUserCode]
      get
      {
        return groupId;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public bool ugpIsAdmin
    {
      [DebuggerNonUserCode]
      get
      {
        return isAdmin;
      }
    }

    /// <summary>
    /// Stores the three arguments unchanged. The group parameter is named ugpGid and is stored in
    /// groupId.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.NonPublicProperties | DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.PublicProperties, typeof(sqlServerInterop.userGroupPair))]
    public userGroupPair(int ugpUid, int ugpGid, bool ugpIsAdmin)
    {
      userId = ugpUid;
      groupId = ugpGid;
      isAdmin = ugpIsAdmin;
    }
    /// <summary>
    /// Formats the record with the F# %+A structured printer.
    /// </summary>
    public override string ToString()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<sqlServerInterop.userGroupPair, string>>((PrintfFormat<FSharpFunc<sqlServerInterop.userGroupPair, string>, Unit, string, string>)new PrintfFormat<FSharpFunc<sqlServerInterop.userGroupPair, string>, Unit, string, string, sqlServerInterop.userGroupPair>("%+A")).Invoke(this);
    }
    /// <summary>
    /// Orders by userId, then groupId, then isAdmin, and always returns -1, 0 or 1. For example,
    /// (1,5,false) against (1,3,true) gives 1 at the group step, and (1,2,false) against (1,2,true)
    /// gives 0 - 1 = -1.
    /// </summary>
    public int CompareTo(sqlServerInterop.userGroupPair obj)
    {
      if (this == null)
        return obj == null ? 0 : -1;
      else if (obj == null)
        return 1;
      int num2 = this.userId;
      int num3 = obj.userId;
      int num4 = num2 > num3 ? 1 : 0;
      int num5 = num2 < num3 ? 1 : 0;
      int num6 = num4 - num5;
      if (num6 != 0)
        return num6;
      int num8 = this.groupId;
      int num9 = obj.groupId;
      int num10 = num8 > num9 ? 1 : 0;
      int num11 = num8 < num9 ? 1 : 0;
      int num12 = num10 - num11;
      if (num12 != 0)
        return num12;
      bool flag1 = this.isAdmin;
      bool flag2 = obj.isAdmin;
      // Maps the flags to 0 and 1, so false sorts before true.
      int num14 = flag1 ? 1 : 0;
      int num15 = flag2 ? 1 : 0;
      return num14 - num15;
    }

    /// <summary>
    /// Casts the argument first. An object of another type throws InvalidCastException, and null
    /// gives 1.
    /// </summary>
    public int CompareTo(object obj)
    {
      return this.CompareTo((sqlServerInterop.userGroupPair)obj);
    }

    /// <summary>
    /// Follows the same steps and gives the same order as the typed CompareTo, since every field is
    /// an int or a bool.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      sqlServerInterop.userGroupPair obj1 = (sqlServerInterop.userGroupPair)obj;
      if (this == null)
        return (sqlServerInterop.userGroupPair)obj == null ? 0 : -1;
      else if ((sqlServerInterop.userGroupPair)obj == null)
        return 1;
      int num2 = this.userId;
      int num3 = obj1.userId;
      int num4 = num2 > num3 ? 1 : 0;
      int num5 = num2 < num3 ? 1 : 0;
      int num6 = num4 - num5;
      if (num6 != 0)
        return num6;
      int num8 = this.groupId;
      int num9 = obj1.groupId;
      int num10 = num8 > num9 ? 1 : 0;
      int num11 = num8 < num9 ? 1 : 0;
      int num12 = num10 - num11;
      if (num12 != 0)
        return num12;
      bool flag1 = this.isAdmin;
      bool flag2 = obj1.isAdmin;
      int num14 = flag1 ? 1 : 0;
      int num15 = flag2 ? 1 : 0;
      return num14 - num15;
    }

    /// <summary>
    /// Mixes the fields in reverse order: isAdmin, then groupId, then userId. Each step computes
    /// -1640531527 + field + (previous &lt;&lt; 6) + (previous &gt;&gt; 2), starting from 0. For
    /// isAdmin true, the first step gives -1640531527 + 1 + 0 = -1640531526.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this == null)
        return 0;
      int num = 0;
      // The sums overflow int, so unchecked makes them wrap instead of throwing OverflowException.
      unchecked
      {
        int num1 = -1640531527 + (this.isAdmin ? 1 : 0) + ((num << 6) + (num >> 2));
        int groupId = this.groupId;
        int num2 = -1640531527 + groupId + ((num1 << 6) + (num1 >> 2));
        int num3 = -1640531527 + this.userId + ((num2 << 6) + (num2 >> 2));
        return num3;
      }
    }

    public sealed override int GetHashCode()
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Compares the three fields directly with ==, stopping at the first difference. Another type
    /// or null gives false.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if (this == null)
        return obj == null;
      sqlServerInterop.userGroupPair obj1 = obj as sqlServerInterop.userGroupPair;
      if (obj1 == null)
        return false;
      if (this.userId != obj1.userId)
        return false;
      if (this.groupId != obj1.groupId)
        return false;
      else
        return this.isAdmin == obj1.isAdmin;
    }

    /// <summary>
    /// Applies the same field-by-field test as the comparer overload. A null argument gives false.
    /// </summary>
    public bool Equals(sqlServerInterop.userGroupPair obj)
    {
      if (this == null)
        return obj == null;
      if (obj == null)
        return false;
      if (this.userId != obj.userId)
        return false;
      if (this.groupId != obj.groupId)
        return false;
      else
        return this.isAdmin == obj.isAdmin;
    }

    /// <summary>
    /// A null argument or one of another type gives false. Otherwise the call goes to the typed
    /// overload.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      sqlServerInterop.userGroupPair obj1 = obj as sqlServerInterop.userGroupPair;
      if (obj1 != null)
        return this.Equals(obj1);
      return false;
    }
  }

  /// <summary>
  /// Bundles three lists: user records, user-group pairs and group records. Each method works
  /// through the lists in that order, except the hash, which starts from the groups.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.RecordType)]
  [Serializable]
  public sealed class usersInfoForSupervisor : IEquatable<sqlServerInterop.usersInfoForSupervisor>, IStructuralEquatable, IComparable<sqlServerInterop.usersInfoForSupervisor>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// Field 0, exposed through uifsUsers.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpList<sqlServerInterop.userInfoForSupervisor> userInfoList;
    /// <summary>
    /// Field 1, exposed through uifsUserGroup.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpList<sqlServerInterop.userGroupPair> userGroupPairList;
    /// <summary>
    /// Field 2, exposed through uifsGroups.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpList<sqlServerInterop.groupInfoForSupervisor> groupInfoList;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public FSharpList<sqlServerInterop.userInfoForSupervisor> uifsUsers
    {
      [DebuggerNonUserCode]
      get
      {
        return userInfoList;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public FSharpList<sqlServerInterop.userGroupPair> uifsUserGroup
    {
      [DebuggerNonUserCode]
      get
      {
        return userGroupPairList;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public FSharpList<sqlServerInterop.groupInfoForSupervisor> uifsGroups
    {
      [DebuggerNonUserCode]
      get
      {
        return groupInfoList;
      }
    }

    /// <summary>
    /// Stores the three list references as given.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.NonPublicProperties | DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.PublicProperties, typeof(sqlServerInterop.usersInfoForSupervisor))]
    public usersInfoForSupervisor(FSharpList<sqlServerInterop.userInfoForSupervisor> uifsUsers, FSharpList<sqlServerInterop.userGroupPair> uifsUserGroup, FSharpList<sqlServerInterop.groupInfoForSupervisor> uifsGroups)
    {
      userInfoList = uifsUsers;
      userGroupPairList = uifsUserGroup;
      groupInfoList = uifsGroups;
    }
    /// <summary>
    /// Formats the record and its lists with the F# %+A structured printer.
    /// </summary>
    public override string ToString()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<sqlServerInterop.usersInfoForSupervisor, string>>((PrintfFormat<FSharpFunc<sqlServerInterop.usersInfoForSupervisor, string>, Unit, string, string>)new PrintfFormat<FSharpFunc<sqlServerInterop.usersInfoForSupervisor, string>, Unit, string, string, sqlServerInterop.usersInfoForSupervisor>("%+A")).Invoke(this);
    }
    /// <summary>
    /// Compares users, then pairs, then groups, each with the F# generic comparer, and stops at the
    /// first nonzero result. F# lists compare element by element, and a list that is a prefix of
    /// the other sorts first, so [a] against [a; b] gives a negative result.
    /// </summary>
    public int CompareTo(sqlServerInterop.usersInfoForSupervisor obj)
    {
      if (this == null)
        return obj == null ? 0 : -1;
      else if (obj == null)
        return 1;
      IComparer genericComparer1 = LanguagePrimitives.GenericComparer;
      FSharpList<sqlServerInterop.userInfoForSupervisor> left1 = this.userInfoList;
      FSharpList<sqlServerInterop.userInfoForSupervisor> right1 = obj.userInfoList;
      int num2 = left1.CompareTo((object)right1, genericComparer1);
      if (num2 != 0)
        return num2;
      IComparer genericComparer2 = LanguagePrimitives.GenericComparer;
      FSharpList<sqlServerInterop.userGroupPair> left2 = this.userGroupPairList;
      FSharpList<sqlServerInterop.userGroupPair> right2 = obj.userGroupPairList;
      int num4 = left2.CompareTo((object)right2, genericComparer2);
      if (num4 != 0)
        return num4;
      IComparer genericComparer3 = LanguagePrimitives.GenericComparer;
      FSharpList<sqlServerInterop.groupInfoForSupervisor> left3 = this.groupInfoList;
      FSharpList<sqlServerInterop.groupInfoForSupervisor> right3 = obj.groupInfoList;
      return left3.CompareTo((object)right3, genericComparer3);
    }
    /// <summary>
    /// Casts the argument first. An object of another type throws InvalidCastException, and null
    /// gives 1.
    /// </summary>
    public int CompareTo(object obj)
    {
      return this.CompareTo((sqlServerInterop.usersInfoForSupervisor)obj);
    }
    /// <summary>
    /// Follows the same three-list order, but passes the supplied comparer to every list comparison
    /// instead of the generic comparer.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      sqlServerInterop.usersInfoForSupervisor obj1 = (sqlServerInterop.usersInfoForSupervisor)obj;
      if (this == null)
        return (sqlServerInterop.usersInfoForSupervisor)obj == null ? 0 : -1;
      else if ((sqlServerInterop.usersInfoForSupervisor)obj == null)
        return 1;
      FSharpList<sqlServerInterop.userInfoForSupervisor> left1 = this.userInfoList;
      FSharpList<sqlServerInterop.userInfoForSupervisor> right1 = obj1.userInfoList;
      int num2 = left1.CompareTo((object)right1, comp);
      if (num2 != 0)
        return num2;
      FSharpList<sqlServerInterop.userGroupPair> left2 = this.userGroupPairList;
      FSharpList<sqlServerInterop.userGroupPair> right2 = obj1.userGroupPairList;
      int num4 = left2.CompareTo((object)right2, comp);
      if (num4 != 0)
        return num4;
      FSharpList<sqlServerInterop.groupInfoForSupervisor> left3 = this.groupInfoList;
      FSharpList<sqlServerInterop.groupInfoForSupervisor> right3 = obj1.groupInfoList;
      return left3.CompareTo((object)right3, comp);
    }
    /// <summary>
    /// Uses the same mixing formula as userGroupPair. The groups hash enters first, then the pairs
    /// hash, then the users hash, each taken with the given comparer.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this == null)
        return 0;
      int num = 0;
      unchecked
      {
        int num1 = -1640531527 + this.groupInfoList.GetHashCode(comp) + ((num << 6) + (num >> 2));
        FSharpList<sqlServerInterop.userGroupPair> userGroupPairList = this.userGroupPairList;
        int num2 = userGroupPairList.GetHashCode(comp);
        int num3 = -1640531527 + num2 + ((num1 << 6) + (num1 >> 2));
        int num4 = -1640531527 + this.userInfoList.GetHashCode(comp) + ((num3 << 6) + (num3 >> 2));
        return num4;
      }
    }
    /// <summary>
    /// The parameterless hash goes through the comparer overload with the F# generic equality
    /// comparer.
    /// </summary>
    public sealed override int GetHashCode()
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
    /// <summary>
    /// Tests users, then pairs, then groups with the given comparer and returns false at the first
    /// mismatch. Another type or null gives false.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if (this == null)
        return obj == null;
      sqlServerInterop.usersInfoForSupervisor obj1 = obj as sqlServerInterop.usersInfoForSupervisor;
      if (obj1 == null)
        return false;
      FSharpList<sqlServerInterop.userInfoForSupervisor> left1 = this.userInfoList;
      FSharpList<sqlServerInterop.userInfoForSupervisor> right1 = obj1.userInfoList;
      if (!left1.Equals((object)right1, comp))
        return false;
      FSharpList<sqlServerInterop.userGroupPair> left2 = this.userGroupPairList;
      FSharpList<sqlServerInterop.userGroupPair> right2 = obj1.userGroupPairList;
      if (!left2.Equals((object)right2, comp))
        return false;
      FSharpList<sqlServerInterop.groupInfoForSupervisor> left3 = this.groupInfoList;
      FSharpList<sqlServerInterop.groupInfoForSupervisor> right3 = obj1.groupInfoList;
      return left3.Equals((object)right3, comp);
    }
    /// <summary>
    /// Uses F# equivalence-relation equality on each list in the same order, stopping at the first
    /// list that differs.
    /// </summary>
    public bool Equals(sqlServerInterop.usersInfoForSupervisor obj)
    {
      if (this == null)
        return obj == null;
      if (obj == null)
        return false;
      if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<sqlServerInterop.userInfoForSupervisor>>(this.userInfoList, obj.userInfoList))
        return false;
      if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<sqlServerInterop.userGroupPair>>(this.userGroupPairList, obj.userGroupPairList))
        return false;
      else
        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<sqlServerInterop.groupInfoForSupervisor>>(this.groupInfoList, obj.groupInfoList);
    }
    /// <summary>
    /// A null argument or one of another type gives false. Otherwise the call goes to the typed
    /// overload.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      sqlServerInterop.usersInfoForSupervisor obj1 = obj as sqlServerInterop.usersInfoForSupervisor;
      if (obj1 != null)
        return this.Equals(obj1);
      return false;
    }
  }
  /// <summary>
  /// Works the same way as RowEnumeratorFactory4: each Invoke asks the captured rows for a new
  /// enumerator, starting at the first row.
  /// </summary>
  [Serializable]
  internal sealed class RowEnumeratorSource2 : FSharpFunc<Unit, IEnumerator>
  {
    /// <summary>
    /// Must be set before Invoke is called, since every call reads it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public DataRowCollection inputSequence;

    [DebuggerNonUserCode]
    internal RowEnumeratorSource2(DataRowCollection inputSequence)
    {
      this.inputSequence = inputSequence;
    }

    public override IEnumerator Invoke(Unit unitVar)
    {
      return inputSequence.GetEnumerator();
    }
  }

  /// <summary>
  /// A stateless step that calls MoveNext and returns whether a current element now exists.
  /// </summary>
  [Serializable]
  internal sealed class EnumeratorAdvance : FSharpFunc<IEnumerator, bool>
  {
    [DebuggerNonUserCode]
    internal EnumeratorAdvance()
    {
    }

    public override bool Invoke(IEnumerator enumerator)
    {
      return enumerator.MoveNext();
    }

    /// <summary>
    /// The class has no state, so one shared instance serves every caller.
    /// </summary>
    internal static readonly sqlServerInterop.EnumeratorAdvance Instance = new EnumeratorAdvance();
  }

  /// <summary>
  /// Casts the enumerator's current element to DataRow. It is valid only after an advance that
  /// returned true.
  /// </summary>
  [Serializable]
  internal sealed class CurrentRowSelector3 : FSharpFunc<IEnumerator, DataRow>
  {
    [DebuggerNonUserCode]
    internal CurrentRowSelector3()
    {
    }

    public override DataRow Invoke(IEnumerator enumerator)
    {
      return (DataRow)enumerator.Current;
    }

    /// <summary>
    /// One shared instance, since the class holds no state.
    /// </summary>
    internal static readonly sqlServerInterop.CurrentRowSelector3 Instance = new CurrentRowSelector3();
  }
  /// <summary>
  /// Another unit-to-enumerator function over captured rows. Each Invoke starts a fresh pass.
  /// </summary>
  [Serializable]
  internal sealed class RowEnumeratorProvider2 : FSharpFunc<Unit, IEnumerator>
  {
    /// <summary>
    /// Must be set before Invoke is called, since every call reads it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public DataRowCollection inputSequence;

    [DebuggerNonUserCode]
    internal RowEnumeratorProvider2(DataRowCollection inputSequence)
    {
      this.inputSequence = inputSequence;
    }

    public override IEnumerator Invoke(Unit unitVar)
    {
      return inputSequence.GetEnumerator();
    }
  }

  [Serializable]
  internal sealed partial class EnumeratorStep : FSharpFunc<IEnumerator, bool>
  {
    [DebuggerNonUserCode]
    internal EnumeratorStep()
    {
    }

    /// <summary>
    /// Advances by one element. The result must be true before the current row is read.
    /// </summary>
    public override bool Invoke(IEnumerator enumerator)
    {
      return enumerator.MoveNext();
    }
  }
}
