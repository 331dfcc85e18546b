/*
 * Defines a debugger view and two record types that hold user and activation-key data, along with
 * the equality, hashing and ordering that F# structural comparison and .NET collections call on
 * them. FreeDebugView wraps one Cvp_free value so a debugger shows its optional DateTime as a
 * single Item property. dataThatOnlyExistWithActivationKeySpecified pairs an activation key with a
 * Windows user name and equates, hashes and orders by those two strings only, compared ordinally.
 * userData holds a user's id, tabble and tag references, colours, credentials, an optional
 * activation-key record, a license value and several optional settings; its CompareTo checks
 * fields in turn and hands any remaining tie to CompareUserDataRest. The untyped and parameterless
 * overloads (CompareTo(object), GetHashCode(), Equals(object)) forward to the typed or comparer
 * overloads, so each pair gives the same answer. Fields are internal and assigned in the
 * constructors, and the public side offers only getters.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using Microsoft.FSharp.Core;

[assembly: AssemblyVersion("4.4.10.0")]
[assembly: AssemblyTitle("TaggerDecl")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyProduct("TaggerDecl")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]
[assembly: ComVisible(false)]
[assembly: System.Runtime.Versioning.TargetFramework(".NETFramework,Version=v4.5.1", FrameworkDisplayName = ".NET Framework 4.5.1")]

[CompilationMapping(SourceConstructFlags.Module)]
public static partial class Tabbles_decl
{
  public abstract partial class tabbles_version_you_have_bought_partial : IEquatable<Tabbles_decl.tabbles_version_you_have_bought_partial>, IStructuralEquatable, IComparable<Tabbles_decl.tabbles_version_you_have_bought_partial>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// Debugger view for one Cvp_free value: it keeps a reference to the value and exposes the
    /// value's item field as Item, so the debugger window shows that property instead of the raw
    /// object.
    /// </summary>
    [SpecialName()]
    internal class FreeDebugView
    {
      /// <summary>
      /// Hidden from the debugger, so the view lists only Item rather than the wrapped object a
      /// second time.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal Tabbles_decl.tabbles_version_you_have_bought_partial.Cvp_free _obj;
      /// <summary>
      /// Stores the value to display with no check; a null obj is accepted here, and reading Item
      /// would then throw a NullReferenceException when it dereferences the field.
      /// </summary>
      [DebuggerNonUserCode()]
      public FreeDebugView(Tabbles_decl.tabbles_version_you_have_bought_partial.Cvp_free obj)
      {
        this._obj = obj;
      }
      /// <summary>
      /// The option can be None, which F# represents as null, so the debugger may show an empty
      /// value rather than a date.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 13, 0)]
      [DebuggerNonUserCode()]
      public FSharpOption<DateTime> Item
      {
        [DebuggerNonUserCode()]
        get
        {
          return this._obj.item;
        }
      }
    }
  }

  /// <summary>
  /// Record of an activation key and a Windows user name. Equality, hashing and ordering read only
  /// these two strings, so two instances with the same key and name count as equal and sort
  /// together.
  /// </summary>
  [Serializable()]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class dataThatOnlyExistWithActivationKeySpecified : IEquatable<Tabbles_decl.dataThatOnlyExistWithActivationKeySpecified>, IStructuralEquatable, IComparable<Tabbles_decl.dataThatOnlyExistWithActivationKeySpecified>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// Primary sort key, compared before windowsUserName in both CompareTo overloads and checked
    /// first in both typed and comparer Equals. It may be null, which string.CompareOrdinal places
    /// before any non-null string.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string activationKey;
    /// <summary>
    /// Secondary key: it decides ordering and equality only when the activation keys already match.
    /// GetHashCode mixes it in before activationKey.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string windowsUserName;
    /// <summary>
    /// Stores both strings as given with no validation, so null or empty values are kept and take
    /// part in equality, hashing and ordering like any other value.
    /// </summary>
    public dataThatOnlyExistWithActivationKeySpecified(string dtoActivationKey, string dtoWindowsUserName)
    {
      this.activationKey = dtoActivationKey;
      this.windowsUserName = dtoWindowsUserName;
    }
    // Public instance methods
    public override string ToString()
    {
      // Builds an F# format for the "%+A" specifier, typed to take this record and return a
      // string.
      PrintfFormat<FSharpFunc<Tabbles_decl.dataThatOnlyExistWithActivationKeySpecified,string>,Unit,string,string,Tabbles_decl.dataThatOnlyExistWithActivationKeySpecified> pd = new PrintfFormat<FSharpFunc<Tabbles_decl.dataThatOnlyExistWithActivationKeySpecified, string>, Unit, string, string, Tabbles_decl.dataThatOnlyExistWithActivationKeySpecified>("%+A");
      // PrintFormatToString turns the format into a function; invoking it on this record yields
      // F#'s structured text of the record and its fields.
      return ExtraTopLevelOperators.PrintFormatToString(pd).Invoke(this);
    }

    /// <summary>
    /// Orders by activationKey, then windowsUserName, both with string.CompareOrdinal, so case
    /// matters and culture does not. Example: keys "A1" and "a1" differ at the first char, 'A' (65)
    /// against 'a' (97), so "A1" sorts first and the result is negative.
    /// </summary>
    public int CompareTo(Tabbles_decl.dataThatOnlyExistWithActivationKeySpecified obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          int num;
          // CompareOrdinal can return any negative or positive int, not only -1 or 1, and that
          // value is passed straight out, so callers must test only the sign. A null key sorts
          // before every non-null key.
          num = string.CompareOrdinal(this.activationKey, obj.activationKey);
          if (num < 0)
          {
            return num;
          }
          else
          {
            if (num > 0)
            {
              return num;
            }
            // Reached only when the keys compare equal; this result is final, so matching keys and
            // matching user names give 0.
            return string.CompareOrdinal(this.windowsUserName, obj.windowsUserName);
          }
        }
        // A non-null instance sorts after a null argument.
        return 1;
      }
      else
      {
        if (obj != null)
        {
          return -1;
        }
        return 0;
      }
    }

    /// <summary>
    /// The cast throws InvalidCastException when obj is of another type; a null obj casts to null
    /// and the typed overload then returns 1.
    /// </summary>
    public int CompareTo(object obj)
    {
      return this.CompareTo((Tabbles_decl.dataThatOnlyExistWithActivationKeySpecified)obj);
    }

    /// <summary>
    /// Same ordering as the typed CompareTo. The comp argument is never read, since both fields are
    /// strings compared ordinally.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      // A cast rather than an as-test, so an argument of another type throws InvalidCastException
      // instead of being ordered.
      Tabbles_decl.dataThatOnlyExistWithActivationKeySpecified dataThatOnlyExistWithActivationKeySpecified = (Tabbles_decl.dataThatOnlyExistWithActivationKeySpecified)obj;
      if (this != null)
      {
        if ((Tabbles_decl.dataThatOnlyExistWithActivationKeySpecified)obj != null)
        {
          int num = string.CompareOrdinal(this.activationKey, dataThatOnlyExistWithActivationKeySpecified.activationKey);
          if (num < 0)
          {
            return num;
          }
          else
          {
            if (num > 0)
            {
              return num;
            }
            return string.CompareOrdinal(this.windowsUserName, dataThatOnlyExistWithActivationKeySpecified.windowsUserName);
          }
        }
        return 1;
      }
      else
      {
        if ((Tabbles_decl.dataThatOnlyExistWithActivationKeySpecified)obj != null)
        {
          return -1;
        }
        return 0;
      }
    }

    /// <summary>
    /// Folds the two string hashes into one int. Each step adds the field hash and the running
    /// value shifted left by 6 and right by 2, then adds a fixed constant. windowsUserName goes in
    /// first and activationKey second; the order differs from the comparison order, but it only has
    /// to stay fixed so that equal records hash alike. comp is never read.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this != null)
      {
        int num = 0;
        // With num starting at 0, a null windowsUserName adds 0, so the first step gives
        // -1640531527 + (0 + (0 + 0)) = -1640531527.
        string text = this.windowsUserName;
        int num2;
        if (text != null)
        {
          num2 = text.GetHashCode();
        }
        else
        {
          num2 = 0;
        }
        // num >> 2 is an arithmetic shift on int, so a negative running value keeps its sign bit.
        num = -1640531527 + (num2 + ((num << 6) + (num >> 2)));
        text = this.activationKey;
        int num3;
        if (text != null)
        {
          // Equal strings give equal string.GetHashCode values, which keeps this hash consistent
          // with the string.Equals checks in Equals.
          num3 = text.GetHashCode();
        }
        else
        {
          num3 = 0;
        }
        num = -1640531527 + (num3 + ((num << 6) + (num >> 2)));
        return num;
      }
      return 0;
    }

    /// <summary>
    /// Routes through the comparer overload, so both hash entry points return the same value for
    /// the same record.
    /// </summary>
    public sealed override int GetHashCode()
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Returns true only for a record of this type whose key and user name both match by ordinal
    /// string equality. comp is not used, and a null or other-typed obj yields false.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if (this != null)
      {
        // The as-cast turns a null or wrong-typed obj into null, which takes the false branch.
        Tabbles_decl.dataThatOnlyExistWithActivationKeySpecified dataThatOnlyExistWithActivationKeySpecified = obj as Tabbles_decl.dataThatOnlyExistWithActivationKeySpecified;
        if (dataThatOnlyExistWithActivationKeySpecified != null)
        {
          // The key is checked first, so the user name is compared only when the keys match.
          if (string.Equals(this.activationKey, dataThatOnlyExistWithActivationKeySpecified.activationKey))
          {
            return string.Equals(this.windowsUserName, dataThatOnlyExistWithActivationKeySpecified.windowsUserName);
          }
          else
          {
            return false;
          }
        }
        else
        {
          return false;
        }
      }
      else
      {
        if (!(obj != null))
        {
          return true;
        }
        else
        {
          return false;
        }
      }
    }

    /// <summary>
    /// Gives the same result as the comparer overload, and agrees with CompareTo, which returns 0
    /// exactly when both strings match ordinally.
    /// </summary>
    public bool Equals(Tabbles_decl.dataThatOnlyExistWithActivationKeySpecified obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          if (string.Equals(this.activationKey, obj.activationKey))
          {
            return string.Equals(this.windowsUserName, obj.windowsUserName);
          }
          else
          {
            return false;
          }
        }
        else
        {
          return false;
        }
      }
      else
      {
        if (!(obj != null))
        {
          return true;
        }
        else
        {
          return false;
        }
      }
    }

    /// <summary>
    /// A null or non-record argument returns false before the typed Equals runs.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      Tabbles_decl.dataThatOnlyExistWithActivationKeySpecified dataThatOnlyExistWithActivationKeySpecified = obj as Tabbles_decl.dataThatOnlyExistWithActivationKeySpecified;
      if (dataThatOnlyExistWithActivationKeySpecified != null)
      {
        return this.Equals(dataThatOnlyExistWithActivationKeySpecified);
      }
      else
      {
        return false;
      }
    }

    // Public member getters for property dtoActivationKey
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public string dtoActivationKey
    {
      // Returns the stored key unchanged, null included. The CompilationMapping index 0 marks this
      // as the first record field for F# reflection, matching the first constructor argument.
      get
      {
        return this.activationKey;
      }
    }

    // Public member getters for property dtoWindowsUserName
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public string dtoWindowsUserName
    {
      // Returns the stored user name unchanged; index 1 matches the second constructor argument.
      get
      {
        return this.windowsUserName;
      }
    }
  }

  [Serializable()]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed partial class userData : IEquatable<Tabbles_decl.userData>, IStructuralEquatable, IComparable<Tabbles_decl.userData>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// Most significant key in CompareTo, compared as an int so that only its sign matters.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int userId;
    /// <summary>
    /// Compared second, through its own CompareTo with the F# generic comparer; favoritesTabble and
    /// computerTabble follow in that order.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Tabbles_decl.phTabble workspaceTabble;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Tabbles_decl.phTabble favoritesTabble;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Tabbles_decl.phTabble computerTabble;
    /// <summary>
    /// Held alongside generalColorId. The constructor stores both as given without relating them,
    /// and CompareTo compares them as separate keys.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Tabbles_decl.color generalColor;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Tabbles_decl.phTag workspaceTag;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Tabbles_decl.phTag computerTag;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Tabbles_decl.phTag favoritesTag;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int generalColorId;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int computerColorId;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int organizationId;
    /// <summary>
    /// Compared ordinally after organizationId, so the order is case-sensitive.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string userName;
    /// <summary>
    /// Compared ordinally, and only reached when every earlier key ties.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string password;
    /// <summary>
    /// None when no activation-key record is held. In ordering, None sorts before any Some, and two
    /// Some values are ordered by the inner record's key and then its user name.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<Tabbles_decl.dataThatOnlyExistWithActivationKeySpecified> dto;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Tabbles_decl.tabbles_version_you_have_bought license;
    /// <summary>
    /// Last field that CompareTo reads itself; false orders before true.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool specialOverlayEnabled;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool isSuperuser;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<int> dbVersion;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool thumbCacheEnabled;
    /// <summary>
    /// Independent of thumbCacheEnabled: the constructor accepts a folder while caching is off, or
    /// None while it is on.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<string> thumbCacheFolder;
    /// <summary>
    /// Name of confidential tag 0. Each name is kept apart from the owner id at the same index, so
    /// either one can be Some while the other is None.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<string> confidTag0Name;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<string> confidTag1Name;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<string> confidTag2Name;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<string> confidTag3Name;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<string> sharedDataFolder;
    /// <summary>
    /// Owner id for confidential tag 0; it pairs with confidTag0Name only by index, and neither
    /// field is checked against the other.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<int> confidTag0OwnerId;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<int> confidTag1OwnerId;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<int> confidTag2OwnerId;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<int> confidTag3OwnerId;
    /// <summary>
    /// Assigns all 29 arguments to fields one to one, with no validation or defaults, so nulls and
    /// None values are stored as passed. The parameter order matches the CompilationMapping indexes
    /// 0 to 28 on the getters, which F# reflection follows when it builds a record from field
    /// values.
    /// </summary>
    public userData(int udUid, Tabbles_decl.phTabble udWorkspaceTabble, Tabbles_decl.phTabble udFavoritesTabble, Tabbles_decl.phTabble udComputerTabble, Tabbles_decl.color udColorGeneric, Tabbles_decl.phTag udWorkspaceTag, Tabbles_decl.phTag udComputerTag, Tabbles_decl.phTag udFavoritesTag, int udIdColorGeneric, int udIdColorComputer, int udOrganization, string udUserName, string udPassword, FSharpOption<Tabbles_decl.dataThatOnlyExistWithActivationKeySpecified> udDto, Tabbles_decl.tabbles_version_you_have_bought udLicense, bool udSpecialOverlayIsEnabled, bool udIsSuperuser, FSharpOption<int> udDbVersion, bool udThumbCacheEnabled, FSharpOption<string> udThumbCacheFolder, FSharpOption<string> udNameOfConfidTag0, FSharpOption<string> udNameOfConfidTag1, FSharpOption<string> udNameOfConfidTag2, FSharpOption<string> udNameOfConfidTag3, FSharpOption<string> udSharedDataFolder, FSharpOption<int> udIdOwnerConfidTag0, FSharpOption<int> udIdOwnerConfidTag1, FSharpOption<int> udIdOwnerConfidTag2, FSharpOption<int> udIdOwnerConfidTag3)
    {
      this.userId = udUid;
      this.workspaceTabble = udWorkspaceTabble;
      this.favoritesTabble = udFavoritesTabble;
      this.computerTabble = udComputerTabble;
      this.generalColor = udColorGeneric;
      this.workspaceTag = udWorkspaceTag;
      this.computerTag = udComputerTag;
      this.favoritesTag = udFavoritesTag;
      this.generalColorId = udIdColorGeneric;
      this.computerColorId = udIdColorComputer;
      this.organizationId = udOrganization;
      this.userName = udUserName;
      this.password = udPassword;
      this.dto = udDto;
      this.license = udLicense;
      this.specialOverlayEnabled = udSpecialOverlayIsEnabled;
      this.isSuperuser = udIsSuperuser;
      this.dbVersion = udDbVersion;
      this.thumbCacheEnabled = udThumbCacheEnabled;
      this.thumbCacheFolder = udThumbCacheFolder;
      this.confidTag0Name = udNameOfConfidTag0;
      this.confidTag1Name = udNameOfConfidTag1;
      this.confidTag2Name = udNameOfConfidTag2;
      this.confidTag3Name = udNameOfConfidTag3;
      this.sharedDataFolder = udSharedDataFolder;
      this.confidTag0OwnerId = udIdOwnerConfidTag0;
      this.confidTag1OwnerId = udIdOwnerConfidTag1;
      this.confidTag2OwnerId = udIdOwnerConfidTag2;
      this.confidTag3OwnerId = udIdOwnerConfidTag3;
    }
    // Public instance methods
    public override string ToString()
    {
      // Same "%+A" structured formatting as the activation-key record; nested records and options
      // are printed inside the output.
      PrintfFormat<FSharpFunc<Tabbles_decl.userData, string>, Unit, string, string, Tabbles_decl.userData> pd = new PrintfFormat<FSharpFunc<Tabbles_decl.userData, string>, Unit, string, string, Tabbles_decl.userData>("%+A");
      return ExtraTopLevelOperators.PrintFormatToString(pd).Invoke(this);
    }

    /// <summary>
    /// Lexicographic order: userId, then the workspace, favourites and computer tabbles,
    /// generalColor, then the workspace, computer and favourites tags. Next come the colour ids,
    /// organizationId, userName, password, dto, license and specialOverlayEnabled, and then CompareUserDataRest. The
    /// first non-zero result wins.
    /// </summary>
    public int CompareTo(Tabbles_decl.userData obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          int num;
          // Fetched once and passed to each nested CompareTo, so the component types order their
          // own contents with F# generic comparison.
          IComparer genericComparer = LanguagePrimitives.GenericComparer;
          // Ints are turned into -1, 0 or 1 with < and > rather than by subtraction. Subtraction
          // could overflow: userId int.MinValue against 1 would wrap to a positive result.
          int num2 = this.userId;
          int num3 = obj.userId;
          int num4;
          if (num2 < num3)
          {
            num4 = -1;
          }
          else
          {
            if (num2 > num3)
            {
              num4 = 1;
            }
            else
            {
              num4 = 0;
            }
          }
          num = num4;
          if (num < 0)
          {
            return num;
          }
          else
          {
            if (num > 0)
            {
              return num;
            }
            // Each component result returns as soon as it is non-zero, so a later field is read
            // only when every earlier one ties.
            Tabbles_decl.phTabble phTabble = this.workspaceTabble;
            Tabbles_decl.phTabble p = obj.workspaceTabble;
            // The component's own result is passed out unchanged, so it may be any signed int
            // rather than only -1 or 1.
            num2 = phTabble.CompareTo(p, genericComparer);
            if (num2 < 0)
            {
              return num2;
            }
            else
            {
              if (num2 > 0)
              {
                return num2;
              }
              else
              {
                // The locals are reused for the favourites pair; only the field being compared
                // changes.
                phTabble = this.favoritesTabble;
                p = obj.favoritesTabble;
                num3 = phTabble.CompareTo(p, genericComparer);
                if (num3 < 0)
                {
                  return num3;
                }
                else
                {
                  if (num3 > 0)
                  {
                    return num3;
                  }
                  else
                  {
                    phTabble = this.computerTabble;
                    p = obj.computerTabble;
                    int num5 = phTabble.CompareTo(p, genericComparer);
                    if (num5 < 0)
                    {
                      return num5;
                    }
                    else
                    {
                      if (num5 > 0)
                      {
                        return num5;
                      }
                      else
                      {
                        int num6;
                        Tabbles_decl.color color = this.generalColor;
                        Tabbles_decl.color p2 = obj.generalColor;
                        // generalColor decides here even when the two generalColorId values
                        // differ, because the colour ids are compared only later.
                        num6 = color.CompareTo(p2, genericComparer);
                        if (num6 < 0)
                        {
                          return num6;
                        }
                        else
                        {
                          if (num6 > 0)
                          {
                            return num6;
                          }
                          else
                          {
                            int num7;
                            Tabbles_decl.phTag phTag = this.workspaceTag;
                            Tabbles_decl.phTag p3 = obj.workspaceTag;
                            // Tags go in the order workspace, computer, favourites, which is not
                            // the order used for the tabbles (workspace, favourites, computer).
                            num7 = phTag.CompareTo(p3, genericComparer);
                            if (num7 < 0)
                            {
                              return num7;
                            }
                            else
                            {
                              if (num7 > 0)
                              {
                                return num7;
                              }
                              else
                              {
                                phTag = this.computerTag;
                                p3 = obj.computerTag;
                                int num8 = phTag.CompareTo(p3, genericComparer);
                                if (num8 < 0)
                                {
                                  return num8;
                                }
                                else
                                {
                                  if (num8 > 0)
                                  {
                                    return num8;
                                  }
                                  else
                                  {
                                    phTag = this.favoritesTag;
                                    p3 = obj.favoritesTag;
                                    int num9 = phTag.CompareTo(p3, genericComparer);
                                    if (num9 < 0)
                                    {
                                      return num9;
                                    }
                                    else
                                    {
                                      if (num9 > 0)
                                      {
                                        return num9;
                                      }
                                      else
                                      {
                                        int num10;
                                        // Example: with everything earlier tied, generalColorId 3
                                        // against 5 gives -1, and computerColorId is never read.
                                        int num11 = this.generalColorId;
                                        int num12 = obj.generalColorId;
                                        int num13;
                                        if (num11 < num12)
                                        {
                                          num13 = -1;
                                        }
                                        else
                                        {
                                          if (num11 > num12)
                                          {
                                            num13 = 1;
                                          }
                                          else
                                          {
                                            num13 = 0;
                                          }
                                        }
                                        num10 = num13;
                                        if (num10 < 0)
                                        {
                                          return num10;
                                        }
                                        else
                                        {
                                          if (num10 > 0)
                                          {
                                            return num10;
                                          }
                                          else
                                          {
                                            // The locals num12 and num14 are reused for this
                                            // comparison; the logic is the same -1/0/1 pattern as
                                            // for userId.
                                            num12 = this.computerColorId;
                                            int num14 = obj.computerColorId;
                                            int num15;
                                            if (num12 < num14)
                                            {
                                              num15 = -1;
                                            }
                                            else
                                            {
                                              if (num12 > num14)
                                              {
                                                num15 = 1;
                                              }
                                              else
                                              {
                                                num15 = 0;
                                              }
                                            }
                                            int num16 = num15;
                                            if (num16 < 0)
                                            {
                                              return num16;
                                            }
                                            else
                                            {
                                              if (num16 > 0)
                                              {
                                                return num16;
                                              }
                                              else
                                              {
                                                // organizationId breaks ties left by both colour
                                                // ids.
                                                num14 = this.organizationId;
                                                int num17 = obj.organizationId;
                                                int num18;
                                                if (num14 < num17)
                                                {
                                                  num18 = -1;
                                                }
                                                else
                                                {
                                                  if (num14 > num17)
                                                  {
                                                    num18 = 1;
                                                  }
                                                  else
                                                  {
                                                    num18 = 0;
                                                  }
                                                }
                                                int num19 = num18;
                                                if (num19 < 0)
                                                {
                                                  return num19;
                                                }
                                                else
                                                {
                                                  if (num19 > 0)
                                                  {
                                                    return num19;
                                                  }
                                                  else
                                                  {
                                                    // Ordinal and case-sensitive: "bob" against "Bob"
                                                    // compares 'b' (98) with 'B' (66) and is positive,
                                                    // so "Bob" sorts first. A null name sorts before any
                                                    // non-null one.
                                                    num17 = string.CompareOrdinal(this.userName, obj.userName);
                                                    if (num17 < 0)
                                                    {
                                                      return num17;
                                                    }
                                                    else
                                                    {
                                                      if (num17 > 0)
                                                      {
                                                        return num17;
                                                      }
                                                      else
                                                      {
                                                        // Ordinal as well; a null password sorts before any
                                                        // non-null one.
                                                        num18 = string.CompareOrdinal(this.password, obj.password);
                                                        if (num18 < 0)
                                                        {
                                                          return num18;
                                                        }
                                                        else
                                                        {
                                                          if (num18 > 0)
                                                          {
                                                            return num18;
                                                          }
                                                          else
                                                          {
                                                            // F# generic comparison on the option: None (null)
                                                            // sorts before Some, two Nones tie, and two Some
                                                            // values fall through to the inner record's comparer
                                                            // overload, which orders by key and then user name.
                                                            int num20 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<Tabbles_decl.dataThatOnlyExistWithActivationKeySpecified>>(LanguagePrimitives.GenericComparer, this.dto, obj.dto);
                                                            if (num20 < 0)
                                                            {
                                                              return num20;
                                                            }
                                                            else
                                                            {
                                                              if (num20 > 0)
                                                              {
                                                                return num20;
                                                              }
                                                              else
                                                              {
                                                                int num21;
                                                                Tabbles_decl.tabbles_version_you_have_bought tabbles_version_you_have_bought = this.license;
                                                                Tabbles_decl.tabbles_version_you_have_bought p4 = obj.license;
                                                                // The license values order themselves through their
                                                                // own CompareTo with the generic comparer.
                                                                num21 = tabbles_version_you_have_bought.CompareTo(p4, genericComparer);
                                                                if (num21 < 0)
                                                                {
                                                                  return num21;
                                                                }
                                                                else
                                                                {
                                                                  if (num21 > 0)
                                                                  {
                                                                    return num21;
                                                                  }
                                                                  else
                                                                  {
                                                                    int num22;
                                                                    // The booleans map to 0 and 1, so false sorts before
                                                                    // true and two equal flags tie.
                                                                    bool flag = this.specialOverlayEnabled;
                                                                    bool flag2 = obj.specialOverlayEnabled;
                                                                    int num23;
                                                                    if ((flag ? 1 : 0) < (flag2 ? 1 : 0))
                                                                    {
                                                                      num23 = -1;
                                                                    }
                                                                    else
                                                                    {
                                                                      if ((flag ? 1 : 0) > (flag2 ? 1 : 0))
                                                                      {
                                                                        num23 = 1;
                                                                      }
                                                                      else
                                                                      {
                                                                        num23 = 0;
                                                                      }
                                                                    }
                                                                    num22 = num23;
                                                                    if (num22 < 0)
                                                                    {
                                                                      return num22;
                                                                    }
                                                                    else
                                                                    {
                                                                      if (num22 > 0)
                                                                      {
                                                                        return num22;
                                                                      }
                                                                      else
                                                                      {
                                                                        // isSuperuser and every later field are not read in
                                                                        // this method. Any remaining tie is returned exactly
                                                                        // as CompareUserDataRest gives it.
                                                                        return Tabbles_decl.CompareUserDataRest(this, obj, null);
                                                                      }
                                                                    }
                                                                  }
                                                                }
                                                              }
                                                            }
                                                          }
                                                        }
                                                      }
                                                    }
                                                  }
                                                }
                                              }
                                            }
                                          }
                                        }
                                      }
                                    }
                                  }
                                }
                              }
                            }
                          }
                        }
                      }
                    }
                  }
                }
              }
            }
          }
        }
        // A non-null record sorts after a null argument.
        return 1;
      }
      else
      {
        if (obj != null)
        {
          return -1;
        }
        return 0;
      }
    }

    /// <summary>
    /// Throws InvalidCastException for a non-userData argument; a null argument reaches the typed
    /// overload and gives 1.
    /// </summary>
    public int CompareTo(object obj)
    {
      return this.CompareTo((Tabbles_decl.userData)obj);
    }
    // Public member getters for property udUid
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int udUid
    {
      // Like every getter below, returns the stored field directly. The CompilationMapping index
      // on each property gives its position as a record field, from 0 for udUid to 28 for
      // udIdOwnerConfidTag3.
      get
      {
        return this.userId;
      }
    }

    // Public member getters for property udWorkspaceTabble
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public Tabbles_decl.phTabble udWorkspaceTabble
    {
      get
      {
        return this.workspaceTabble;
      }
    }

    // Public member getters for property udFavoritesTabble
    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public Tabbles_decl.phTabble udFavoritesTabble
    {
      get
      {
        return this.favoritesTabble;
      }
    }

    // Public member getters for property udComputerTabble
    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public Tabbles_decl.phTabble udComputerTabble
    {
      get
      {
        return this.computerTabble;
      }
    }

    // Public member getters for property udColorGeneric
    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public Tabbles_decl.color udColorGeneric
    {
      // The property name follows the constructor parameter udColorGeneric, while the field it
      // reads is generalColor.
      get
      {
        return this.generalColor;
      }
    }

    // Public member getters for property udWorkspaceTag
    [CompilationMapping(SourceConstructFlags.Field, 5)]
    public Tabbles_decl.phTag udWorkspaceTag
    {
      get
      {
        return this.workspaceTag;
      }
    }

    // Public member getters for property udComputerTag
    [CompilationMapping(SourceConstructFlags.Field, 6)]
    public Tabbles_decl.phTag udComputerTag
    {
      get
      {
        return this.computerTag;
      }
    }

    // Public member getters for property udFavoritesTag
    [CompilationMapping(SourceConstructFlags.Field, 7)]
    public Tabbles_decl.phTag udFavoritesTag
    {
      get
      {
        return this.favoritesTag;
      }
    }

    // Public member getters for property udIdColorGeneric
    [CompilationMapping(SourceConstructFlags.Field, 8)]
    public int udIdColorGeneric
    {
      // Returns the id stored next to generalColor; the two values are not checked against each
      // other.
      get
      {
        return this.generalColorId;
      }
    }

    // Public member getters for property udIdColorComputer
    [CompilationMapping(SourceConstructFlags.Field, 9)]
    public int udIdColorComputer
    {
      get
      {
        return this.computerColorId;
      }
    }

    // Public member getters for property udOrganization
    [CompilationMapping(SourceConstructFlags.Field, 10)]
    public int udOrganization
    {
      get
      {
        return this.organizationId;
      }
    }

    // Public member getters for property udUserName
    [CompilationMapping(SourceConstructFlags.Field, 11)]
    public string udUserName
    {
      get
      {
        return this.userName;
      }
    }

    // Public member getters for property udPassword
    [CompilationMapping(SourceConstructFlags.Field, 12)]
    public string udPassword
    {
      get
      {
        return this.password;
      }
    }

    // Public member getters for property Dto
    [CompilationMapping(SourceConstructFlags.Field, 13)]
    public FSharpOption<Tabbles_decl.dataThatOnlyExistWithActivationKeySpecified> Dto
    {
      // Returns the option unchanged, so callers must handle None as well as Some; it maps to
      // field index 13.
      get
      {
        return this.dto;
      }
    }

    // Public member getters for property udLicense
    [CompilationMapping(SourceConstructFlags.Field, 14)]
    public Tabbles_decl.tabbles_version_you_have_bought udLicense
    {
      get
      {
        return this.license;
      }
    }

    // Public member getters for property udSpecialOverlayIsEnabled
    [CompilationMapping(SourceConstructFlags.Field, 15)]
    public bool udSpecialOverlayIsEnabled
    {
      get
      {
        return this.specialOverlayEnabled;
      }
    }

    // Public member getters for property udIsSuperuser
    [CompilationMapping(SourceConstructFlags.Field, 16)]
    public bool udIsSuperuser
    {
      // The stored flag as passed to the constructor; CompareTo's own field checks do not include
      // it.
      get
      {
        return this.isSuperuser;
      }
    }

    // Public member getters for property udDbVersion
    [CompilationMapping(SourceConstructFlags.Field, 17)]
    public FSharpOption<int> udDbVersion
    {
      // None when no database version was supplied to the constructor.
      get
      {
        return this.dbVersion;
      }
    }

    // Public member getters for property udThumbCacheEnabled
    [CompilationMapping(SourceConstructFlags.Field, 18)]
    public bool udThumbCacheEnabled
    {
      get
      {
        return this.thumbCacheEnabled;
      }
    }

    // Public member getters for property udThumbCacheFolder
    [CompilationMapping(SourceConstructFlags.Field, 19)]
    public FSharpOption<string> udThumbCacheFolder
    {
      // Returned whether or not udThumbCacheEnabled is true; callers need to check the flag
      // themselves.
      get
      {
        return this.thumbCacheFolder;
      }
    }

    // Public member getters for property udNameOfConfidTag0
    [CompilationMapping(SourceConstructFlags.Field, 20)]
    public FSharpOption<string> udNameOfConfidTag0
    {
      // Names for confidential tags 0 to 3 are exposed by four separate getters, and each can
      // independently be None.
      get
      {
        return this.confidTag0Name;
      }
    }

    // Public member getters for property udNameOfConfidTag1
    [CompilationMapping(SourceConstructFlags.Field, 21)]
    public FSharpOption<string> udNameOfConfidTag1
    {
      get
      {
        return this.confidTag1Name;
      }
    }

    // Public member getters for property udNameOfConfidTag2
    [CompilationMapping(SourceConstructFlags.Field, 22)]
    public FSharpOption<string> udNameOfConfidTag2
    {
      get
      {
        return this.confidTag2Name;
      }
    }

    // Public member getters for property udNameOfConfidTag3
    [CompilationMapping(SourceConstructFlags.Field, 23)]
    public FSharpOption<string> udNameOfConfidTag3
    {
      get
      {
        return this.confidTag3Name;
      }
    }

    // Public member getters for property udSharedDataFolder
    [CompilationMapping(SourceConstructFlags.Field, 24)]
    public FSharpOption<string> udSharedDataFolder
    {
      // None when no shared folder was supplied; the string inside a Some is returned as stored,
      // without any path checks.
      get
      {
        return this.sharedDataFolder;
      }
    }

    // Public member getters for property udIdOwnerConfidTag0
    [CompilationMapping(SourceConstructFlags.Field, 25)]
    public FSharpOption<int> udIdOwnerConfidTag0
    {
      // Owner ids for confidential tags 0 to 3 match the names only by index, so an owner can be
      // present for a tag whose name is None.
      get
      {
        return this.confidTag0OwnerId;
      }
    }

    // Public member getters for property udIdOwnerConfidTag1
    [CompilationMapping(SourceConstructFlags.Field, 26)]
    public FSharpOption<int> udIdOwnerConfidTag1
    {
      get
      {
        return this.confidTag1OwnerId;
      }
    }

    // Public member getters for property udIdOwnerConfidTag2
    [CompilationMapping(SourceConstructFlags.Field, 27)]
    public FSharpOption<int> udIdOwnerConfidTag2
    {
      get
      {
        return this.confidTag2OwnerId;
      }
    }

    // Public member getters for property udIdOwnerConfidTag3
    [CompilationMapping(SourceConstructFlags.Field, 28)]
    public FSharpOption<int> udIdOwnerConfidTag3
    {
      get
      {
        return this.confidTag3OwnerId;
      }
    }
  }

}
