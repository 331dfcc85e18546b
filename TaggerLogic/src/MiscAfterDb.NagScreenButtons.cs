/*
 * Builds the event handlers and asynchronous steps behind the wndNagScr nag window: its close, buy
 * and register buttons, and the workflow that titles, stamps and shows the window. Button handlers
 * are function objects that hold the window and, for registration, a shared FSharpRef<bool> flag.
 * Separate adder and remover objects attach or detach a RoutedEventHandler on a Button's Click,
 * and factory objects turn a curried F# callback into such a handler. The display path starts at
 * DelayedNagWorkflow, which delays DisplayNagWorkflow and sends any exception to
 * HandleAsyncException. DisplayNagWorkflow binds disp() ahead of NagDisplayAsync, while
 * NagTitleAsync sets the title, runs critSec over LastShownStamper and then shows the window
 * modally.
 */
using DocumentFormat.OpenXml;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Linq;
using Microsoft.FSharp.Quotations;
using Microsoft.FSharp.Reflection;
using System;
using System.Data.Linq;
using System.Data.Linq.SqlClient;
using System.Diagnostics;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Threading;
using TaggerLibCSharp;
using PdfiumViewer;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Presentation;
using DocumentFormat.OpenXml.Office2013.PowerPoint;
using System.CodeDom.Compiler;
using ResSource = TaggerLibCSharp.Resource1;

public static partial class MiscAfterDb
{
    /// <summary>
    /// Converts a curried F# callback (sender first, then event args) into a WPF RoutedEventHandler
    /// bound to a new CallbackRelay's Invoke, so each call yields a fresh delegate around the given
    /// callback.
    /// </summary>
    [Serializable]
    internal sealed class CallbackHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        [DebuggerNonUserCode]
        internal CallbackHandlerFactory()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc< object, FSharpFunc< RoutedEventArgs, Unit> > callback)
        {
            return new RoutedEventHandler(new MiscAfterDb.CallbackRelay(callback).Invoke);
        }

        /// <summary>
        /// The factory holds no state, so this one shared instance serves every caller.
        /// </summary>
        internal static readonly MiscAfterDb.CallbackHandlerFactory Instance = new MiscAfterDb.CallbackHandlerFactory();
    }

    /// <summary>
    /// Click handler that closes the nag window it was built with; the sender and event arguments
    /// are ignored.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilerGenerated]
    internal sealed class WindowCloser
    {
        public wndNagScr Window;

        public WindowCloser(wndNagScr window)
        {
            this.Window = window;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            ((System.Windows.Window)this.Window).Close();
        }
    }

    /// <summary>
    /// Subscribes the given delegate to the stored Button's Click event; ClickRemoveHandler undoes
    /// it and needs an equal delegate for the removal to match.
    /// </summary>
    [Serializable]
    internal sealed class ClickAddHandler : FSharpFunc<RoutedEventHandler, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Button eventTarget;

        [DebuggerNonUserCode]
        internal ClickAddHandler(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke (RoutedEventHandler eventDelegate)
        {
            ((System.Windows.Controls.Primitives.ButtonBase)this.eventTarget).Click += eventDelegate;
            // F# represents unit as null, so returning null is the unit result.
            return (Unit)null;
        }
    }

    /// <summary>
    /// Reverse of ClickAddHandler: detaches the delegate from the stored Button's Click.
    /// </summary>
    [Serializable]
    internal sealed class ClickRemoveHandler : FSharpFunc<RoutedEventHandler, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Button eventTarget;

        [DebuggerNonUserCode]
        internal ClickRemoveHandler(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            ((System.Windows.Controls.Primitives.ButtonBase)this.eventTarget).Click -= eventDelegate;
            return (Unit)null;
        }
    }

    /// <summary>
    /// Holds a curried F# callback and exposes a method with the RoutedEventHandler signature, so
    /// the callback can be wrapped in that delegate.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilerGenerated]
    internal sealed class CallbackInvoker
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public CallbackInvoker(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
        {
            // InvokeFast passes both arguments in one call when the callback is an optimized
            // two-argument closure, and otherwise applies them one at a time; the unit result is
            // discarded.
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Same shape as CallbackHandlerFactory, but it wraps the callback through CallbackInvoker,
    /// whose Invoke forwards sender and args straight to the F# function.
    /// </summary>
    [Serializable]
    internal sealed class CallbackInvokerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        [DebuggerNonUserCode]
        internal CallbackInvokerFactory()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new MiscAfterDb.CallbackInvoker(callback).Invoke);
        }

        internal static readonly MiscAfterDb.CallbackInvokerFactory Instance = new MiscAfterDb.CallbackInvokerFactory();
    }

    /// <summary>
    /// Click handler for the buy button: picks a purchase page by product form, opens it in the
    /// browser, then closes the nag window.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilerGenerated]
    internal sealed class BuyButtonHandler
    {
        public wndNagScr Window;

        public BuyButtonHandler(wndNagScr window)
        {
            this.Window = window;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            string buyUrl;
            // IsPfSytador selects which of the two purchase pages is used; when it is false the
            // first address is taken.
            if (!Tabbles_decl.gProdForm.IsPfSytador)
            {
                buyUrl = "http://shop.example/buy/";
            }
            else
            {
                buyUrl = "http://store.example/buy-product/";
            }

            string url = buyUrl;
            // The browser call returns an optional exception; once it returns, the window is
            // closed whether or not that option holds one.
            FSharpOption<Exception> openError = Tabbles_decl.openUrlInBrowserSafe(url);
            ((System.Windows.Window)this.Window).Close();
        }
    }

    /// <summary>
    /// Attaches a delegate to the buy Button's Click; BuyClickRemover detaches it, and both must
    /// receive equal delegates for the removal to match.
    /// </summary>
    [Serializable]
    internal sealed class BuyClickAdder : FSharpFunc<RoutedEventHandler, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Button eventTarget;

        [DebuggerNonUserCode]
        internal BuyClickAdder(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            ((System.Windows.Controls.Primitives.ButtonBase)this.eventTarget).Click += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Detaches the delegate from the stored Button's Click, undoing BuyClickAdder.
    /// </summary>
    [Serializable]
    internal sealed class BuyClickRemover : FSharpFunc<RoutedEventHandler, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Button eventTarget;

        [DebuggerNonUserCode]
        internal BuyClickRemover(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            ((System.Windows.Controls.Primitives.ButtonBase)this.eventTarget).Click -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Adapts a curried F# callback to the RoutedEventHandler signature for the buy button, in the
    /// same way as CallbackInvoker.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilerGenerated]
    internal sealed class BuyInvoker
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public BuyInvoker(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Produces a fresh RoutedEventHandler around a new BuyInvoker for each callback; its shared
    /// Instance has no state.
    /// </summary>
    [Serializable]
    internal sealed class BuyInvokerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        [DebuggerNonUserCode]
        internal BuyInvokerFactory()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new MiscAfterDb.BuyInvoker(callback).Invoke);
        }

        internal static readonly MiscAfterDb.BuyInvokerFactory Instance = new MiscAfterDb.BuyInvokerFactory();
    }

    /// <summary>
    /// Unit-taking function that sets the shared canClose flag to true and then closes the window.
    /// </summary>
    [Serializable]
    internal sealed class CloseAllowingHandler : FSharpFunc<Unit, Unit>
    {
        public wndNagScr Window;

        /// <summary>
        /// Reference cell shared with the RegisterCloseHandler that created this object; writing
        /// contents here is visible to every holder of the same cell.
        /// </summary>
        public FSharpRef<bool> canClose;

        [DebuggerNonUserCode]
        internal CloseAllowingHandler (wndNagScr window, FSharpRef<bool> canClose)
        {
            this.Window = window;
            this.canClose = canClose;
        }

        public override Unit Invoke(Unit unitVar0)
        {
            // The flag is set first so that it is already true if anything consults it while Close
            // runs.
            canClose.contents = true;
            ((System.Windows.Window)this.Window).Close();
            return null;
        }
    }

    /// <summary>
    /// Click handler for the register button: closes the nag window, then opens the registration
    /// window and hands it a CloseAllowingHandler over the same window and flag.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilerGenerated]
    internal sealed class RegisterCloseHandler
    {
        public wndNagScr Window;

        public FSharpRef<bool> canClose;

        public RegisterCloseHandler(wndNagScr window, FSharpRef<bool> canClose)
        {
            this.Window = window;
            this.canClose = canClose;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            ((System.Windows.Window)this.Window).Close();
            // The window passed along is the one just closed; when the callback is invoked it sets
            // canClose and calls Close on that window again.
            MiscAfterDb.ui_show_register_wnd_no_registry(new MiscAfterDb.CloseAllowingHandler(this.Window, this.canClose));
        }
    }

    /// <summary>
    /// Records the current local time in gLastShownNag as Some, marking when a nag was last shown.
    /// </summary>
    [Serializable]
    internal sealed class LastShownStamper : FSharpFunc<Unit, Unit>
    {
        [DebuggerNonUserCode]
        internal LastShownStamper()
        {
        }

        public override Unit Invoke(Unit unitVar0)
        {
            gLastShownNag = FSharpOption<DateTime>.Some(DateTime.Now);
            return null;
        }

        internal static readonly MiscAfterDb.LastShownStamper Instance = new MiscAfterDb.LastShownStamper();
    }

    /// <summary>
    /// Async binder that shows the nag window modally. ShowDialog blocks until the window closes,
    /// and only then is the empty Zero computation returned, so the surrounding workflow finishes
    /// after the dialog is dismissed.
    /// </summary>
    [Serializable]
    internal sealed class ShowDialogAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wndNagScr Window;

        [DebuggerNonUserCode]
        internal ShowDialogAsync(wndNagScr window)
        {
            this.Window = window;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg3)
        {
            ((System.Windows.Window)this.Window).ShowDialog();
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Async body that runs computation and then passes its unit result to binder, continuing with
    /// the async that binder returns.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindContext : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindContext(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, this.binder);
        }
    }

    /// <summary>
    /// Sets the window title from nagTitle, then returns an async that runs critSec over
    /// LastShownStamper and afterwards ShowDialogAsync.
    /// </summary>
    [Serializable]
    internal sealed class NagTitleAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public nagTitle nagTitle;

        public wndNagScr Window;

        [DebuggerNonUserCode]
        internal NagTitleAsync(nagTitle nagTitle, wndNagScr window)
        {
            this.nagTitle = nagTitle;
            this.Window = window;
        }

        public override FSharpAsync<Unit> Invoke (Unit unitVar)
        {
            TaggerLibCSharp.wndNagScr window = this.Window;
            string title;
            // A nagTitle with Tag 1 gets the reminder text and every other tag gets the license
            // violation text; both go through Tabbles_decl.sd.
            if (this.nagTitle.Tag == 1)
            {
                title = Tabbles_decl.sd(ResSource.reminder);
            }
            else
            {
                title = Tabbles_decl.sd(ResSource.licenseViolation);
            }

            window.title = title;
            // This is only built here and does not run until the returned async starts; it is
            // bound ahead of the dialog, so the stamp happens before the window is shown.
            FSharpAsync<Unit> stampNag = Tabbles_decl.critSec <Unit> (MiscAfterDb.LastShownStamper.Instance);
            FSharpFunc<Unit, FSharpAsync<Unit>> showDialog = new MiscAfterDb.ShowDialogAsync(Window);
            return AsyncPrimitives.MakeAsync<Unit>(new MiscAfterDb.AsyncBindContext(stampNag, showDialog));
        }
    }

    /// <summary>
    /// Binder that ignores its unit argument and returns the computation it was created with, so a
    /// fixed async can be sequenced after another.
    /// </summary>
    [Serializable]
    internal sealed class ReturnComputation3 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal ReturnComputation3(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return this.computation2;
        }
    }

    /// <summary>
    /// Async body that runs computation1 and then the async produced by part2, following the same
    /// pattern as AsyncBindContext.
    /// </summary>
    [Serializable]
    internal sealed class BindComputation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal BindComputation(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, this.part2);
        }
    }

    [Serializable]
    internal sealed partial class NagDisplayAsync<TParent> : FSharpFunc<Unit, FSharpAsync<Unit>> where TParent : System.Windows.Window
    {
        /// <summary>
        /// These fields capture the arguments handed on from DisplayNagWorkflow, so the display
        /// step sees the same title kind, button mode, optional parent and text.
        /// </summary>
        public nagTitle nagTitle;

        public showHideBtnBuyAndEnterSerial showHideBtnBuyAndEnterSerial;

        public FSharpOption<TParent> parent;

        public string text;

        [DebuggerNonUserCode]
        internal NagDisplayAsync(nagTitle nagTitle, showHideBtnBuyAndEnterSerial showHideBtnBuyAndEnterSerial, FSharpOption <TParent> parent, string text)
        {
            this.nagTitle = nagTitle;
            this.showHideBtnBuyAndEnterSerial = showHideBtnBuyAndEnterSerial;
            this.parent = parent;
            this.text = text;
        }
    }

    /// <summary>
    /// Async body used by DisplayNagWorkflow: it runs the disp() computation first and then the
    /// display function bound to it.
    /// </summary>
    [Serializable]
    internal sealed class BindAsyncDisplay : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindAsyncDisplay(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, this.binder);
        }
    }

    /// <summary>
    /// Carries the nag parameters into the step that builds a two-part workflow: disp() first, then
    /// NagDisplayAsync with the same parameters.
    /// </summary>
    [Serializable]
    internal sealed class DisplayNagWorkflow<TParent> : FSharpFunc<Unit, FSharpAsync<Unit>> where TParent : System.Windows.Window
    {
        public nagTitle nagTitle;

        public showHideBtnBuyAndEnterSerial showHideBtnBuyAndEnterSerial;

        public FSharpOption<TParent> parent;

        public string text;

        [DebuggerNonUserCode]
        internal DisplayNagWorkflow(nagTitle nagTitle, showHideBtnBuyAndEnterSerial showHideBtnBuyAndEnterSerial, FSharpOption<TParent> parent, string text)
        {
            this.nagTitle = nagTitle;
            this.showHideBtnBuyAndEnterSerial = showHideBtnBuyAndEnterSerial;
            this.parent = parent;
            this.text = text;
        }

        public override FSharpAsync<Unit> Invoke (Unit unitVar)
        {
            // disp() is called when Invoke runs, and under Delay that is when the workflow starts,
            // not when DelayedNagWorkflow is invoked.
            FSharpAsync<Unit> dispatch = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<Unit>> display = new MiscAfterDb.NagDisplayAsync<TParent> (nagTitle, showHideBtnBuyAndEnterSerial, parent, text);
            return AsyncPrimitives.MakeAsync<Unit> (new MiscAfterDb.BindAsyncDisplay (dispatch, display));
        }
    }

    /// <summary>
    /// Exception filter for TryWith that returns Some for every exception, so each one counts as
    /// handled and is replaced by the async from HandleAsyncException.
    /// </summary>
    [Serializable]
    internal sealed class SwallowToAsyncOption : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
    {
        [DebuggerNonUserCode]
        internal SwallowToAsyncOption()
        {
        }

        public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x)
        {
            return FSharpOption<FSharpAsync<Unit>>.Some(MiscAfterDb.HandleAsyncException(x));
        }

        internal static readonly MiscAfterDb.SwallowToAsyncOption Instance = new MiscAfterDb.SwallowToAsyncOption();
    }

    /// <summary>
    /// Async body that runs computation under TryWith with SwallowToAsyncOption, so a failure
    /// inside it continues with HandleAsyncException's async instead of propagating to the caller.
    /// </summary>
    [Serializable]
    internal sealed class TryWithNagAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerNonUserCode]
        internal TryWithNagAsync(FSharpAsync<Unit> computation)
        {
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.TryWith<Unit>(ctxt, this.computation, MiscAfterDb.SwallowToAsyncOption.Instance);
        }
    }

    /// <summary>
    /// Entry point of the nag display chain: it wraps DisplayNagWorkflow in Delay and then in the
    /// exception guard.
    /// </summary>
    [Serializable]
    internal sealed class DelayedNagWorkflow<TParent> : FSharpFunc<Unit, FSharpAsync<Unit>> where TParent : System.Windows.Window
    {
        public nagTitle nagTitle;

        public showHideBtnBuyAndEnterSerial showHideBtnBuyAndEnterSerial;

        public FSharpOption<TParent> parent;

        public string text;

        [DebuggerNonUserCode]
        internal DelayedNagWorkflow(nagTitle nagTitle, showHideBtnBuyAndEnterSerial showHideBtnBuyAndEnterSerial, FSharpOption<TParent> parent, string text)
        {
            this.nagTitle = nagTitle;
            this.showHideBtnBuyAndEnterSerial = showHideBtnBuyAndEnterSerial;
            this.parent = parent;
            this.text = text;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Delay defers DisplayNagWorkflow.Invoke, including its disp() call, until the async
            // runs, so exceptions raised while building the workflow are also caught by the
            // TryWith below.
            FSharpAsync<Unit> workflow = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay <Unit> (new MiscAfterDb.DisplayNagWorkflow<TParent>(nagTitle, showHideBtnBuyAndEnterSerial, parent, text));
            return AsyncPrimitives.MakeAsync <Unit> (new MiscAfterDb.TryWithNagAsync(workflow));
        }
    }
}
