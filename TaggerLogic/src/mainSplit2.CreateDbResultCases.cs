/*
 * Defines part of createDbResult, an F# union (marked by CompilationMapping) that reports how a
 * database-creation attempt ended. It also defines createDbWhere, a union that chooses where the
 * database is created. createDbResult keeps its case number in the _tag field, which each case
 * constructor sets through its base call. The Is* properties, Tag and both Equals methods all read
 * that field, and the two payload-less cases shown here return shared instances. createDbWhere
 * instead works out its case from the runtime subclass, and its CdbwNonLocal case is one shared
 * object. ToString and the debugger display both format values with F# %A structured printing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;

public static partial class mainSplit2
{
  public partial class createDbResult : IEquatable<createDbResult>, IStructuralEquatable
  {
    /// <summary>
    /// CdeConnectionStringIsWrong carries no data, so the getter returns the one shared instance in
    /// _unique_CdeConnectionStringIsWrong instead of allocating; repeated calls yield the same
    /// reference.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static createDbResult CdeConnectionStringIsWrong
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 8)]
      get
      {
        return createDbResult._unique_CdeConnectionStringIsWrong;
      }
    }

    /// <summary>
    /// True exactly when the stored tag is 8, the number in the CompilationMapping of the
    /// CdeConnectionStringIsWrong getter.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] [DebuggerNonUserCode]
    public bool IsCdeConnectionStringIsWrong
    {
      [DebuggerNonUserCode]
      get
      {
        return this._tag == 8;
      }
    }

    /// <summary>
    /// Same shared-instance pattern as CdeConnectionStringIsWrong, for the case numbered 9.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public static createDbResult CdeOverFlowExceptionOpeningConnectionLocalDB
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 9)]
      get
      {
        return createDbResult._unique_CdeOverFlowExceptionOpeningConnectionLocalDB;
      }
    }

    /// <summary>
    /// True exactly when the stored tag is 9.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] [DebuggerNonUserCode]
    public bool IsCdeOverFlowExceptionOpeningConnectionLocalDB
    {
      [DebuggerNonUserCode]
      get
      {
        return this._tag == 9;
      }
    }

    /// <summary>
    /// Exposes the raw case number: 3 to 6 for the payload cases below and 8 and 9 for the shared
    /// ones. Code that switches on it must stay in step with the base(...) calls in the case
    /// constructors.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] [DebuggerNonUserCode]
    public int Tag
    {
      [DebuggerNonUserCode]
      get
      {
        return this._tag;
      }
    }

    /// <summary>
    /// The debugger evaluates this through "{__DebugDisplay(),nq}" on each case class, where nq
    /// drops the surrounding quotes. The value is formatted with F# %A structured printing, using
    /// the "%+0.8A" flags and precision.
    /// </summary>
    [SpecialName]
    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<createDbResult, string>>(new PrintfFormat<FSharpFunc<createDbResult, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    /// <summary>
    /// "%+A" prints the case name followed by its payload, so a CdeLoginAlreadyExists holding "a"
    /// shows that case name with the quoted string.
    /// </summary>
    public override string ToString()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<createDbResult, string>>(new PrintfFormat<FSharpFunc<createDbResult, string>, Unit, string, string, createDbResult>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Hands the comparer and this value to mainSplit2.GetCreateDbResultHashCode, with null as the
    /// third argument. Values that Equals(object, IEqualityComparer) finds equal must get equal
    /// hashes from that helper.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this != null)
        return mainSplit2.GetCreateDbResultHashCode(comp, this, null);
      return 0;
    }

    /// <summary>
    /// Hashes with the F# generic equality comparer so that ordinary .NET hashing agrees with the
    /// structural Equals below. The method is sealed so case subclasses cannot break that pairing.
    /// </summary>
    public sealed override int GetHashCode()
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// This is structural equality for IStructuralEquatable. A null obj or a non-createDbResult
    /// gives false, and different tags give false. With equal tags, only the four payload cases
    /// compare their item: strings use ordinal string.Equals (two nulls are equal), and the
    /// SqlException goes through the caller's comparer. For example, two CdeLoginAlreadyExists
    /// values holding "a" are equal.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if (this != null)
      {
        createDbResult other = obj as createDbResult;
        if (other != null)
        {
          int num = this._tag;
          int tag = other._tag;
          if (num == tag)
          {
            // The casts below depend on each case class setting its own tag in its constructor, so
            // a matching tag means both objects are the same case class.
            switch (this.Tag)
            {
              case createDbResult.Tags.CdeMdfAlreadyExists:
                createDbResult.CdeMdfAlreadyExists alreadyExists1 = (createDbResult.CdeMdfAlreadyExists) this;
                createDbResult.CdeMdfAlreadyExists alreadyExists2 = (createDbResult.CdeMdfAlreadyExists) other;
                return string.Equals(alreadyExists1.item, alreadyExists2.item);
              case createDbResult.Tags.CdeDatabaseWithThisNameAlreadyExists:
                createDbResult.CdeDatabaseWithThisNameAlreadyExists withNameAlreadyExists1 = (createDbResult.CdeDatabaseWithThisNameAlreadyExists) this;
                createDbResult.CdeDatabaseWithThisNameAlreadyExists withNameAlreadyExists2 = (createDbResult.CdeDatabaseWithThisNameAlreadyExists) other;
                return string.Equals(withNameAlreadyExists1.item, withNameAlreadyExists2.item);
              case createDbResult.Tags.CdeSqlErrorGeneric:
                createDbResult.CdeSqlErrorGeneric cdeSqlErrorGeneric1 = (createDbResult.CdeSqlErrorGeneric) this;
                createDbResult.CdeSqlErrorGeneric cdeSqlErrorGeneric2 = (createDbResult.CdeSqlErrorGeneric) other;
                IEqualityComparer comp1 = comp;
                SqlException sqlException1 = cdeSqlErrorGeneric1.item;
                SqlException sqlException2 = cdeSqlErrorGeneric2.item;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<SqlException>(comp1, sqlException1, sqlException2);
              case createDbResult.Tags.CdeLoginAlreadyExists:
                createDbResult.CdeLoginAlreadyExists alreadyExists3 = (createDbResult.CdeLoginAlreadyExists) this;
                createDbResult.CdeLoginAlreadyExists alreadyExists4 = (createDbResult.CdeLoginAlreadyExists) other;
                return string.Equals(alreadyExists3.item, alreadyExists4.item);
              // Payload-less cases, such as tags 8 and 9, have nothing to compare, so equal tags
              // mean equal values.
              default:
                return true;
            }
          }
          else
            return false;
        }
        else
          return false;
      }
      else
        return obj == null;
    }

    /// <summary>
    /// Typed equality for IEquatable. It follows the same steps as the comparer overload, except
    /// that the SqlException payload uses F# generic equality with equivalence-relation semantics
    /// instead of a caller-supplied comparer.
    /// </summary>
    public bool Equals(createDbResult obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          int num = this._tag;
          int tag = obj._tag;
          if (num == tag)
          {
            switch (this.Tag)
            {
              case createDbResult.Tags.CdeMdfAlreadyExists:
                createDbResult.CdeMdfAlreadyExists alreadyExists1 = (createDbResult.CdeMdfAlreadyExists) this;
                createDbResult.CdeMdfAlreadyExists alreadyExists2 = (createDbResult.CdeMdfAlreadyExists) obj;
                return string.Equals(alreadyExists1.item, alreadyExists2.item);
              case createDbResult.Tags.CdeDatabaseWithThisNameAlreadyExists:
                createDbResult.CdeDatabaseWithThisNameAlreadyExists withNameAlreadyExists1 = (createDbResult.CdeDatabaseWithThisNameAlreadyExists) this;
                createDbResult.CdeDatabaseWithThisNameAlreadyExists withNameAlreadyExists2 = (createDbResult.CdeDatabaseWithThisNameAlreadyExists) obj;
                return string.Equals(withNameAlreadyExists1.item, withNameAlreadyExists2.item);
              case createDbResult.Tags.CdeSqlErrorGeneric:
                createDbResult.CdeSqlErrorGeneric cdeSqlErrorGeneric1 = (createDbResult.CdeSqlErrorGeneric) this;
                createDbResult.CdeSqlErrorGeneric cdeSqlErrorGeneric2 = (createDbResult.CdeSqlErrorGeneric) obj;
                SqlException sqlException1 = cdeSqlErrorGeneric1.item;
                SqlException sqlException2 = cdeSqlErrorGeneric2.item;
                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<SqlException>(sqlException1, sqlException2);
              case createDbResult.Tags.CdeLoginAlreadyExists:
                createDbResult.CdeLoginAlreadyExists alreadyExists3 = (createDbResult.CdeLoginAlreadyExists) this;
                createDbResult.CdeLoginAlreadyExists alreadyExists4 = (createDbResult.CdeLoginAlreadyExists) obj;
                return string.Equals(alreadyExists3.item, alreadyExists4.item);
              default:
                return true;
            }
          }
          else
            return false;
        }
        else
          return false;
      }
      else
        return obj == null;
    }

    /// <summary>
    /// Routes any object to the typed Equals; anything that is not a createDbResult, including
    /// null, is unequal.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      createDbResult obj1 = obj as createDbResult;
      if (obj1 != null)
        return this.Equals(obj1);
      return false;
    }

    /// <summary>
    /// This case carries one string payload. Its internal constructor passes 3 to the base, so
    /// _tag, Tag and Equals all recognise it, and only this assembly can build it. The debugger
    /// shows it through __DebugDisplay and MdfFileAlreadyExistsView.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [DebuggerTypeProxy(typeof (MdfFileAlreadyExistsView))]
    public class CdeMdfAlreadyExists : createDbResult
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly string item;

      /// <summary>
      /// Keeps createDbResult's fields and properties from being trimmed whenever this constructor
      /// is kept, because %A printing inspects them by reflection.
      /// </summary>
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof (createDbResult))]
      [DebuggerNonUserCode]
      internal CdeMdfAlreadyExists(string item)
        : base(3)
      {
        this.item = item;
      }

      /// <summary>
      /// Read-only access to the payload; the mapping numbers mean case 3, field 0, which matches
      /// the base(3) call.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
      [DebuggerNonUserCode]
      public string Item
      {
        [DebuggerNonUserCode] get
        {
          return this.item;
        }
      }
    }

    /// <summary>
    /// String-payload case whose constructor passes 4 to the base; equality compares its item
    /// ordinally.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [DebuggerTypeProxy(typeof (DatabaseNameAlreadyExistsView))]
    public class CdeDatabaseWithThisNameAlreadyExists : createDbResult
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly string item;

      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof (createDbResult))]
      [DebuggerNonUserCode]
      internal CdeDatabaseWithThisNameAlreadyExists(string item)
        : base(4)
      {
        this.item = item;
      }

      /// <summary>
      /// Mapping case 4, field 0, which matches the base(4) call.
      /// </summary>
      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
      public string Item
      {
        [DebuggerNonUserCode]
        get
        {
          return this.item;
        }
      }
    }

    /// <summary>
    /// This case wraps the SqlException that was raised, and its constructor passes 5 to the base.
    /// Equality treats the exception object as a whole rather than comparing its message text.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [DebuggerTypeProxy(typeof (SqlErrorGenericView))]
    public class CdeSqlErrorGeneric : createDbResult
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly SqlException item;

      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof (createDbResult))]
      [DebuggerNonUserCode]
      internal CdeSqlErrorGeneric(SqlException item)
        : base(5)
      {
        this.item = item;
      }

      /// <summary>
      /// Mapping case 5, field 0, which matches the base(5) call.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
      [DebuggerNonUserCode]
      public SqlException Item
      {
        [DebuggerNonUserCode] get
        {
          return this.item;
        }
      }
    }

    /// <summary>
    /// String-payload case whose constructor passes 6 to the base.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [DebuggerTypeProxy(typeof (LoginAlreadyExistsView))]
    [SpecialName]
    public class CdeLoginAlreadyExists : createDbResult
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly string item;

      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof (createDbResult))]
      [DebuggerNonUserCode]
      internal CdeLoginAlreadyExists(string item)
        : base(6)
      {
        this.item = item;
      }

      /// <summary>
      /// Mapping case 6, field 0, which matches the base(6) call.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
      [DebuggerNonUserCode]
      public string Item
      {
        [DebuggerNonUserCode]
        get
        {
          return this.item;
        }
      }
    }

    /// <summary>
    /// DebuggerTypeProxy on CdeMdfAlreadyExists names this class, so the expanded debugger view
    /// shows Item instead of the hidden item field. It only wraps the case it is given and reads
    /// that case's payload.
    /// </summary>
    [SpecialName]
    internal class MdfFileAlreadyExistsView
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal createDbResult.CdeMdfAlreadyExists _obj;

      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof (createDbResult))]
      [DebuggerNonUserCode]
      public MdfFileAlreadyExistsView(createDbResult.CdeMdfAlreadyExists obj)
      {
        this._obj = obj;
      }

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
      public string Item
      {
        [DebuggerNonUserCode]
        get
        {
          return this._obj.item;
        }
      }
    }

    /// <summary>
    /// Debugger proxy for CdeDatabaseWithThisNameAlreadyExists that shows its string payload as
    /// Item.
    /// </summary>
    [SpecialName]
    internal class DatabaseNameAlreadyExistsView
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal createDbResult.CdeDatabaseWithThisNameAlreadyExists _obj;

      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof (createDbResult))]
      [DebuggerNonUserCode]
      public DatabaseNameAlreadyExistsView(createDbResult.CdeDatabaseWithThisNameAlreadyExists obj)
      {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
      [DebuggerNonUserCode]
      public string Item
      {
        [DebuggerNonUserCode] get
        {
          return this._obj.item;
        }
      }
    }

    /// <summary>
    /// Debugger proxy for CdeSqlErrorGeneric that exposes the wrapped SqlException so its details
    /// can be expanded.
    /// </summary>
    [SpecialName]
    internal class SqlErrorGenericView
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal createDbResult.CdeSqlErrorGeneric _obj;

      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof (createDbResult))]
      [DebuggerNonUserCode]
      public SqlErrorGenericView(createDbResult.CdeSqlErrorGeneric obj)
      {
        this._obj = obj;
      }

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
      public SqlException Item
      {
        [DebuggerNonUserCode] get
        {
          return this._obj.item;
        }
      }
    }

    /// <summary>
    /// Debugger proxy for CdeLoginAlreadyExists that shows its string payload as Item.
    /// </summary>
    [SpecialName]
    internal class LoginAlreadyExistsView
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal createDbResult.CdeLoginAlreadyExists _obj;

      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof (createDbResult))]
      [DebuggerNonUserCode]
      public LoginAlreadyExistsView(createDbResult.CdeLoginAlreadyExists obj)
      {
        this._obj = obj;
      }

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
      public string Item
      {
        [DebuggerNonUserCode]
        get
        {
          return this._obj.item;
        }
      }
    }
  }

  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public abstract partial class createDbWhere : IEquatable<createDbWhere>, IStructuralEquatable, IComparable<createDbWhere>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// Built once during type initialisation. CdbwNonLocal returns this object, so every non-local
    /// value is this single instance.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly createDbWhere _unique_CdbwNonLocal = new createDbWhere._CdbwNonLocal();

    /// <summary>
    /// The constructor is internal and the class is abstract, so only the nested case classes can
    /// derive from it. No tag is stored; the case is the subclass itself.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof (createDbWhere))]
    [DebuggerNonUserCode]
    internal createDbWhere()
    {
    }

    /// <summary>
    /// Wraps a database directory string in a new CdbwLocal object on each call.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static createDbWhere NewCdbwLocal(string _dbDir)
    {
      return new createDbWhere.CdbwLocal(_dbDir);
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsCdbwLocal
    {
      [DebuggerNonUserCode]
      get
      {
        // Tested by runtime type, because createDbWhere keeps no tag field.
        return this is createDbWhere.CdbwLocal;
      }
    }

    /// <summary>
    /// Wraps the _conStringConDb string in a new CdbwAzure object on each call.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static createDbWhere NewCdbwAzure(string _conStringConDb)
    {
      return new createDbWhere.CdbwAzure(_conStringConDb);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsCdbwAzure
    {
      [DebuggerNonUserCode]
      get
      {
        return this is createDbWhere.CdbwAzure;
      }
    }

    /// <summary>
    /// Returns the shared singleton instead of allocating, so callers may compare non-local values
    /// by reference.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public static createDbWhere CdbwNonLocal
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
      get
      {
        return createDbWhere._unique_CdbwNonLocal;
      }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsCdbwNonLocal
    {
      [DebuggerNonUserCode]
      get
      {
        // Tests against the hidden _CdbwNonLocal class, which only the shared singleton
        // instantiates here.
        return this is createDbWhere._CdbwNonLocal;
      }
    }

    /// <summary>
    /// Derived from the runtime type rather than stored. _CdbwNonLocal gives 2, CdbwAzure gives 1,
    /// and anything else gives 0, the number mapped to NewCdbwLocal. A further case class would
    /// also land on 0 unless it is added to these checks.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public int Tag
    {
      [DebuggerNonUserCode]
      get
      {
        int num;
        if (this is createDbWhere._CdbwNonLocal)
          num = 2;
        else if (this is createDbWhere.CdbwAzure)
          num = 1;
        else
          num = 0;
        return num;
      }
    }

    /// <summary>
    /// The debugger uses this through the class's DebuggerDisplay attribute, with the same "%+0.8A"
    /// formatting as createDbResult.
    /// </summary>
    [DebuggerNonUserCode]
    [SpecialName]
    internal object __DebugDisplay()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<createDbWhere, string>>(new PrintfFormat<FSharpFunc<createDbWhere, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }
  }
}
