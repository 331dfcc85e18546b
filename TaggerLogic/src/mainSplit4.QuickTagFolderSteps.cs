public static partial class mainSplit4
{
    /// <summary>
    /// Function object that ignores its unit argument and returns the list of file panels stored in
    /// Misc.g_fps.
    /// </summary>
    [global::System.Serializable()]
    internal sealed class GetFilePanelsFunc : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Collections.FSharpList<global::TaggerLibCSharp.wnd_file_panel>>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal GetFilePanelsFunc()
        {
        }

        /// <summary>
        /// The unit argument carries no data. Misc.g_fps is read afresh on every call, so if that
        /// list is replaced between calls, later calls return the new list.
        /// </summary>
        public override global::Microsoft.FSharp.Collections.FSharpList<global::TaggerLibCSharp.wnd_file_panel> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
        {
            return Misc.g_fps;
        }

        /// <summary>
        /// The class has no fields, so this one shared instance serves every caller.
        /// </summary>
        internal static readonly GetFilePanelsFunc GetFilePanelsInstance = new GetFilePanelsFunc();
    }

    /// <summary>
    /// Async step that does no work and completes an F# async of unit by passing the unit value
    /// straight to the success continuation of the activation context.
    /// </summary>
    [global::System.Serializable()]
    internal sealed class UnitAsyncSuccessFunc : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal UnitAsyncSuccessFunc()
        {
        }

        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
        {
            // null is how F# represents the unit value at run time, so this reports success with
            // ().
            return global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>.Success(ctxt, null);
        }

        /// <summary>
        /// The class is stateless, so one shared instance is reused everywhere.
        /// </summary>
        internal static readonly UnitAsyncSuccessFunc UnitAsyncSuccessInstance = new UnitAsyncSuccessFunc();
    }

    /// <summary>
    /// For any unit argument, returns a new async of unit that succeeds at once through
    /// UnitAsyncSuccessFunc. ProcessFilePanelAsync uses it as the step after the panel call, so the
    /// combined async ends with () once that call has finished.
    /// </summary>
    [global::System.Serializable()]
    internal sealed class UnitAsyncFactory2 : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal UnitAsyncFactory2()
        {
        }

        public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitArg)
        {
            // MakeAsync only wraps the step. Nothing runs until the returned async is started and
            // the step is handed an activation context.
            return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(UnitAsyncSuccessFunc.UnitAsyncSuccessInstance);
        }

        /// <summary>
        /// Shared because the class holds no state.
        /// </summary>
        internal static readonly UnitAsyncFactory2 UnitAsyncFactoryInstance = new UnitAsyncFactory2();
    }

    /// <summary>
    /// Async step that runs computation and then the async returned by binder. Both run under the
    /// same activation context, so cancellation and exceptions pass along the chain.
    /// </summary>
    [global::System.Serializable()]
    internal sealed class FilePanelClickBind : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
        /// <summary>
        /// The async run first. ProcessFilePanelAsync sets it to the result of
        /// mainSplit1.file_panel_cliccato_nel_vuoto for one panel.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;
        /// <summary>
        /// Called with the unit result of computation to get the async that runs second. It is not
        /// called if computation fails or is cancelled.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder;
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal FilePanelClickBind(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder)
          : base()
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
        {
            // Bind starts computation under ctxt. On success it passes the result to binder and
            // continues with the async binder returns. On failure binder is skipped and the error
            // goes to ctxt.
            return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Maps one file panel to an async of unit that runs mainSplit1.file_panel_cliccato_nel_vuoto
    /// on that panel and then finishes with (). Its type, a function from panel to async, is the
    /// one needed to map over the panel list that GetFilePanelsFunc returns.
    /// </summary>
    [global::System.Serializable()]
    internal sealed class ProcessFilePanelAsync : global::Microsoft.FSharp.Core.FSharpFunc<global::TaggerLibCSharp.wnd_file_panel, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ProcessFilePanelAsync()
        {
        }

        public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::TaggerLibCSharp.wnd_file_panel fp)
        {
            // Called once per Invoke with fp. The async it returns becomes the first half of the
            // chain.
            global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> item_file_panel_cliccato_nel_vuoto = mainSplit1.file_panel_cliccato_nel_vuoto(fp);
            // The follow-up ignores the unit result and finishes with (), so the chain's result
            // reflects only that the panel call completed.
            global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder = UnitAsyncFactory2.UnitAsyncFactoryInstance;
            // Wrapping in MakeAsync defers the bind: the panel async is started only when the
            // async returned here is started.
            return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(new FilePanelClickBind(item_file_panel_cliccato_nel_vuoto, binder));
        }

        /// <summary>
        /// Stateless, so a single shared instance is used.
        /// </summary>
        internal static readonly ProcessFilePanelAsync ProcessFilePanelInstance = new ProcessFilePanelAsync();
    }

    /// <summary>
    /// Async step that completes at once with the option it was built with. WrapIconAsync creates
    /// one of these for each icon result.
    /// </summary>
    [global::System.Serializable()]
    internal sealed class WrapIconOptionAsync : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpOption<global::System.Windows.Media.ImageSource>>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
        /// <summary>
        /// The image wrapped as Some, set by WrapIconAsync.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Core.FSharpOption<global::System.Windows.Media.ImageSource> value;
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal WrapIconOptionAsync(global::Microsoft.FSharp.Core.FSharpOption<global::System.Windows.Media.ImageSource> value)
          : base()
        {
            this.value = value;
        }

        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpOption<global::System.Windows.Media.ImageSource>> ctxt)
        {
            // Hands the stored option to the success continuation and does nothing else.
            return global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpOption<global::System.Windows.Media.ImageSource>>.Success(ctxt, this.value);
        }
    }

    /// <summary>
    /// Turns the (ImageSource, bool) pair from MiscBeforeDb.iconOfFileAux into an async that yields
    /// Some of the image, dropping the bool.
    /// </summary>
    [global::System.Serializable()]
    internal sealed class WrapIconAsync : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::System.Windows.Media.ImageSource, bool>, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpOption<global::System.Windows.Media.ImageSource>>>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal WrapIconAsync()
        {
        }

        public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpOption<global::System.Windows.Media.ImageSource>> Invoke(global::System.Tuple<global::System.Windows.Media.ImageSource, bool> iconResult)
        {
            // Only Item1 is used. Item2 is ignored, so later steps in the chain never see it.
            global::System.Windows.Media.ImageSource item = iconResult.Item1;
            // Some is applied in every case, so this binder never yields None. If Item1 is null,
            // the result is still a Some holding null.
            global::Microsoft.FSharp.Core.FSharpOption<global::System.Windows.Media.ImageSource> value = global::Microsoft.FSharp.Core.FSharpOption<global::System.Windows.Media.ImageSource>.Some(item);
            // The option is wrapped in an async that succeeds at once, which is the binder shape
            // that BindIconAsync expects.
            return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(new WrapIconOptionAsync(value));
        }

        /// <summary>
        /// No fields, so one shared instance is enough.
        /// </summary>
        internal static readonly WrapIconAsync WrapIconInstance = new WrapIconAsync();
    }

    /// <summary>
    /// Async step that runs an icon lookup and passes its (ImageSource, bool) result to a binder
    /// that turns it into an option. LoadFolderIconFunc pairs it with WrapIconAsync.
    /// </summary>
    [global::System.Serializable()]
    internal sealed class BindIconAsync : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpOption<global::System.Windows.Media.ImageSource>>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
        /// <summary>
        /// The icon lookup async returned by MiscBeforeDb.iconOfFileAux.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Control.FSharpAsync<global::System.Tuple<global::System.Windows.Media.ImageSource, bool>> computation;
        /// <summary>
        /// Receives the lookup's pair and returns the async that yields the final option.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::System.Windows.Media.ImageSource, bool>, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpOption<global::System.Windows.Media.ImageSource>>> binder;
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal BindIconAsync(global::Microsoft.FSharp.Control.FSharpAsync<global::System.Tuple<global::System.Windows.Media.ImageSource, bool>> computation, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::System.Windows.Media.ImageSource, bool>, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpOption<global::System.Windows.Media.ImageSource>>> binder)
          : base()
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpOption<global::System.Windows.Media.ImageSource>> ctxt)
        {
            // In Bind, the first type argument is the step's result, the option, and the second is
            // the intermediate pair. If computation fails, the binder is not run.
            return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.FSharpOption<global::System.Windows.Media.ImageSource>, global::System.Tuple<global::System.Windows.Media.ImageSource, bool>>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Loader for a folder's icon. When invoked with unit, it builds an async that asks
    /// MiscBeforeDb.iconOfFileAux for the Large icon of a copy of folderName whose fourth
    /// constructor argument is true, then yields the image wrapped in Some.
    /// </summary>
    [global::System.Serializable()]
    internal sealed class LoadFolderIconFunc : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpOption<global::System.Windows.Media.ImageSource>>>
    {
        /// <summary>
        /// The folder whose icon is looked up. Only its fiPath, fiMachineName and fiOrganization
        /// are read.
        /// </summary>
        public global::Tabbles_decl.fileInDbFormat folderName;
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal LoadFolderIconFunc(global::Tabbles_decl.fileInDbFormat folderName)
          : base()
        {
            this.folderName = folderName;
        }

        public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpOption<global::System.Windows.Media.ImageSource>> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
        {
            // A new fileInDbFormat is built from the three fields with true as the fourth
            // argument, whatever folderName holds in that position. This line does not modify
            // folderName.
            global::Tabbles_decl.fileInDbFormat folderAsFile = new global::Tabbles_decl.fileInDbFormat(this.folderName.fiPath, this.folderName.fiMachineName, this.folderName.fiOrganization, true);
            // iconOfFileAux is called during Invoke with iconSize.Large and both trailing flags
            // false. The async it returns is only started when the async built below is run.
            global::Microsoft.FSharp.Control.FSharpAsync<global::System.Tuple<global::System.Windows.Media.ImageSource, bool>> computation = MiscBeforeDb.iconOfFileAux(folderAsFile, MiscBeforeDb.iconSize.Large, false, false);
            // WrapIconAsync drops the pair's bool and wraps the image in Some, so on success this
            // loader always yields a Some.
            global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::System.Windows.Media.ImageSource, bool>, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpOption<global::System.Windows.Media.ImageSource>>> binder = WrapIconAsync.WrapIconInstance;
            // Bundles the lookup and the wrap into one async that runs only when started.
            return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(new BindIconAsync(computation, binder));
        }
    }

    /// <summary>
    /// Behaves like UnitAsyncSuccessFunc: succeeds at once with () through the activation context.
    /// DelayedUnitAsync wraps it.
    /// </summary>
    [global::System.Serializable()]
    internal sealed class UnitAsyncDoneFunc : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal UnitAsyncDoneFunc()
        {
        }

        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
        {
            // null again stands for the unit value.
            return global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>.Success(ctxt, null);
        }

        /// <summary>
        /// Stateless, so a single instance is shared.
        /// </summary>
        internal static readonly UnitAsyncDoneFunc UnitAsyncDoneInstance = new UnitAsyncDoneFunc();
    }

    /// <summary>
    /// For any unit argument, returns an async that succeeds at once with (). QuickTagFolderAsync
    /// uses it as the step after the quick-tag call, so its chain ends with ().
    /// </summary>
    [global::System.Serializable()]
    internal sealed class DelayedUnitAsync : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal DelayedUnitAsync()
        {
        }

        public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitArg)
        {
            // The step is wrapped, not run; it completes only once the async is started.
            return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(UnitAsyncDoneFunc.UnitAsyncDoneInstance);
        }

        /// <summary>
        /// Shared because the class has no fields.
        /// </summary>
        internal static readonly DelayedUnitAsync DelayedUnitInstance = new DelayedUnitAsync();
    }

    /// <summary>
    /// Async step that runs the quick-tag computation and then DelayedUnitAsync's empty follow-up,
    /// using one activation context for both.
    /// </summary>
    [global::System.Serializable()]
    internal sealed class QuickTagUnitBind : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
        /// <summary>
        /// The async returned by mainRec.uiQuickTagOrUntagCts.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;
        /// <summary>
        /// Run with the unit result of computation, and only if computation succeeds.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder;
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal QuickTagUnitBind(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder)
          : base()
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
        {
            // Bind runs computation and then binder's async. Failure or cancellation of the first
            // skips the second.
            return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Quick-tags one folder for one user. Invoking it builds an async that passes a one-element
    /// list describing the folder to mainRec.uiQuickTagOrUntagCts and then finishes with ().
    /// PrepareTabblesAsync wraps it in the async builder's Delay, so this Invoke runs only when
    /// that delayed action is started.
    /// </summary>
    [global::System.Serializable()]
    internal sealed class QuickTagFolderAsync : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
    {
        /// <summary>
        /// User data passed unchanged as the last argument of uiQuickTagOrUntagCts.
        /// </summary>
        public global::Tabbles_decl.userData uid;
        /// <summary>
        /// Folder to tag. Its fiPath, fiMachineName and fiOrganization are copied into a new
        /// fileInDbFormat.
        /// </summary>
        public global::Tabbles_decl.fileInDbFormat folderName;
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal QuickTagFolderAsync(global::Tabbles_decl.userData uid, global::Tabbles_decl.fileInDbFormat folderName)
          : base()
        {
            this.uid = uid;
            this.folderName = folderName;
        }

        public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
        {
            // Cons onto Empty gives a list with exactly one element: a CtFile case wrapping a new
            // fileInDbFormat with true in its fourth position, built the same way as in
            // LoadFolderIconFunc.
            global::Microsoft.FSharp.Collections.FSharpList<global::Tabbles_decl.ctInDbFormat> cts = global::Microsoft.FSharp.Collections.FSharpList<global::Tabbles_decl.ctInDbFormat>.Cons(global::Tabbles_decl.ctInDbFormat.NewCtFile(new global::Tabbles_decl.fileInDbFormat(this.folderName.fiPath, this.folderName.fiMachineName, this.folderName.fiOrganization, true)), global::Microsoft.FSharp.Collections.FSharpList<global::Tabbles_decl.ctInDbFormat>.Empty);
            // Called with Misc.whoCalledQuickCategorize.WcqPopupMessage as the caller value and
            // false as the third argument. Its async is bound below, not awaited here.
            global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation = mainRec.uiQuickTagOrUntagCts(cts, Misc.whoCalledQuickCategorize.WcqPopupMessage, false, this.uid);
            // Follow-up that discards the unit result and ends with ().
            global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder = DelayedUnitAsync.DelayedUnitInstance;
            // The tag call and its follow-up form one async, started only when the caller runs it.
            return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(new QuickTagUnitBind(computation, binder));
        }
    }

    /// <summary>
    /// Async step that completes at once with a stored triple: the phTag list, the optional icon,
    /// and a (text, action) pair.
    /// </summary>
    [global::System.Serializable()]
    internal sealed class TabblesResultAsyncReturn : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Tabbles_decl.phTag>, global::Microsoft.FSharp.Core.FSharpOption<global::System.Windows.Media.ImageSource>, global::System.Tuple<string, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>>>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
        /// <summary>
        /// The triple built by PrepareTabblesAsync, handed to the continuation unchanged.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Tabbles_decl.phTag>, global::Microsoft.FSharp.Core.FSharpOption<global::System.Windows.Media.ImageSource>, global::System.Tuple<string, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>> value;
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal TabblesResultAsyncReturn(global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Tabbles_decl.phTag>, global::Microsoft.FSharp.Core.FSharpOption<global::System.Windows.Media.ImageSource>, global::System.Tuple<string, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>> value)
          : base()
        {
            this.value = value;
        }

        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Tabbles_decl.phTag>, global::Microsoft.FSharp.Core.FSharpOption<global::System.Windows.Media.ImageSource>, global::System.Tuple<string, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>>> ctxt)
        {
            // No work is done here; the stored triple becomes the result of the async.
            return global::Microsoft.FSharp.Control.AsyncActivation<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Tabbles_decl.phTag>, global::Microsoft.FSharp.Core.FSharpOption<global::System.Windows.Media.ImageSource>, global::System.Tuple<string, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>>>.Success(ctxt, this.value);
        }
    }

    /// <summary>
    /// Binder that receives the optional icon and yields an async of the triple (tabbles, icon,
    /// (label, quick-tag action)). The action is stored, not run, so whoever receives the triple
    /// decides when to start it.
    /// </summary>
    [global::System.Serializable()]
    internal sealed class PrepareTabblesAsync : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpOption<global::System.Windows.Media.ImageSource>, global::Microsoft.FSharp.Control.FSharpAsync<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Tabbles_decl.phTag>, global::Microsoft.FSharp.Core.FSharpOption<global::System.Windows.Media.ImageSource>, global::System.Tuple<string, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>>>>
    {
        /// <summary>
        /// Passed to QuickTagFolderAsync for the deferred action.
        /// </summary>
        public global::Tabbles_decl.userData uid;
        /// <summary>
        /// Also passed only to QuickTagFolderAsync. The icon is not derived from it here, because
        /// the icon arrives as ic.
        /// </summary>
        public global::Tabbles_decl.fileInDbFormat folderName;
        /// <summary>
        /// Returned unchanged as the first element of the triple.
        /// </summary>
        public global::Microsoft.FSharp.Collections.FSharpList<global::Tabbles_decl.phTag> tabbles;
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal PrepareTabblesAsync(global::Tabbles_decl.userData uid, global::Tabbles_decl.fileInDbFormat folderName, global::Microsoft.FSharp.Collections.FSharpList<global::Tabbles_decl.phTag> tabbles)
          : base()
        {
            this.uid = uid;
            this.folderName = folderName;
            this.tabbles = tabbles;
        }

        /// <summary>
        /// ic goes into the triple exactly as received, so a None reaching this binder stays None.
        /// </summary>
        public override global::Microsoft.FSharp.Control.FSharpAsync<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Tabbles_decl.phTag>, global::Microsoft.FSharp.Core.FSharpOption<global::System.Windows.Media.ImageSource>, global::System.Tuple<string, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>>> Invoke(global::Microsoft.FSharp.Core.FSharpOption<global::System.Windows.Media.ImageSource> ic)
        {
            // Delay puts off creating QuickTagFolderAsync's async until the action is started.
            // Calling Invoke therefore tags nothing, and starting the action twice calls
            // uiQuickTagOrUntagCts twice.
            global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> quickTagAction = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.Unit>(new QuickTagFolderAsync(this.uid, this.folderName));
            // The label text is the value sd returns for Resource1.addFurtherTabbles2.
            string testo = global::Tabbles_decl.sd(global::TaggerLibCSharp.Resource1.addFurtherTabbles2);
            // Pairs the label with the action so they travel together as the triple's third
            // element.
            global::System.Tuple<string, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> labelledAction = new global::System.Tuple<string, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>(testo, quickTagAction);
            // The order is tabbles first, icon second, labelled action third. Code that reads
            // Item1 to Item3 depends on this order.
            global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Tabbles_decl.phTag>, global::Microsoft.FSharp.Core.FSharpOption<global::System.Windows.Media.ImageSource>, global::System.Tuple<string, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>> value = new global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Tabbles_decl.phTag>, global::Microsoft.FSharp.Core.FSharpOption<global::System.Windows.Media.ImageSource>, global::System.Tuple<string, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>>(this.tabbles, ic, labelledAction);
            // Completes at once with the triple; this step awaits nothing.
            return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(new TabblesResultAsyncReturn(value));
        }
    }

    /// <summary>
    /// Async step that runs the icon-producing computation and feeds its option result to the
    /// binder, which yields the final triple.
    /// </summary>
    [global::System.Serializable()]
    internal sealed class BindTabblesResult : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Tabbles_decl.phTag>, global::Microsoft.FSharp.Core.FSharpOption<global::System.Windows.Media.ImageSource>, global::System.Tuple<string, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>>>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
        /// <summary>
        /// Async that yields the optional icon. Its type matches the async that LoadFolderIconFunc
        /// returns.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpOption<global::System.Windows.Media.ImageSource>> computation;
        /// <summary>
        /// Receives the option and returns the async of the triple, as PrepareTabblesAsync does.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpOption<global::System.Windows.Media.ImageSource>, global::Microsoft.FSharp.Control.FSharpAsync<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Tabbles_decl.phTag>, global::Microsoft.FSharp.Core.FSharpOption<global::System.Windows.Media.ImageSource>, global::System.Tuple<string, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>>>> binder;
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal BindTabblesResult(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpOption<global::System.Windows.Media.ImageSource>> computation, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpOption<global::System.Windows.Media.ImageSource>, global::Microsoft.FSharp.Control.FSharpAsync<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Tabbles_decl.phTag>, global::Microsoft.FSharp.Core.FSharpOption<global::System.Windows.Media.ImageSource>, global::System.Tuple<string, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>>>> binder)
          : base()
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Tabbles_decl.phTag>, global::Microsoft.FSharp.Core.FSharpOption<global::System.Windows.Media.ImageSource>, global::System.Tuple<string, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>>> ctxt)
        {
            // In Bind, the triple is the step's result and the option is the intermediate value.
            // If the icon computation fails, the binder is skipped and no triple is built.
            return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Tabbles_decl.phTag>, global::Microsoft.FSharp.Core.FSharpOption<global::System.Windows.Media.ImageSource>, global::System.Tuple<string, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>>, global::Microsoft.FSharp.Core.FSharpOption<global::System.Windows.Media.ImageSource>>(ctxt, this.computation, this.binder);
        }
    }

    [global::System.Serializable()]
    internal sealed partial class TabblesLoaderFactory : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Collections.FSharpList<global::Tabbles_decl.phTag>, global::Microsoft.FSharp.Control.FSharpAsync<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Tabbles_decl.phTag>, global::Microsoft.FSharp.Core.FSharpOption<global::System.Windows.Media.ImageSource>, global::System.Tuple<string, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>>>>
    {
        /// <summary>
        /// User data kept by this function object. Its type, like that of folderName, matches the
        /// fields of PrepareTabblesAsync.
        /// </summary>
        public global::Tabbles_decl.userData uid;
        /// <summary>
        /// The folder this function object is built for.
        /// </summary>
        public global::Tabbles_decl.fileInDbFormat folderName;
        /// <summary>
        /// Stores both values. The phTag list is not stored here; per the base function type, it
        /// arrives later as the argument of Invoke.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal TabblesLoaderFactory(global::Tabbles_decl.userData uid, global::Tabbles_decl.fileInDbFormat folderName)
          : base()
        {
            this.uid = uid;
            this.folderName = folderName;
        }
    }
}
