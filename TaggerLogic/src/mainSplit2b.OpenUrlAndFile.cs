/*
 * These classes are F# function objects that build async workflows for a WPF file panel. A left
 * mouse-down on a tabble either toggles that tabble on the panel, when it is a fast second click
 * on the same element, or starts a drag. Other actions open a URL in the browser, run a stored
 * command line or start a process for a file path. The TryWith wrappers turn any exception into a
 * popup workflow, and the Bind wrappers chain two steps. The last group clears the panel's ct
 * selection and then moves the single highlight to one file item.
 */
using Db;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Web;
using TaggerLibCSharp;
using Microsoft.VisualBasic;
using static Misc;
using static Tabbles_decl;

public static partial class mainSplit2b
{
    internal partial class MouseDownContext : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Compares this click with the previous one, picks one of three workflows, and appends a
        /// final step built from this click's tick count.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Marks the routed mouse event handled, so WPF does not bubble it on to parent
            // elements.
            MouseArgs.Handled = true;
            int tickCount = Environment.TickCount;
            // num is the time in milliseconds since the stored left-click tick. For example, a
            // stored tick of 1000 and a current tick of 1250 give 250.
            int num = tickCount - mainSplit2.g_time_left_mouse_button;
            FSharpOption<UIElement> gLastUIElementDoubleClicked = mainSplit2.gLastUIElementDoubleClicked;
            bool flag;
            if (gLastUIElementDoubleClicked != null)
            {
                // A double click counts only if the element recorded by the previous click equals
                // this tabble's element under F# generic equality. With no recorded element (None,
                // null here), it never counts.
                flag = LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(gLastUIElementDoubleClicked.Value, Tabble.ist_uiel);
            }
            else
            {
                flag = false;
            }
            bool flag2 = flag;
            // Clicks less than 320 ms apart count as one double click, so 250 ms qualifies and 320
            // ms does not.
            bool flag3 = num < 320;
            // The element is recorded on every click, before branching, so the next click is
            // always compared with this one.
            mainSplit2.gLastUIElementDoubleClicked = FSharpOption<UIElement>.Some(Tabble.ist_uiel);
            FSharpAsync<Unit> computation;
            if (flag2 && flag3)
            {
                // On a double click, the action toggles: if the panel's ats already holds a
                // matching tabble it is removed, otherwise it is added.
                if (SeqModule.Exists(new SameTabbleMatcher(Tabble), FilePanel.ats))
                {
                    // Removes just this tabble, passed as a one-element list, from the panel.
                    object item2 = remove_tabbles_from_atb(false, FSharpList<phTabble>.Cons(Tabble.ist_ak, FSharpList<phTabble>.Empty), FilePanel, uid);
                    FSharpFunc<Unit, FSharpAsync<Unit>> fSharpFunc = SucceedAsyncFactory.Instance;
                    computation = AsyncPrimitives.MakeAsync(new BindAsyncStep2((FSharpAsync<Unit>)item2, fSharpFunc));
                }
                else
                {
                    // Converts the stored point from the tabble's element coordinates into
                    // canvas_anim coordinates. The new entry records that point as its file-panel
                    // origin.
                    Point p = Tabble.ist_uiel.TranslatePoint(Misc.StoredPoint, FilePanel.canvas_anim);
                    AkaEntry item3 = new AkaEntry(Tabble.ist_ak, Tabble.ist_wctpti, ListItemOrigin.NewAkpFilePanel(p), Tabble.ist_dat, false);
                    object arg = mainSplit2.aggiungi_tabbles_all_atb_fp_aka(FSharpList<AkaEntry>.Cons(item3, FSharpList<AkaEntry>.Empty), FilePanel, CreateComboSearchFunc.Instance, uid);
                    FSharpFunc<Unit, FSharpAsync<Unit>> fSharpFunc = CompleteAsyncFactory.Instance;
                    computation = AsyncPrimitives.MakeAsync(new BindAsyncWithBinder((FSharpAsync<Unit>)arg, fSharpFunc));
                }
            }
            else
            {
                // Not a double click: the pointer position relative to the panel seeds a drag
                // start, which runs through critSec.
                Point p = ((MouseEventArgs)MouseArgs).GetPosition(FilePanel);
                object arg = critSec(new LeftMouseDragStart(Tabble, p));
                FSharpFunc<Unit, FSharpAsync<Unit>> fSharpFunc = UnitAsyncFactory.Instance;
                computation = AsyncPrimitives.MakeAsync(new ChainAsyncStep((FSharpAsync<Unit>)arg, fSharpFunc));
            }
            // Delay defers building this step until the sequence reaches it, so it runs after
            // whichever branch was chosen. It gets the tick captured at entry, not a later one.
            FSharpAsync<Unit> arg2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new SetLeftMouseTick(tickCount));
            FSharpFunc<Unit, FSharpAsync<Unit>> fSharpFunc2 = new ForwardComputation2(arg2);
            // Runs the chosen branch first, then the tick step.
            return AsyncPrimitives.MakeAsync(new SequenceAsyncPart(computation, fSharpFunc2));
        }
    }

    [Serializable]
    internal class OpenUrlInBrowserAction : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Holds the logical URL. Its luUrl may be null, and Invoke handles that.
        /// </summary>
        public logicalUrl Url;

        [DebuggerNonUserCode]
        internal OpenUrlInBrowserAction(logicalUrl u)
        {
            this.Url = u;
        }

        /// <summary>
        /// Tries the default browser first and uses the fallback helper only when none is found.
        /// All work happens when Invoke is called, and the returned async is empty.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The browser lookup returns an F# option, and None shows up here as null.
            FSharpOption<string> defaultBrowser = CDefaultBrowser.getDefaultBrowser();
            if (defaultBrowser != null)
            {
                // Each double quote becomes %22, so the URL cannot end the quoted argument early.
                // For example, a"b becomes a%22b. A null luUrl stays null and concatenates as an
                // empty string, which gives "" as the argument.
                string url = Url.luUrl == null ? null : Url.luUrl.Replace("\"", "%22");
                // Runs the browser command plus the quoted URL in a focused normal window and does
                // not wait for it to exit.
                Interaction.Shell(defaultBrowser.Value + " \"" + url + "\"", AppWinStyle.NormalFocus);
            }
            else
            {
                // Without a default browser, the raw luUrl goes to openUrlInBrowserSafe unescaped.
                openUrlInBrowserSafe(Url.luUrl);
            }
            // Zero is an async that completes at once with unit, because the side effect has
            // already happened.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Ignores its unit argument and returns the async from noActionA.
    /// </summary>
    [Serializable]
    internal class Win32ErrorPopupHandler : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly Win32ErrorPopupHandler Instance = new Win32ErrorPopupHandler();

        [DebuggerNonUserCode]
        internal Win32ErrorPopupHandler()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit a)
        {
            return noActionA();
        }
    }

    /// <summary>
    /// Used as a TryWith handler. It returns Some for every exception, so no exception is rethrown.
    /// The exception is instead turned into the ShowWin32ErrorPopup workflow, which runs in place
    /// of the failed computation.
    /// </summary>
    [Serializable]
    internal class ExceptionToAsyncFallback : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
    {
        internal static readonly ExceptionToAsyncFallback Instance = new ExceptionToAsyncFallback();

        [DebuggerNonUserCode]
        internal ExceptionToAsyncFallback()
        {
        }

        public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x)
        {
            return FSharpOption<FSharpAsync<Unit>>.Some(ShowWin32ErrorPopup(x));
        }
    }

    /// <summary>
    /// Runs the computation and, if it throws, continues with the Win32 error popup built by
    /// ExceptionToAsyncFallback.
    /// </summary>
    [Serializable]
    internal class TryWithAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerNonUserCode]
        internal TryWithAsync(FSharpAsync<Unit> computation)
        {
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.TryWith(ctxt, computation, ExceptionToAsyncFallback.Instance);
        }
    }

    [Serializable]
    internal class RunCommandLineAction : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Holds the logical item whose lgCommandLine is executed.
        /// </summary>
        public logicalGeneric Generic;

        [DebuggerNonUserCode]
        internal RunCommandLineAction(logicalGeneric g)
        {
            this.Generic = g;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The stored command line runs as given, in a normal window that takes focus. Wait is
            // false, so this call returns without waiting for the launched process to exit.
            Interaction.Shell(Generic.lgCommandLine, AppWinStyle.NormalFocus, false);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Like the other unit handlers, it returns the async from noActionA.
    /// </summary>
    [Serializable]
    internal class Win32FileNotFoundPopupHandler : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly Win32FileNotFoundPopupHandler Instance = new Win32FileNotFoundPopupHandler();

        [DebuggerNonUserCode]
        internal Win32FileNotFoundPopupHandler()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit a)
        {
            return noActionA();
        }
    }

    /// <summary>
    /// Returns the async from noActionA whatever the input.
    /// </summary>
    [Serializable]
    internal class FileNotFoundPopupHandler : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly FileNotFoundPopupHandler Instance = new FileNotFoundPopupHandler();

        [DebuggerNonUserCode]
        internal FileNotFoundPopupHandler()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit a)
        {
            return noActionA();
        }
    }

    /// <summary>
    /// A TryWith handler that maps every exception to Some of the ShowFileErrorPopup workflow.
    /// </summary>
    [Serializable]
    internal class CatchToOptionAsync : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
    {
        internal static readonly CatchToOptionAsync Instance = new CatchToOptionAsync();

        [DebuggerNonUserCode]
        internal CatchToOptionAsync()
        {
        }

        public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x)
        {
            return FSharpOption<FSharpAsync<Unit>>.Some(ShowFileErrorPopup(x));
        }
    }

    /// <summary>
    /// Runs the computation under a catch that replaces any exception with the file error popup
    /// workflow.
    /// </summary>
    [Serializable]
    internal class TryWithCatchAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerNonUserCode]
        internal TryWithCatchAsync(FSharpAsync<Unit> computation)
        {
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.TryWith(ctxt, computation, CatchToOptionAsync.Instance);
        }
    }

    /// <summary>
    /// Completes the activation at once with success. Unit is represented as null in compiled F#.
    /// </summary>
    [Serializable]
    internal class ReturnUnitActivation2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal static readonly ReturnUnitActivation2 Instance = new ReturnUnitActivation2();

        [DebuggerNonUserCode]
        internal ReturnUnitActivation2()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    /// <summary>
    /// Builds an async that returns unit immediately, the same as async.Return ().
    /// </summary>
    [Serializable]
    internal class ReturnUnitAsync2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly ReturnUnitAsync2 Instance = new ReturnUnitAsync2();

        [DebuggerNonUserCode]
        internal ReturnUnitAsync2()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg3)
        {
            return AsyncPrimitives.MakeAsync(ReturnUnitActivation2.Instance);
        }
    }

    /// <summary>
    /// Runs computation, then passes its unit result to binder and continues with the async that
    /// binder returns, all under the same activation context.
    /// </summary>
    [Serializable]
    internal class BindAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Starts a process for a database-format file's path.
    /// </summary>
    [Serializable]
    internal class OpenFileProcessAction : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public fileInDbFormat file0;

        [DebuggerNonUserCode]
        internal OpenFileProcessAction(fileInDbFormat file0)
        {
            this.file0 = file0;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Any exception from Process.Start, for example for a path that does not exist, leaves
            // Invoke and reaches the enclosing async.
            Process.Start(file0.fiPath);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Returns the async from noActionA.
    /// </summary>
    [Serializable]
    internal class Win32ErrorDialogHandler : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly Win32ErrorDialogHandler Instance = new Win32ErrorDialogHandler();

        [DebuggerNonUserCode]
        internal Win32ErrorDialogHandler()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit a)
        {
            return noActionA();
        }
    }

    /// <summary>
    /// Maps every exception to Some of the ShowNativeErrorPopup workflow, so TryWith never
    /// rethrows.
    /// </summary>
    [Serializable]
    internal class CatchToFallbackAsync : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
    {
        internal static readonly CatchToFallbackAsync Instance = new CatchToFallbackAsync();

        [DebuggerNonUserCode]
        internal CatchToFallbackAsync()
        {
        }

        public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x)
        {
            return FSharpOption<FSharpAsync<Unit>>.Some(ShowNativeErrorPopup(x));
        }
    }

    /// <summary>
    /// Wraps the computation so that a failure runs the native error popup instead of faulting the
    /// workflow.
    /// </summary>
    [Serializable]
    internal class TryWithFallbackAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerNonUserCode]
        internal TryWithFallbackAsync(FSharpAsync<Unit> computation)
        {
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.TryWith(ctxt, computation, CatchToFallbackAsync.Instance);
        }
    }

    /// <summary>
    /// Keeps at most one highlighted item per panel by turning off the previous one before setting
    /// the new one.
    /// </summary>
    [Serializable]
    internal class HighlightItemAction : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public i_file_item Item;

        public wnd_file_panel FilePanel;

        [DebuggerNonUserCode]
        internal HighlightItemAction(i_file_item ifi, wnd_file_panel fp)
        {
            this.Item = ifi;
            this.FilePanel = fp;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg6)
        {
            // The first highlight on a panel has no previous item, so the null check skips
            // clearing.
            if (FilePanel.last_highlighted_ifi != null)
            {
                FilePanel.last_highlighted_ifi.ifi_highlighted = false;
            }
            Item.ifi_highlighted = true;
            // Both the item and its ct are stored, so the next call can clear this highlight and
            // callers can read the highlighted ct.
            FilePanel.last_highlighted_ifi = Item;
            FilePanel.last_highlighted_ct = FSharpOption<ctInDbFormat>.Some(Item.ifi_ct);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Chains the selection update and the highlight. It behaves the same as the other Bind
    /// wrappers.
    /// </summary>
    [Serializable]
    internal class SequenceBindAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal SequenceBindAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Clears the ct selection, then highlights one item. The order matters because the highlight
    /// must come after the selection change.
    /// </summary>
    [Serializable]
    internal class SelectAndHighlightAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public i_file_item Item;

        public wnd_file_panel FilePanel;

        [DebuggerNonUserCode]
        internal SelectAndHighlightAsync(i_file_item ifi, wnd_file_panel fp)
        {
            this.Item = ifi;
            this.FilePanel = fp;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg5)
        {
            // Passes an empty list of cts to the select-state setter for the panel's ct items, so
            // no ct is named as selected.
            object arg = Misc.setta_stato_selected_di_tutti_i_ct_item(FSharpList<ctInDbFormat>.Empty, FilePanel);
            FSharpFunc<Unit, FSharpAsync<Unit>> fSharpFunc = new HighlightItemAction(Item, FilePanel);
            // HighlightItemAction runs only after the selection update completes.
            return AsyncPrimitives.MakeAsync(new SequenceBindAsync((FSharpAsync<Unit>)arg, fSharpFunc));
        }
    }

    /// <summary>
    /// Another plain bind: computation first, then binder on its unit result.
    /// </summary>
    [Serializable]
    internal class BindSelectAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindSelectAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal partial class ClearSelectionThenOpen : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// The file item this action works on, paired below with the panel that shows it.
        /// </summary>
        public i_file_item FileItem;

        public wnd_file_panel FilePanel;

        [DebuggerNonUserCode]
        internal ClearSelectionThenOpen(i_file_item ifi, wnd_file_panel fp)
        {
            this.FileItem = ifi;
            this.FilePanel = fp;
        }
    }
}
