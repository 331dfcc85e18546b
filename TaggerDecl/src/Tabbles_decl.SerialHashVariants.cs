/*
 * Derives license serial material and builds full license records. Each hashVariant method splits
 * the input bytes with the filter objects, packs their lengths and sums as 4-byte BitConverter
 * values into a header, and MD5-hashes that header followed by the whole input. Each variant
 * orders these fields and marker bytes differently, so any reorder changes the digest.
 * serialGenerateSuffix2 hashes a string, passes the digest through coreLogicSerial with a
 * sub-logic selector, and fixes the text to four characters.
 * convertTabbleVersionInfoPartialToTabbleVersionInfoTotal maps a partial version case to its full
 * case, attaching expiry dates and the tesoro flag.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;

public static partial class Tabbles_decl
{
    /// <summary>
    /// Adds the values in checked arithmetic, so a total above int.MaxValue throws
    /// OverflowException rather than wrapping; an empty list gives 0.
    /// </summary>
    private static int sumOfList(FSharpList<int> values)
    {
        int total = 0;
        foreach (int value in values)
        {
            total = checked(total + value);
        }
        return total;
    }

    /// <summary>
    /// The hashed message is byte 24, a 16-byte header, byte 55, then all of arr. The header is
    /// secondLength, secondSum, firstSum, firstLength, each 4 bytes. For a 10-byte arr, MD5 reads 1
    /// + 16 + 1 + 10 = 28 bytes and returns a 16-byte digest.
    /// </summary>
    internal static byte[] hashVariant1(byte[] arr, System.Security.Cryptography.MD5CryptoServiceProvider md5, Unit unitVar)
    {
        byte[] firstSelection = ArrayModule.Filter<byte>(new Tabbles_decl.EvenByteTest(), arr);
        byte[] secondSelection = ArrayModule.Filter<byte>(new Tabbles_decl.OddByteTest(), arr);
        FSharpList<byte> firstLength = ArrayModule.ToList<byte>(BitConverter.GetBytes(firstSelection.Length));
        FSharpList<byte> secondLength = ArrayModule.ToList<byte>(BitConverter.GetBytes(secondSelection.Length));
        FSharpList<byte> firstSum = ArrayModule.ToList<byte>(BitConverter.GetBytes(sumOfList(SeqModule.ToList<int>(new Tabbles_decl.ByteSequence(firstSelection, null, 0, 0)))));
        FSharpList<byte> secondSum = ArrayModule.ToList<byte>(BitConverter.GetBytes(sumOfList(SeqModule.ToList<int>(new Tabbles_decl.ByteAsIntSequence(secondSelection, null, 0, 0)))));
        // Nested op_Append calls concatenate left to right, so the outermost argument comes first
        // in the result.
        FSharpList<byte> header = Operators.op_Append<byte>(secondLength, Operators.op_Append<byte>(secondSum, Operators.op_Append<byte>(firstSum, firstLength)));
        FSharpList<byte> body = ArrayModule.ToList<byte>(arr);
        return md5.ComputeHash(ArrayModule.OfList<byte>(Operators.op_Append<byte>(FSharpList<byte>.Cons((byte)24, FSharpList<byte>.Empty), Operators.op_Append<byte>(header, Operators.op_Append<byte>(FSharpList<byte>.Cons((byte)55, FSharpList<byte>.Empty), body)))));
    }
    /// <summary>
    /// Two sums come from different sources: pickedSum is taken over the list that selsom builds
    /// from the index-mapped options, and selectionSum over the EvenByteTest selection. The 12-byte
    /// header is selectionLength, pickedSum, selectionSum, and arr follows with no marker bytes.
    /// </summary>
    internal static byte[] hashVariant2(byte[] arr, System.Security.Cryptography.MD5CryptoServiceProvider md5, Unit unitVar)
    {
        FSharpList<byte> arr_ = selsom<byte>(ArrayModule.MapIndexed<byte, FSharpOption<byte>>(new Tabbles_decl.IndexedOptionMapper(), arr));
        byte[] selection = ArrayModule.Filter<byte>(new Tabbles_decl.EvenByteTest(), arr);
        FSharpList<byte> selectionLength = ArrayModule.ToList<byte>(BitConverter.GetBytes(selection.Length));
        FSharpList<byte> pickedSum = ArrayModule.ToList<byte>(BitConverter.GetBytes(sumOfList(SeqModule.ToList<int>(new Tabbles_decl.ByteValueSequenceA(arr_, null, 0, 0)))));
        FSharpList<byte> selectionSum = ArrayModule.ToList<byte>(BitConverter.GetBytes(sumOfList(SeqModule.ToList<int>(new Tabbles_decl.ByteSequence(selection, null, 0, 0)))));
        FSharpList<byte> header = Operators.op_Append<byte>(selectionLength, Operators.op_Append<byte>(pickedSum, selectionSum));
        FSharpList<byte> body = ArrayModule.ToList<byte>(arr);
        return md5.ComputeHash(ArrayModule.OfList<byte>(Operators.op_Append<byte>(header, body)));
    }
    /// <summary>
    /// Like hashVariant2, but the header also starts with the length of the selsom list. Its 16
    /// bytes are pickedLength, selectionLength, selectionSum, pickedSum, in that order.
    /// </summary>
    internal static byte[] hashVariant3(byte[] arr, System.Security.Cryptography.MD5CryptoServiceProvider md5, Unit unitVar)
    {
        FSharpList<byte> arr_ = selsom<byte>(ArrayModule.MapIndexed<byte, FSharpOption<byte>>(new Tabbles_decl.IndexedOptionMapper(), arr));
        byte[] selection = ArrayModule.Filter<byte>(new Tabbles_decl.EvenByteTest(), arr);
        FSharpList<byte> pickedLength = ArrayModule.ToList<byte>(BitConverter.GetBytes(arr_.Length));
        FSharpList<byte> selectionLength = ArrayModule.ToList<byte>(BitConverter.GetBytes(selection.Length));
        FSharpList<byte> pickedSum = ArrayModule.ToList<byte>(BitConverter.GetBytes(sumOfList(SeqModule.ToList<int>(new Tabbles_decl.ByteValueSequenceA(arr_, null, 0, 0)))));
        FSharpList<byte> selectionSum = ArrayModule.ToList<byte>(BitConverter.GetBytes(sumOfList(SeqModule.ToList<int>(new Tabbles_decl.ByteSequence(selection, null, 0, 0)))));
        FSharpList<byte> header = Operators.op_Append<byte>(pickedLength, Operators.op_Append<byte>(selectionLength, Operators.op_Append<byte>(selectionSum, pickedSum)));
        FSharpList<byte> body = ArrayModule.ToList<byte>(arr);
        return md5.ComputeHash(ArrayModule.OfList<byte>(Operators.op_Append<byte>(header, body)));
    }
    /// <summary>
    /// Builds a 22-byte header: loweredSum, firstLength, raisedLength, raisedSum, the two marker
    /// bytes 33 and 44, then firstSum. All of arr follows it.
    /// </summary>
    internal static byte[] hashVariant4(byte[] arr, System.Security.Cryptography.MD5CryptoServiceProvider md5, Unit unitVar)
    {
        byte[] firstSelection = ArrayModule.Filter<byte>(new Tabbles_decl.EvenByteTest(), arr);
        byte[] secondSelection = ArrayModule.Filter<byte>(new Tabbles_decl.OddByteTest(), arr);
        // raised holds each OddByteTest byte plus 5, cast back to byte. In an unchecked context
        // this wraps modulo 256, so 253 becomes 2.
        byte[] raised = new byte[secondSelection.Length];
        for (int index = 0; index < raised.Length; index++)
        {
            raised[index] = (byte)(secondSelection[index] + 5);
        }
        FSharpList<byte> firstLength = ArrayModule.ToList<byte>(BitConverter.GetBytes(firstSelection.Length));
        // raised has the same length as secondSelection, so this field encodes that count.
        FSharpList<byte> raisedLength = ArrayModule.ToList<byte>(BitConverter.GetBytes(raised.Length));
        // Applies the same filter type as firstSelection to the same array, and then each byte is
        // lowered by 5.
        byte[] thirdSelection = ArrayModule.Filter<byte>(new Tabbles_decl.EvenByteTest(), arr);
        byte[] lowered = new byte[thirdSelection.Length];
        for (int index = 0; index < lowered.Length; index++)
        {
            // Subtracting 5 can go below zero; the byte cast wraps it, so 3 becomes 254 in an
            // unchecked context.
            lowered[index] = (byte)(thirdSelection[index] - 5);
        }
        FSharpList<byte> loweredSum = ArrayModule.ToList<byte>(BitConverter.GetBytes(sumOfList(SeqModule.ToList<int>(new Tabbles_decl.ByteSequence(lowered, null, 0, 0)))));
        FSharpList<byte> firstSum = ArrayModule.ToList<byte>(BitConverter.GetBytes(sumOfList(SeqModule.ToList<int>(new Tabbles_decl.ByteSequence(firstSelection, null, 0, 0)))));
        FSharpList<byte> raisedSum = ArrayModule.ToList<byte>(BitConverter.GetBytes(sumOfList(SeqModule.ToList<int>(new Tabbles_decl.ByteAsIntSequence(raised, null, 0, 0)))));
        FSharpList<byte> header = Operators.op_Append<byte>(loweredSum, Operators.op_Append<byte>(firstLength, Operators.op_Append<byte>(raisedLength, Operators.op_Append<byte>(raisedSum, Operators.op_Append<byte>(FSharpList<byte>.Cons((byte)33, FSharpList<byte>.Cons((byte)44, FSharpList<byte>.Empty)), firstSum)))));
        FSharpList<byte> body = ArrayModule.ToList<byte>(arr);
        return md5.ComputeHash(ArrayModule.OfList<byte>(Operators.op_Append<byte>(header, body)));
    }
    /// <summary>
    /// Uses the same four fields as hashVariant1 but without marker bytes. The 16-byte header is
    /// ordered secondLength, firstLength, firstSum, secondSum, so the digest differs from the other
    /// variants.
    /// </summary>
    internal static byte[] hashVariant5(byte[] arr, System.Security.Cryptography.MD5CryptoServiceProvider md5, Unit unitVar)
    {
        byte[] firstSelection = ArrayModule.Filter<byte>(new Tabbles_decl.EvenByteTest(), arr);
        byte[] secondSelection = ArrayModule.Filter<byte>(new Tabbles_decl.OddByteTest(), arr);
        FSharpList<byte> secondLength = ArrayModule.ToList<byte>(BitConverter.GetBytes(secondSelection.Length));
        FSharpList<byte> firstLength = ArrayModule.ToList<byte>(BitConverter.GetBytes(firstSelection.Length));
        FSharpList<byte> secondSum = ArrayModule.ToList<byte>(BitConverter.GetBytes(sumOfList(SeqModule.ToList<int>(new Tabbles_decl.ByteAsIntSequence(secondSelection, null, 0, 0)))));
        FSharpList<byte> firstSum = ArrayModule.ToList<byte>(BitConverter.GetBytes(sumOfList(SeqModule.ToList<int>(new Tabbles_decl.ByteSequence(firstSelection, null, 0, 0)))));
        FSharpList<byte> header = Operators.op_Append<byte>(secondLength, Operators.op_Append<byte>(firstLength, Operators.op_Append<byte>(firstSum, secondSum)));
        FSharpList<byte> body = ArrayModule.ToList<byte>(arr);
        return md5.ComputeHash(ArrayModule.OfList<byte>(Operators.op_Append<byte>(header, body)));
    }
    /// <summary>
    /// Same fields as hashVariant5 in a different order: firstLength, secondLength, secondSum,
    /// firstSum, then arr.
    /// </summary>
    internal static byte[] hashVariant6(byte[] arr, System.Security.Cryptography.MD5CryptoServiceProvider md5, Unit unitVar)
    {
        byte[] firstSelection = ArrayModule.Filter<byte>(new Tabbles_decl.EvenByteTest(), arr);
        byte[] secondSelection = ArrayModule.Filter<byte>(new Tabbles_decl.OddByteTest(), arr);
        FSharpList<byte> firstLength = ArrayModule.ToList<byte>(BitConverter.GetBytes(firstSelection.Length));
        FSharpList<byte> secondLength = ArrayModule.ToList<byte>(BitConverter.GetBytes(secondSelection.Length));
        FSharpList<byte> firstSum = ArrayModule.ToList<byte>(BitConverter.GetBytes(sumOfList(SeqModule.ToList<int>(new Tabbles_decl.ByteSequence(firstSelection, null, 0, 0)))));
        FSharpList<byte> secondSum = ArrayModule.ToList<byte>(BitConverter.GetBytes(sumOfList(SeqModule.ToList<int>(new Tabbles_decl.ByteAsIntSequence(secondSelection, null, 0, 0)))));
        FSharpList<byte> header = Operators.op_Append<byte>(firstLength, Operators.op_Append<byte>(secondLength, Operators.op_Append<byte>(secondSum, firstSum)));
        FSharpList<byte> body = ArrayModule.ToList<byte>(arr);
        return md5.ComputeHash(ArrayModule.OfList<byte>(Operators.op_Append<byte>(header, body)));
    }
    [CompilationArgumentCounts(new int[]
	{
		1,
		1
	})]
    public static string serialGenerateSuffix2(string str, int subLogic)
    {
        // The string is encoded as UTF-8 before hashing, so the same text always produces the same
        // 16-byte MD5 input to coreLogicSerial.
        System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(str);
        byte[] hash = md5.ComputeHash(bytes);
        // subLogic is passed unchanged to coreLogicSerial, which chooses how the digest is turned
        // into the core bytes.
        byte[] core = coreLogicSerial(hash, subLogic);
        // Each core byte becomes a string through ByteStringSequence, and StringAppender2 folds
        // these strings together starting from an empty string.
        string text = ListModule.Fold<string, string>(new Tabbles_decl.StringAppender2(), "", SeqModule.ToList<string>(new Tabbles_decl.ByteStringSequence(core, null, 0, null)));
        // The result is forced to exactly four characters. Longer text keeps its first four
        // characters, so "1F3A9C" becomes "1F3A".
        if (text.Length > 4)
        {
            return text.Substring(0, 4);
        }
        if (text.Length < 4)
        {
            // Shorter text gets a prefix built by folding `missing` copies of "0" with
            // StringAppender3, placed in front of the text. For two-character text, missing is 2.
            int missing = 4 - text.Length;
            return ArrayModule.Fold<string, string>(new Tabbles_decl.StringAppender3(), "", ArrayModule.Create<string>(missing, "0")) + text;
        }
        return text;
    }
    /// <summary>
    /// Tags 1 to 12 rebuild the matching full case around a licenseData. Its arguments are the
    /// expiry, the partial case's serial or item, the update expiry, and tesoro, in that order.
    /// Tags 0 and 13 map to the free cases and ignore the dates and flag. A null version_bought
    /// throws on reading Tag.
    /// </summary>
    [CompilationArgumentCounts(new int[]
	{
		1,
		1,
		1,
		1
	})]
    public static Tabbles_decl.tabbles_version_you_have_bought convertTabbleVersionInfoPartialToTabbleVersionInfoTotal(bool tesoro, Tabbles_decl.tabbles_version_you_have_bought_partial version_bought, FSharpOption<DateTime> expir, FSharpOption<DateTime> expirationOfUpdate)
    {
        switch (version_bought.Tag)
        {
            case 0:
                {
                    return Tabbles_decl.tabbles_version_you_have_bought.Tv_free;
                }
            case 1:
                {
                    // The as-cast relies on Tag matching the runtime case type. If they disagree,
                    // the cast yields null and the field read throws NullReferenceException.
                    Tabbles_decl.tabbles_version_you_have_bought result = Tabbles_decl.tabbles_version_you_have_bought.NewTv_corporate_v4(new Tabbles_decl.licenseData(expir, (version_bought as Tabbles_decl.tabbles_version_you_have_bought_partial.Tvp_corporate_v4)._serial, expirationOfUpdate, tesoro));
                    return result;
                }
            case 2:
                {
                    Tabbles_decl.tabbles_version_you_have_bought result = Tabbles_decl.tabbles_version_you_have_bought.NewTv_business_v4(new Tabbles_decl.licenseData(expir, (version_bought as Tabbles_decl.tabbles_version_you_have_bought_partial.Tvp_business_v4)._serial, expirationOfUpdate, tesoro));
                    return result;
                }
            case 3:
                {
                    Tabbles_decl.tabbles_version_you_have_bought result = Tabbles_decl.tabbles_version_you_have_bought.NewTv_student_v4(new Tabbles_decl.licenseData(expir, (version_bought as Tabbles_decl.tabbles_version_you_have_bought_partial.Tvp_student_v4).item, expirationOfUpdate, tesoro));
                    return result;
                }
            case 4:
                {
                    Tabbles_decl.tabbles_version_you_have_bought result = Tabbles_decl.tabbles_version_you_have_bought.NewTv_home_v4(new Tabbles_decl.licenseData(expir, (version_bought as Tabbles_decl.tabbles_version_you_have_bought_partial.Tvp_home_v4).item, expirationOfUpdate, tesoro));
                    return result;
                }
            case 5:
                {
                    Tabbles_decl.tabbles_version_you_have_bought result = Tabbles_decl.tabbles_version_you_have_bought.NewTv_basicNew_v4(new Tabbles_decl.licenseData(expir, (version_bought as Tabbles_decl.tabbles_version_you_have_bought_partial.Tvp_basicNew_v4).item, expirationOfUpdate, tesoro));
                    return result;
                }
            case 6:
                {
                    Tabbles_decl.tabbles_version_you_have_bought result = Tabbles_decl.tabbles_version_you_have_bought.NewTv_corporate_v5(new Tabbles_decl.licenseData(expir, (version_bought as Tabbles_decl.tabbles_version_you_have_bought_partial.Tvp_corporate_v5).item, expirationOfUpdate, tesoro));
                    return result;
                }
            case 7:
                {
                    Tabbles_decl.tabbles_version_you_have_bought result = Tabbles_decl.tabbles_version_you_have_bought.NewTv_pro_v5(new Tabbles_decl.licenseData(expir, (version_bought as Tabbles_decl.tabbles_version_you_have_bought_partial.Tvp_pro_v5).item, expirationOfUpdate, tesoro));
                    return result;
                }
            case 8:
                {
                    Tabbles_decl.tabbles_version_you_have_bought result = Tabbles_decl.tabbles_version_you_have_bought.NewTv_basic_v5(new Tabbles_decl.licenseData(expir, (version_bought as Tabbles_decl.tabbles_version_you_have_bought_partial.Tvp_basic_v5).item, expirationOfUpdate, tesoro));
                    return result;
                }
            case 9:
                {
                    Tabbles_decl.tabbles_version_you_have_bought result = Tabbles_decl.tabbles_version_you_have_bought.NewTv_student_v5(new Tabbles_decl.licenseData(expir, (version_bought as Tabbles_decl.tabbles_version_you_have_bought_partial.Tvp_student_v5).item, expirationOfUpdate, tesoro));
                    return result;
                }
            case 10:
                {
                    // Tags 10 to 12 map to the Cv_ cases and read _serial from the Cvp_ partial
                    // types.
                    Tabbles_decl.tabbles_version_you_have_bought result = Tabbles_decl.tabbles_version_you_have_bought.NewCv_corporate(new Tabbles_decl.licenseData(expir, (version_bought as Tabbles_decl.tabbles_version_you_have_bought_partial.Cvp_corporate)._serial, expirationOfUpdate, tesoro));
                    return result;
                }
            case 11:
                {
                    Tabbles_decl.tabbles_version_you_have_bought result = Tabbles_decl.tabbles_version_you_have_bought.NewCv_business(new Tabbles_decl.licenseData(expir, (version_bought as Tabbles_decl.tabbles_version_you_have_bought_partial.Cvp_business)._serial, expirationOfUpdate, tesoro));
                    return result;
                }
            case 12:
                {
                    Tabbles_decl.tabbles_version_you_have_bought result = Tabbles_decl.tabbles_version_you_have_bought.NewCv_basic(new Tabbles_decl.licenseData(expir, (version_bought as Tabbles_decl.tabbles_version_you_have_bought_partial.Cvp_basic)._serial, expirationOfUpdate, tesoro));
                    return result;
                }
            case 13:
                {
                    return Tabbles_decl.tabbles_version_you_have_bought.Cv_free;
                }
            default:
                {
                    // Any tag outside 0 to 13 falls back to Tv_free, so an unrecognised partial
                    // case yields the free version with no license data.
                    return Tabbles_decl.tabbles_version_you_have_bought.Tv_free;
                }
        }
    }
}
