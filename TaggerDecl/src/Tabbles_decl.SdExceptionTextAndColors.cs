/*
 * Turns exceptions into multi-level diagnostic text, fills product placeholders in strings, and
 * supplies small helpers used elsewhere: null defaults, an ordering for fileInDbFormat, hashing
 * and equality for the resultAddTagsToPdf union, and WPF gradient animations and colour blending.
 * Exception text flows from stringOfException into create_message_of_exception, which walks the
 * inner-exception chain and hands each stack trace to formatStackTrace. Stack traces saved earlier
 * in gStacktraceOfExc are preferred when present. The expression-bodied properties read
 * App.SharedState on every access, so the product form, accent colour and animation duration
 * follow whatever that shared state holds at call time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class Tabbles_decl
{
    /// <summary>
    /// Lookup from an exception object to text saved for it earlier; create_message_of_exception
    /// prefixes that text to the live StackTrace when the exception is a key here.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    public static Dictionary<Exception, string> gStacktraceOfExc => App.SharedState.ExceptionMessages;

    /// <summary>
    /// Product form that decides which product name and contact strings sd substitutes. It is
    /// re-read from shared state on every get, so sd always uses the current value.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    public static prodForm gProdForm => App.SharedState.DefaultProductForm;

    [CompilationMapping(SourceConstructFlags.Value)]
    public static bool gIsConfid => App.SharedState.IsNotTabblesProduct;

    /// <summary>
    /// Fills four placeholders in s with values chosen by gProdForm: PfTabbles gets one set, and
    /// every other form gets the alternative set. Replacing {PRODUCT} first does not disturb
    /// {PRODUCTURL} or {PRODUCT_EMAIL_ACTIVATION}, because those tokens never contain the exact
    /// text {PRODUCT} with its closing brace. Text with no placeholders comes back unchanged. A
    /// null s throws on the first Replace.
    /// </summary>
    public static string sd(string s)
    {
        string x1;
        if (gProdForm is prodForm.PfTabbles) x1 = "Tabbles";
        else x1 = "Confidential";

        var product = x1;

        string x2;
        if (gProdForm is prodForm.PfTabbles) x2 = "bugs@tagapp.example";
        else x2 = "bugs@secureapp.example";

        var bugsUrl = x2;

        string x3;
        if (gProdForm is prodForm.PfTabbles) x3 = "www.tagapp.example";
        else x3 = "www.securetech.example";

        var productUrl = x3;

        string x4;
        if (gProdForm is prodForm.PfTabbles) x4 = "info@tagapp.example";
        else x4 = "info@securetech.example";

        var productEmailActivation = x4;

        // string.Replace swaps every occurrence, so a placeholder repeated in s is filled each
        // time it appears.
        string ret = s.Replace("{PRODUCT}", product);

        ret = ret.Replace("{BUGSURL}", bugsUrl);

        ret = ret.Replace("{PRODUCTURL}", productUrl);

        ret = ret.Replace("{PRODUCT_EMAIL_ACTIVATION}", productEmailActivation);

        return ret;
    }

    /// <summary>
    /// Wraps body and finalize in a TryFinallyAsync inside Delay, so nothing is built or started
    /// until the returned async is actually run.
    /// </summary>
    [CompilationArgumentCounts(new[] { 1, 1 })]
    public static FSharpAsync<T> tryFinally2<T>(FSharpAsync<Unit> finalize, FSharpAsync<T> body) =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<T>(
            new TryFinallyAsync<T>(finalize, body));

    /// <summary>
    /// Unwraps a nullable value type, falling back to valueIfNull. For example, ifNull1(0, null)
    /// gives 0 and ifNull1(0, 7) gives 7.
    /// </summary>
    [CompilationArgumentCounts(new[] { 1, 1 })]
    public static T ifNull1<T>(T valueIfNull, Nullable<T> nullable) where T : struct
    {
        if (nullable.HasValue)
        {
            return nullable.Value;
        }
        return valueIfNull;
    }

    /// <summary>
    /// Reference-type version of ifNull1: it returns nullable itself unless it is null, in which
    /// case it returns valueIfNull.
    /// </summary>
    [CompilationArgumentCounts(new[] { 1, 1 })]
    public static T ifNull2<T>(T valueIfNull, T nullable) where T : class
    {
        if (nullable == null)
        {
            return valueIfNull;
        }
        return nullable;
    }

    /// <summary>
    /// Splits stackt on Environment.NewLine, lets IndentedLinesSequence turn each line into text
    /// built with nl, and concatenates the results from an empty start. Every failure is turned
    /// into text, so callers always receive a string. A null stackt makes Split throw
    /// NullReferenceException, which yields an empty string.
    /// </summary>
    internal static string formatStackTrace(string nl, string stackt)
    {
        string ret;
        try
        {
            string[] lines = stackt.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            // The sequence is materialised into an F# list before folding, so all lines are
            // produced before concatenation begins.
            ret = ListModule.Fold<string, string>(
                new StringConcatFunc(),
                "",
                SeqModule.ToList<string>((IEnumerable<string>)new IndentedLinesSequence(nl, lines, null, 0, null)));
        }
        catch (NullReferenceException)
        {
            ret = "";
        }
        catch (FileNotFoundException fnf)
        {
            ret = "formatStackTrace-failed-file-not-found: " + fnf.FileName;
        }
        catch (Exception err)
        {
            ret = "formatStackTrace-error" + err.GetType().ToString();
        }
        return ret;
    }

    /// <summary>
    /// Walks ex and then each InnerException in turn. Each pass appends one block, headed by "Level
    /// n", to the text built so far. Starting from stringOfException with msg "" and level 0, an
    /// exception with one inner exception gives a Level 0 block followed by a Level 1 block. A null
    /// ex returns msg unchanged. Each step that can fail has its own catch, so one bad property
    /// yields an error string instead of stopping the whole report.
    /// </summary>
    [CompilationArgumentCounts(new[] { 1, 1, 1 })]
    public static string create_message_of_exception(Exception ex, string msg, int level)
    {
        while (ex != null)
        {
            string hres;
            try
            {
                // Marshal.GetHRForException maps the exception to an HRESULT integer; any failure
                // here is recorded as text in hres.
                int hresH = Marshal.GetHRForException(ex);
                hres = "" + hresH.ToString();
            }
            catch (FileNotFoundException fnf)
            {
                hres = "hres-failed-file-not-found: " + fnf.FileName;
            }
            catch (Exception err)
            {
                hres = "hres error: " + err.GetType().ToString();
            }

            // A doubled newline separates each field in the report.
            var nl = Environment.NewLine + Environment.NewLine;

            string sqlDetail;
            // Only SqlException adds number, state and line number. The other branches store a
            // type note that is concatenated straight before "Message = ".
            if (ex is SqlException)
            {
                SqlException sqlEx = (SqlException)ex;
                sqlDetail = "sql exception. Number = " + sqlEx.Number.ToString() + ", state = " + sqlEx.State.ToString() + nl + " - LineNumber = " + sqlEx.LineNumber.ToString() + nl;
            }
            else
            {
                if (ex is FileNotFoundException)
                {
                    FileNotFoundException fnfEx = (FileNotFoundException)ex;
                    sqlDetail = "sqlDetail-failed-file-not-found: " + fnfEx.FileName;
                }
                else if (ex is SocketException)
                {
                    SocketException socketEx = (SocketException)ex;
                    sqlDetail = "Detail-socket-exception: error code: " + socketEx.ErrorCode.ToString();
                }
                else
                {
                    sqlDetail = "sqlDetailError: " + ex.GetType().ToString();
                }
            }

            string message;
            try
            {
                string stacktrace;
                // A saved trace is shown first, followed by the live StackTrace. A null live trace
                // becomes an empty string so the concatenation still succeeds.
                if (gStacktraceOfExc.ContainsKey(ex))
                {
                    stacktrace = "stacktrace recovered: " + gStacktraceOfExc[ex] + "---------stracktrace-in-ex: " + (ex.StackTrace ?? "");
                }
                else
                {
                    string st2;
                    try
                    {
                        // Reading StackTrace is guarded separately, so if it throws, the report
                        // carries the error type and message in its place.
                        st2 = ex.StackTrace;

                        if (st2 == null)
                        {
                            st2 = "";
                        }
                    }
                    catch (Exception err)
                    {
                        try
                        {
                            st2 = "stacktrace cannot be obtained! crashed: " + err.GetType().ToString() + " --- " + err.Message;
                        }
                        catch (Exception err2)
                        {
                            st2 = "stacktrace-error-2: " + err2.GetType().ToString();
                        }
                    }
                    stacktrace = st2;
                }

                // The new block is appended to the accumulated msg, so the final text keeps every
                // level in outer-to-inner order.
                message = msg + nl + "                    -------------------- Level " + level.ToString(CultureInfo.InvariantCulture) + " -------------" + nl + "                    Exception type = " + ex.GetType().ToString() + nl + "                    hresult = " + hres + nl + "                    " + sqlDetail + "Message = " + ex.Message + nl + "                    StackTrace = " + nl + formatStackTrace(nl, stacktrace);
            }
            catch (FileNotFoundException fnf)
            {
                message = "msg-failed-file-not-found: " + fnf.FileName;
            }
            catch (Exception err)
            {
                message = "msg-error: " + err.GetType().ToString();
            }
            // If building this level's text threw, message holds only the short error string, and
            // that replaces everything gathered from the earlier levels.
            msg = message;
            ex = ex.InnerException;
            level = level + 1;
        }

        return msg;
    }

    /// <summary>
    /// Entry point for turning an exception into report text. It starts at level 0 with an empty
    /// prefix and converts any failure into a fixed error string, so the method itself returns text
    /// even when formatting breaks.
    /// </summary>
    public static string stringOfException(Exception e)
    {
        string x;
        try
        {
            x = create_message_of_exception(e, "", 0);
        }
        catch (FileNotFoundException fnf)
        {
            x = "string-of-exception-failed-file-not-found: " + fnf.FileName;
        }
        catch (Exception err)
        {
            string st;
            try
            {
                // Even reading the caught exception's type is guarded, falling back to a constant
                // string.
                st = "string-of-exception-failed: " + err.GetType().ToString();
            }
            catch (Exception)
            {
                st = "string-of-exception-failed-2";
            }

            x = st;
        }

        return x;
    }

    /// <summary>
    /// Sorts by path, then machineName, then organization, then isDir. Each compare returns as soon
    /// as a field differs, so later fields only break ties.
    /// </summary>
    internal static int compareFileInDbFormat(fileInDbFormat @this, fileInDbFormat obj, Unit unitVar)
    {
        if (obj != null)
        {
            // The order goes ordinal path, then machineName, then organization, then isDir with
            // false before true. Ordinal comparison keeps the order independent of culture. A null
            // obj always sorts after this one.
            int num = string.CompareOrdinal(@this.path, obj.path);
            if (num < 0)
            {
                return num;
            }
            else if (num > 0)
            {
                return num;
            }
            else
            {
                // This is reached only when the paths are ordinally equal.
                int num2 = string.CompareOrdinal(@this.machineName, obj.machineName);
                if (num2 < 0)
                {
                    return num2;
                }
                else if (num2 > 0)
                {
                    return num2;
                }
                else
                {
                    int organization = @this.organization;
                    int organization2 = obj.organization;
                    // This is an explicit three-way compare rather than subtraction, so large
                    // organization values cannot overflow the result.
                    int num3 = organization < organization2 ? -1 : (organization > organization2 ? 1 : 0);
                    if (num3 < 0)
                    {
                        return num3;
                    }
                    else if (num3 > 0)
                    {
                        return num3;
                    }
                    else
                    {
                        bool isDir = @this.isDir;
                        bool isDir2 = obj.isDir;
                        // With equal earlier fields, a file (isDir false) sorts before a
                        // directory, and two entries with the same isDir compare as 0.
                        if (!isDir && isDir2)
                        {
                            return -1;
                        }
                        else
                        {
                            return (isDir && !isDir2) ? 1 : 0;
                        }
                    }
                }
            }
        }
        else
        {
            return 1;
        }
    }

    /// <summary>
    /// Applies the same field order as compareFileInDbFormat. It checks only obj for null, but
    /// reads every field from objTemp, which the caller supplies as the typed form of obj.
    /// </summary>
    internal static int compareFileInDbFormatObject(fileInDbFormat @this, object obj, fileInDbFormat objTemp, Unit unitVar)
    {
        if (obj != null)
        {
            int num = string.CompareOrdinal(@this.path, objTemp.path);
            if (num < 0)
            {
                return num;
            }
            else if (num > 0)
            {
                return num;
            }
            else
            {
                int num2 = string.CompareOrdinal(@this.machineName, objTemp.machineName);
                if (num2 < 0)
                {
                    return num2;
                }
                else if (num2 > 0)
                {
                    return num2;
                }
                else
                {
                    int organization = @this.organization;
                    int organization2 = objTemp.organization;
                    int num3 = organization < organization2 ? -1 : (organization > organization2 ? 1 : 0);
                    if (num3 < 0)
                    {
                        return num3;
                    }
                    else if (num3 > 0)
                    {
                        return num3;
                    }
                    else
                    {
                        bool isDir = @this.isDir;
                        bool isDir2 = objTemp.isDir;
                        if (!isDir && isDir2)
                        {
                            return -1;
                        }
                        else
                        {
                            return (isDir && !isDir2) ? 1 : 0;
                        }
                    }
                }
            }
        }
        else
        {
            // A null obj makes this instance sort after it.
            return 1;
        }
    }

    /// <summary>
    /// Duration of the mouse-over gradient animations, read from the shared RetryDelay value on
    /// every access.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    public static TimeSpan durata_anim_mouse_over => App.SharedState.RetryDelay;

    /// <summary>
    /// Averages two colours channel by channel with equal weight and always gives an opaque result.
    /// Convert.ToByte rounds halves to even: averaging 255 and 0 gives 127.5, which becomes 128,
    /// and 1 and 2 give 1.5, which becomes 2. The mean of two bytes never exceeds 255, so the
    /// conversion cannot overflow.
    /// </summary>
    [CompilationArgumentCounts(new[] { 1, 1 })]
    public static Color fondi_colori(Color c0, Color c1)
    {
        return Color.FromRgb(
            Convert.ToByte(Convert.ToDouble(c0.R) * 0.5 + 0.5 * Convert.ToDouble(c1.R)),
            Convert.ToByte(Convert.ToDouble(c0.G) * 0.5 + 0.5 * Convert.ToDouble(c1.G)),
            Convert.ToByte(Convert.ToDouble(c0.B) * 0.5 + 0.5 * Convert.ToDouble(c1.B)));
    }

    /// <summary>
    /// Accent colour from shared state, read again on every access.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    public static Color mouse_over_color => App.SharedState.AccentColor;

    /// <summary>
    /// Animates every gradient stop of grad towards a colour chosen per stop by
    /// stopToMouseOverColor, using the shared mouse-over duration.
    /// </summary>
    public static void tabble2_ring_mouse_enter(RadialGradientBrush grad)
    {
        GradientStopCollection gradientStops = grad.GradientStops;
        // Each stop is paired with a colour from stopToMouseOverColor before the animation starts.
        // Seq.map is lazy, so stopToMouseOverColor runs while animateStopToColor iterates.
        var gradientStops2 = SeqModule.Map<GradientStop, Tuple<GradientStop, Color>>(
            new stopToMouseOverColor(),
            ((IEnumerable<GradientStop>)gradientStops));

        // A single Duration value is shared by all the per-stop animations, so every stop finishes
        // together.
        Duration dur = new Duration(durata_anim_mouse_over);

        SeqModule.Iterate<Tuple<GradientStop, Color>>(new animateStopToColor(dur), gradientStops2);
    }


    /// <summary>
    /// Runs the same ColorAnimation, with only its Duration set, through animateStop for every stop
    /// of grad.
    /// </summary>
    public static void tabble2_ring_mouse_leave(RadialGradientBrush grad)
    {
        GradientStopCollection gradientStops = grad.GradientStops;

        var da = new ColorAnimation();
        da.Duration = new Duration(durata_anim_mouse_over);

        SeqModule.Iterate<GradientStop>(new animateStop(da), ((IEnumerable<GradientStop>)gradientStops));
    }

    /// <summary>
    /// Hashes each union case starting from its tag number, mixing in the case's fields in order.
    /// The mix step is constant + (field + (h &lt;&lt; 6) + (h &gt;&gt; 2)), and a null string
    /// counts as 0. For example, RatOk with a null path gives -1640531527 + 0 = -1640531527.
    /// RatFailFileDoesNotExistAnymore with a null path adds 1 &lt;&lt; 6 = 64, giving -1640531463.
    /// Tags not listed here hash to the tag number itself.
    /// </summary>
    internal static int hashResultAddTagsToPdf(IEqualityComparer comp, resultAddTagsToPdf @this, Unit unitVar)
    {
        int hashCode = 0;
        switch (@this.Tag)
        {
            case 0:
                resultAddTagsToPdf.RatOk aRatOk = (resultAddTagsToPdf.RatOk)@this;
                hashCode = 0;
                string aTemp = aRatOk._path;
                int temp;
                if (aTemp != null)
                    temp = aTemp.GetHashCode();
                else
                    temp = 0;
                hashCode = -1640531527 + (temp + ((hashCode << 6) + (hashCode >> 2)));
                return hashCode;
            case 1:
                resultAddTagsToPdf.RatFailFileDoesNotExistAnymore bRatFailFileDoesNotExistAnymore = (resultAddTagsToPdf.RatFailFileDoesNotExistAnymore)@this;
                hashCode = 1;
                string bTemp = bRatFailFileDoesNotExistAnymore._path;
                int temp2;
                if (bTemp != null)
                    temp2 = bTemp.GetHashCode();
                else
                    temp2 = 0;
                hashCode = -1640531527 + (temp2 + ((hashCode << 6) + (hashCode >> 2)));
                return hashCode;
            case 2:
                resultAddTagsToPdf.RatFailPassword cRatFailPassword = (resultAddTagsToPdf.RatFailPassword)@this;
                hashCode = 2;
                string cTemp = cRatFailPassword._path;
                int temp3;
                if (cTemp != null)
                    temp3 = cTemp.GetHashCode();
                else
                    temp3 = 0;
                hashCode = -1640531527 + (temp3 + ((hashCode << 6) + (hashCode >> 2)));
                return hashCode;
            case 3:
                resultAddTagsToPdf.RatFailDocumentOpenInAnotherApplication dRatFailDocumentOpenInAnotherApplication = (resultAddTagsToPdf.RatFailDocumentOpenInAnotherApplication)@this;
                hashCode = 3;
                string dTemp = dRatFailDocumentOpenInAnotherApplication._path;
                int temp4;
                if (dTemp != null)
                    temp4 = dTemp.GetHashCode();
                else
                    temp4 = 0;
                hashCode = -1640531527 + (temp4 + ((hashCode << 6) + (hashCode >> 2)));
                return hashCode;
            case 5:
                resultAddTagsToPdf.RatFailVersionTooNew fRatFailVersionTooNew = (resultAddTagsToPdf.RatFailVersionTooNew)@this;
                hashCode = 5;
                // RatFailVersionTooNew is mixed twice, first with _ver and then with _path, so
                // both fields affect the hash.
                hashCode = -1640531527 + (fRatFailVersionTooNew._ver + ((hashCode << 6) + (hashCode >> 2)));
                string fTemp = fRatFailVersionTooNew._path;
                int temp5;
                if (fTemp != null)
                    temp5 = fTemp.GetHashCode();
                else
                    temp5 = 0;
                hashCode = -1640531527 + (temp5 + ((hashCode << 6) + (hashCode >> 2)));
                return hashCode;
            case 7:
                resultAddTagsToPdf.RatFailDocumentiInvalid gRatFailDocumentiInvalid = (resultAddTagsToPdf.RatFailDocumentiInvalid)@this;
                hashCode = 7;
                string gTemp = gRatFailDocumentiInvalid._path;
                int temp6;
                if (gTemp != null)
                    temp6 = gTemp.GetHashCode();
                else
                    temp6 = 0;
                hashCode = -1640531527 + (temp6 + ((hashCode << 6) + (hashCode >> 2)));
                return hashCode;
            case 9:
                resultAddTagsToPdf.RatFailPackageInvalidProbablyJustCreatedAndStillSizeZero hRatFailPackageInvalidProbablyJustCreatedAndStillSizeZero = (resultAddTagsToPdf.RatFailPackageInvalidProbablyJustCreatedAndStillSizeZero)@this;
                hashCode = 9;
                string hTemp = hRatFailPackageInvalidProbablyJustCreatedAndStillSizeZero._message;
                int temp7;
                if (hTemp != null)
                    temp7 = hTemp.GetHashCode();
                else
                    temp7 = 0;
                hashCode = -1640531527 + (temp7 + ((hashCode << 6) + (hashCode >> 2)));
                return hashCode;
            case 10:
                resultAddTagsToPdf.RatOtherUnknownError eRatOtherUnknownError = (resultAddTagsToPdf.RatOtherUnknownError)@this;
                hashCode = 10;
                // The exception payload is hashed through comp rather than by calling its own
                // GetHashCode directly.
                hashCode = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Exception>(comp, eRatOtherUnknownError.item) + ((hashCode << 6) + (hashCode >> 2)));
                return hashCode;
            default:
                return @this._tag;
        }
    }

    /// <summary>
    /// Compares field by field for the case named by this object's tag, casting obj to that same
    /// case. Strings use ordinal ==, so two null paths are equal. Tags not listed count as equal,
    /// which matches their hash being just the tag.
    /// </summary>
    internal static bool equalsResultAddTagsToPdfWithComparer(resultAddTagsToPdf @this, resultAddTagsToPdf obj, IEqualityComparer comp, Unit unitVar)
    {
        switch (@this.Tag)
        {
            case 0:
                resultAddTagsToPdf.RatOk aRatOk = (resultAddTagsToPdf.RatOk)@this;
                resultAddTagsToPdf.RatOk cRatOk = (resultAddTagsToPdf.RatOk)obj;
                return aRatOk._path == cRatOk._path;
            case 1:
                resultAddTagsToPdf.RatFailFileDoesNotExistAnymore bRatFailFileDoesNotExistAnymore = (resultAddTagsToPdf.RatFailFileDoesNotExistAnymore)@this;
                resultAddTagsToPdf.RatFailFileDoesNotExistAnymore dRatFailFileDoesNotExistAnymore = (resultAddTagsToPdf.RatFailFileDoesNotExistAnymore)obj;
                return bRatFailFileDoesNotExistAnymore._path == dRatFailFileDoesNotExistAnymore._path;
            case 2:
                resultAddTagsToPdf.RatFailPassword eRatFailPassword = (resultAddTagsToPdf.RatFailPassword)@this;
                resultAddTagsToPdf.RatFailPassword fRatFailPassword = (resultAddTagsToPdf.RatFailPassword)obj;
                return eRatFailPassword._path == fRatFailPassword._path;
            case 3:
                resultAddTagsToPdf.RatFailDocumentOpenInAnotherApplication gRatFailDocumentOpenInAnotherApplication = (resultAddTagsToPdf.RatFailDocumentOpenInAnotherApplication)@this;
                resultAddTagsToPdf.RatFailDocumentOpenInAnotherApplication hRatFailDocumentOpenInAnotherApplication = (resultAddTagsToPdf.RatFailDocumentOpenInAnotherApplication)obj;
                return gRatFailDocumentOpenInAnotherApplication._path == hRatFailDocumentOpenInAnotherApplication._path;
            case 5:
                resultAddTagsToPdf.RatFailVersionTooNew iRatFailVersionTooNew = (resultAddTagsToPdf.RatFailVersionTooNew)@this;
                resultAddTagsToPdf.RatFailVersionTooNew jRatFailVersionTooNew = (resultAddTagsToPdf.RatFailVersionTooNew)obj;
                // Both the path and the version must match; the path is checked first.
                if (iRatFailVersionTooNew._path == jRatFailVersionTooNew._path)
                {
                    return iRatFailVersionTooNew._ver == jRatFailVersionTooNew._ver;
                }
                else
                {
                    return false;
                }
            case 7:
                resultAddTagsToPdf.RatFailDocumentiInvalid kRatFailDocumentiInvalid = (resultAddTagsToPdf.RatFailDocumentiInvalid)@this;
                resultAddTagsToPdf.RatFailDocumentiInvalid lRatFailDocumentiInvalid = (resultAddTagsToPdf.RatFailDocumentiInvalid)obj;
                return kRatFailDocumentiInvalid._path == lRatFailDocumentiInvalid._path;
            case 9:
                resultAddTagsToPdf.RatFailPackageInvalidProbablyJustCreatedAndStillSizeZero mRatFailPackageInvalidProbablyJustCreatedAndStillSizeZero = (resultAddTagsToPdf.RatFailPackageInvalidProbablyJustCreatedAndStillSizeZero)@this;
                resultAddTagsToPdf.RatFailPackageInvalidProbablyJustCreatedAndStillSizeZero nRatFailPackageInvalidProbablyJustCreatedAndStillSizeZero = (resultAddTagsToPdf.RatFailPackageInvalidProbablyJustCreatedAndStillSizeZero)obj;
                return mRatFailPackageInvalidProbablyJustCreatedAndStillSizeZero._message == nRatFailPackageInvalidProbablyJustCreatedAndStillSizeZero._message;
            case 10:
                resultAddTagsToPdf.RatOtherUnknownError oRatOtherUnknownError = (resultAddTagsToPdf.RatOtherUnknownError)@this;
                resultAddTagsToPdf.RatOtherUnknownError pRatOtherUnknownError = (resultAddTagsToPdf.RatOtherUnknownError)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Exception>(comp, oRatOtherUnknownError.item, pRatOtherUnknownError.item);
            default:
                return true;
        }
    }

    /// <summary>
    /// Same case-by-case comparison as equalsResultAddTagsToPdfWithComparer. Here, though, the
    /// exception payload is compared with the ER intrinsic and no supplied comparer.
    /// </summary>
    internal static bool equalsResultAddTagsToPdf(resultAddTagsToPdf @this, resultAddTagsToPdf obj, Unit unitVar)
    {
        switch (@this.Tag)
        {
            case 0:
                resultAddTagsToPdf.RatOk aRatOk = (resultAddTagsToPdf.RatOk)@this;
                resultAddTagsToPdf.RatOk cRatOk = (resultAddTagsToPdf.RatOk)obj;
                return aRatOk._path == cRatOk._path;
            case 1:
                resultAddTagsToPdf.RatFailFileDoesNotExistAnymore bRatFailFileDoesNotExistAnymore = (resultAddTagsToPdf.RatFailFileDoesNotExistAnymore)@this;
                resultAddTagsToPdf.RatFailFileDoesNotExistAnymore dRatFailFileDoesNotExistAnymore = (resultAddTagsToPdf.RatFailFileDoesNotExistAnymore)obj;
                return bRatFailFileDoesNotExistAnymore._path == dRatFailFileDoesNotExistAnymore._path;
            case 2:
                resultAddTagsToPdf.RatFailPassword eRatFailPassword = (resultAddTagsToPdf.RatFailPassword)@this;
                resultAddTagsToPdf.RatFailPassword fRatFailPassword = (resultAddTagsToPdf.RatFailPassword)obj;
                return eRatFailPassword._path == fRatFailPassword._path;
            case 3:
                resultAddTagsToPdf.RatFailDocumentOpenInAnotherApplication gRatFailDocumentOpenInAnotherApplication = (resultAddTagsToPdf.RatFailDocumentOpenInAnotherApplication)@this;
                resultAddTagsToPdf.RatFailDocumentOpenInAnotherApplication hRatFailDocumentOpenInAnotherApplication = (resultAddTagsToPdf.RatFailDocumentOpenInAnotherApplication)obj;
                return gRatFailDocumentOpenInAnotherApplication._path == hRatFailDocumentOpenInAnotherApplication._path;
            case 5:
                resultAddTagsToPdf.RatFailVersionTooNew iRatFailVersionTooNew = (resultAddTagsToPdf.RatFailVersionTooNew)@this;
                resultAddTagsToPdf.RatFailVersionTooNew jRatFailVersionTooNew = (resultAddTagsToPdf.RatFailVersionTooNew)obj;
                if (iRatFailVersionTooNew._path == jRatFailVersionTooNew._path)
                {
                    return iRatFailVersionTooNew._ver == jRatFailVersionTooNew._ver;
                }
                else
                {
                    return false;
                }
            case 7:
                resultAddTagsToPdf.RatFailDocumentiInvalid kRatFailDocumentiInvalid = (resultAddTagsToPdf.RatFailDocumentiInvalid)@this;
                resultAddTagsToPdf.RatFailDocumentiInvalid lRatFailDocumentiInvalid = (resultAddTagsToPdf.RatFailDocumentiInvalid)obj;
                return kRatFailDocumentiInvalid._path == lRatFailDocumentiInvalid._path;
            case 9:
                resultAddTagsToPdf.RatFailPackageInvalidProbablyJustCreatedAndStillSizeZero mRatFailPackageInvalidProbablyJustCreatedAndStillSizeZero = (resultAddTagsToPdf.RatFailPackageInvalidProbablyJustCreatedAndStillSizeZero)@this;
                resultAddTagsToPdf.RatFailPackageInvalidProbablyJustCreatedAndStillSizeZero nRatFailPackageInvalidProbablyJustCreatedAndStillSizeZero = (resultAddTagsToPdf.RatFailPackageInvalidProbablyJustCreatedAndStillSizeZero)obj;
                return mRatFailPackageInvalidProbablyJustCreatedAndStillSizeZero._message == nRatFailPackageInvalidProbablyJustCreatedAndStillSizeZero._message;
            case 10:
                resultAddTagsToPdf.RatOtherUnknownError oRatOtherUnknownError = (resultAddTagsToPdf.RatOtherUnknownError)@this;
                resultAddTagsToPdf.RatOtherUnknownError pRatOtherUnknownError = (resultAddTagsToPdf.RatOtherUnknownError)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Exception>(oRatOtherUnknownError.item, pRatOtherUnknownError.item);
            default:
                return true;
        }
    }

    /// <summary>
    /// Copies a non-generic IEnumerable into an F# list of objects. The whole sequence is
    /// enumerated immediately, so later changes to the source are not reflected.
    /// </summary>
    public static FSharpList<object> listOfIenum(IEnumerable il)
    {
        return SeqModule.ToList<object>((IEnumerable<object>)new SequenceStateMachine(il, null, 0, null));
    }

    /// <summary>
    /// Builds a color from the channels of c, passing G and B straight through. The alpha argument
    /// is always Some, so the result never carries a missing alpha.
    /// </summary>
    public static color colorOrWindowsColor(Color c)
    {
        byte a = c.R;

        byte r = c.A;
        FSharpOption<byte> alpha1;
        alpha1 = FSharpOption<byte>.Some(r);

        return new color(a, c.G, c.B, alpha1);
    }
}
