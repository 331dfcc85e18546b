using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TaggerLibCSharp;

public static partial class mainSplit3
{
    internal sealed partial class DefaultTextClosure : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Builds the rest of panel setup as one async step: wire events, collapse search options,
        /// then reset the filter and hand its result to PanelEventWiring. Nothing here runs until
        /// the returned async is started.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Each CreateEvent call pairs an add-handler and a remove-handler closure over the
            // same target, so the wrapped event subscribes to that exact object.
            IDelegateEvent<SizeChangedEventHandler> sizeChangedEvent = RuntimeHelpers.CreateEvent<SizeChangedEventHandler, SizeChangedEventArgs>(new PanelSizeChangedAdder(FilePanel), new PanelSizeChangedRemover(FilePanel), new PanelSizeChangedHandlerFactory());
            sizeChangedEvent.AddHandler(new SizeChangedEventHandler(new PanelSizeChangedHandler(FilePanel).Invoke));
            IDelegateEvent<EventHandler> locationChangedEvent = RuntimeHelpers.CreateEvent<EventHandler, EventArgs>(new PanelLocationChangedAdder(FilePanel), new PanelLocationChangedRemover(FilePanel), new PanelLocationChangedHandlerFactory());
            locationChangedEvent.AddHandler(new EventHandler(new PanelLocationChangedHandler(FilePanel).Invoke));
            IDelegateEvent<EventHandler> stateChangedEvent = RuntimeHelpers.CreateEvent<EventHandler, EventArgs>(new PanelStateChangedAdder(FilePanel), new PanelStateChangedRemover(FilePanel), new PanelStateChangedHandlerFactory());
            stateChangedEvent.AddHandler(new EventHandler(new PanelStateChangedHandler(FilePanel).Invoke));
            // The search options border starts collapsed whatever its markup says; it stays hidden
            // until a handler shows it.
            FilePanel.borderSearchOptions.Visibility = Visibility.Collapsed;
            RadioButton radioButton = FilePanel.rbSearchInTabblesDb;
            // Both scope radio buttons get a routed handler built with defText, so a scope change
            // can use the default search text.
            IDelegateEvent<RoutedEventHandler> routedEvent = RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new DbSearchCheckedAdder(radioButton), new DbSearchCheckedRemover(radioButton), new DbSearchCheckedHandlerFactory());
            routedEvent.AddHandler(new RoutedEventHandler(new DbSearchCheckedHandler(FilePanel, defText).Invoke));
            radioButton = FilePanel.rbSearchInTabblesDbPlusWindowsIndex;
            routedEvent = RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new IndexSearchCheckedAdder(radioButton), new IndexSearchCheckedRemover(radioButton), new IndexSearchCheckedHandlerFactory());
            routedEvent.AddHandler(new RoutedEventHandler(new IndexSearchCheckedHandler(FilePanel, defText).Invoke));
            CheckBox checkBox = FilePanel.chkSearchInComments;
            // Each checkbox is wired twice with two different handlers and separate event
            // wrappers. This matches a checked and an unchecked handler pair, so keep the pairs
            // together when adding an option.
            routedEvent = RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new CommentsCheckedAdder(checkBox), new CommentsCheckedRemover(checkBox), new CommentsCheckedHandlerFactory());
            routedEvent.AddHandler(new RoutedEventHandler(new CommentsCheckedHandler(FilePanel, defText).Invoke));
            // Reassigning the same checkbox is deliberate: the second wrapper targets the same
            // control for its other handler.
            checkBox = FilePanel.chkSearchInComments;
            routedEvent = RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new CommentsUncheckedAdder(checkBox), new CommentsUncheckedRemover(checkBox), new CommentsUncheckedHandlerFactory());
            routedEvent.AddHandler(new RoutedEventHandler(new CommentsUncheckedHandler(FilePanel, defText).Invoke));
            checkBox = FilePanel.chkSearchInFilePath;
            routedEvent = RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new PathsCheckedAdder(checkBox), new PathsCheckedRemover(checkBox), new PathsCheckedHandlerFactory());
            routedEvent.AddHandler(new RoutedEventHandler(new PathsCheckedHandler(FilePanel, defText).Invoke));
            checkBox = FilePanel.chkSearchInFilePath;
            routedEvent = RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new PathsUncheckedAdder(checkBox), new PathsUncheckedRemover(checkBox), new PathsUncheckedHandlerFactory());
            routedEvent.AddHandler(new RoutedEventHandler(new PathsUncheckedHandler(FilePanel, defText).Invoke));
            checkBox = FilePanel.chkSearchInTagNames;
            routedEvent = RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new TagNamesCheckedAdder(checkBox), new TagNamesCheckedRemover(checkBox), new TagNamesCheckedHandlerFactory());
            routedEvent.AddHandler(new RoutedEventHandler(new TagNamesCheckedHandler(FilePanel, defText).Invoke));
            checkBox = FilePanel.chkSearchInTagNames;
            routedEvent = RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new TagNamesUncheckedAdder(checkBox), new TagNamesUncheckedRemover(checkBox), new TagNamesUncheckedHandlerFactory());
            routedEvent.AddHandler(new RoutedEventHandler(new TagNamesUncheckedHandler(FilePanel, defText).Invoke));
            checkBox = FilePanel.chkSearchInsideFile;
            routedEvent = RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new ContentsCheckedAdder(checkBox), new ContentsCheckedRemover(checkBox), new ContentsCheckedHandlerFactory());
            routedEvent.AddHandler(new RoutedEventHandler(new ContentsCheckedHandler(FilePanel, defText).Invoke));
            checkBox = FilePanel.chkSearchInsideFile;
            routedEvent = RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new ContentsUncheckedAdder(checkBox), new ContentsUncheckedRemover(checkBox), new ContentsUncheckedHandlerFactory());
            routedEvent.AddHandler(new RoutedEventHandler(new ContentsUncheckedHandler(FilePanel, defText).Invoke));
            // One mouse handler goes on the panel itself and one on dp_main_body; both take only
            // FilePanel, not defText.
            IDelegateEvent<MouseButtonEventHandler> mouseButtonEvent = RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>(new PanelMouseDownAdder(FilePanel), new PanelMouseDownRemover(FilePanel), new PanelMouseDownHandlerFactory());
            mouseButtonEvent.AddHandler(new MouseButtonEventHandler(new PanelMouseDownHandler(FilePanel).Invoke));
            DockPanel mainBody = FilePanel.dp_main_body;
            mouseButtonEvent = RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>(new BodyMouseDownAdder(mainBody), new BodyMouseDownRemover(mainBody), new BodyMouseDownHandlerFactory());
            mouseButtonEvent.AddHandler(new MouseButtonEventHandler(new BodyMouseDownHandler(FilePanel).Invoke));
            // The filter is reset only after every handler above is attached, so any events it
            // raises reach the new handlers.
            FSharpAsync<bool> resetFilter = Misc.reset_filter_fp(FilePanel);
            FSharpFunc<bool, FSharpAsync<Unit>> wireEvents = new PanelEventWiring(FilePanel, uid);
            // BindBoolStep passes the bool from reset_filter_fp to wireEvents, which continues
            // setup with FilePanel and uid.
            return AsyncPrimitives.MakeAsync(new BindBoolStep(resetFilter, wireEvents));
        }
    }

    /// <summary>
    /// Adapts an already built async into the continuation shape Bind needs. The unit argument is
    /// ignored and the same instance is returned on every call.
    /// </summary>
    [global::System.Serializable]
    internal sealed class DelayedComputation2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal DelayedComputation2(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Runs computation1 and then the async from part2 within the same activation context, so
    /// errors and cancellation go through both.
    /// </summary>
    [global::System.Serializable]
    internal sealed class BindStep3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal BindStep3(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// First step of panel opening: restore the saved height, then run DefaultTextClosure.
    /// </summary>
    [global::System.Serializable]
    internal sealed class PanelHeightUpdate : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public TaggerLibCSharp.wnd_file_panel FilePanel;

        public Tabbles_decl.userData uid;

        public string defText;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal PanelHeightUpdate(TaggerLibCSharp.wnd_file_panel fp, Tabbles_decl.userData uid, string defText)
        {
            this.FilePanel = fp;
            this.uid = uid;
            this.defText = defText;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> arg;
            // A saved height of 20.0 or less is treated as unset and the panel keeps its default
            // height. For example, a stored 0.0 is skipped and a stored 350.0 is applied.
            if (App.FilePanelSize.LastNormal.Height > 20.0)
            {
                FilePanel.Height = App.FilePanelSize.LastNormal.Height;
                // Both branches yield Zero so the bind below gets a completed unit async either
                // way. The height is set synchronously when this runs, not when the async runs.
                arg = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            else
            {
                arg = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            FSharpAsync<Unit> computation = arg;
            // Delay defers building the wiring closure until after the height step, which keeps
            // the height restore ahead of event wiring.
            FSharpAsync<Unit> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new DefaultTextClosure(FilePanel, uid, defText));
            FSharpFunc<Unit, FSharpAsync<Unit>> part = new DelayedComputation2(computation2);
            return AsyncPrimitives.MakeAsync(new BindStep3(computation, part));
        }
    }

    /// <summary>
    /// Same pass-through continuation as DelayedComputation2: it returns the stored async
    /// unchanged.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ResultComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ResultComputation(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Sequences two unit asyncs in order through AsyncPrimitives.Bind, the same way BindStep3
    /// does.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ResultBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ResultBindStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Holds the panel, user data and default text for a later async step. It only stores them.
    /// </summary>
    [global::System.Serializable]
    internal sealed class PanelState : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public TaggerLibCSharp.wnd_file_panel FilePanel;

        public Tabbles_decl.userData uid;

        public string defText;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal PanelState(TaggerLibCSharp.wnd_file_panel fp, Tabbles_decl.userData uid, string defText)
        {
            this.FilePanel = fp;
            this.uid = uid;
            this.defText = defText;
        }

        /// <summary>
        /// Restores the width the user last gave a file panel (a saved width of 20 or less counts
        /// as unset), then goes on with the height.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            if (App.FilePanelSize.LastNormal.Width > 20.0)
            {
                FilePanel.Width = App.FilePanelSize.LastNormal.Width;
            }
            FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            FSharpAsync<Unit> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new PanelHeightUpdate(FilePanel, uid, defText));
            return AsyncPrimitives.MakeAsync(new ResultBindStep(computation, new ResultComputation(computation2)));
        }
    }

    /// <summary>
    /// Returns the captured async on every call, so the same computation is reused and not rebuilt.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ThunkComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ThunkComputation(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Binds computation1 to part2 in the given activation, so part2 starts only after computation1
    /// completes.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ThunkBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ThunkBindStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    [global::System.Serializable]
    internal sealed partial class FilePanelInitAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Captures the panel, uid and defText that the init steps pass on to the event handlers
        /// and to PanelEventWiring.
        /// </summary>
        public TaggerLibCSharp.wnd_file_panel FilePanel;

        public Tabbles_decl.userData uid;

        public string defText;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal FilePanelInitAsync(TaggerLibCSharp.wnd_file_panel fp, Tabbles_decl.userData uid, string defText)
        {
            this.FilePanel = fp;
            this.uid = uid;
            this.defText = defText;
        }
    }

    /// <summary>
    /// Adds a handler to SizeChanged of the wnd_file_panel it holds: the add half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class PanelSizeChangedAdder : FSharpFunc<SizeChangedEventHandler, Unit>
    {
        public wnd_file_panel eventTarget;

        internal PanelSizeChangedAdder(wnd_file_panel eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(SizeChangedEventHandler eventDelegate)
        {
            this.eventTarget.SizeChanged += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Removes a handler from SizeChanged of the wnd_file_panel it holds: the remove half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class PanelSizeChangedRemover : FSharpFunc<SizeChangedEventHandler, Unit>
    {
        public wnd_file_panel eventTarget;

        internal PanelSizeChangedRemover(wnd_file_panel eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(SizeChangedEventHandler eventDelegate)
        {
            this.eventTarget.SizeChanged -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Turns a curried F# handler (sender, then event args) into a SizeChangedEventHandler.
    /// </summary>
    [Serializable]
    internal sealed class PanelSizeChangedHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<SizeChangedEventArgs, Unit>>, SizeChangedEventHandler>
    {
        public override SizeChangedEventHandler Invoke(FSharpFunc<object, FSharpFunc<SizeChangedEventArgs, Unit>> callback)
        {
            return new SizeChangedEventHandler((sender, args) => callback.Invoke(sender).Invoke(args));
        }
    }

    /// <summary>
    /// Adds a handler to LocationChanged of the wnd_file_panel it holds: the add half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class PanelLocationChangedAdder : FSharpFunc<EventHandler, Unit>
    {
        public wnd_file_panel eventTarget;

        internal PanelLocationChangedAdder(wnd_file_panel eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(EventHandler eventDelegate)
        {
            this.eventTarget.LocationChanged += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Removes a handler from LocationChanged of the wnd_file_panel it holds: the remove half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class PanelLocationChangedRemover : FSharpFunc<EventHandler, Unit>
    {
        public wnd_file_panel eventTarget;

        internal PanelLocationChangedRemover(wnd_file_panel eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(EventHandler eventDelegate)
        {
            this.eventTarget.LocationChanged -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Turns a curried F# handler (sender, then event args) into a EventHandler.
    /// </summary>
    [Serializable]
    internal sealed class PanelLocationChangedHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler>
    {
        public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback)
        {
            return new EventHandler((sender, args) => callback.Invoke(sender).Invoke(args));
        }
    }

    /// <summary>
    /// Adds a handler to StateChanged of the wnd_file_panel it holds: the add half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class PanelStateChangedAdder : FSharpFunc<EventHandler, Unit>
    {
        public wnd_file_panel eventTarget;

        internal PanelStateChangedAdder(wnd_file_panel eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(EventHandler eventDelegate)
        {
            this.eventTarget.StateChanged += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Removes a handler from StateChanged of the wnd_file_panel it holds: the remove half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class PanelStateChangedRemover : FSharpFunc<EventHandler, Unit>
    {
        public wnd_file_panel eventTarget;

        internal PanelStateChangedRemover(wnd_file_panel eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(EventHandler eventDelegate)
        {
            this.eventTarget.StateChanged -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Turns a curried F# handler (sender, then event args) into a EventHandler.
    /// </summary>
    [Serializable]
    internal sealed class PanelStateChangedHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler>
    {
        public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback)
        {
            return new EventHandler((sender, args) => callback.Invoke(sender).Invoke(args));
        }
    }

    /// <summary>
    /// Adds a handler to Checked of the RadioButton it holds: the add half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class DbSearchCheckedAdder : FSharpFunc<RoutedEventHandler, Unit>
    {
        public RadioButton eventTarget;

        internal DbSearchCheckedAdder(RadioButton eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            this.eventTarget.Checked += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Removes a handler from Checked of the RadioButton it holds: the remove half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class DbSearchCheckedRemover : FSharpFunc<RoutedEventHandler, Unit>
    {
        public RadioButton eventTarget;

        internal DbSearchCheckedRemover(RadioButton eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            this.eventTarget.Checked -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Turns a curried F# handler (sender, then event args) into a RoutedEventHandler.
    /// </summary>
    [Serializable]
    internal sealed class DbSearchCheckedHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler((sender, args) => callback.Invoke(sender).Invoke(args));
        }
    }

    /// <summary>
    /// Adds a handler to Checked of the RadioButton it holds: the add half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class IndexSearchCheckedAdder : FSharpFunc<RoutedEventHandler, Unit>
    {
        public RadioButton eventTarget;

        internal IndexSearchCheckedAdder(RadioButton eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            this.eventTarget.Checked += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Removes a handler from Checked of the RadioButton it holds: the remove half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class IndexSearchCheckedRemover : FSharpFunc<RoutedEventHandler, Unit>
    {
        public RadioButton eventTarget;

        internal IndexSearchCheckedRemover(RadioButton eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            this.eventTarget.Checked -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Turns a curried F# handler (sender, then event args) into a RoutedEventHandler.
    /// </summary>
    [Serializable]
    internal sealed class IndexSearchCheckedHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler((sender, args) => callback.Invoke(sender).Invoke(args));
        }
    }

    /// <summary>
    /// Adds a handler to Checked of the CheckBox it holds: the add half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class CommentsCheckedAdder : FSharpFunc<RoutedEventHandler, Unit>
    {
        public CheckBox eventTarget;

        internal CommentsCheckedAdder(CheckBox eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            this.eventTarget.Checked += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Removes a handler from Checked of the CheckBox it holds: the remove half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class CommentsCheckedRemover : FSharpFunc<RoutedEventHandler, Unit>
    {
        public CheckBox eventTarget;

        internal CommentsCheckedRemover(CheckBox eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            this.eventTarget.Checked -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Turns a curried F# handler (sender, then event args) into a RoutedEventHandler.
    /// </summary>
    [Serializable]
    internal sealed class CommentsCheckedHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler((sender, args) => callback.Invoke(sender).Invoke(args));
        }
    }

    /// <summary>
    /// Adds a handler to Unchecked of the CheckBox it holds: the add half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class CommentsUncheckedAdder : FSharpFunc<RoutedEventHandler, Unit>
    {
        public CheckBox eventTarget;

        internal CommentsUncheckedAdder(CheckBox eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            this.eventTarget.Unchecked += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Removes a handler from Unchecked of the CheckBox it holds: the remove half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class CommentsUncheckedRemover : FSharpFunc<RoutedEventHandler, Unit>
    {
        public CheckBox eventTarget;

        internal CommentsUncheckedRemover(CheckBox eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            this.eventTarget.Unchecked -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Turns a curried F# handler (sender, then event args) into a RoutedEventHandler.
    /// </summary>
    [Serializable]
    internal sealed class CommentsUncheckedHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler((sender, args) => callback.Invoke(sender).Invoke(args));
        }
    }

    /// <summary>
    /// Adds a handler to Checked of the CheckBox it holds: the add half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class PathsCheckedAdder : FSharpFunc<RoutedEventHandler, Unit>
    {
        public CheckBox eventTarget;

        internal PathsCheckedAdder(CheckBox eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            this.eventTarget.Checked += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Removes a handler from Checked of the CheckBox it holds: the remove half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class PathsCheckedRemover : FSharpFunc<RoutedEventHandler, Unit>
    {
        public CheckBox eventTarget;

        internal PathsCheckedRemover(CheckBox eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            this.eventTarget.Checked -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Turns a curried F# handler (sender, then event args) into a RoutedEventHandler.
    /// </summary>
    [Serializable]
    internal sealed class PathsCheckedHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler((sender, args) => callback.Invoke(sender).Invoke(args));
        }
    }

    /// <summary>
    /// Adds a handler to Unchecked of the CheckBox it holds: the add half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class PathsUncheckedAdder : FSharpFunc<RoutedEventHandler, Unit>
    {
        public CheckBox eventTarget;

        internal PathsUncheckedAdder(CheckBox eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            this.eventTarget.Unchecked += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Removes a handler from Unchecked of the CheckBox it holds: the remove half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class PathsUncheckedRemover : FSharpFunc<RoutedEventHandler, Unit>
    {
        public CheckBox eventTarget;

        internal PathsUncheckedRemover(CheckBox eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            this.eventTarget.Unchecked -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Turns a curried F# handler (sender, then event args) into a RoutedEventHandler.
    /// </summary>
    [Serializable]
    internal sealed class PathsUncheckedHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler((sender, args) => callback.Invoke(sender).Invoke(args));
        }
    }

    /// <summary>
    /// Adds a handler to Checked of the CheckBox it holds: the add half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class TagNamesCheckedAdder : FSharpFunc<RoutedEventHandler, Unit>
    {
        public CheckBox eventTarget;

        internal TagNamesCheckedAdder(CheckBox eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            this.eventTarget.Checked += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Removes a handler from Checked of the CheckBox it holds: the remove half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class TagNamesCheckedRemover : FSharpFunc<RoutedEventHandler, Unit>
    {
        public CheckBox eventTarget;

        internal TagNamesCheckedRemover(CheckBox eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            this.eventTarget.Checked -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Turns a curried F# handler (sender, then event args) into a RoutedEventHandler.
    /// </summary>
    [Serializable]
    internal sealed class TagNamesCheckedHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler((sender, args) => callback.Invoke(sender).Invoke(args));
        }
    }

    /// <summary>
    /// Adds a handler to Unchecked of the CheckBox it holds: the add half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class TagNamesUncheckedAdder : FSharpFunc<RoutedEventHandler, Unit>
    {
        public CheckBox eventTarget;

        internal TagNamesUncheckedAdder(CheckBox eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            this.eventTarget.Unchecked += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Removes a handler from Unchecked of the CheckBox it holds: the remove half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class TagNamesUncheckedRemover : FSharpFunc<RoutedEventHandler, Unit>
    {
        public CheckBox eventTarget;

        internal TagNamesUncheckedRemover(CheckBox eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            this.eventTarget.Unchecked -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Turns a curried F# handler (sender, then event args) into a RoutedEventHandler.
    /// </summary>
    [Serializable]
    internal sealed class TagNamesUncheckedHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler((sender, args) => callback.Invoke(sender).Invoke(args));
        }
    }

    /// <summary>
    /// Adds a handler to Checked of the CheckBox it holds: the add half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class ContentsCheckedAdder : FSharpFunc<RoutedEventHandler, Unit>
    {
        public CheckBox eventTarget;

        internal ContentsCheckedAdder(CheckBox eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            this.eventTarget.Checked += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Removes a handler from Checked of the CheckBox it holds: the remove half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class ContentsCheckedRemover : FSharpFunc<RoutedEventHandler, Unit>
    {
        public CheckBox eventTarget;

        internal ContentsCheckedRemover(CheckBox eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            this.eventTarget.Checked -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Turns a curried F# handler (sender, then event args) into a RoutedEventHandler.
    /// </summary>
    [Serializable]
    internal sealed class ContentsCheckedHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler((sender, args) => callback.Invoke(sender).Invoke(args));
        }
    }

    /// <summary>
    /// Adds a handler to Unchecked of the CheckBox it holds: the add half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class ContentsUncheckedAdder : FSharpFunc<RoutedEventHandler, Unit>
    {
        public CheckBox eventTarget;

        internal ContentsUncheckedAdder(CheckBox eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            this.eventTarget.Unchecked += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Removes a handler from Unchecked of the CheckBox it holds: the remove half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class ContentsUncheckedRemover : FSharpFunc<RoutedEventHandler, Unit>
    {
        public CheckBox eventTarget;

        internal ContentsUncheckedRemover(CheckBox eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            this.eventTarget.Unchecked -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Turns a curried F# handler (sender, then event args) into a RoutedEventHandler.
    /// </summary>
    [Serializable]
    internal sealed class ContentsUncheckedHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler((sender, args) => callback.Invoke(sender).Invoke(args));
        }
    }

    /// <summary>
    /// Adds a handler to PreviewMouseLeftButtonDown of the wnd_file_panel it holds: the add half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class PanelMouseDownAdder : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public wnd_file_panel eventTarget;

        internal PanelMouseDownAdder(wnd_file_panel eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            this.eventTarget.PreviewMouseLeftButtonDown += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Removes a handler from PreviewMouseLeftButtonDown of the wnd_file_panel it holds: the remove half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class PanelMouseDownRemover : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public wnd_file_panel eventTarget;

        internal PanelMouseDownRemover(wnd_file_panel eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            this.eventTarget.PreviewMouseLeftButtonDown -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Turns a curried F# handler (sender, then event args) into a MouseButtonEventHandler.
    /// </summary>
    [Serializable]
    internal sealed class PanelMouseDownHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
    {
        public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            return new MouseButtonEventHandler((sender, args) => callback.Invoke(sender).Invoke(args));
        }
    }

    /// <summary>
    /// Adds a handler to PreviewMouseLeftButtonDown of the DockPanel it holds: the add half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class BodyMouseDownAdder : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public DockPanel eventTarget;

        internal BodyMouseDownAdder(DockPanel eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            this.eventTarget.PreviewMouseLeftButtonDown += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Removes a handler from PreviewMouseLeftButtonDown of the DockPanel it holds: the remove half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class BodyMouseDownRemover : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public DockPanel eventTarget;

        internal BodyMouseDownRemover(DockPanel eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            this.eventTarget.PreviewMouseLeftButtonDown -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Turns a curried F# handler (sender, then event args) into a MouseButtonEventHandler.
    /// </summary>
    [Serializable]
    internal sealed class BodyMouseDownHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
    {
        public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            return new MouseButtonEventHandler((sender, args) => callback.Invoke(sender).Invoke(args));
        }
    }

    /// <summary>
    /// Searching in the database only: the Windows index is left out of the searches.
    /// </summary>
    [Serializable]
    internal sealed class DbSearchCheckedHandler
    {
        public wnd_file_panel FilePanel;
        public string defText;

        internal DbSearchCheckedHandler(wnd_file_panel fp, string defText)
        {
            this.FilePanel = fp;
            this.defText = defText;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            configFile.gSearchInWindowsIndex = false;
        }
    }

    /// <summary>
    /// Searching in the database and in the Windows index.
    /// </summary>
    [Serializable]
    internal sealed class IndexSearchCheckedHandler
    {
        public wnd_file_panel FilePanel;
        public string defText;

        internal IndexSearchCheckedHandler(wnd_file_panel fp, string defText)
        {
            this.FilePanel = fp;
            this.defText = defText;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            configFile.gSearchInWindowsIndex = true;
        }
    }

    /// <summary>
    /// Comments are searched too.
    /// </summary>
    [Serializable]
    internal sealed class CommentsCheckedHandler
    {
        public wnd_file_panel FilePanel;
        public string defText;

        internal CommentsCheckedHandler(wnd_file_panel fp, string defText)
        {
            this.FilePanel = fp;
            this.defText = defText;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            configFile.gSearchInComments = true;
        }
    }

    /// <summary>
    /// Comments are no longer searched.
    /// </summary>
    [Serializable]
    internal sealed class CommentsUncheckedHandler
    {
        public wnd_file_panel FilePanel;
        public string defText;

        internal CommentsUncheckedHandler(wnd_file_panel fp, string defText)
        {
            this.FilePanel = fp;
            this.defText = defText;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            configFile.gSearchInComments = false;
        }
    }

    /// <summary>
    /// File paths are searched too.
    /// </summary>
    [Serializable]
    internal sealed class PathsCheckedHandler
    {
        public wnd_file_panel FilePanel;
        public string defText;

        internal PathsCheckedHandler(wnd_file_panel fp, string defText)
        {
            this.FilePanel = fp;
            this.defText = defText;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            configFile.gSearchInFilePaths = true;
        }
    }

    /// <summary>
    /// File paths are no longer searched.
    /// </summary>
    [Serializable]
    internal sealed class PathsUncheckedHandler
    {
        public wnd_file_panel FilePanel;
        public string defText;

        internal PathsUncheckedHandler(wnd_file_panel fp, string defText)
        {
            this.FilePanel = fp;
            this.defText = defText;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            configFile.gSearchInFilePaths = false;
        }
    }

    /// <summary>
    /// Tag names are searched too.
    /// </summary>
    [Serializable]
    internal sealed class TagNamesCheckedHandler
    {
        public wnd_file_panel FilePanel;
        public string defText;

        internal TagNamesCheckedHandler(wnd_file_panel fp, string defText)
        {
            this.FilePanel = fp;
            this.defText = defText;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            configFile.gSearchInTagNames = true;
        }
    }

    /// <summary>
    /// Tag names are no longer searched.
    /// </summary>
    [Serializable]
    internal sealed class TagNamesUncheckedHandler
    {
        public wnd_file_panel FilePanel;
        public string defText;

        internal TagNamesUncheckedHandler(wnd_file_panel fp, string defText)
        {
            this.FilePanel = fp;
            this.defText = defText;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            configFile.gSearchInTagNames = false;
        }
    }

    /// <summary>
    /// The contents of the files are searched too.
    /// </summary>
    [Serializable]
    internal sealed class ContentsCheckedHandler
    {
        public wnd_file_panel FilePanel;
        public string defText;

        internal ContentsCheckedHandler(wnd_file_panel fp, string defText)
        {
            this.FilePanel = fp;
            this.defText = defText;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            configFile.gSearchInFileContent = true;
        }
    }

    /// <summary>
    /// The contents of the files are no longer searched.
    /// </summary>
    [Serializable]
    internal sealed class ContentsUncheckedHandler
    {
        public wnd_file_panel FilePanel;
        public string defText;

        internal ContentsUncheckedHandler(wnd_file_panel fp, string defText)
        {
            this.FilePanel = fp;
            this.defText = defText;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            configFile.gSearchInFileContent = false;
        }
    }

    /// <summary>
    /// Remembers the size the user gives a file panel in its normal state; the next panels open
    /// with it.
    /// </summary>
    [Serializable]
    internal sealed class PanelSizeChangedHandler
    {
        public wnd_file_panel FilePanel;

        internal PanelSizeChangedHandler(wnd_file_panel fp)
        {
            this.FilePanel = fp;
        }

        internal void Invoke(object s, SizeChangedEventArgs ea)
        {
            if (FilePanel.WindowState == WindowState.Normal)
            {
                App.FilePanelSize.LastNormal = ea.NewSize;
            }
        }
    }

    /// <summary>
    /// Remembers where the user moves a file panel in its normal state; the next panels open
    /// there.
    /// </summary>
    [Serializable]
    internal sealed class PanelLocationChangedHandler
    {
        public wnd_file_panel FilePanel;

        internal PanelLocationChangedHandler(wnd_file_panel fp)
        {
            this.FilePanel = fp;
        }

        internal void Invoke(object s, EventArgs ea)
        {
            if (FilePanel.WindowState == WindowState.Normal)
            {
                Misc.gPosFp = FSharpOption<Point>.Some(new Point(FilePanel.Left, FilePanel.Top));
            }
        }
    }

    [Serializable]
    internal sealed class PanelStateChangedHandler
    {
        public wnd_file_panel FilePanel;

        internal PanelStateChangedHandler(wnd_file_panel fp)
        {
            this.FilePanel = fp;
        }

        internal void Invoke(object s, EventArgs ea)
        {
            mainSplit2.onWindowStateChangedFp(FilePanel);
        }
    }

    /// <summary>
    /// A press anywhere outside the search options closes them.
    /// </summary>
    [Serializable]
    internal sealed class PanelMouseDownHandler
    {
        public wnd_file_panel FilePanel;

        internal PanelMouseDownHandler(wnd_file_panel fp)
        {
            this.FilePanel = fp;
        }

        internal void Invoke(object s, MouseButtonEventArgs ea)
        {
            if (!FilePanel.borderSearchOptions.IsMouseOver)
            {
                FilePanel.borderSearchOptions.Visibility = Visibility.Collapsed;
            }
        }
    }

    /// <summary>
    /// Same as PanelMouseDownHandler, for a press on the body of the panel.
    /// </summary>
    [Serializable]
    internal sealed class BodyMouseDownHandler
    {
        public wnd_file_panel FilePanel;

        internal BodyMouseDownHandler(wnd_file_panel fp)
        {
            this.FilePanel = fp;
        }

        internal void Invoke(object s, MouseButtonEventArgs ea)
        {
            if (!FilePanel.borderSearchOptions.IsMouseOver)
            {
                FilePanel.borderSearchOptions.Visibility = Visibility.Collapsed;
            }
        }
    }
}
