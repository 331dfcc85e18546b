/*
 * Holds shared static layout state: a platform-specific double newline, an optional last-updated
 * time that starts as None, and a revision counter that starts at zero.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core.CompilerServices;

namespace App.Layout
{
    internal static class TextLayout
    {
        internal static readonly string DoubleNewLine;

        internal static FSharpOption<DateTime> LastUpdated;

        internal static int Revision;

        static TextLayout()
        {
            // On Windows this is "\r\n\r\n"; on Unix-like systems it is "\n\n".
            DoubleNewLine = Environment.NewLine + Environment.NewLine;
            LastUpdated = null;
        }
    }
}
