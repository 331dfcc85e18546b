/*
 * Derives short numeric check codes from serial text and uses them to validate the end of a
 * serial. serial_parse_part_4 splits the remaining serial into tokens, hashes the leading part of
 * the serial through serial_generate_suffix3, and accepts it only when the generated code equals
 * the second token. serial_generate_suffix3 chooses MD5 or SHA-256 by serial version, and
 * HashToShortCode reduces the hash to at most five digits. The nested function classes are shared
 * single instances passed to ArrayModule's Fold and Filter.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using static Tabbles_decl;

[CompilationMapping(SourceConstructFlags.Module)]
public static class Licensing
{
    /// <summary>
    /// Keeps only the decimal digits of the lowercase hex form, shifts each by three modulo ten and
    /// keeps the first five. For example, bytes 1a b3 07 give "1ab307", digits 1,3,0,7, shifted
    /// 4,6,3,0, so the result is "4630"; fewer than five digits come back as they are, and a hash
    /// with no digit characters yields "".
    /// </summary>
    internal static string HashToShortCode(byte[] ha)
    {
      if (ha == null)
      {
        throw new ArgumentNullException("array");
      }

      string[] b;
      string[] array = new string[ha.Length];
      for (int i = 0; i < array.Length; i = checked (i + 1))
      {
        array[i] = checked ((ha[i])).ToString("x2");
      }
      b = array;
      // Folding with concatenation from "" joins the two-character hex pieces left to right,
      // keeping byte order.
      string hexText = ArrayModule.Fold<string, string>(Licensing.StringConcatFunc.Concatenator, "", b);
      char[] array2 = hexText.ToCharArray();
      char[] array3 = ArrayModule.Filter<char>(Licensing.DigitPredicate.Instance, array2);
      if (array3 == null)
      {
        throw new ArgumentNullException("array");
      }

      string[] array4 = new string[array3.Length];
      for (int j = 0; j < array4.Length; j = checked (j + 1))
      {
        array4[j] = checked ((array3[j])).ToString();
      }
      b = array4;
      if (b == null)
      {
        throw new ArgumentNullException("array");
      }

      int[] array5;
      int[] array6 = new int[b.Length];
      for (int j = 0; j < array6.Length; j = checked (j + 1))
      {
        array6[j] = int.Parse(b[j]);
      }
      array5 = array6;
      if (array5 == null)
      {
        throw new ArgumentNullException("array");
      }

      int[] array8 = new int[array5.Length];
      for (int i = 0; i < array8.Length; i = checked (i + 1))
      {
        // Wraps within 0–9, so 7 becomes 0 and 9 becomes 2.
        array8[i] = checked (array5[i] + 3) % 10;
      }
      array6 = array8;
      if (array6 == null)
      {
        throw new ArgumentNullException("array");
      }

      string[] array9 = new string[array6.Length];
      for (int i = 0; i < array9.Length; i = checked (i + 1))
      {
        array9[i] = checked (array6[i]).ToString();
      }
      string[] digitStrings = array9;
      string code = ArrayModule.Fold<string, string>(Licensing.StringJoinFunc.Instance, "", digitStrings);
      if (code.Length <= 5)
      {
        return code;
      }
      return code.Substring(0, 5);
    }

    [CompilationArgumentCounts(new int[]
    {
      1,
      1
    })]
    public static FSharpOption<string> serial_generate_suffix3(string str, string serial_version)
    {
      byte[] bytes = Encoding.UTF8.GetBytes(str);
      // serial_version is compared by ordinal equality, so only exactly "4" or "5" proceed;
      // anything else, null included, reaches the throw below.
      if (string.Equals(serial_version, "4"))
      {
        FSharpOption<string> result;
        try
        {
          MD5CryptoServiceProvider mD5CryptoServiceProvider = new MD5CryptoServiceProvider();
          byte[] ha = ((HashAlgorithm)mD5CryptoServiceProvider).ComputeHash(bytes);
          result = FSharpOption<string>.Some(Licensing.HashToShortCode(ha));
          return result;
        }
        catch (Exception ex)
        {
          // Unwraps non-Exception objects thrown from other languages so that the type and HResult
          // test sees the underlying exception.
          object obj = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
          Exception ex2 = (Exception)obj;
          InvalidOperationException ex3 = (object)ex2 as InvalidOperationException;
          // Only an InvalidOperationException with this exact HResult is turned into None; every
          // other failure is rethrown unchanged.
          if (ex3 != null && 0 - 2146233079 == ex3.HResult)
          {
            result = null;
          }
          else
          {
            throw;
          }
        }
        return result;
      }
      if (!string.Equals(serial_version, "5"))
      {
        throw new Exception("xx'2");
      }
      // Unlike the version "4" branch, hashing failures here are not caught and propagate to the
      // caller.
      SHA256CryptoServiceProvider sHA256CryptoServiceProvider = new SHA256CryptoServiceProvider();
      byte[] ha2 = ((HashAlgorithm)sHA256CryptoServiceProvider).ComputeHash(bytes);
      return FSharpOption<string>.Some(Licensing.HashToShortCode(ha2));
    }

    [CompilationArgumentCounts(new int[]
    {
      1,
      1,
      1,
      1
    })]
    public static serial_parse_result serial_parse_part_4(string rest, tabbles_version_you_have_bought version_bought, string ser_minus_prefix, string serial_version)
    {
      // When eat_next yields a pair, Item1 is taken as the first token and Item2 as the text after
      // it; a None result is accepted only when rest is already empty.
      FSharpOption<Tuple<string, string>> fSharpOption = Tabbles_decl.eat_next(rest);
      string suffix;
      string text;
      if (fSharpOption != null)
      {
        FSharpOption<Tuple<string, string>> firstToken = fSharpOption;
        suffix = firstToken.Value.Item1;
        text = firstToken.Value.Item2;
      }
      else
      {
        if (!string.Equals(rest, ""))
        {
          return serial_parse_result.Spr_ill_formed;
        }
        suffix = "";
        text = "";
      }
      FSharpOption<Tuple<string, string>> fSharpOption2 = Tabbles_decl.eat_next(text);
      int num;
      string head;
      string rest2;
      if (fSharpOption2 != null)
      {
        FSharpOption<Tuple<string, string>> secondToken = fSharpOption2;
        // num records whether a second token exists; only case 1 can produce a good result, so a
        // serial lacking a second token falls to the default branch.
        num = 1;
        head = secondToken.Value.Item1;
        rest2 = secondToken.Value.Item2;
      }
      else
      {
        if (!string.Equals(text, ""))
        {
          return serial_parse_result.Spr_ill_formed;
        }
        num = 2;
        head = "";
        rest2 = "";
      }
      switch (num)
      {
      case 1:
      {
        // Drops the last rest2.Length + 1 characters: a 20-character ser_minus_prefix with a
        // 6-character rest2 hashes its first 13 characters. If rest2 plus one is longer than
        // ser_minus_prefix, the length goes negative and Substring throws.
        string str = ser_minus_prefix.Substring(0, checked (ser_minus_prefix.Length - rest2.Length - 1));
        FSharpOption<string> fSharpOption3 = Licensing.serial_generate_suffix3(str, serial_version);
        if (fSharpOption3 == null)
        {
          return serial_parse_result.Spr_ill_formed;
        }
        FSharpOption<string> generated = fSharpOption3;
        string value = generated.Value;
        // The generated code must match the second token exactly, with ordinal comparison.
        if (string.Equals(value, head))
        {
          return serial_parse_result.NewSpr_good(version_bought);
        }
        return serial_parse_result.Spr_ill_formed;
      }
      default:
        return serial_parse_result.Spr_ill_formed;
      }
    }

    /// <summary>
    /// Two-argument closure that concatenates strings, used as the folder that joins hex pieces.
    /// </summary>
    [Serializable]
    internal sealed class StringConcatFunc : OptimizedClosures.FSharpFunc<string, string, string>
    {
      [DebuggerNonUserCode]
      internal StringConcatFunc()
      {
      }

      public override string Invoke(string a, string b)
      {
        return a + b;
      }
      
      internal static readonly Licensing.StringConcatFunc Concatenator = new Licensing.StringConcatFunc();
    }

    [Serializable]
    internal sealed class DigitPredicate : FSharpFunc<char, bool>
    {
      [DebuggerNonUserCode]
      internal DigitPredicate()
      {
      }

      public override bool Invoke(char ch)
      {
        return char.IsDigit(ch);
      }
      
      internal static readonly Licensing.DigitPredicate Instance = new Licensing.DigitPredicate();
    }

    [Serializable]
    internal sealed class StringJoinFunc : OptimizedClosures.FSharpFunc<string, string, string>
    {
      [DebuggerNonUserCode]
      internal StringJoinFunc()
      {
      }

      public override string Invoke(string a, string b)
      {
        return a + b;
      }
      
      internal static readonly Licensing.StringJoinFunc Instance = new Licensing.StringJoinFunc();
    }
}
