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
            IDelegateEvent<SizeChangedEventHandler> sizeChangedEvent = RuntimeHelpers.CreateEvent<SizeChangedEventHandler, SizeChangedEventArgs>(new dxw(FilePanel), new dxx(FilePanel), new dxz());
            sizeChangedEvent.AddHandler(new SizeChangedEventHandler(new dya(FilePanel).Invoke));
            IDelegateEvent<EventHandler> loadedEvent = RuntimeHelpers.CreateEvent<EventHandler, EventArgs>(new dyb(FilePanel), new dyc(FilePanel), new dye());
            loadedEvent.AddHandler(new EventHandler(new dyf(FilePanel).Invoke));
            IDelegateEvent<EventHandler> unloadedEvent = RuntimeHelpers.CreateEvent<EventHandler, EventArgs>(new dyg(FilePanel), new dyh(FilePanel), new dyj());
            unloadedEvent.AddHandler(new EventHandler(new dyk(FilePanel).Invoke));
            // The search options border starts collapsed whatever its markup says; it stays hidden
            // until a handler shows it.
            FilePanel.borderSearchOptions.Visibility = Visibility.Collapsed;
            RadioButton radioButton = FilePanel.rbSearchInTabblesDb;
            // Both scope radio buttons get a routed handler built with defText, so a scope change
            // can use the default search text.
            IDelegateEvent<RoutedEventHandler> routedEvent = RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new dyl(radioButton), new dym(radioButton), new dyo());
            routedEvent.AddHandler(new RoutedEventHandler(new dyt(FilePanel, defText).Invoke));
            radioButton = FilePanel.rbSearchInTabblesDbPlusWindowsIndex;
            routedEvent = RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new dyu(radioButton), new dyv(radioButton), new dyx());
            routedEvent.AddHandler(new RoutedEventHandler(new dzc(FilePanel, defText).Invoke));
            CheckBox checkBox = FilePanel.chkSearchInComments;
            // Each checkbox is wired twice with two different handlers and separate event
            // wrappers. This matches a checked and an unchecked handler pair, so keep the pairs
            // together when adding an option.
            routedEvent = RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new dzd(checkBox), new dze(checkBox), new dzg());
            routedEvent.AddHandler(new RoutedEventHandler(new dzl(FilePanel, defText).Invoke));
            // Reassigning the same checkbox is deliberate: the second wrapper targets the same
            // control for its other handler.
            checkBox = FilePanel.chkSearchInComments;
            routedEvent = RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new dzm(checkBox), new dzn(checkBox), new dzp());
            routedEvent.AddHandler(new RoutedEventHandler(new dzu(FilePanel, defText).Invoke));
            checkBox = FilePanel.chkSearchInFilePath;
            routedEvent = RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new dzv(checkBox), new dzw(checkBox), new dzy());
            routedEvent.AddHandler(new RoutedEventHandler(new ead(FilePanel, defText).Invoke));
            checkBox = FilePanel.chkSearchInFilePath;
            routedEvent = RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new eae(checkBox), new eaf(checkBox), new eah());
            routedEvent.AddHandler(new RoutedEventHandler(new eam(FilePanel, defText).Invoke));
            checkBox = FilePanel.chkSearchInTagNames;
            routedEvent = RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new ean(checkBox), new eao(checkBox), new eaq());
            routedEvent.AddHandler(new RoutedEventHandler(new eav(FilePanel, defText).Invoke));
            checkBox = FilePanel.chkSearchInTagNames;
            routedEvent = RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new eaw(checkBox), new eax(checkBox), new eaz());
            routedEvent.AddHandler(new RoutedEventHandler(new ebe(FilePanel, defText).Invoke));
            checkBox = FilePanel.chkSearchInsideFile;
            routedEvent = RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new ebf(checkBox), new ebg(checkBox), new ebi());
            routedEvent.AddHandler(new RoutedEventHandler(new ebn(FilePanel, defText).Invoke));
            checkBox = FilePanel.chkSearchInsideFile;
            routedEvent = RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new ebo(checkBox), new ebp(checkBox), new ebr());
            routedEvent.AddHandler(new RoutedEventHandler(new ebw(FilePanel, defText).Invoke));
            // One mouse handler goes on the panel itself and one on dp_main_body; both take only
            // FilePanel, not defText.
            IDelegateEvent<MouseButtonEventHandler> mouseButtonEvent = RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>(new ebx(FilePanel), new eby(FilePanel), new eca());
            mouseButtonEvent.AddHandler(new MouseButtonEventHandler(new ecb(FilePanel).Invoke));
            DockPanel mainBody = FilePanel.dp_main_body;
            mouseButtonEvent = RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>(new ecd(mainBody), new ece(mainBody), new ecg());
            mouseButtonEvent.AddHandler(new MouseButtonEventHandler(new eci(FilePanel).Invoke));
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
    internal sealed class dxw : FSharpFunc<SizeChangedEventHandler, Unit>
    {
        public wnd_file_panel eventTarget;

        internal dxw(wnd_file_panel eventTarget)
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
    internal sealed class dxx : FSharpFunc<SizeChangedEventHandler, Unit>
    {
        public wnd_file_panel eventTarget;

        internal dxx(wnd_file_panel eventTarget)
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
    internal sealed class dxz : FSharpFunc<FSharpFunc<object, FSharpFunc<SizeChangedEventArgs, Unit>>, SizeChangedEventHandler>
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
    internal sealed class dyb : FSharpFunc<EventHandler, Unit>
    {
        public wnd_file_panel eventTarget;

        internal dyb(wnd_file_panel eventTarget)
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
    internal sealed class dyc : FSharpFunc<EventHandler, Unit>
    {
        public wnd_file_panel eventTarget;

        internal dyc(wnd_file_panel eventTarget)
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
    internal sealed class dye : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler>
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
    internal sealed class dyg : FSharpFunc<EventHandler, Unit>
    {
        public wnd_file_panel eventTarget;

        internal dyg(wnd_file_panel eventTarget)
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
    internal sealed class dyh : FSharpFunc<EventHandler, Unit>
    {
        public wnd_file_panel eventTarget;

        internal dyh(wnd_file_panel eventTarget)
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
    internal sealed class dyj : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler>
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
    internal sealed class dyl : FSharpFunc<RoutedEventHandler, Unit>
    {
        public RadioButton eventTarget;

        internal dyl(RadioButton eventTarget)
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
    internal sealed class dym : FSharpFunc<RoutedEventHandler, Unit>
    {
        public RadioButton eventTarget;

        internal dym(RadioButton eventTarget)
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
    internal sealed class dyo : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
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
    internal sealed class dyu : FSharpFunc<RoutedEventHandler, Unit>
    {
        public RadioButton eventTarget;

        internal dyu(RadioButton eventTarget)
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
    internal sealed class dyv : FSharpFunc<RoutedEventHandler, Unit>
    {
        public RadioButton eventTarget;

        internal dyv(RadioButton eventTarget)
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
    internal sealed class dyx : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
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
    internal sealed class dzd : FSharpFunc<RoutedEventHandler, Unit>
    {
        public CheckBox eventTarget;

        internal dzd(CheckBox eventTarget)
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
    internal sealed class dze : FSharpFunc<RoutedEventHandler, Unit>
    {
        public CheckBox eventTarget;

        internal dze(CheckBox eventTarget)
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
    internal sealed class dzg : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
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
    internal sealed class dzm : FSharpFunc<RoutedEventHandler, Unit>
    {
        public CheckBox eventTarget;

        internal dzm(CheckBox eventTarget)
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
    internal sealed class dzn : FSharpFunc<RoutedEventHandler, Unit>
    {
        public CheckBox eventTarget;

        internal dzn(CheckBox eventTarget)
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
    internal sealed class dzp : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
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
    internal sealed class dzv : FSharpFunc<RoutedEventHandler, Unit>
    {
        public CheckBox eventTarget;

        internal dzv(CheckBox eventTarget)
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
    internal sealed class dzw : FSharpFunc<RoutedEventHandler, Unit>
    {
        public CheckBox eventTarget;

        internal dzw(CheckBox eventTarget)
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
    internal sealed class dzy : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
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
    internal sealed class eae : FSharpFunc<RoutedEventHandler, Unit>
    {
        public CheckBox eventTarget;

        internal eae(CheckBox eventTarget)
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
    internal sealed class eaf : FSharpFunc<RoutedEventHandler, Unit>
    {
        public CheckBox eventTarget;

        internal eaf(CheckBox eventTarget)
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
    internal sealed class eah : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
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
    internal sealed class ean : FSharpFunc<RoutedEventHandler, Unit>
    {
        public CheckBox eventTarget;

        internal ean(CheckBox eventTarget)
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
    internal sealed class eao : FSharpFunc<RoutedEventHandler, Unit>
    {
        public CheckBox eventTarget;

        internal eao(CheckBox eventTarget)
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
    internal sealed class eaq : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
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
    internal sealed class eaw : FSharpFunc<RoutedEventHandler, Unit>
    {
        public CheckBox eventTarget;

        internal eaw(CheckBox eventTarget)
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
    internal sealed class eax : FSharpFunc<RoutedEventHandler, Unit>
    {
        public CheckBox eventTarget;

        internal eax(CheckBox eventTarget)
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
    internal sealed class eaz : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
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
    internal sealed class ebf : FSharpFunc<RoutedEventHandler, Unit>
    {
        public CheckBox eventTarget;

        internal ebf(CheckBox eventTarget)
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
    internal sealed class ebg : FSharpFunc<RoutedEventHandler, Unit>
    {
        public CheckBox eventTarget;

        internal ebg(CheckBox eventTarget)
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
    internal sealed class ebi : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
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
    internal sealed class ebo : FSharpFunc<RoutedEventHandler, Unit>
    {
        public CheckBox eventTarget;

        internal ebo(CheckBox eventTarget)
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
    internal sealed class ebp : FSharpFunc<RoutedEventHandler, Unit>
    {
        public CheckBox eventTarget;

        internal ebp(CheckBox eventTarget)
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
    internal sealed class ebr : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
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
    internal sealed class ebx : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public wnd_file_panel eventTarget;

        internal ebx(wnd_file_panel eventTarget)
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
    internal sealed class eby : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public wnd_file_panel eventTarget;

        internal eby(wnd_file_panel eventTarget)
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
    internal sealed class eca : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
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
    internal sealed class ecd : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public DockPanel eventTarget;

        internal ecd(DockPanel eventTarget)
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
    internal sealed class ece : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public DockPanel eventTarget;

        internal ece(DockPanel eventTarget)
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
    internal sealed class ecg : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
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
    internal sealed class dyt
    {
        public wnd_file_panel FilePanel;
        public string defText;

        internal dyt(wnd_file_panel fp, string defText)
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
    internal sealed class dzc
    {
        public wnd_file_panel FilePanel;
        public string defText;

        internal dzc(wnd_file_panel fp, string defText)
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
    internal sealed class dzl
    {
        public wnd_file_panel FilePanel;
        public string defText;

        internal dzl(wnd_file_panel fp, string defText)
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
    internal sealed class dzu
    {
        public wnd_file_panel FilePanel;
        public string defText;

        internal dzu(wnd_file_panel fp, string defText)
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
    internal sealed class ead
    {
        public wnd_file_panel FilePanel;
        public string defText;

        internal ead(wnd_file_panel fp, string defText)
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
    internal sealed class eam
    {
        public wnd_file_panel FilePanel;
        public string defText;

        internal eam(wnd_file_panel fp, string defText)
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
    internal sealed class eav
    {
        public wnd_file_panel FilePanel;
        public string defText;

        internal eav(wnd_file_panel fp, string defText)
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
    internal sealed class ebe
    {
        public wnd_file_panel FilePanel;
        public string defText;

        internal ebe(wnd_file_panel fp, string defText)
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
    internal sealed class ebn
    {
        public wnd_file_panel FilePanel;
        public string defText;

        internal ebn(wnd_file_panel fp, string defText)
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
    internal sealed class ebw
    {
        public wnd_file_panel FilePanel;
        public string defText;

        internal ebw(wnd_file_panel fp, string defText)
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
    internal sealed class dya
    {
        public wnd_file_panel FilePanel;

        internal dya(wnd_file_panel fp)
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
    internal sealed class dyf
    {
        public wnd_file_panel FilePanel;

        internal dyf(wnd_file_panel fp)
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
    internal sealed class dyk
    {
        public wnd_file_panel FilePanel;

        internal dyk(wnd_file_panel fp)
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
    internal sealed class ecb
    {
        public wnd_file_panel FilePanel;

        internal ecb(wnd_file_panel fp)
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
    /// Same as ecb, for a press on the body of the panel.
    /// </summary>
    [Serializable]
    internal sealed class eci
    {
        public wnd_file_panel FilePanel;

        internal eci(wnd_file_panel fp)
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
