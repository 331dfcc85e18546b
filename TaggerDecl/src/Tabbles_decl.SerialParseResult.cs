/*
 * Defines a six-case result type for parsing a serial. Five cases are shared singletons that are
 * told apart by an integer tag, and case 3, Spr_good, is a subclass carrying a
 * tabbles_version_you_have_bought value. Equality, ordering and hashing all dispatch on the tag
 * and look at the payload only when both sides are case 3. The partial tabblesMode class gets
 * tag-only equality. The rest are small FSharp.Core function objects and two resumable sequence
 * state machines that share one state scheme: 0 not started, 1 enumerator open, 2 after a yield, 3
 * finished and disposed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

using Operators = Microsoft.FSharp.Core.Operators;
using Unit = Microsoft.FSharp.Core.Unit;
public static partial class Tabbles_decl {

  public sealed partial class tabblesMode : IEquatable<tabblesMode>, System.Collections.IStructuralEquatable, IComparable<tabblesMode>, IComparable, System.Collections.IStructuralComparable {
    /// <summary>
    /// Hashes through the generic F# equality comparer, so the hash agrees with the comparer-taking
    /// Equals below.
    /// </summary>
    public sealed override int GetHashCode() {
      return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
    /// <summary>
    /// Two tabblesMode values are equal exactly when their _tag fields match. A null or
    /// non-tabblesMode obj gives false, and comp is never consulted.
    /// </summary>
    public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
      if (((object) this) == null) {
        return
        ((object) (obj)) == null;
      }
      else {
        var x1 = obj as tabblesMode;
        if (!((object) (x1) == null)) {
          return _tag == x1._tag;
        }
        else {
          return false;
        }
}
    }

    /// <summary>
    /// Same tag comparison as the comparer overload, without the type test.
    /// </summary>
    public bool Equals(tabblesMode obj) {
      if (((object) (this)) == null) {
        return ((object) (obj)) == null;
      }
      else {
        if (!((object) (obj) == null)) {
          return _tag == obj._tag;
        }
        else {
          return false;
        }
      }
    }

    /// <summary>
    /// Returns false for null or any other type before delegating to the typed Equals.
    /// </summary>
    public sealed override bool Equals(object obj) {
      var tmp1 = obj as tabblesMode;
      if (tmp1 == null) {
        return false;
      }
      else {
        return Equals(tmp1);
      }
    }
  }

  /// <summary>
  /// Tagged union with cases numbered 0 to 5. Cases 0, 1, 2, 4 and 5 are each a single shared
  /// instance, while every NewSpr_good call allocates a separate Spr_good. Two equal case-3 values
  /// can therefore be distinct objects, and Equals compares their items.
  /// </summary>
  [Serializable]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public class serial_parse_result : IEquatable<serial_parse_result>, System.Collections.IStructuralEquatable, IComparable<serial_parse_result>, IComparable, System.Collections.IStructuralComparable
  {
    /// <summary>
    /// Case number read by every Is property and by the equality, ordering and hashing members;
    /// Spr_good fixes it at 3 through the base constructor.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;
    /// <summary>
    /// Created once at type initialization; there is no tag-3 singleton because that case carries
    /// data.
    /// </summary>
    internal static readonly serial_parse_result _unique_Spr_ill_formed = new serial_parse_result(0);
    internal static readonly serial_parse_result _unique_SprSerialTooOldExpired = new serial_parse_result(1);
    internal static readonly serial_parse_result _unique_Spr_not_good_for_this_version = new serial_parse_result(2);
    internal static readonly serial_parse_result _unique_SprThisSerialDoesNotWorkWithTabblesCloud = new serial_parse_result(4);
    internal static readonly serial_parse_result _unique_SprRefundedLicense = new serial_parse_result(5);
    
    /// <summary>
    /// Internal, so outside code gets values only through the static case properties and
    /// NewSpr_good, which keeps tags within 0 to 5.
    /// </summary>
    [DebuggerNonUserCode]
    internal serial_parse_result(int _tag) {
      this._tag = _tag;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static serial_parse_result Spr_ill_formed {
      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      [DebuggerNonUserCode]
      get { return _unique_Spr_ill_formed; }
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsSpr_ill_formed {
      [DebuggerNonUserCode]
      get { return Tag == 0; }
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static serial_parse_result SprSerialTooOldExpired {
      [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
      [DebuggerNonUserCode]
      get { return _unique_SprSerialTooOldExpired; }
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsSprSerialTooOldExpired {
      [DebuggerNonUserCode]
      get { return Tag == 1; }
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static serial_parse_result Spr_not_good_for_this_version {
      [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
      [DebuggerNonUserCode]
      get { return _unique_Spr_not_good_for_this_version; }
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsSpr_not_good_for_this_version {
      [DebuggerNonUserCode]
      get { return Tag == 2; }
    }
    /// <summary>
    /// Each call builds a new Spr_good whose base constructor sets the tag to 3.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static serial_parse_result NewSpr_good(tabbles_version_you_have_bought item) {
      return new serial_parse_result.Spr_good(item);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsSpr_good {
      [DebuggerNonUserCode]
      get { return Tag == 3; }
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static serial_parse_result SprThisSerialDoesNotWorkWithTabblesCloud {
      [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
      [DebuggerNonUserCode]
      get { return _unique_SprThisSerialDoesNotWorkWithTabblesCloud; }
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsSprThisSerialDoesNotWorkWithTabblesCloud {
      [DebuggerNonUserCode]
      get { return Tag == 4; }
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static serial_parse_result SprRefundedLicense {
      [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
      [DebuggerNonUserCode]
      get { return _unique_SprRefundedLicense; }
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsSprRefundedLicense {
      [DebuggerNonUserCode]
      get { return Tag == 5; }
    }
    /// <summary>
    /// Case index from 0 to 5; CompareTo orders results by this value before anything else.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag {
      [DebuggerNonUserCode]
      get { return _tag; }
    }

    /// <summary>
    /// Debugger text produced with F# %A structured printing, as named by the DebuggerDisplay
    /// attribute.
    /// </summary>
    [SpecialName]
    [DebuggerNonUserCode]
    internal object __DebugDisplay() {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<serial_parse_result, string>>(new PrintfFormat<FSharpFunc<serial_parse_result, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }
    
    /// <summary>
    /// The only case with a payload, built only through NewSpr_good.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [DebuggerTypeProxy(typeof(serial_parse_result.GoodSerialView))]
    public class Spr_good : serial_parse_result
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly tabbles_version_you_have_bought item;
      [DebuggerNonUserCode]
      internal Spr_good(tabbles_version_you_have_bought item) : base(3) {
        this.item = item;
      }
      [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
      [DebuggerNonUserCode]
      public tabbles_version_you_have_bought Item {
        [DebuggerNonUserCode]
        get { return item; }
      }
    }

    /// <summary>
    /// Debugger proxy named by Spr_good's DebuggerTypeProxy attribute, exposing just the Item
    /// value.
    /// </summary>
    [SpecialName]
    internal class GoodSerialView {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal Spr_good _obj;
      [DebuggerNonUserCode]
      public GoodSerialView(Spr_good obj) {
        this._obj = obj;
      }
      [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
      [DebuggerNonUserCode]
      public tabbles_version_you_have_bought Item {
        [DebuggerNonUserCode]
        get { return _obj.item; }
      }
    }

    /// <summary>
    /// Formats with F# %+A, so a Spr_good prints together with its item.
    /// </summary>
    [DebuggerNonUserCode]
    public override string ToString() {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<serial_parse_result, string>>(new PrintfFormat<FSharpFunc<serial_parse_result, string>, Unit, string, string, serial_parse_result>("%+A")).Invoke(this);
    }
    /// <summary>
    /// Orders first by tag difference. For example, Spr_ill_formed (0) against SprRefundedLicense
    /// (5) yields 0 - 5 = -5. Equal tags give 0, except case 3, where the items are compared with
    /// the generic F# comparer. A null argument sorts before any instance, so the result is 1.
    /// </summary>
    public int CompareTo(serial_parse_result obj) {
      if (((object) (this)) == null) {
        return
        !((object) (((object) (obj))) == null) ?
          -1
          :
        0;
      }
      else {
        if (!((object) (((object) (obj))) == null)) {
          var tag1 = (_tag);
          var tag2 = ((serial_parse_result) (obj))._tag;
          return
            tag1 == tag2 ?
            tag1 == 3 ?
              ((serial_parse_result.Spr_good) (this)).item.CompareTo(((serial_parse_result.Spr_good) (((object) (obj)))).item, LanguagePrimitives.GenericComparer)
            :
            0
            :tag1 - tag2;
        }
        else{
          return 1;
        }
      }
    }

    /// <summary>
    /// A non-null obj of another type makes the cast throw InvalidCastException; null passes
    /// through and compares as 1.
    /// </summary>
    public int CompareTo(object obj) {
      return CompareTo((serial_parse_result) obj);}

    /// <summary>
    /// Same ordering as the typed CompareTo, but comp is passed into the item comparison. The cast
    /// on the first line runs before any null test, so a wrongly typed obj throws before anything
    /// else happens.
    /// </summary>
    public int CompareTo(object obj, System.Collections.IComparer comp) {
      var tmp = (serial_parse_result) obj;
      if (((object) (this)) == null) {
        return
        !((object) ((serial_parse_result) (obj)) == null) ?
          -1
          :
        0;
      }
      else {
        if (!((object) ((serial_parse_result) (((object) (obj)))) == null)) {
          var tag1 = (_tag);
          var tag2 = tmp._tag;
          return
            tag1 == tag2 ?
            tag1 == 3 ?
              (((serial_parse_result.Spr_good) (this)).item).CompareTo(((serial_parse_result.Spr_good) (((object) (obj)))).item, comp)
            :
            0
            :tag1 - tag2;
        }
        else{
          return 1;
        }
      }
    }
    /// <summary>
    /// Payload-free cases hash to their tag, so Spr_not_good_for_this_version hashes to 2. For case
    /// 3 the seed 3 is mixed as (3 &lt;&lt; 6) + (3 &gt;&gt; 2) = 192 + 0 = 192, giving -1640531527
    /// + itemHash + 192.
    /// </summary>
    public int GetHashCode(System.Collections.IEqualityComparer comp) {
      if (((object) (this)) == null) {
        return 0;
      }
      else {
        int res = 0;

        if (Tag == 3) {
          var tmp = (Spr_good) this;
          res = 3;
          res = -1640531527 + (tmp.item.GetHashCode(comp) + ((res <<6) + (res >> 2)));
          return res;
        }
        else{
          return _tag;
        }
      }
    }

    /// <summary>
    /// Uses the generic F# equality comparer so the hash stays consistent with Equals(object,
    /// comp).
    /// </summary>
    public sealed override int GetHashCode() {
      return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Values are equal when their tags match; for case 3 the items must also be equal under comp.
    /// A null or other-typed obj gives false.
    /// </summary>
    public bool Equals(object obj, System.Collections.IEqualityComparer comp) {

      if (((object) (this)) == null) {
        return
        ((object) (obj)) == null;
      }
      else {
        var tmp1 = obj as serial_parse_result;
        if (!((object) (tmp1) == null)) {
          var tag1 = (_tag);
          var tag2 = tmp1._tag;
          return
            tag1 == tag2 ?
            tag1 == 3 ?
              ((serial_parse_result.Spr_good) (this)).item.Equals(((serial_parse_result.Spr_good) (tmp1)).item, comp)
            :true
            :false;
        }
        else {
          return false;
        }
      }
    }

    /// <summary>
    /// Like the comparer overload, but case-3 items are compared with their own Equals instead of a
    /// supplied comparer.
    /// </summary>
    public bool Equals(serial_parse_result obj) {
      if (((object) (this)) == null) {
        return ((object) (obj)) == null;
      }
      else
      if (!((object) (((object) (obj))) == null)) {
        if (_tag == obj._tag) {
          return
            Tag == 3 ?
              ((Spr_good) (this)).item.Equals(((Spr_good) (((object) (obj)))).item)
            :true;
        }
        else{
          return false;
        }
      }
      else{
        return false;
      }
    }

    /// <summary>
    /// Rejects null and other types before the typed comparison.
    /// </summary>
    public sealed override bool Equals(object obj) {
      var tmp1 = obj as serial_parse_result;
      if (tmp1 == null) {
        return false;
      }
      else{
        return Equals(tmp1);
      }
    }
  }

  /// <summary>
  /// Rotates a string left by a characters, so a = 2 on "abcde" gives "cdeab". An a of 0 or
  /// s.Length returns the same text. An a that is negative or above s.Length makes Substring throw
  /// ArgumentOutOfRangeException.
  /// </summary>
  [Serializable]
  internal sealed class StringRotator : OptimizedClosures.FSharpFunc<int, string, string> {
    [DebuggerNonUserCode]
    internal StringRotator() {
    }
    public override string Invoke(int a, string s) {
      return s.Substring(a) + s.Substring(0, a);
    }
  }

  /// <summary>
  /// Lazily yields the Value of each present option in Source; an absent option is the null
  /// reference and is skipped. For [Some 1; None; Some 3] it yields 1, then 3.
  /// </summary>
  [Serializable]
  internal sealed class PresentValueSequence<T> : Microsoft.FSharp.Core.CompilerServices.GeneratedSequenceBase<T> {
    public IEnumerable<FSharpOption<T>> Source;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IEnumerator<FSharpOption<T>> @enum;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int StateIndex;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public T current;

    public PresentValueSequence(IEnumerable<FSharpOption<T>> source, IEnumerator<FSharpOption<T>> @enum, int stateIndex, T current) {
      this.Source = source;
      this.@enum = @enum;
      this.StateIndex = stateIndex;
      this.current = current;
    }

    /// <summary>
    /// Returns 1 after storing a new element in current, and 0 once the source is exhausted. State
    /// 0 opens the enumerator, and state 2 resumes the scan after the previous yield. The loop
    /// skips absent options until it finds a present one.
    /// </summary>
    public override int GenerateNext(ref IEnumerable<T> next) {
      bool resume = StateIndex == 2;
      if (StateIndex == 0) {
        @enum = Source.GetEnumerator();
        StateIndex = 1;
        resume = true;
      }
      if (resume) {
        while (@enum.MoveNext()) {
          var option = @enum.Current;
          if (option != null) {
            StateIndex = 2;
            current = option.Value;
            return 1;
          }
        }
      }
      // Runs at the end: switching to state 3 first makes later calls skip the disposal, and
      // current is reset so no stale value remains visible.
      if (StateIndex != 3) {
        StateIndex = 3;
        LanguagePrimitives.IntrinsicFunctions.Dispose(@enum);
        @enum = null;
      }
      current = default(T);
      return 0;
    }

    /// <summary>
    /// Each pass sets StateIndex to 3 before disposing, so the loop stops after one pass even if
    /// Dispose throws. Any exception is held and rethrown only once the state is final.
    /// </summary>
    public override void Close() {
      Exception error = null;
      while (StateIndex != 3) {
        try {
          if (StateIndex == 1 || StateIndex == 2) {
            StateIndex = 3;
            LanguagePrimitives.IntrinsicFunctions.Dispose(@enum);
          }
          StateIndex = 3;
          current = default(T);
        }
        catch (Exception e) {
          error = e;
        }
      }
      if (error != null) {
        throw error;
      }
    }

    /// <summary>
    /// True only while an enumerator is open (state 1 or 2), which is when Close has something to
    /// dispose.
    /// </summary>
    public override bool CheckClose {
      get { return StateIndex != 0 && StateIndex != 3; }
    }

    [DebuggerNonUserCode]
    public override T LastGenerated {
      get { return current; }
    }

    /// <summary>
    /// Returns a new state-0 instance sharing Source, so each enumeration starts from the beginning
    /// without disturbing others.
    /// </summary>
    [DebuggerNonUserCode]
    public override IEnumerator<T> GetFreshEnumerator() {
      return new PresentValueSequence<T>(Source, null, 0, default(T));
    }
  }

  /// <summary>
  /// Odd-byte predicate: 7 gives true and 8 gives false. A byte is never negative, so % 2 is always
  /// 0 or 1.
  /// </summary>
  [Serializable]
  internal sealed class OddByteTest : FSharpFunc<byte, bool> {
    [DebuggerNonUserCode]
    internal OddByteTest() {
    }
    public override bool Invoke(byte x) {
      return x % 2 == 1;
    }
  }

  /// <summary>
  /// Complement of OddByteTest: true for 0, 2, …, 254.
  /// </summary>
  [Serializable]
  internal sealed class EvenByteTest : FSharpFunc<byte, bool> {
    [DebuggerNonUserCode]
    internal EvenByteTest() {
    }
    public override bool Invoke(byte x) {
      return x % 2 == 0;
    }
  }

  /// <summary>
  /// Yields every byte of dispari widened to int, in array order; for example, {7, 200} gives 7,
  /// then 200. Nothing is filtered, so a single MoveNext decides each step.
  /// </summary>
  [Serializable]
  internal sealed class ByteAsIntSequence : Microsoft.FSharp.Core.CompilerServices.GeneratedSequenceBase<int> {
    public byte[] dispari;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IEnumerator<byte> @enum;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int StateIndex;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int current;

    public ByteAsIntSequence(byte[] dispari, IEnumerator<byte> @enum, int stateIndex, int current) {
      this.dispari = dispari;
      this.@enum = @enum;
      this.StateIndex = stateIndex;
      this.current = current;
    }

    public override int GenerateNext(ref IEnumerable<int> next) {
      bool resume = StateIndex == 2;
      if (StateIndex == 0) {
        // The array is enumerated through IEnumerable<byte>, so a null dispari fails here on the
        // first GenerateNext rather than at construction.
        @enum = ((IEnumerable<byte>) dispari).GetEnumerator();
        StateIndex = 1;
        resume = true;
      }
      if (resume && @enum.MoveNext()) {
        StateIndex = 2;
        current = Convert.ToInt32(@enum.Current);
        return 1;
      }
      // Reached when the array is exhausted; the state check makes the disposal happen only once.
      if (StateIndex != 3) {
        StateIndex = 3;
        LanguagePrimitives.IntrinsicFunctions.Dispose(@enum);
        @enum = null;
      }
      current = 0;
      return 0;
    }

    /// <summary>
    /// Same close protocol as PresentValueSequence: state 3 is set before Dispose so the loop ends,
    /// and a Dispose failure is rethrown after cleanup.
    /// </summary>
    public override void Close() {
      Exception error = null;
      while (StateIndex != 3) {
        try {
          if (StateIndex == 1 || StateIndex == 2) {
            StateIndex = 3;
            LanguagePrimitives.IntrinsicFunctions.Dispose(@enum);
          }
          StateIndex = 3;
          current = 0;
        }
        catch (Exception e) {
          error = e;
        }
      }
      if (error != null) {
        throw error;
      }
    }

    /// <summary>
    /// True only between the first GenerateNext and completion.
    /// </summary>
    public override bool CheckClose {
      get { return StateIndex != 0 && StateIndex != 3; }
    }

    [DebuggerNonUserCode]
    public override int LastGenerated {
      get { return current; }
    }

    /// <summary>
    /// Fresh state-0 instance over the same array.
    /// </summary>
    [DebuggerNonUserCode]
    public override IEnumerator<int> GetFreshEnumerator() {
      return new ByteAsIntSequence(dispari, null, 0, 0);
    }
  }
}
