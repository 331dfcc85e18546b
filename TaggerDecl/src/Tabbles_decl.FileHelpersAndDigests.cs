/*
 * Gathers static helpers for the Tabbles_decl partial class: field-by-field hash combiners for two
 * record types, small F# list and option utilities, directory-name lookups that turn bad paths
 * into None, async wrappers for file access, properties that read and write through
 * App.SharedState, and four MD5 digest routines. Each digest routine splits its input bytes with
 * the EvenByteTest and OddByteTest filters and encodes counts and sums of those subsets as 4-byte
 * integers. It joins them with fixed marker bytes into a prefix and hashes that prefix, followed
 * by the whole input, with the caller's MD5 instance. The digest routines differ in which values
 * and marker bytes go into the prefix and in what order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Reflection;
static public partial class Tabbles_decl
{
    /// <summary>
    /// Combines the hashes of the eight fields in a fixed order. Each step adds the constant, the
    /// field's hash under comp, and the running value shifted left by 6 plus shifted right by 2.
    /// Earlier results are shifted into later ones, so reordering these lines changes every result.
    /// Collections are hashed through comp, so the outcome also depends on the comparer passed in.
    /// </summary>
    internal static int HashSuggestedResult(System.Collections.IEqualityComparer comp, suggestedTabblesComputationResultSerializable @this, Unit unitVar)
    {
      int num = 0;
      // Worked first step: with num at 0 both shifts add nothing, so num becomes -1640531527 plus
      // the hash of tabblesInWs.
      num = (-1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<HashSet<phTabble>>(comp, @this.tabblesInWs) + ((num << 6) + (num >> 2)));
      num = (-1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<List<KeyValuePair<phTabble, initTabbleElementData>>>(comp, @this.initDataOfTabble) + ((num << 6) + (num >> 2)));
      num = (-1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<List<KeyValuePair<phTabble, HashSet<phTabble>>>>(comp, @this.childrenOf2) + ((num << 6) + (num >> 2)));
      num = (-1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<HashSet<phTabble>>(comp, @this.allSuggestedNodes2) + ((num << 6) + (num >> 2)));
      num = (-1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<List<KeyValuePair<phTabble, HashSet<logicalTabbleWithInitData>>>>(comp, @this.parentsOfIncludingWs2) + ((num << 6) + (num >> 2)));
      num = (-1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<HashSet<logicalTabbleWithInitData>>(comp, @this.allSuggestedNodes) + ((num << 6) + (num >> 2)));
      num = (-1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<List<KeyValuePair<logicalTabbleWithInitData, HashSet<logicalTabbleWithInitData>>>>(comp, @this.parentsOfIncludingWs) + ((num << 6) + (num >> 2)));
      num = (-1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<List<KeyValuePair<logicalTabbleWithInitData, HashSet<logicalTabbleWithInitData>>>>(comp, @this.childrenOf) + ((num << 6) + (num >> 2)));
      return num;
    }
    
    /// <summary>
    /// Builds a dictionary keyed by each pair's Key. Duplicate keys make ToDictionary throw
    /// ArgumentException and a null list throws ArgumentNullException, so callers need unique keys.
    /// </summary>
    public static Dictionary<A,B> dicOfList<A,B>(List<KeyValuePair<A,B>> l) {
      return l.ToDictionary <KeyValuePair<A,B>,A,B> (k => k.Key, k => k.Value);
    }

    /// <summary>
    /// Returns F# None (null) instead of throwing for empty input, for paths with no parent, and
    /// for the two exception types caught below. For example "C:\a\b.txt" gives Some "C:\a", while
    /// a Windows root such as "C:\" gives None because GetDirectoryName returns null for it.
    /// </summary>
    public static FSharpOption<string> GetDirectoryNameSafe(string d) {
      if (string.IsNullOrEmpty(d)) return null;
      try {
        string res = Path.GetDirectoryName(d);
        // An empty result is treated like null, so callers get None rather than Some of an empty
        // string.
        if (string.IsNullOrEmpty(res)) return null;
        return FSharpOption<string>.Some(res);
      } catch (Exception ex) {
       if (ex is PathTooLongException) return null;
       if (ex is ArgumentException) return null;
       // Any other exception is rethrown with its original stack trace.
       throw;
      }
    }

    /// <summary>
    /// Unwraps GetDirectoryNameSafe. On None it passes fail2 a message naming both strId and the
    /// path and returns whatever fail2 yields, so the id shows which caller met the bad path.
    /// </summary>
    public static string GetDirectoryNameOrFail(string strId, string d) {
        var v = GetDirectoryNameSafe(d);
        if (v != null) return v.Value;
       return fail2<string>("GetDirectoryNameSafe: id =  " + strId +  ", dir = " + d);
    }


    /// <summary>
    /// Handles an exception raised for filename. A missing file or directory is reported through
    /// fail2, and the method then returns an empty async that completes at once. Any other
    /// exception leads to an async that runs the one returned by bg and, once that finishes, the
    /// AsyncDelayStep continuation. The exception itself is not rethrown here.
    /// </summary>
    internal static FSharpAsync<Unit> OnFileMissingAsync(string filename, Exception _arg1)
    {
      if (_arg1 is DirectoryNotFoundException || _arg1 is FileNotFoundException)
      {
        fail2<Unit>("directory or file does not exist: " + filename);
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      FSharpAsync<Unit> async = bg();
      FSharpFunc<Unit, FSharpAsync<Unit>> continuation = new Tabbles_decl.AsyncDelayStep();
      return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindContinuation(async, continuation));
    }

    public static FSharpAsync<FileStream> openFileBlocking(string filename) {
      // Delay defers the body until the async is started. Each start runs openFileExclusively again
      // and yields a new stream.
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FileStream>(new openFileExclusively(filename));
    }


    /// <summary>
    /// Reads go straight to App.SharedState on every call; nothing is cached in this class.
    /// </summary>
    public static FSharpAsync<Unit> noActionAsync {
      get {
        return App.SharedState.DelayedTask;
      }
    }

    /// <summary>
    /// Uses the same combining scheme as HashSuggestedResult over seven fields. The integer ids are
    /// added as they are and the two dates go through comp. The strings use their own GetHashCode,
    /// so string fields ignore comp, and a null string counts as 0.
    /// </summary>
    internal static int HashComment(System.Collections.IEqualityComparer comp, ctComment @this, Unit unitVar)
    {
      int num = 0;
      num = (-1640531527 + @this.idCt + ((num << 6) + (num >> 2)));
      num = (-1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DateTime>(comp, @this.dateModified) + ((num << 6) + (num >> 2)));
      num = (-1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DateTime>(comp, @this.dateCreated) + ((num << 6) + (num >> 2)));
      num = (-1640531527 + @this.idUser + ((num << 6) + (num >> 2)));
      num = (-1640531527 + (@this.username != null ? @this.username.GetHashCode() : 0) + ((num << 6) + (num >> 2)));
      num = (-1640531527 + @this.idComment + ((num << 6) + (num >> 2)));
      num = (-1640531527 + (@this.textTrunc != null ? @this.textTrunc.GetHashCode() : 0) + ((num << 6) + (num >> 2)));
      return num;
    }

    /// <summary>
    /// The setter writes into App.SharedState, so a new mode is seen by every reader of
    /// gTabblesMode and of ActiveMode.
    /// </summary>
    public static FSharpOption<tabblesMode> gTabblesMode {
      get {
        return App.SharedState.ActiveMode;
      }
      set {
        App.SharedState.ActiveMode = value;
      }
    }

    /// <summary>
    /// Returns the list held in App.SharedState; F# lists are immutable, so callers cannot change
    /// it through this reference.
    /// </summary>
    public static FSharpList<string> hardcodedSerialGaotdHomeNoCloud {
      get {
        return App.SharedState.KnownSerials;
      }
    }

    public static FSharpList<string> blacklistedDueToRefund {
      get {
        return App.SharedState.BoughtSerials;
      }
    }

    public static System.Globalization.DateTimeFormatInfo date_culture_invariant {
      get {
        return App.SharedState.InvariantDateFormat;
      }
    }

    /// <summary>
    /// Left fold over an F# list: each head is passed with the running state to f, and the result
    /// becomes the new state, so accumulate [x; y] f s computes f y (f x s). An empty list returns
    /// state unchanged.
    /// </summary>
    public static B accumulate<A,B>(FSharpList<A> list, FSharpFunc<A, FSharpFunc<B, B>> f, B state) {
      // An F# list node with a null tail is the empty list, so the loop runs once per element.
      while (list.TailOrNull != null) {
        FSharpList<A> tailOrNull = list.TailOrNull;
        A headOrDefault = list.HeadOrDefault;
        FSharpList<A> list1 = tailOrNull;
        FSharpFunc<A, FSharpFunc<B, B>> func2 = f;
        // InvokeFast applies the curried f to both arguments in one call, with the same result as
        // applying f to head and then to state.
        state = FSharpFunc<A, B>.InvokeFast(f, headOrDefault, state);
        f = func2;
        list = list1;
      }
      return state;
    }

    /// <summary>
    /// Folds the one-element list [2] with StringRotator, so the result is StringRotator applied
    /// once with 2 and s.
    /// </summary>
    public static string unscramble_string1(string s)
    {
      return accumulate<int, string>(FSharpList<int>.Cons(2, FSharpList<int>.Empty), new StringRotator(), s);
    }

    /// <summary>
    /// Wraps l in a PresentValueSequence and copies it into an F# list. SeqModule.ToList enumerates
    /// the whole input immediately, so a lazy l runs during this call, and the list keeps the order
    /// that sequence produces.
    /// </summary>
    public static FSharpList<A> selsom<A>(IEnumerable<FSharpOption<A>> l)
    {
      A defaultOf = default(A);
        return SeqModule.ToList<A>(new PresentValueSequence<A>(l, null, 0, defaultOf));

    }

    /// <summary>
    /// lhs1 comes from mapping each byte with its index through IndexedOptionMapper, keeping the
    /// values selsom extracts, and passing them through ByteMapper. b holds the bytes EvenByteTest
    /// accepts.
    /// </summary>
    internal static byte[] ComputeDigestVariantA(byte[] arr, MD5CryptoServiceProvider md5, Unit unitVar)
    {
      ByteMapper id1 = new ByteMapper();
      FSharpList<byte> lhs1;
      FSharpOption<byte>[] options = ArrayModule.MapIndexed<byte, FSharpOption<byte>>(new IndexedOptionMapper(), arr);
      lhs1 = ListModule.Map<byte, byte>(id1, selsom<byte>(options));
      byte[] b = ArrayModule.Filter<byte>(new EvenByteTest(), arr);
      // v and v1 hold the element counts of lhs1 and b as 4-byte integers from BitConverter, so
      // their byte order follows the machine; on a little-endian machine a count of 3 becomes 03
      // 00 00 00.
      FSharpList<byte> v = ArrayModule.ToList<byte>(BitConverter.GetBytes(lhs1.Length));
      FSharpList<byte> v1 = ArrayModule.ToList<byte>(BitConverter.GetBytes(b.Length));      
      FSharpList<byte> lhs2;
      // The int sequences built from lhs1 and b are summed with checked addition, so a total above
      // Int32.MaxValue throws OverflowException rather than wrapping. An empty sequence gives 0
      // through either branch.
      FSharpList<int> fSharpList = SeqModule.ToList<int>(new ByteValueSequenceA(lhs1, null, 0, 0));
      int lhs;
      if (fSharpList.TailOrNull == null) {
        lhs = 0;
      } else {
        int int32 = 0;
        for (FSharpList<int> tailOrNull1 = fSharpList; tailOrNull1.TailOrNull != null; tailOrNull1 = tailOrNull1.TailOrNull)
        {
          int headOrDefault = tailOrNull1.HeadOrDefault;
          int32 = checked (int32 + headOrDefault);
        }
        lhs = int32;
      }
      lhs2 = ArrayModule.ToList<byte>(BitConverter.GetBytes(lhs));
      FSharpList<int> fSharpList1 = SeqModule.ToList<int>(new ByteSequence(b, null, 0, 0));
      int lhs3;
      if (fSharpList1.TailOrNull == null) {
        lhs3 = 0;
      } else {
        int int321 = 0;
        for (FSharpList<int> fSharpList2 = fSharpList1; fSharpList2.TailOrNull != null; fSharpList2 = fSharpList2.TailOrNull) {
          int headOrDefault = fSharpList2.HeadOrDefault;
          int321 = checked (int321 + headOrDefault);
        }
        lhs3 = int321;
      }
      FSharpList<byte> byteList = ArrayModule.ToList<byte>(BitConverter.GetBytes(lhs3));
      // Prefix, 19 bytes: count of b, sum over b, marker bytes 65 and 55, sum over lhs1, count of
      // lhs1, then a closing 240.
      FSharpList<byte> item = Operators.op_Append<byte>(v1, Operators.op_Append<byte>(byteList, Operators.op_Append<byte>(FSharpList<byte>.Cons((byte) 65, FSharpList<byte>.Cons((byte) 55, FSharpList<byte>.Empty)), Operators.op_Append<byte>(lhs2, Operators.op_Append<byte>(v, FSharpList<byte>.Cons((byte) 240, FSharpList<byte>.Empty))))));
      FSharpList<byte> v2 = ArrayModule.ToList<byte>(arr);
      // The whole of arr is hashed after the prefix, so the digest depends on every input byte and
      // not only on the counts and sums.
      return md5.ComputeHash(ArrayModule.OfList<byte>(Operators.op_Append<byte>(item, v2)));
    }

    /// <summary>
    /// Builds three subsets of arr: the EvenByteTest bytes, the OddByteTest bytes, and a second
    /// EvenByteTest pass whose bytes are each lowered by 2.
    /// </summary>
    internal static byte[] ComputeDigestVariantB(byte[] arr, MD5CryptoServiceProvider md5, Unit unitVar)
    {
      byte[] apmsumArray1 = ArrayModule.Filter<byte>(new EvenByteTest(), arr);
      byte[] apmsumArray2_1 = ArrayModule.Filter<byte>(new OddByteTest(), arr);
      byte[] array;
      byte[] byteArray = ArrayModule.Filter<byte>(new EvenByteTest(), arr);
      if (byteArray != null) {
        byte[] numArray = new byte[byteArray.Length];
        for (int index = 0; index < numArray.Length; ++index)
        {
          byte[] numArray2 = numArray;
          int index1 = index;
          byte num = byteArray[index];
          // The byte cast wraps below zero, so 0 becomes 254 and 1 becomes 255.
          byte num1 = (byte) (num - 2);
          numArray2[index1] = num1;
        }
        array = numArray;
      } else
        throw new ArgumentNullException("array");
      // v, v1 and v2 are the counts of the odd, even and shifted subsets. The shifted array has
      // exactly as many elements as byteArray.
      FSharpList<byte> v = ArrayModule.ToList<byte>(BitConverter.GetBytes(apmsumArray2_1.Length));
      FSharpList<byte> v1 = ArrayModule.ToList<byte>(BitConverter.GetBytes(apmsumArray1.Length));
      FSharpList<byte> v2 = ArrayModule.ToList<byte>(BitConverter.GetBytes(array.Length));
      FSharpList<byte> lhs1;
      // lhs sums the odd subset through ByteAsIntSequence, while lhs2 and lhs3 sum the shifted and
      // even subsets through ByteSequence, all with checked addition.
      FSharpList<int> fSharpList1 = SeqModule.ToList<int>(new ByteAsIntSequence(apmsumArray2_1, null, 0, 0));
      int lhs;
      if (fSharpList1.TailOrNull == null) {
        lhs = 0;
      } else {
        int int32 = 0;
        for (FSharpList<int> fSharpList2 = fSharpList1; fSharpList2.TailOrNull != null; fSharpList2 = fSharpList2.TailOrNull)
        {
          int headOrDefault = fSharpList2.HeadOrDefault;
          int32 = checked (int32 + headOrDefault);
        }
        lhs = int32;
      }
      lhs1 = ArrayModule.ToList<byte>(BitConverter.GetBytes(lhs));
      FSharpList<int> fSharpList3 = SeqModule.ToList<int>(new ByteSequence(array, null, 0, 0));
      int lhs2;
      if (fSharpList3.TailOrNull == null) {
        lhs2 = 0;
      } else {
        int int32 = 0;
        for (FSharpList<int> tailOrNull1 = fSharpList3; tailOrNull1.TailOrNull != null; tailOrNull1 = tailOrNull1.TailOrNull)
        {
          int headOrDefault = tailOrNull1.HeadOrDefault;
          int32 = checked (int32 + headOrDefault);
        }
        lhs2 = int32;
      }
      FSharpList<byte> byteList1 = ArrayModule.ToList<byte>(BitConverter.GetBytes(lhs2));
      FSharpList<int> fSharpList4 = SeqModule.ToList<int>(new ByteSequence(apmsumArray1, null, 0, 0));
      int lhs3;
      if (fSharpList4.TailOrNull == null) {
        lhs3 = 0;
      } else {
        int int32 = 0;
        for (FSharpList<int> tailOrNull1 = fSharpList4; tailOrNull1.TailOrNull != null; tailOrNull1 = tailOrNull1.TailOrNull)
        {
          int headOrDefault = tailOrNull1.HeadOrDefault;
          int32 = checked (int32 + headOrDefault);
        }
        lhs3 = int32;
      }
      FSharpList<byte> byteList2 = ArrayModule.ToList<byte>(BitConverter.GetBytes(lhs3));
      // Body, 24 bytes: odd count, even sum, odd sum, shifted sum, shifted count, even count.
      FSharpList<byte> item = Operators.op_Append<byte>(v, Operators.op_Append<byte>(byteList2, Operators.op_Append<byte>(lhs1, Operators.op_Append<byte>(byteList1, Operators.op_Append<byte>(v2, v1)))));
      FSharpList<byte> v3 = ArrayModule.ToList<byte>(arr);
      // The MD5 input is marker 1, the 24-byte body, marker 122, then all of arr, so 26 bytes
      // precede the data.
      return md5.ComputeHash(ArrayModule.OfList<byte>(Operators.op_Append<byte>(FSharpList<byte>.Cons((byte) 1, FSharpList<byte>.Empty), Operators.op_Append<byte>(item, Operators.op_Append<byte>(FSharpList<byte>.Cons((byte) 122, FSharpList<byte>.Empty), v3)))));
    }

    /// <summary>
    /// Uses the same subsets as variant B, except that the second EvenByteTest result is used
    /// unshifted. apmsumArray3 therefore repeats apmsumArray1's selection, and both its count and
    /// sum enter the prefix.
    /// </summary>
    internal static byte[] ComputeDigestVariantC(byte[] arr, MD5CryptoServiceProvider md5, Unit unitVar)
    {
      byte[] apmsumArray1 = ArrayModule.Filter<byte>(new EvenByteTest(), arr);
      byte[] apmsumArray2 = ArrayModule.Filter<byte>(new OddByteTest(), arr);
      byte[] apmsumArray3 = ArrayModule.Filter<byte>(new EvenByteTest(), arr);
      FSharpList<byte> v = ArrayModule.ToList<byte>(BitConverter.GetBytes(apmsumArray2.Length));
      FSharpList<byte> v1 = ArrayModule.ToList<byte>(BitConverter.GetBytes(apmsumArray1.Length));
      FSharpList<byte> v2 = ArrayModule.ToList<byte>(BitConverter.GetBytes(apmsumArray3.Length));
      FSharpList<byte> lhs1;
      FSharpList<int> fSharpList1 = SeqModule.ToList<int>(new ByteAsIntSequence(apmsumArray2, null, 0, 0));
      int lhs;
      if (fSharpList1.TailOrNull == null) {
        lhs = 0;
      } else {
        int int32 = 0;
        for (FSharpList<int> tailOrNull1 = fSharpList1; tailOrNull1.TailOrNull != null; tailOrNull1 = tailOrNull1.TailOrNull)
        {
          int headOrDefault = tailOrNull1.HeadOrDefault;
          int32 = checked (int32 + headOrDefault);
        }
        lhs = int32;
      }
      lhs1 = ArrayModule.ToList<byte>(BitConverter.GetBytes(lhs));
      FSharpList<int> fSharpList2 = SeqModule.ToList<int>(new ByteSequence(apmsumArray3, null, 0, 0));
      int lhs2;
      if (fSharpList2.TailOrNull == null) {
        lhs2 = 0;
      } else {
        int int32 = 0;
        for (FSharpList<int> fSharpList3 = fSharpList2; fSharpList3.TailOrNull != null; fSharpList3 = fSharpList3.TailOrNull) {
          int headOrDefault = fSharpList3.HeadOrDefault;
          int32 = checked (int32 + headOrDefault);
        }
        lhs2 = int32;
      }
      FSharpList<byte> byteList1 = ArrayModule.ToList<byte>(BitConverter.GetBytes(lhs2));
      FSharpList<int> fSharpList4 = SeqModule.ToList<int>(new ByteSequence(apmsumArray1, null, 0, 0));
      int lhs3;
      if (fSharpList4.TailOrNull == null) {
        lhs3 = 0;
      } else {
        int int32 = 0;
        for (FSharpList<int> tailOrNull1 = fSharpList4; tailOrNull1.TailOrNull != null; tailOrNull1 = tailOrNull1.TailOrNull)
        {
          int headOrDefault = tailOrNull1.HeadOrDefault;
          int32 = checked (int32 + headOrDefault);
        }
        lhs3 = int32;
      }
      FSharpList<byte> byteList2 = ArrayModule.ToList<byte>(BitConverter.GetBytes(lhs3));
      // Body, 24 bytes: odd count, sum of apmsumArray3, count of apmsumArray3, even count, even
      // sum, odd sum.
      FSharpList<byte> item = Operators.op_Append<byte>(v, Operators.op_Append<byte>(byteList1, Operators.op_Append<byte>(v2, Operators.op_Append<byte>(v1, Operators.op_Append<byte>(byteList2, lhs1)))));
      FSharpList<byte> v3 = ArrayModule.ToList<byte>(arr);
      // Marker 130 leads and marker 22 sits between the body and arr, giving 26 bytes ahead of the
      // data.
      return md5.ComputeHash(ArrayModule.OfList<byte>(Operators.op_Append<byte>(FSharpList<byte>.Cons((byte) 130, FSharpList<byte>.Empty), Operators.op_Append<byte>(item, Operators.op_Append<byte>(FSharpList<byte>.Cons((byte) 22, FSharpList<byte>.Empty), v3)))));
    }

    /// <summary>
    /// Only two sums are computed here: the odd subset through ByteAsIntSequence and the even
    /// subset through ByteSequence. apmsumArray3 contributes just its count.
    /// </summary>
    internal static byte[] ComputeDigestVariantD(byte[] arr, MD5CryptoServiceProvider md5, Unit unitVar)
    {
      byte[] apmsumArray1 = ArrayModule.Filter<byte>(new EvenByteTest(), arr);
      byte[] apmsumArray2 = ArrayModule.Filter<byte>(new OddByteTest(), arr);
      byte[] apmsumArray3 = ArrayModule.Filter<byte>(new EvenByteTest(), arr);
      FSharpList<byte> v = ArrayModule.ToList<byte>(BitConverter.GetBytes(apmsumArray2.Length));
      FSharpList<byte> v1 = ArrayModule.ToList<byte>(BitConverter.GetBytes(apmsumArray1.Length));
      FSharpList<byte> v2 = ArrayModule.ToList<byte>(BitConverter.GetBytes(apmsumArray3.Length));
      FSharpList<byte> lhs1;
      FSharpList<int> fSharpList1 = SeqModule.ToList<int>(new ByteAsIntSequence(apmsumArray2, null, 0, 0));
      int lhs;
      if (fSharpList1.TailOrNull == null) {
        lhs = 0;
      } else {
        int int32 = 0;
        for (FSharpList<int> tailOrNull1 = fSharpList1; tailOrNull1.TailOrNull != null; tailOrNull1 = tailOrNull1.TailOrNull)
        {
          int headOrDefault = tailOrNull1.HeadOrDefault;
          int32 = checked (int32 + headOrDefault);
        }
        lhs = int32;
      }
      lhs1 = ArrayModule.ToList<byte>(BitConverter.GetBytes(lhs));
      FSharpList<int> fSharpList2 = SeqModule.ToList<int>(new ByteSequence(apmsumArray1, null, 0, 0));
      int lhs2;
      if (fSharpList2.TailOrNull == null) {
        lhs2 = 0;
      } else {
        int int32 = 0;
        for (FSharpList<int> fSharpList3 = fSharpList2; fSharpList3.TailOrNull != null; fSharpList3 = fSharpList3.TailOrNull) {
          int headOrDefault = fSharpList3.HeadOrDefault;
          int32 = checked (int32 + headOrDefault);
        }
        lhs2 = int32;
      }
      FSharpList<byte> byteList1 = ArrayModule.ToList<byte>(BitConverter.GetBytes(lhs2));
      // Body, 20 bytes: odd count, count of apmsumArray3, even count, even sum, odd sum.
      FSharpList<byte> item = Operators.op_Append<byte>(v, Operators.op_Append<byte>(v2, Operators.op_Append<byte>(v1, Operators.op_Append<byte>(byteList1, lhs1))));
      FSharpList<byte> v3 = ArrayModule.ToList<byte>(arr);
      // A single leading marker 33 and no middle marker, so 21 bytes precede arr.
      return md5.ComputeHash(ArrayModule.OfList<byte>(Operators.op_Append<byte>(FSharpList<byte>.Cons((byte) 33, FSharpList<byte>.Empty), Operators.op_Append<byte>(item, v3))));
    }


}
