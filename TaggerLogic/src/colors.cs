/*
 * Derives WPF colors from other colors by scaling or shifting the RGB channels, by spreading the
 * channels so they add up to a target brightness, and by picking a gray that contrasts with a
 * color's channel average. It also defines desat_type, a two-case union in the F#
 * discriminated-union shape: a constant or a proportional amount, each holding one double, with
 * structural equality, hashing and ordering. Its CompareTo overloads delegate to CompareDesatTypes
 * and CompareDesatTypesWithComparer. The color methods are static and share no state. The
 * brightness methods keep the input alpha, the contrast methods take alpha as a parameter, and
 * desat_invert returns an opaque color.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

public static partial class colors
{
    /// <summary>
    /// Applies MultiplyChannel with the same multiplier to R, G and B, then rebuilds the color with
    /// the original alpha, which is left unscaled.
    /// </summary>
    public static System.Windows.Media.Color color_modify_brightness(System.Windows.Media.Color color_main, float multiplier)
    {
        var r = MultiplyChannel(multiplier, color_main.R);
        var g = MultiplyChannel(multiplier, color_main.G);
        var b = MultiplyChannel(multiplier, color_main.B);
        return System.Windows.Media.Color.FromArgb(color_main.A, r, g, b);
    }

    /// <summary>
    /// Applies AddToChannel with the same amount to each of R, G and B and keeps the original alpha
    /// untouched.
    /// </summary>
    public static System.Windows.Media.Color color_modify_brightness_add(System.Windows.Media.Color color_main, float add)
    {
        var r = AddToChannel(add, color_main.R);
        var g = AddToChannel(add, color_main.G);
        var b = AddToChannel(add, color_main.B);
        return System.Windows.Media.Color.FromArgb(color_main.A, r, g, b);
    }

    /// <summary>
    /// Rescales the color so its three channels sum to brig while keeping green and blue in the
    /// same ratio to red. If one channel comes out too large, half of its excess goes to each of
    /// the other two. If more than one channel is too large, it throws instead.
    /// </summary>
    public static System.Windows.Media.Color color_set_brightness(double brig, System.Windows.Media.Color c)
    {
        // Every channel is raised to at least 1, so the divisions by r2 never divide by zero and a
        // zero channel still counts; for example, pure blue (0,0,255) is treated as (1,1,255).
        double b2 = Math.Max(1.0, c.B);
        double g2 = Math.Max(1.0, c.G);
        double r2 = Math.Max(1.0, c.R);
        // Red's share is chosen so that multiplier * (1 + g/r + b/r) equals brig. For example, c =
        // (100,50,50) and brig = 200 give 200 / (1 + 0.5 + 0.5) = 100 for red, and then 50 each
        // for green and blue, which sum to 200.
        double multiplier = (double)(brig / (1.0 + g2 / r2 + b2 / r2));
        // B holds the new green value (scaled from g2) and G the new blue value (scaled from b2);
        // they are placed in the green and blue slots below.
        double B = (double)((g2 * multiplier) / r2);
        double G = (double)((b2 * multiplier) / r2);
        // Each SplitOverflow result is a pair: Item1 is the value used for the channel, and a
        // non-null Item2 marks that value as overflowing and carries the amount handed on to the
        // other channels.
        var RES1 = SplitOverflow(multiplier);
        var RES2 = SplitOverflow(B);
        var RES3 = SplitOverflow(G);
        // Only one overflowing channel can be redistributed, so two or three overflows end in the
        // exception below.
        int overflows = (RES1.Item2 != null ? 1 : 0) + (RES2.Item2 != null ? 1 : 0) + (RES3.Item2 != null ? 1 : 0);
        if (overflows > 1)
            throw new Exception("xè12");

        // Red overflowed: red takes Item1, and half of the overflow amount is added to both green
        // and blue before ClampToByte.
        if (RES1.Item2 != null)
        {
            var R = RES1.Item2.Value;
            double R2 = R * 0.5;
            var G2 = ClampToByte(RES2.Item1 + R2);
            var B2 = ClampToByte(RES3.Item1 + R2);
            return System.Windows.Media.Color.FromArgb(c.A, (byte)RES1.Item1, G2, B2);
        }

        // Green overflowed: green takes Item1, and red and blue each receive half of its overflow
        // amount.
        if (RES2.Item2 != null)
        {
            var R = RES2.Item2.Value;
            double R2 = R * 0.5;
            var G2 = ClampToByte(RES1.Item1 + R2);
            var B2 = ClampToByte(RES3.Item1 + R2);
            return System.Windows.Media.Color.FromArgb(c.A, G2, (byte)RES2.Item1, B2);
        }
        // Blue overflowed: blue takes Item1, and red and green each receive half of its overflow
        // amount.
        if (RES3.Item2 != null)
        {
            var R = RES3.Item2.Value;
            double R2 = R * 0.5;
            var G2 = ClampToByte(RES1.Item1 + R2);
            var B2 = ClampToByte(RES2.Item1 + R2);
            return System.Windows.Media.Color.FromArgb(c.A, G2, B2, (byte)RES3.Item1);
        }

        // No channel overflowed, so each Item1 is cast straight to a byte.
        return System.Windows.Media.Color.FromArgb(c.A,
            (byte)RES1.Item1,
            (byte)RES2.Item1,
            (byte)RES3.Item1);
    }

    /// <summary>
    /// Orders two desat_type values. A null right side sorts below any value. Otherwise the case
    /// tag decides first (Dt_constant before Dt_proportional), and the double payload decides
    /// within a case.
    /// </summary>
    internal static int CompareDesatTypes(desat_type @this, desat_type obj, Microsoft.FSharp.Core.Unit unitVar)
    {
        if (obj == null) return 1;
        int tag = @this.Tag;
        int tag2 = obj.Tag;
        // The tag difference is at most ±1, because Tag is only 0 or 1.
        if (tag != tag2) return tag - tag2;
        double i, j;
        if (@this is desat_type.Dt_constant)
        {
            i = ((desat_type.Dt_constant)@this).item;
            j = ((desat_type.Dt_constant)obj).item;
        }
        else
        {
            i = ((desat_type.Dt_proportional)@this).item;
            j = ((desat_type.Dt_proportional)obj).item;
        }
        if (i < j) return -1;
        if (i > j) return 1;
        // Reached only when the two payloads are unordered, which means at least one of them is
        // NaN; the F# generic comparer then settles the order.
        if (i == j) return 0;
        return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, i, j);
    }

    /// <summary>
    /// Same ordering as CompareDesatTypes, but the NaN fallback uses the supplied comparer. obj and
    /// objTemp are the same argument, one before its cast and one after.
    /// </summary>
    internal static int CompareDesatTypesWithComparer(System.Collections.IComparer comp, desat_type @this, object obj, desat_type objTemp, Microsoft.FSharp.Core.Unit unitVar)
    {
        // Casting a non-null object of any other type to desat_type throws InvalidCastException
        // before any comparison runs.
        if ((desat_type)obj == null) return 1;
        int tag = @this.Tag;
        int tag2 = objTemp.Tag;
        if (tag != tag2) return tag - tag2;
        double m, n;
        if (@this is desat_type.Dt_constant)
        {
            m = ((desat_type.Dt_constant)@this).item;
            n = ((desat_type.Dt_constant)objTemp).item;
        }
        else
        {
            m = ((desat_type.Dt_proportional)@this).item;
            n = ((desat_type.Dt_proportional)objTemp).item;
        }
        if (m < n) return -1;
        if (m > n) return 1;
        if (m == n) return 0;
        return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(comp, m, n);
    }

    /// <summary>
    /// Turns the color into an opaque gray that is the inverse of its channel average; for example,
    /// (10,20,31) averages 20.33, rounds to 20, and gives gray 235.
    /// </summary>
    public static System.Windows.Media.Color desat_invert(System.Windows.Media.Color col)
    {
        double bianco = (col.R + col.G + col.B) / 3.0;
        // Convert.ToByte rounds the average to the nearest whole number, with ties going to the
        // even value; the average of three bytes always fits in 0 to 255.
        byte b = System.Convert.ToByte(bianco);
        byte rrr = (byte)(255 - b);
        return System.Windows.Media.Color.FromRgb(rrr, rrr, rrr);
    }

    /// <summary>
    /// Returns black for colors whose channel average is above 125 and white otherwise, using the
    /// given alpha. An average of exactly 125 still gets white.
    /// </summary>
    public static System.Windows.Media.Color bianco_o_nero_per_contrastare_con_max(System.Windows.Media.Color col, byte alpha)
    {
        double bianco = (col.R + col.G + col.B) / 3.0;
        if (bianco > 125) return System.Windows.Media.Color.FromArgb(alpha, 0, 0, 0);
        else return System.Windows.Media.Color.FromArgb(alpha, 255, 255, 255);
    }

    /// <summary>
    /// Same threshold as bianco_o_nero_per_contrastare_con_max, but it returns dark gray 35 or
    /// light gray 220 instead of pure black or white.
    /// </summary>
    public static System.Windows.Media.Color bianco_o_nero_per_contrastare_con_medio(System.Windows.Media.Color col, byte alpha)
    {
        double bianco = (col.R + col.G + col.B) / 3.0;
        if (bianco > 125) return System.Windows.Media.Color.FromArgb(alpha, 35, 35, 35);
        else return System.Windows.Media.Color.FromArgb(alpha, 220, 220, 220);
    }

    /// <summary>
    /// Moves the channel average 130 steps toward the opposite end and returns that gray. For
    /// example, an average of 200 gives gray 70, and an average of 50 gives gray 180.
    /// </summary>
    public static System.Windows.Media.Color bianco_o_nero_per_contrastare_con_4col(System.Windows.Media.Color col, byte alpha)
    {
        double bianco = (col.R + col.G + col.B) / 3.0;
        double temp;
        // For averages just above 125, subtracting 130 goes negative; the clamp below turns those
        // into 0.
        if (bianco > 125) temp = bianco - 130;
        else temp = bianco + 130;
        byte b;
        // The value is clamped to 0..255 before Convert.ToByte, which would throw on anything
        // outside the byte range.
        if (temp < 0) b = 0;
        else if (temp > 255) b = 255;
        else b = System.Convert.ToByte(temp);
        return System.Windows.Media.Color.FromArgb(alpha, b, b, b);
    }

    /// <summary>
    /// Two-case union: Dt_constant has tag 0 and Dt_proportional has tag 1. The constructors are
    /// internal, so values come only from NewDt_constant and NewDt_proportional.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    public abstract class desat_type : IEquatable<desat_type>, System.Collections.IStructuralEquatable, IComparable<desat_type>, IComparable, System.Collections.IStructuralComparable
    {
        [System.Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Diagnostics.DebuggerTypeProxy(typeof(desat_type.DtConstantDebugView))]
        [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class Dt_constant : desat_type
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal Dt_constant(double item) : base() { this.item = item; }

            /// <summary>
            /// Payload read by equality, hashing and comparison; it is readonly, so a case's value
            /// never changes after construction.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly double item;
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public double Item { [System.Diagnostics.DebuggerNonUserCode] get { return this.item; } }
        }

        [System.Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Diagnostics.DebuggerTypeProxy(typeof(desat_type.DtProportionalDebugView))]
        [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class Dt_proportional : desat_type
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal Dt_proportional(double item) : base() { this.item = item; }

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly double item;
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public double Item { [System.Diagnostics.DebuggerNonUserCode] get { return this.item; } }
        }

        /// <summary>
        /// Debugger proxy that shows only the Item payload of a Dt_constant.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class DtConstantDebugView
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal Dt_constant _obj;
            [System.Diagnostics.DebuggerNonUserCode]
            public DtConstantDebugView(Dt_constant obj) { this._obj = obj; }
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public double Item { [System.Diagnostics.DebuggerNonUserCode] get { return this._obj.item; } }
        }

        /// <summary>
        /// Debugger proxy that shows only the Item payload of a Dt_proportional.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class DtProportionalDebugView
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal Dt_proportional _obj;
            [System.Diagnostics.DebuggerNonUserCode]
            public DtProportionalDebugView(Dt_proportional obj) { this._obj = obj; }
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public double Item { [System.Diagnostics.DebuggerNonUserCode] get { return this._obj.item; } }
        }

        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
        public static desat_type NewDt_constant(double item) { return new desat_type.Dt_constant(item); }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsDt_constant { [System.Diagnostics.DebuggerNonUserCode] get { return this is desat_type.Dt_constant; } }

        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
        public static desat_type NewDt_proportional(double item) { return new desat_type.Dt_proportional(item); }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsDt_proportional { [System.Diagnostics.DebuggerNonUserCode] get { return this is desat_type.Dt_proportional; } }

        [System.Diagnostics.DebuggerNonUserCode]
        internal desat_type() : base() { }
        /// <summary>
        /// The tag is derived from the runtime subclass: any value that is not a Dt_proportional
        /// reports 0.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public int Tag { [System.Diagnostics.DebuggerNonUserCode] get { return this is desat_type.Dt_proportional ? 1 : 0; } }
        /// <summary>
        /// Builds the debugger text with F# structured formatting ("%+0.8A"), printing the case
        /// name and its payload.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        [System.Diagnostics.DebuggerNonUserCode]
        internal object __DebugDisplay() { return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<desat_type, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<desat_type, string>, Microsoft.FSharp.Core.Unit, string, string>("%+0.8A")).Invoke(this); }
        /// <summary>
        /// Uses F# structured printing ("%+A"), so the text shows the case name followed by its
        /// double.
        /// </summary>
        public override string ToString() { return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<desat_type, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<desat_type, string>, Microsoft.FSharp.Core.Unit, string, string, desat_type>("%+A")).Invoke(this); }
        public int CompareTo(desat_type obj) { return CompareDesatTypes(this, obj, null); }
        /// <summary>
        /// Casting a non-desat_type argument throws InvalidCastException; a null argument reaches
        /// CompareDesatTypes and yields 1.
        /// </summary>
        public int CompareTo(object obj) { return CompareTo((desat_type)obj); }
        public int CompareTo(object obj, System.Collections.IComparer comp)
        {
            return CompareDesatTypesWithComparer(comp, this, obj, (desat_type)obj, null);
        }
        /// <summary>
        /// Combines the tag and the payload's hash. For tag 0 the mixing term
        /// (h0&lt;&lt;6)+(h0&gt;&gt;2) is 0; for tag 1 it is 64. Equal payloads in different cases
        /// therefore hash differently.
        /// </summary>
        public int GetHashCode(System.Collections.IEqualityComparer comp)
        {
            int tag = ((this is desat_type.Dt_proportional)) ? 1 : 0;
            int hashAccumulator = 0;
            int h, h0;
            switch (tag)
            {
                case 0:
                    var inst0 = (desat_type.Dt_constant)this;
                    hashAccumulator = 0;
                    h0 = hashAccumulator;
                    h = (int)(-1640531527) + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<double>(comp, inst0.item) + ((h0 << 6) + (h0 >> 2)));
                    return h;
                case 1:
                    var inst1 = (desat_type.Dt_proportional)this;
                    hashAccumulator = 1;
                    h0 = hashAccumulator;
                    h = (int)(-1640531527) + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<double>(comp, inst1.item) + ((h0 << 6) + (h0 >> 2)));
                    return h;
                default:
                    int x;
                    x = 0;
                    return x;
            }
        }
        /// <summary>
        /// Uses the F# generic equality comparer, so the result matches the comparer-based overload
        /// above for the same value.
        /// </summary>
        public sealed override int GetHashCode() { return GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer); }
        /// <summary>
        /// Structural equality: the cases must match, and the payloads are compared with ==. Under
        /// this overload a NaN payload is never equal to another NaN payload.
        /// </summary>
        public bool Equals(object obj, System.Collections.IEqualityComparer comp)
        {
            bool e;
            switch (this)
            {
                case null:
                    e = obj == null;
                    return e;

                default:
                    desat_type that;
                    // Any object that is not a desat_type, including null, makes the result false.
                    that = obj as desat_type;
                    if (that != null)
                    {
                        int tag = ((this is desat_type.Dt_proportional)) ? 1 : 0;
                        int tag2 = ((that is desat_type.Dt_proportional)) ? 1 : 0;
                        if (tag != tag2) { e = false; return e; }
                        {
                            switch (tag)
                            {
                                case 0:
                                    var inst0 = (desat_type.Dt_constant)this;
                                    var inst0_2 = (desat_type.Dt_constant)that;
                                    e = inst0.item == inst0_2.item;
                                    return e;
                                case 1:
                                    var inst1 = (Dt_proportional)this;
                                    var inst1_2 = (Dt_proportional)that;
                                    e = inst1.item == inst1_2.item;
                                    return e;
                                default:
                                    e = true;
                                    return e;
                            }
                        }
                    }
                    else { e = false; return e; }
            }
        }
        /// <summary>
        /// Typed equality: the cases must match and the payloads must be equal. Unlike the
        /// comparer-based overload, two NaN payloads count as equal here.
        /// </summary>
        public bool Equals(desat_type obj)
        {
            bool e;
            switch (this)
            {
                case null:
                    e = obj == null;
                    return e;
                default:
                    if (obj != null)
                    {
                        int tag = ((this is desat_type.Dt_proportional)) ? 1 : 0;
                        int tag2 = ((obj is desat_type.Dt_proportional)) ? 1 : 0;
                        if (tag != tag2) { e = false; return e; }
                        {
                            switch (tag)
                            {
                                case 0:
                                    var inst0 = (desat_type.Dt_constant)this;
                                    var inst0_2 = (desat_type.Dt_constant)obj;
                                    double i, j;
                                    i = inst0.item;
                                    j = inst0_2.item;
                                    // The NaN check lets a value equal itself even when its
                                    // payload is NaN, because == alone is false for NaN.
                                    e = i == j || (double.IsNaN(i) && double.IsNaN(j));
                                    return e;
                                case 1:
                                    var inst1 = (desat_type.Dt_proportional)this;
                                    var inst1_2 = (desat_type.Dt_proportional)obj;
                                    double m, n;
                                    m = inst1.item;
                                    n = inst1_2.item;
                                    e = m == n || (double.IsNaN(m) && double.IsNaN(n));
                                    return e;
                                default:
                                    e = true;
                                    return e;
                            }
                        }
                    }
                    else { e = false; return e; }
            }
        }
        /// <summary>
        /// Routes to the typed Equals, so object equality follows its NaN rule; non-desat_type
        /// arguments and null give false.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            var that = obj as desat_type;
            if (that != null) { return Equals(that); }

            return false;
        }
    }
}
