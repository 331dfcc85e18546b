/*
 * Turns a string into Base64 text and back, using a marker byte and a per-byte shift, and raises
 * Scramble_not_supported when decoded data lacks the marker. scramble_string2 encodes the string
 * as UTF-8, puts a byte 1 in front, adds 55 modulo 255 to each byte and Base64-encodes the result.
 * unscramble_string2 Base64-decodes, passes each byte through unscramble_byte, and checks that the
 * first byte is 1 before decoding the rest as UTF-8.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

public static partial class StringScramble
{
    /// <summary>
    /// Carries no data; its equality members treat any two instances as equal and give every
    /// instance hash code 0.
    /// </summary>
    [Serializable]
    public class Scramble_not_supported : Exception, System.Collections.IStructuralEquatable
    {
        public Scramble_not_supported()
        {
        }

        protected Scramble_not_supported(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Builds the text with F#'s %+A formatting of the exception itself rather than from a
        /// fixed string.
        /// </summary>
        public override string Message => PrintfModule.PrintFormatToString(
            new PrintfFormat<FSharpFunc<Scramble_not_supported, string>, Unit, string, string, Scramble_not_supported>("%+A")).Invoke(this);
        public int GetHashCode(System.Collections.IEqualityComparer comp)
        {
            var tupledArg = this;
            if (tupledArg != null)
            {
                return 0;
            }

            return 0;
        }
        public override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(object obj, System.Collections.IEqualityComparer comp)
        {
            var tupledArg = this;
            if (tupledArg != null)
            {
                var tupledArg_1 = obj as Exception;
                if (tupledArg_1 != null)
                {
                    if (tupledArg_1 is Scramble_not_supported)
                    {
                        return true;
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
                return !(obj != null);
            }
        }
        public bool Equals(Exception obj)
        {
            var tupledArg = this;
            if (tupledArg != null)
            {
                if (obj != null)
                {
                    if (obj is Scramble_not_supported)
                    {
                        return true;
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
                return !(obj != null);
            }
        }
        /// <summary>
        /// Non-Exception arguments, null included, give false; Exceptions go to Equals(Exception),
        /// which is true only for a Scramble_not_supported.
        /// </summary>
        public override bool Equals(object obj)
        {
            Scramble_not_supported tupledArg = this;
            var tupledArg_1 = obj as Exception;
            if (tupledArg_1 != null)
            {
                return tupledArg.Equals(tupledArg_1);
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// A null s makes Encoding.GetBytes throw ArgumentNullException; an empty s still yields one
    /// byte, the marker.
    /// </summary>
    public static string scramble_string2(string s)
    {
        var utf8 = Encoding.UTF8;
        byte[] a = utf8.GetBytes(s);

        // Prepends byte 1 as the marker that unscramble_string2 checks for.
        byte[] a2 = ArrayModule.Append(new byte[] { 1 }, a);

        if (a2 == null)
        {
            throw new ArgumentNullException("array");
        }

        byte[] b = new byte[a2.Length];

        for (int i = 0; i < b.Length; i++)
        {
            byte byteAtI = a2[i];
            int decValue = byteAtI;
            // Shifts each byte by 55, wrapping at 255: byte 1 becomes 56, byte 72 becomes 127, and
            // byte 210 becomes (210+55)%255 = 10.
            b[i] = (byte)((decValue + 55) % 255);
        }
        // Base64 turns the shifted bytes, which need not be valid text, into a plain ASCII string.
        return Convert.ToBase64String(b);
    }
    public static string unscramble_string2(string s)
    {

        // Throws FormatException if s is not valid Base64.
        byte[] a = Convert.FromBase64String(s);

        if (a == null)
        {
            throw new ArgumentNullException("array");
        }

        byte[] b;

        byte[] c = new byte[a.Length];

        for (int i = 0; i < c.Length; i++)
        {
            c[i] = unscramble_byte(a[i]);
        }

        b = c;

        // An empty Base64 string decodes to no bytes, so this read throws IndexOutOfRangeException
        // before the marker check.
        var firstByte = b[0];
        if (firstByte == 1)
        {
            // Drops the marker byte; starting at index 1 with length minus one keeps every byte
            // after it.
            c = ArrayModule.GetSubArray(b, 1, ArrayModule.Length(b) - 1);

            return Encoding.UTF8.GetString(c);
        }
        else
        {
            // Input whose first unscrambled byte is not the marker is refused rather than decoded.
            throw new Scramble_not_supported();
        }
    }
}
