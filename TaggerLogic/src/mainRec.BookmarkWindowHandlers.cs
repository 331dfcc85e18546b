/*
 * Event wiring and handlers for the bookmark-creation window, written as F# function objects so
 * F#-style event code can attach them to WPF controls. Each adder/remover pair captures one
 * control and subscribes or unsubscribes a delegate on one of its events. Each handler factory
 * turns a curried F# callback (sender first, then args) into a WPF delegate through a small
 * wrapper that stores the callback. The concrete handlers hold the window, and for tabble creation
 * also the user data. They select the name on mouse capture, paste clipboard text into the URL
 * box, open a fixed link in the browser, or start tabble creation as an async workflow. The async
 * classes chain that creation workflow with a follow-up computation that completes at once with
 * unit.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Shell;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Text;
using Newtonsoft.Json;
using PdfiumViewer;
using static global::Misc;

public static partial class mainRec
  { 



    
#pragma warning disable 618
#pragma warning disable 612
    



    /// <summary>
    /// F# function that subscribes the given delegate to the captured TextBox's GotMouseCapture
    /// event; the TextBox is fixed at construction and the delegate arrives at each Invoke.
    /// </summary>
    [Serializable]
    internal sealed class TextBoxGotMouseCaptureAdder :  FSharpFunc<MouseEventHandler, Unit>
      { [DebuggerBrowsable(DebuggerBrowsableState.Never)] public TextBox eventTarget;
        [DebuggerNonUserCode()] internal TextBoxGotMouseCaptureAdder(TextBox eventTarget)
          : base()
          { this.eventTarget = eventTarget;
          }
        public override Unit Invoke(MouseEventHandler eventDelegate)
          {
            this.eventTarget.GotMouseCapture += eventDelegate;
          // F# represents unit as null, so returning null is the unit result the FSharpFunc
          // signature requires.
          return (Unit)null;
          }
       }

    /// <summary>
    /// Counterpart of the adder above; -= only detaches a delegate equal to one previously added,
    /// so callers must pass the same delegate instance they subscribed.
    /// </summary>
    [Serializable]
    internal sealed class TextBoxGotMouseCaptureRemover :  FSharpFunc<MouseEventHandler, Unit>
      { [DebuggerBrowsable(DebuggerBrowsableState.Never)] public TextBox eventTarget;
        [DebuggerNonUserCode()] internal TextBoxGotMouseCaptureRemover(TextBox eventTarget)
          : base()
          { this.eventTarget = eventTarget;
          }
        public override Unit Invoke(MouseEventHandler eventDelegate)
          {
            this.eventTarget.GotMouseCapture -= eventDelegate;
          return (Unit)null;
          }
       }

    /// <summary>
    /// Stores a curried F# callback so that this object's Invoke method can be the target of a
    /// MouseEventHandler delegate.
    /// </summary>
    [Serializable]
    internal sealed class MouseEventCallbackWrapper
      {
        public FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseEventArgs, Unit>> callback;
        public MouseEventCallbackWrapper(FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseEventArgs, Unit>> callback)
          : base()
          { this.callback = callback;
          }
        /// <summary>
        /// InvokeFast applies sender and args in one call, using the callback's two-argument form
        /// when it has one instead of applying the arguments one at a time.
        /// </summary>
        internal void Invoke(object delegateArg0, System.Windows.Input.MouseEventArgs delegateArg1)
          { FSharpFunc<object, System.Windows.Input.MouseEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
          }
      }

    /// <summary>
    /// Turns a curried F# callback into a MouseEventHandler; it holds no state, so one shared
    /// Instance serves every caller.
    /// </summary>
    [Serializable]
    internal sealed class MouseEventHandlerFactory :  FSharpFunc<FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseEventArgs, Unit>>, MouseEventHandler>
      {
        [DebuggerNonUserCode()] internal MouseEventHandlerFactory()
          : base()
          { 
          }
          
        /// <summary>
        /// Every call builds a new wrapper, so two calls with the same callback give delegates that
        /// do not compare equal; keep the returned delegate if it must be removed later.
        /// </summary>
        public override MouseEventHandler Invoke(FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseEventArgs, Unit>> callback)
          { return new MouseEventHandler(new MouseEventCallbackWrapper(callback).Invoke);
          }
          
        internal static readonly MouseEventHandlerFactory Instance = new MouseEventHandlerFactory();
       }



    /// <summary>
    /// Handler bound to one bookmark window; sender and event args are ignored.
    /// </summary>
    [Serializable]
    internal sealed class BookmarkMouseHandler
      { public TaggerLibCSharp.wnd_create_bookmark wnd;
        public BookmarkMouseHandler(TaggerLibCSharp.wnd_create_bookmark wnd)
          : base()
          { this.wnd = wnd;
          }
        /// <summary>
        /// Delegates to mainRec.SelectAllIfNameNotBlank with the stored window and null as the
        /// second argument.
        /// </summary>
        internal void Invoke(object s, System.Windows.Input.MouseEventArgs ea)
          { mainRec.SelectAllIfNameNotBlank(this.wnd, null);
          }
       }

    /// <summary>
    /// Subscribes the given delegate to the captured Button's Click event, returning unit as null.
    /// </summary>
    [Serializable]
    internal sealed class ButtonClickAdder2 :  FSharpFunc<RoutedEventHandler, Unit>
      { [DebuggerBrowsable(DebuggerBrowsableState.Never)] public Button eventTarget;
        [DebuggerNonUserCode()] internal ButtonClickAdder2(Button eventTarget)
          : base()
          { this.eventTarget = eventTarget;
          }
        public override Unit Invoke(RoutedEventHandler eventDelegate)
          {
            this.eventTarget.Click += eventDelegate;
          return (Unit)null;
          }
       }

    /// <summary>
    /// Unsubscribes from Click; it takes effect only for the same delegate instance that was added.
    /// </summary>
    [Serializable]
    internal sealed class ButtonClickRemover2 :  FSharpFunc<RoutedEventHandler, Unit>
      { [DebuggerBrowsable(DebuggerBrowsableState.Never)] public Button eventTarget;
        [DebuggerNonUserCode()] internal ButtonClickRemover2(Button eventTarget)
          : base()
          { this.eventTarget = eventTarget;
          }
        public override Unit Invoke(RoutedEventHandler eventDelegate)
          {
            this.eventTarget.Click -= eventDelegate;
          return (Unit)null;
          }
       }

    /// <summary>
    /// Stores a curried F# callback so that this object's Invoke method can be the target of a
    /// RoutedEventHandler.
    /// </summary>
    [Serializable]
    internal sealed class ButtonClickCallbackWrapper
      {
        public FSharpFunc<object, FSharpFunc<System.Windows.RoutedEventArgs, Unit>> callback;
        public ButtonClickCallbackWrapper(FSharpFunc<object, FSharpFunc<System.Windows.RoutedEventArgs, Unit>> callback)
          : base()
          { this.callback = callback;
          }
        /// <summary>
        /// Passes sender and RoutedEventArgs to the callback in a single InvokeFast call.
        /// </summary>
        internal void Invoke(object delegateArg0, System.Windows.RoutedEventArgs delegateArg1)
          { FSharpFunc<object, System.Windows.RoutedEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
          }
      }

    /// <summary>
    /// Stateless factory shared through Instance; each call wraps the callback in a new
    /// ButtonClickCallbackWrapper and returns a fresh RoutedEventHandler.
    /// </summary>
    [Serializable]
    internal sealed class ButtonClickHandlerFactory2 :  FSharpFunc<FSharpFunc<object, FSharpFunc<System.Windows.RoutedEventArgs, Unit>>, RoutedEventHandler>
      {
        [DebuggerNonUserCode()] internal ButtonClickHandlerFactory2()
          : base()
          { 
          }
          
        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<System.Windows.RoutedEventArgs, Unit>> callback)
          { return new RoutedEventHandler(new ButtonClickCallbackWrapper(callback).Invoke);
          }
          
        internal static readonly ButtonClickHandlerFactory2 Instance = new ButtonClickHandlerFactory2();
       }



    /// <summary>
    /// Click handler that fills the window's URL box from the clipboard.
    /// </summary>
    [Serializable]
    internal sealed class PasteUrlHandler
      { public TaggerLibCSharp.wnd_create_bookmark wnd;
        public PasteUrlHandler(TaggerLibCSharp.wnd_create_bookmark wnd)
          : base()
          { this.wnd = wnd;
          }
        internal void Invoke(object s, System.Windows.RoutedEventArgs ea)
          {
            // Only text content on the clipboard is used; any other clipboard content leads to the
            // popup branch, and the URL box keeps its current value.
            if (System.Windows.Clipboard.ContainsText())
              { var url = System.Windows.Clipboard.GetText().Trim();
                this.wnd.txt_url.Text = url;
              }
             else 
              {
                // Shows a popup whose two strings come from resources passed through
                // Tabbles_decl.sd; the empty list of string/async pairs means no extra entries are
                // supplied.
                popup.showPopup(Tabbles_decl.sd(TaggerLibCSharp.Resource1.infoLong), Tabbles_decl.sd(TaggerLibCSharp.Resource1.clip_invalid), FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty);
              }
          }
       }



    /// <summary>
    /// Subscribes the given delegate to MouseLeftButtonDown on a Run, the text inline element held
    /// by the adder, returning unit as null.
    /// </summary>
    [Serializable]
    internal sealed class RunMouseLeftButtonDownAdder :  FSharpFunc<MouseButtonEventHandler, Unit>
      { [DebuggerBrowsable(DebuggerBrowsableState.Never)] public Run eventTarget;
        [DebuggerNonUserCode()] internal RunMouseLeftButtonDownAdder(Run eventTarget)
          : base()
          { this.eventTarget = eventTarget;
          }
        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
          {
            this.eventTarget.MouseLeftButtonDown += eventDelegate;
          return (Unit)null;
          }
       }

    /// <summary>
    /// Unsubscribes from the Run's MouseLeftButtonDown; it must receive the same delegate instance
    /// that was added.
    /// </summary>
    [Serializable]
    internal sealed class RunMouseLeftButtonDownRemover :  FSharpFunc<MouseButtonEventHandler, Unit>
      { [DebuggerBrowsable(DebuggerBrowsableState.Never)] public Run eventTarget;
        [DebuggerNonUserCode()] internal RunMouseLeftButtonDownRemover(Run eventTarget)
          : base()
          { this.eventTarget = eventTarget;
          }
        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
          {
            this.eventTarget.MouseLeftButtonDown -= eventDelegate;
          return (Unit)null;
          }
       }

    /// <summary>
    /// Stores a curried F# callback for MouseButtonEventArgs so that Invoke can back a
    /// MouseButtonEventHandler on a Run.
    /// </summary>
    [Serializable]
    internal sealed class RunMouseButtonCallbackWrapper
      {
        public FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseButtonEventArgs, Unit>> callback;
        public RunMouseButtonCallbackWrapper(FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseButtonEventArgs, Unit>> callback)
          : base()
          { this.callback = callback;
          }
        /// <summary>
        /// Forwards sender and args to the callback in one InvokeFast call.
        /// </summary>
        internal void Invoke(object delegateArg0, System.Windows.Input.MouseButtonEventArgs delegateArg1)
          { FSharpFunc<object, System.Windows.Input.MouseButtonEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
          }
      }

    /// <summary>
    /// Shared stateless factory; each call returns a new MouseButtonEventHandler around a fresh
    /// RunMouseButtonCallbackWrapper.
    /// </summary>
    [Serializable]
    internal sealed class RunMouseButtonHandlerFactory :  FSharpFunc<FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
      {
        [DebuggerNonUserCode()] internal RunMouseButtonHandlerFactory()
          : base()
          { 
          }
          
        public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseButtonEventArgs, Unit>> callback)
          { return new MouseButtonEventHandler(new RunMouseButtonCallbackWrapper(callback).Invoke);
          }
          
        internal static readonly RunMouseButtonHandlerFactory Instance = new RunMouseButtonHandlerFactory();
       }



    /// <summary>
    /// Static because the handler captures no state; it ignores sender and args.
    /// </summary>
    [Serializable]
    internal static class OpenVideoLinkHandler
      {
        /// <summary>
        /// Opens the hard-coded URL through Tabbles_decl.openUrlInBrowserSafe, which returns an
        /// FSharpOption of Exception; the handler itself takes no further action on that result.
        /// </summary>
        internal static void Invoke(object s, System.Windows.Input.MouseButtonEventArgs ea)
          { FSharpOption<Exception> exOption = Tabbles_decl.openUrlInBrowserSafe("http://youtu.be/9Rr2VFhdjGw");
          }
       }



    /// <summary>
    /// Subscribes the given delegate to the captured TextBlock's MouseLeftButtonDown event,
    /// returning unit as null.
    /// </summary>
    [Serializable]
    internal sealed class TextBlockMouseLeftButtonDownAdder :  FSharpFunc<MouseButtonEventHandler, Unit>
      { [DebuggerBrowsable(DebuggerBrowsableState.Never)] public TextBlock eventTarget;
        [DebuggerNonUserCode()] internal TextBlockMouseLeftButtonDownAdder(TextBlock eventTarget)
          : base()
          { this.eventTarget = eventTarget;
          }
        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
          {
            this.eventTarget.MouseLeftButtonDown += eventDelegate;
          return (Unit)null;
          }
       }

    /// <summary>
    /// Unsubscribes from the TextBlock's MouseLeftButtonDown; it must receive the same delegate
    /// instance that was added.
    /// </summary>
    [Serializable]
    internal sealed class TextBlockMouseLeftButtonDownRemover :  FSharpFunc<MouseButtonEventHandler, Unit>
      { [DebuggerBrowsable(DebuggerBrowsableState.Never)] public TextBlock eventTarget;
        [DebuggerNonUserCode()] internal TextBlockMouseLeftButtonDownRemover(TextBlock eventTarget)
          : base()
          { this.eventTarget = eventTarget;
          }
        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
          {
            this.eventTarget.MouseLeftButtonDown -= eventDelegate;
          return (Unit)null;
          }
       }

    /// <summary>
    /// Stores a curried F# callback so that Invoke can back a MouseButtonEventHandler on a
    /// TextBlock.
    /// </summary>
    [Serializable]
    internal sealed class TextBlockMouseButtonCallbackWrapper
      {
        public FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseButtonEventArgs, Unit>> callback;
        public TextBlockMouseButtonCallbackWrapper(FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseButtonEventArgs, Unit>> callback)
          : base()
          { this.callback = callback;
          }
        /// <summary>
        /// Forwards sender and args to the callback in one InvokeFast call.
        /// </summary>
        internal void Invoke(object delegateArg0, System.Windows.Input.MouseButtonEventArgs delegateArg1)
          { FSharpFunc<object, System.Windows.Input.MouseButtonEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
          }
      }

    /// <summary>
    /// Shared stateless factory; each call returns a new MouseButtonEventHandler around a fresh
    /// TextBlockMouseButtonCallbackWrapper.
    /// </summary>
    [Serializable]
    internal sealed class TextBlockMouseButtonHandlerFactory :  FSharpFunc<FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
      {
        [DebuggerNonUserCode()] internal TextBlockMouseButtonHandlerFactory()
          : base()
          { 
          }
          
        public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseButtonEventArgs, Unit>> callback)
          { return new MouseButtonEventHandler(new TextBlockMouseButtonCallbackWrapper(callback).Invoke);
          }
          
        internal static readonly TextBlockMouseButtonHandlerFactory Instance = new TextBlockMouseButtonHandlerFactory();
       }



    /// <summary>
    /// Body of an async that finishes at once: when run, it reports success with unit on the
    /// activation it is given.
    /// </summary>
    [Serializable]
    internal sealed class AsyncCompleteWithUnit :  FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
      {
        [DebuggerNonUserCode()] internal AsyncCompleteWithUnit()
          : base()
          { }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
          {
            // Success hands unit to the activation's continuation, so whatever awaits this async
            // resumes at once.
            return AsyncActivation<Unit>.Success(ctxt, (Unit)null);
          }
          
        internal static readonly AsyncCompleteWithUnit Instance = new AsyncCompleteWithUnit();
       }

    /// <summary>
    /// Binder that ignores its unit input and returns an async built on AsyncCompleteWithUnit; used
    /// as the final step after the creation workflow, so the whole chain yields unit.
    /// </summary>
    [Serializable]
    internal sealed class EmptyAsyncComputation :  FSharpFunc<Unit, FSharpAsync<Unit>>
      {
        [DebuggerNonUserCode()] internal EmptyAsyncComputation()
          : base()
          { }
        public override FSharpAsync<Unit> Invoke(Unit _arg244)
          {
            return AsyncPrimitives.MakeAsync<Unit>(AsyncCompleteWithUnit.Instance);
          }
          
        internal static readonly EmptyAsyncComputation Instance = new EmptyAsyncComputation();
       }

    /// <summary>
    /// Async body that runs computation and then passes its unit result to binder; the combined
    /// async completes when the binder's async completes.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindContinuation5 :  FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
        [DebuggerNonUserCode()] internal AsyncBindContinuation5(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
          : base()
          { this.computation = computation;
            this.binder = binder;
          }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
          {
            // Bind starts computation on the given activation and continues into binder;
            // exceptions and cancellation from either step flow through the same activation.
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
          }
       }

    /// <summary>
    /// Delayed body of the tabble-creation workflow; it captures the window and user data.
    /// </summary>
    [Serializable]
    internal sealed class CreateTabbleAsync :  FSharpFunc<Unit, FSharpAsync<Unit>>
      { public TaggerLibCSharp.wnd_create_bookmark wnd;
        public Tabbles_decl.userData uid;
        [DebuggerNonUserCode()] internal CreateTabbleAsync(TaggerLibCSharp.wnd_create_bookmark wnd,
                                             Tabbles_decl.userData uid)
          : base()
          { this.wnd = wnd;
            this.uid = uid;
          }
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
          {
            // A blank or whitespace-only tabble name becomes None (null), and anything else
            // becomes Some of the trimmed text: "  work " gives Some("work"), while "   " gives
            // None.
            var typed = string.Equals(this.wnd.ts.txt_tabble.Text.Trim(), "") ? null : FSharpOption<string>.Some(this.wnd.ts.txt_tabble.Text.Trim());
            // ui_create_tabble_on_the_fly is called here, when the body runs, to build the
            // creation async. That async is then bound to EmptyAsyncComputation so the result is a
            // unit async.
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindContinuation5(mainRec.ui_create_tabble_on_the_fly(false, typed, this.wnd.ts, this.wnd, Misc.gArrangeModeQuickTag, this.uid), EmptyAsyncComputation.Instance));
          }
       }



    /// <summary>
    /// Mouse-button handler that starts tabble creation for one window and one user.
    /// </summary>
    [Serializable]
    internal sealed class StartCreateTabbleHandler
      { public TaggerLibCSharp.wnd_create_bookmark wnd;
        public Tabbles_decl.userData uid;
        public StartCreateTabbleHandler(TaggerLibCSharp.wnd_create_bookmark wnd,
                   Tabbles_decl.userData uid)
          : base()
          { this.wnd = wnd;
            this.uid = uid;
          }
        /// <summary>
        /// Sender and args are ignored; each click starts a new creation workflow.
        /// </summary>
        internal void Invoke(object s, System.Windows.Input.MouseButtonEventArgs ea)
          {
            var builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
            
           // Delay defers building the workflow until it is started. The result is wrapped by
           // catchAsyncExcAndShowCrashExceptCanceled. StartImmediate runs it on the calling UI
           // thread up to its first asynchronous wait, and the null cancellation token means the
           // default token is used.
           FSharpAsync.StartImmediate(catchAsyncExcAndShowCrashExceptCanceled(builder.Delay<Unit>(new CreateTabbleAsync(this.wnd, this.uid))), null);
          }
       }



    /// <summary>
    /// Subscribes to PreviewMouseLeftButtonDown, which reacts to the left button only. As a
    /// tunnelling event it reaches this button's handlers before bubbling mouse-down handlers.
    /// </summary>
    [Serializable]
    internal sealed class ButtonPreviewMouseDownAdder :  FSharpFunc<MouseButtonEventHandler, Unit>
      { [DebuggerBrowsable(DebuggerBrowsableState.Never)] public Button eventTarget;
        [DebuggerNonUserCode()] internal ButtonPreviewMouseDownAdder(Button eventTarget)
          : base()
          { this.eventTarget = eventTarget;
          }
        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
          {
            this.eventTarget.PreviewMouseLeftButtonDown += eventDelegate;
          return (Unit)null;
          }
       }

    /// <summary>
    /// Unsubscribes from PreviewMouseLeftButtonDown; it must receive the same delegate instance
    /// that was added.
    /// </summary>
    [Serializable]
    internal sealed class ButtonPreviewMouseDownRemover :  FSharpFunc<MouseButtonEventHandler, Unit>
      { [DebuggerBrowsable(DebuggerBrowsableState.Never)] public Button eventTarget;
        [DebuggerNonUserCode()] internal ButtonPreviewMouseDownRemover(Button eventTarget)
          : base()
          { this.eventTarget = eventTarget;
          }
        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
          {
            this.eventTarget.PreviewMouseLeftButtonDown -= eventDelegate;
          return (Unit)null;
          }
       }

    /// <summary>
    /// Stores a curried F# callback so that Invoke can back the preview mouse-down handler on a
    /// Button.
    /// </summary>
    [Serializable]
    internal sealed class ButtonPreviewCallbackWrapper
      {
        public FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseButtonEventArgs, Unit>> callback;
        public ButtonPreviewCallbackWrapper(FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseButtonEventArgs, Unit>> callback)
          : base()
          { this.callback = callback;
          }
        /// <summary>
        /// Forwards sender and args to the callback in one InvokeFast call.
        /// </summary>
        internal void Invoke(object delegateArg0, System.Windows.Input.MouseButtonEventArgs delegateArg1)
          { FSharpFunc<object, System.Windows.Input.MouseButtonEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
          }
      }

    /// <summary>
    /// Shared stateless factory; each call returns a new MouseButtonEventHandler around a fresh
    /// ButtonPreviewCallbackWrapper.
    /// </summary>
    [Serializable]
    internal sealed class ButtonPreviewHandlerFactory :  FSharpFunc<FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
      {
        [DebuggerNonUserCode()] internal ButtonPreviewHandlerFactory()
          : base()
          { 
          }
          
        public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseButtonEventArgs, Unit>> callback)
          { return new MouseButtonEventHandler(new ButtonPreviewCallbackWrapper(callback).Invoke);
          }
          
        internal static readonly ButtonPreviewHandlerFactory Instance = new ButtonPreviewHandlerFactory();
       }
#pragma warning restore 618
#pragma warning restore 612
  }
