/*
 * Holds types that walk a byte list, byte arrays and an integer range as lazy sequences, plus
 * small string and predicate functions and a static class of process-wide shared values. Each
 * sequence class tracks its progress in a State field: 0 before the first item, 1 just after its
 * enumerator is obtained, 2 after an item has been yielded, and 3 once finished or closed.
 * GenerateNext advances that state and returns 1 with the item in current, or 0 at the end. Close
 * disposes whatever enumerator is open. GetFreshEnumerator hands out a new instance at state 0, so
 * every enumeration starts over on the same source. SharedState's fields are filled in the order
 * written when the class is first touched, and eleven of its seventeen fields are readonly after
 * that.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;

public static partial class Tabbles_decl
{
    internal sealed partial class ByteValueSequenceA : GeneratedSequenceBase<int>
    {
        public FSharpList<byte> inPosizDispari;
        public IEnumerator<byte> @enum;
        public int State;
        public int current;

        public ByteValueSequenceA(FSharpList<byte> inPosizDispari, IEnumerator<byte> @enum, int pc, int current)
        {
            this.inPosizDispari = inPosizDispari;
            this.@enum = @enum;
            this.State = pc;
            this.current = current;
        }

        public override int GenerateNext(ref IEnumerable<int> next) => seqNext(inPosizDispari, ref @enum, ref State, ref current, Convert.ToInt32);

        public override void Close() => seqClose(ref @enum, ref State, ref current);

        /// <summary>
        /// True only in states 1 and 2, when an enumerator may still be open and Close has work to
        /// do.
        /// </summary>
        public override bool CheckClose => State != 0 && State != 3;

        public override int LastGenerated => current;

        [DebuggerNonUserCode]
        public override IEnumerator<int> GetFreshEnumerator()
        {
            // A new instance at state 0 with no enumerator, so each caller gets an independent
            // pass over inPosizDispari.
            return new Tabbles_decl.ByteValueSequenceA(this.inPosizDispari, null, 0, 0);
        }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ByteSequence : GeneratedSequenceBase<int>
    {
        /// <summary>
        /// The array being enumerated; it is never changed here, so every fresh enumerator sees the
        /// same bytes.
        /// </summary>
        public byte[] pari;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IEnumerator<byte> @enum;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int State;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int current;

        public ByteSequence(byte[] pari, IEnumerator<byte> @enum, int pc, int current)
        {
            this.pari = pari;
            this.@enum = @enum;
            this.State = pc;
            this.current = current;
        }

        public override int GenerateNext(ref IEnumerable<int> next)
        {
            // State 3 means finished: report the end again without touching the enumerator that
            // was already disposed.
            if (this.State == 3)
            {
                this.current = 0;
                return 0;
            }
            if (this.State != 1)
            {
                // Only state 0 reaches here without an enumerator; state 2 reuses the one obtained
                // on an earlier call.
                if (this.State != 2)
                {
                    this.@enum = ((IEnumerable<byte>) this.pari).GetEnumerator();
                    this.State = 1;
                }
                // Each byte is widened to int, e.g. byte 200 yields 200; returning 1 tells the
                // caller that current holds a new item.
                if (this.@enum.MoveNext())
                {
                    byte b = this.@enum.Current;
                    this.State = 2;
                    this.current = Convert.ToInt32(b);
                    return 1;
                }
            }
            // End reached: the enumerator is disposed and dropped and current is reset, so later
            // calls take the state-3 branch.
            this.State = 3;
            LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<byte>>(this.@enum);
            this.@enum = null;
            this.State = 3;
            this.current = 0;
            return 0;
        }

        public override void Close()
        {
            Exception exception = null;
            // State is set to 3 before Dispose runs, so even a Dispose that throws ends the loop
            // after one pass.
            while (this.State != 3)
            {
                try
                {
                    // State 0 has no enumerator yet, so only states 1 and 2 need disposal.
                    if (this.State != 0)
                    {
                        this.State = 3;
                        LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<byte>>(this.@enum);
                    }
                    this.State = 3;
                    this.current = 0;
                }
                catch (Exception exception2)
                {
                    // A throw of a non-Exception object arrives wrapped; the inner object is
                    // unwrapped so the rethrow shows the original failure.
                    exception = exception2 is RuntimeWrappedException ? (Exception) ((RuntimeWrappedException) exception2).WrappedException : exception2;
                }
            }
            if (exception != null)
            {
                // The failure is rethrown only after State is 3, so the instance counts as closed
                // either way.
                throw exception;
            }
        }

        public override bool CheckClose
        {
            get
            {
                return this.State != 0 && this.State != 3;
            }
        }

        public override int LastGenerated
        {
            [DebuggerNonUserCode]
            get
            {
                return this.current;
            }
        }

        [DebuggerNonUserCode]
        public override IEnumerator<int> GetFreshEnumerator()
        {
            // Shares only pari with this instance; the enumerator and current start empty.
            return new Tabbles_decl.ByteSequence(this.pari, null, 0, 0);
        }
    }

    [Serializable]
    internal sealed class StringAppender1 : OptimizedClosures.FSharpFunc<string, string, string>
    {
        [DebuggerNonUserCode]
        internal StringAppender1()
        {
        }

        /// <summary>
        /// Plain concatenation; C# treats a null side as empty, so ("ab", null) gives "ab".
        /// </summary>
        public override string Invoke(string a, string b)
        {
            return (a + b);
        }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ByteStringSequence : GeneratedSequenceBase<string>
    {
        /// <summary>
        /// Bytes that are rendered one at a time as decimal text.
        /// </summary>
        public byte[] outputArr;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IEnumerator<byte> @enum;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int State;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public string current;

        public ByteStringSequence(byte[] outputArr, IEnumerator<byte> @enum, int pc, string current)
        {
            this.outputArr = outputArr;
            this.@enum = @enum;
            this.State = pc;
            this.current = current;
        }

        public override int GenerateNext(ref IEnumerable<string> next)
        {
            if (this.State == 3)
            {
                this.current = null;
                return 0;
            }
            if (this.State != 1)
            {
                if (this.State != 2)
                {
                    this.@enum = ((IEnumerable<byte>) this.outputArr).GetEnumerator();
                    this.State = 1;
                }
                if (this.@enum.MoveNext())
                {
                    byte num = this.@enum.Current;
                    this.State = 2;
                    // Digits only, with no padding or leading zeros: 7 becomes "7" and 255 becomes
                    // "255".
                    this.current = num.ToString();
                    return 1;
                }
            }
            this.State = 3;
            LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<byte>>(this.@enum);
            this.@enum = null;
            this.State = 3;
            // After the end, current is null rather than an empty string.
            this.current = null;
            return 0;
        }

        public override void Close()
        {
            Exception exception = null;
            while (this.State != 3)
            {
                try
                {
                    if (this.State != 0)
                    {
                        this.State = 3;
                        LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<byte>>(this.@enum);
                    }
                    this.State = 3;
                    this.current = null;
                }
                catch (Exception exception2)
                {
                    exception = exception2 is RuntimeWrappedException ? (Exception) ((RuntimeWrappedException) exception2).WrappedException : exception2;
                }
            }
            if (exception != null)
            {
                throw exception;
            }
        }

        public override bool CheckClose
        {
            get
            {
                return this.State != 0 && this.State != 3;
            }
        }

        public override string LastGenerated
        {
            [DebuggerNonUserCode]
            get
            {
                return this.current;
            }
        }

        [DebuggerNonUserCode]
        public override IEnumerator<string> GetFreshEnumerator()
        {
            return new Tabbles_decl.ByteStringSequence(this.outputArr, null, 0, null);
        }
    }

    [Serializable]
    internal sealed class StringAppender2 : OptimizedClosures.FSharpFunc<string, string, string>
    {
        [DebuggerNonUserCode]
        internal StringAppender2()
        {
        }

        /// <summary>
        /// Same concatenation as StringAppender1: ("", "x") gives "x".
        /// </summary>
        public override string Invoke(string a, string b)
        {
            return (a + b);
        }
    }

    [Serializable]
    internal sealed class StringAppender3 : OptimizedClosures.FSharpFunc<string, string, string>
    {
        [DebuggerNonUserCode]
        internal StringAppender3()
        {
        }

        /// <summary>
        /// Same concatenation again; argument order matters, so ("a", "b") gives "ab" and ("b",
        /// "a") gives "ba".
        /// </summary>
        public override string Invoke(string a, string b)
        {
            return (a + b);
        }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class SerialSuffixSequence : GeneratedSequenceBase<string>
    {
        /// <summary>
        /// Text passed, together with each index from the range, to serialGenerateSuffix2.
        /// </summary>
        public string body;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IEnumerator<int> @enum;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int State;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public string current;

        public SerialSuffixSequence(string body, IEnumerator<int> @enum, int pc, string current)
        {
            this.body = body;
            this.@enum = @enum;
            this.State = pc;
            this.current = current;
        }

        public override int GenerateNext(ref IEnumerable<string> next)
        {
            if (this.State == 3)
            {
                this.current = null;
                return 0;
            }
            if (this.State != 1)
            {
                if (this.State != 2)
                {
                    // RangeInt32(0, 1, 9) counts from 0 up to 9 inclusive in steps of 1, so the
                    // sequence has ten items.
                    this.@enum = Operators.OperatorIntrinsics.RangeInt32(0, 1, 9).GetEnumerator();
                    this.State = 1;
                }
                if (this.@enum.MoveNext())
                {
                    int suffix = this.@enum.Current;
                    this.State = 2;
                    // The item for index i is serialGenerateSuffix2(body, i); with i running from
                    // 0 to 9, the caller gets one result per index in ascending order.
                    this.current = Tabbles_decl.serialGenerateSuffix2(this.body, suffix);
                    return 1;
                }
            }
            this.State = 3;
            LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(this.@enum);
            this.@enum = null;
            this.State = 3;
            this.current = null;
            return 0;
        }

        public override void Close()
        {
            Exception exception = null;
            while (this.State != 3)
            {
                try
                {
                    if (this.State != 0)
                    {
                        this.State = 3;
                        // Disposes the range enumerator, not body; body stays available for
                        // GetFreshEnumerator.
                        LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(this.@enum);
                    }
                    this.State = 3;
                    this.current = null;
                }
                catch (Exception exception2)
                {
                    exception = exception2 is RuntimeWrappedException ? (Exception) ((RuntimeWrappedException) exception2).WrappedException : exception2;
                }
            }
            if (exception != null)
            {
                throw exception;
            }
        }

        public override bool CheckClose
        {
            get
            {
                return this.State != 0 && this.State != 3;
            }
        }

        public override string LastGenerated
        {
            [DebuggerNonUserCode]
            get
            {
                return this.current;
            }
        }

        [DebuggerNonUserCode]
        public override IEnumerator<string> GetFreshEnumerator()
        {
            // Restarts from index 0 with the same body.
            return new Tabbles_decl.SerialSuffixSequence(this.body, null, 0, null);
        }
    }

    [Serializable]
    internal sealed class SerialEqualsPredicate : FSharpFunc<string, bool>
    {
        /// <summary>
        /// The value every candidate is compared against; it is set once by the constructor.
        /// </summary>
        public string Serial;

        [DebuggerNonUserCode]
        internal SerialEqualsPredicate(string ser)
        {
            this.Serial = ser;
        }

        public override bool Invoke(string h)
        {
            // string.Equals compares ordinally and case-sensitively: "ab" against "AB" is false,
            // and two nulls compare equal.
            return string.Equals(h, this.Serial);
        }
    }

    [Serializable]
    internal sealed class SerialParseFunc : OptimizedClosures.FSharpFunc<string, Tabbles_decl.tabbles_version_you_have_bought_partial, string, string, Tabbles_decl.serial_parse_result>
    {
        [DebuggerNonUserCode]
        internal SerialParseFunc()
        {
        }

        public override Tabbles_decl.serial_parse_result Invoke(string rest, Tabbles_decl.tabbles_version_you_have_bought_partial version_bought, string ser_minus_prefix, string serial_version)
        {
            // Forwards the four arguments unchanged and in the same order to sp4, with string as
            // its type argument, so this closure adds no logic of its own.
            return Tabbles_decl.sp4<string>(rest, version_bought, ser_minus_prefix, serial_version);
        }
    }
}

namespace App
{
    /// <summary>
    /// Static values read across threads; the static constructor assigns them once, before any
    /// member is first used.
    /// </summary>
    internal static class SharedState
    {
        /// <summary>
        /// Keyed by Exception objects, which compare by reference, so two exceptions with the same
        /// message are separate entries.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly Dictionary<Exception, string> ExceptionMessages;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly Tabbles_decl.prodForm DefaultProductForm;

        /// <summary>
        /// Readonly, so it keeps the result computed from gProdForm at first access.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly bool IsNotTabblesProduct;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly TimeSpan RetryDelay;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly System.Windows.Media.Color AccentColor;

        /// <summary>
        /// Holds no value until other code assigns it; as an option, null here means "none" rather
        /// than zero.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static FSharpOption<int> PendingCount;

        /// <summary>
        /// A concurrent map, so threads can add or update entries without taking a lock.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly ConcurrentDictionary<Thread, bool> ThreadFlags;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static SynchronizationContext SyncContext;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static DateTime StartTime;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static string CurrentSerial;

        /// <summary>
        /// The field never changes, but the cell inside it can be reassigned; it starts out holding
        /// None.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly FSharpRef<FSharpOption<FSharpFunc<string, Unit>>> LogWriter;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly FSharpAsync<Unit> DelayedTask;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static FSharpOption<Tabbles_decl.tabblesMode> ActiveMode;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly FSharpList<string> KnownSerials;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly FSharpList<string> BoughtSerials;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly DateTimeFormatInfo InvariantDateFormat;

        /// <summary>
        /// Left at the default 0, since the static constructor does not assign it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static int Attempts;

        static SharedState()
        {
            ExceptionMessages = new Dictionary<Exception, string>();
            // Case PfConfid with argument 1; it does not depend on gProdForm.
            DefaultProductForm = Tabbles_decl.prodForm.NewPfConfid(1);
            // True for every form of gProdForm except the PfTabbles case.
            IsNotTabblesProduct = !(Tabbles_decl.gProdForm is Tabbles_decl.prodForm.PfTabbles);
            // 0.112 seconds, that is 112 milliseconds.
            RetryDelay = TimeSpan.FromSeconds(0.11200000000000000);
            // Opaque colour with red 255, green 100 and blue 0.
            AccentColor = System.Windows.Media.Color.FromRgb((byte) 0xff, (byte) 100, 0);
            PendingCount = null;
            ThreadFlags = new ConcurrentDictionary<Thread, bool>();
            SyncContext = null;
            // Local clock time of the first access to SharedState, which need not be when the
            // process started.
            StartTime = DateTime.Now;
            CurrentSerial = null;
            LogWriter = new FSharpRef<FSharpOption<FSharpFunc<string, Unit>>>(null);
            // Delay wraps AsyncDelayFactory so its body runs each time DelayedTask is started, not
            // here.
            DelayedTask = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new Tabbles_decl.AsyncDelayFactory());
            ActiveMode = null;
            // Six fixed entries, kept in the order written, because each Cons prepends to the list
            // built inside it.
            KnownSerials = FSharpList<string>.Cons("SERIAL_PLACEHOLDER_1", FSharpList<string>.Cons("SERIAL_PLACEHOLDER_2", FSharpList<string>.Cons("SERIAL_PLACEHOLDER_3", FSharpList<string>.Cons("SERIAL_PLACEHOLDER_4", FSharpList<string>.Cons("SERIAL_PLACEHOLDER_5", FSharpList<string>.Cons("SERIAL_PLACEHOLDER_6", FSharpList<string>.Empty))))));
            // A single fixed entry.
            BoughtSerials = FSharpList<string>.Cons("SERIAL_PLACEHOLDER_7", FSharpList<string>.Empty);
            // Culture-independent formatting, so dates print and parse the same under any machine
            // locale.
            InvariantDateFormat = DateTimeFormatInfo.InvariantInfo;
        }
    }
}
