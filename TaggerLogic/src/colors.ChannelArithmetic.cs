using System;
using Microsoft.FSharp.Core;

public static partial class colors
{
    /// <summary>
    /// The value bounded to 0..255 and truncated to a byte.
    /// </summary>
    internal static byte ClampToByte(double v)
    {
        if (double.IsNaN(v) || v <= 0.0)
        {
            return 0;
        }
        if (v >= 255.0)
        {
            return 255;
        }
        return (byte)v;
    }

    /// <summary>
    /// A channel scaled by the factor, bounded to 0..255.
    /// </summary>
    internal static byte MultiplyChannel(float multiplier, byte channel)
    {
        return ClampToByte((double)channel * multiplier);
    }

    /// <summary>
    /// A channel shifted by the amount, bounded to 0..255.
    /// </summary>
    internal static byte AddToChannel(float add, byte channel)
    {
        return ClampToByte((double)channel + add);
    }

    /// <summary>
    /// A channel value above 255 splits into 255 and the excess (Some); a value within range comes
    /// back as it is, with None.
    /// </summary>
    internal static Tuple<double, FSharpOption<double>> SplitOverflow(double v)
    {
        if (v > 255.0)
        {
            return Tuple.Create(255.0, FSharpOption<double>.Some(v - 255.0));
        }
        return Tuple.Create(v, (FSharpOption<double>)null);
    }
}
