/*
 * Builds, from hand-made F# async closure objects, the step that records a detected disk in the
 * database and returns a folder-shortcut tabble for it. UpdateDiskNameAsync starts the chain: it
 * runs the database update, then passes that bool to ResolveTabbleAfterDb, which builds the result
 * tuple. Unless its startup flag is set, that step first loads the file's large icon and shows an
 * informational popup naming the disk, and only then yields the tuple wrapped in Some. Each Bind
 * class links one async value to the function that consumes its result. Each Return or Delay class
 * produces a finished value, so the popup step completes before the tuple is returned.
 */
using System;
using System.Windows.Media;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Misc;
using static Tabbles_decl;

public static partial class wndInvisible
{
    /// <summary>
    /// Async body that completes at once with the stored icon option, by signalling success on the
    /// continuation context it is given; it never waits.
    /// </summary>
    [Serializable]
    internal sealed class ReturnIconOption : FSharpFunc<AsyncActivation<FSharpOption<ImageSource>>, AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpOption<ImageSource> value;

        [System.Diagnostics.DebuggerNonUserCode]
        internal ReturnIconOption(FSharpOption<ImageSource> value) : base()
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<ImageSource>> ctxt)
        {
            return AsyncActivation<FSharpOption<ImageSource>>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Binder that turns the (icon, flag) pair from the icon loader into an async yielding
    /// Some(icon); only the pair's first item is kept.
    /// </summary>
    [Serializable]
    internal sealed class IconToOptionAsync : FSharpFunc<Tuple<ImageSource, bool>, FSharpAsync<FSharpOption<ImageSource>>>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal IconToOptionAsync() : base()
        {
        }

        public override FSharpAsync<FSharpOption<ImageSource>> Invoke(Tuple<ImageSource, bool> iconResult)
        {
            ImageSource icon = iconResult.Item1;

            FSharpOption<ImageSource> value = FSharpOption<ImageSource>.Some(icon);
            return AsyncPrimitives.MakeAsync(new ReturnIconOption(value));
        }

        /// <summary>
        /// One shared instance is enough because the binder holds no state; every LoadFileIconAsync
        /// reuses it.
        /// </summary>
        internal static readonly IconToOptionAsync Instance = new IconToOptionAsync();
    }

    /// <summary>
    /// Async body that runs the icon computation and hands its pair to the binder;
    /// AsyncPrimitives.Bind carries the caller's continuation, cancellation and error handling
    /// through both steps.
    /// </summary>
    [Serializable]
    internal sealed class BindIconAsync : FSharpFunc<AsyncActivation<FSharpOption<ImageSource>>, AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Tuple<ImageSource, bool>> computation;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Tuple<ImageSource, bool>, FSharpAsync<FSharpOption<ImageSource>>> binder;

        [System.Diagnostics.DebuggerNonUserCode]
        internal BindIconAsync(FSharpAsync<Tuple<ImageSource, bool>> computation, FSharpFunc<Tuple<ImageSource, bool>, FSharpAsync<FSharpOption<ImageSource>>> binder) : base()
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<ImageSource>> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Icon-loading step run through Delay, so no icon lookup happens until the popup step actually
    /// starts.
    /// </summary>
    [Serializable]
    internal sealed class LoadFileIconAsync : FSharpFunc<Unit, FSharpAsync<FSharpOption<ImageSource>>>
    {
        public fileInDbFormat file;

        [System.Diagnostics.DebuggerNonUserCode]
        internal LoadFileIconAsync(fileInDbFormat file) : base()
        {
            this.file = file;
        }

        public override FSharpAsync<FSharpOption<ImageSource>> Invoke(Unit unitVar)
        {
            // The copy keeps the path, machine and organization of file and differs only in its
            // last constructor argument, set to true; the icon is looked up from this copy, not
            // from the stored record.
            fileInDbFormat currentDiskFile = new fileInDbFormat(file.fiPath, file.fiMachineName, file.fiOrganization, true);

            FSharpAsync<Tuple<ImageSource, bool>> computation = MiscBeforeDb.iconOfFileAux(currentDiskFile, MiscBeforeDb.iconSize.Large, false, false);
            // The loader yields an (icon, flag) pair, which the shared binder reduces to an icon
            // option for the popup.
            FSharpFunc<Tuple<ImageSource, bool>, FSharpAsync<FSharpOption<ImageSource>>> binder = IconToOptionAsync.Instance;

            return AsyncPrimitives.MakeAsync(new BindIconAsync(computation, binder));
        }
    }

    /// <summary>
    /// Stateless callback handed to the popup; invoking it just returns Misc.noActionA().
    /// </summary>
    [Serializable]
    internal sealed class NoActionAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal NoActionAsync() : base()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return Misc.noActionA();
        }

        internal static readonly NoActionAsync Instance = new NoActionAsync();
    }

    /// <summary>
    /// Binder that shows the drive-detected popup, using the icon option it receives and the
    /// message captured at construction.
    /// </summary>
    [Serializable]
    internal sealed class ShowDriveDetectedPopup : FSharpFunc<FSharpOption<ImageSource>, FSharpAsync<Unit>>
    {
        public string msg;

        [System.Diagnostics.DebuggerNonUserCode]
        internal ShowDriveDetectedPopup(string msg) : base()
        {
            this.msg = msg;
        }

        public override FSharpAsync<Unit> Invoke(FSharpOption<ImageSource> ic)
        {
            // The title is the localized info text, and the popup gets an empty list of (label,
            // action) entries, normal kind and colour, and no tags.
            popup.showPopup3(sd(TaggerLibCSharp.Resource1.infoLong), this.msg, FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty,
              popupKind.PkNormal, Misc.popupColor.PopupColorNormal, ic, FSharpList<phTag>.Empty, NoActionAsync.Instance);

            // showPopup3 is called synchronously inside Invoke, so the popup is issued before this
            // empty async is returned; the step itself only produces unit.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Async body that runs the icon loader and feeds its option to the popup binder;
    /// ResolveTabbleAfterDb uses it as the popup step.
    /// </summary>
    [Serializable]
    internal sealed class BindPopupAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<FSharpOption<ImageSource>> computation;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpOption<ImageSource>, FSharpAsync<Unit>> binder;

        [System.Diagnostics.DebuggerNonUserCode]
        internal BindPopupAsync(FSharpAsync<FSharpOption<ImageSource>> computation, FSharpFunc<FSharpOption<ImageSource>, FSharpAsync<Unit>> binder) : base()
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Async body that completes immediately with the prepared result option.
    /// </summary>
    [Serializable]
    internal sealed class ReturnTabbleResult<b_> : FSharpFunc<AsyncActivation<FSharpOption<Tuple<phTabble, FSharpOption<b_>, bringIntoView>>>, AsyncReturn>
    {
        public FSharpOption<Tuple<phTabble, FSharpOption<b_>, bringIntoView>> value;

        internal ReturnTabbleResult(FSharpOption<Tuple<phTabble, FSharpOption<b_>, bringIntoView>> value) : base()
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Tuple<phTabble, FSharpOption<b_>, bringIntoView>>> ctxt)
        {
            return AsyncActivation<FSharpOption<Tuple<phTabble, FSharpOption<b_>, bringIntoView>>>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Delayed producer of Some(ret); the tuple is fixed at construction, so every run yields the
    /// same tuple object.
    /// </summary>
    [Serializable]
    internal sealed class DelayTabbleResult<b_> : FSharpFunc<Unit, FSharpAsync<FSharpOption<Tuple<phTabble, FSharpOption<b_>, bringIntoView>>>>
    {
        public Tuple<phTabble, FSharpOption<b_>, bringIntoView> ret;

        internal DelayTabbleResult(Tuple<phTabble, FSharpOption<b_>, bringIntoView> ret) : base()
        {
            this.ret = ret;
        }

        public override FSharpAsync<FSharpOption<Tuple<phTabble, FSharpOption<b_>, bringIntoView>>> Invoke(Unit unitVar)
        {
            FSharpOption<Tuple<phTabble, FSharpOption<b_>, bringIntoView>> value = FSharpOption<Tuple<phTabble, FSharpOption<b_>, bringIntoView>>.Some(ret);
            return AsyncPrimitives.MakeAsync<FSharpOption<Tuple<phTabble, FSharpOption<b_>, bringIntoView>>>(new ReturnTabbleResult<b_>(value));
        }
    }

    /// <summary>
    /// Continuation for the sequence: it ignores the unit from the popup step and returns the
    /// prepared computation unchanged.
    /// </summary>
    [Serializable]
    internal sealed class ReturnComputation<b_> : FSharpFunc<Unit, FSharpAsync<FSharpOption<Tuple<phTabble, FSharpOption<b_>, bringIntoView>>>>
    {
        public FSharpAsync<FSharpOption<Tuple<phTabble, FSharpOption<b_>, bringIntoView>>> computation2;

        internal ReturnComputation(FSharpAsync<FSharpOption<Tuple<phTabble, FSharpOption<b_>, bringIntoView>>> computation2) : base()
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<FSharpOption<Tuple<phTabble, FSharpOption<b_>, bringIntoView>>> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Async body that runs the popup step, or the empty step, before the result computation, which
    /// fixes the order popup first, result second.
    /// </summary>
    [Serializable]
    internal sealed class BindTabbleSequence<b_> : FSharpFunc<AsyncActivation<FSharpOption<Tuple<phTabble, FSharpOption<b_>, bringIntoView>>>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;

        public FSharpFunc<Unit, FSharpAsync<FSharpOption<Tuple<phTabble, FSharpOption<b_>, bringIntoView>>>> part2;

        internal BindTabbleSequence(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<FSharpOption<Tuple<phTabble, FSharpOption<b_>, bringIntoView>>>> part2) : base()
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Tuple<phTabble, FSharpOption<b_>, bringIntoView>>> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, this.computation1, this.part2);
        }
    }

    /// <summary>
    /// Binder run after the database update. It builds the folder-shortcut tabble from the file's
    /// machine and path, the user's id and the disk's shortcut name.
    /// </summary>
    [Serializable]
    internal sealed class ResolveTabbleAfterDb<b_> : FSharpFunc<bool, FSharpAsync<FSharpOption<Tuple<phTabble, FSharpOption<b_>, bringIntoView>>>>
    {
        public fileInDbFormat file;

        public bool siamo_all_avvio_di_tabbles;

        public userData uid;

        public diskNameResult DiskInfo;

        internal ResolveTabbleAfterDb(fileInDbFormat file, bool siamo_all_avvio_di_tabbles, userData uid, diskNameResult diskInfo) : base()
        {
            this.file = file;
            this.siamo_all_avvio_di_tabbles = siamo_all_avvio_di_tabbles;
            this.uid = uid;
            this.DiskInfo = diskInfo;
        }

        public override FSharpAsync<FSharpOption<Tuple<phTabble, FSharpOption<b_>, bringIntoView>>> Invoke(bool updated)
        {
            phTabble pt = phTabble.NewPts(physicalTabbleSet.NewPtsFolder(new logicalFolderShortcut(file.fiMachineName, file.fiPath, uid.udUid, DiskInfo.shortcutName)));

            // F# represents None as null, so the second tuple item is None.
            FSharpOption<b_> a = null;
            // The result always asks for the tabble to be brought into view.
            bringIntoView c = bringIntoView.BringIntoView;
            Tuple<phTabble, FSharpOption<b_>, bringIntoView> ret = Tuple.Create(pt, a, c);

            FSharpAsync<Unit> popupStep;

            // When the flag is true, no popup or icon lookup happens and popupStep is an empty
            // async. The result still passes through the same sequence below.
            if (!siamo_all_avvio_di_tabbles)
            {
                // Every "[1]" in the localized text is replaced with the disk's displayName value; if the
                // text has no "[1]", the message is shown unchanged.
                string msg = sd(TaggerLibCSharp.Resource1.drive_detected).Replace("[1]", DiskInfo.displayName);

                // Delay defers LoadFileIconAsync, so the icon is loaded only when popupStep runs.
                FSharpAsync<FSharpOption<ImageSource>> iconComputation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new LoadFileIconAsync(file));
                FSharpFunc<FSharpOption<ImageSource>, FSharpAsync<Unit>> showPopup = new ShowDriveDetectedPopup(msg);

                popupStep = AsyncPrimitives.MakeAsync(new BindPopupAsync(iconComputation, showPopup));
            }
            else
            {
                popupStep = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            // The result is wrapped in Delay and reached through ReturnComputation, so it is
            // produced only after popupStep has finished.
            FSharpAsync<FSharpOption<Tuple<phTabble, FSharpOption<b_>, bringIntoView>>> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new DelayTabbleResult<b_>(ret));
            FSharpFunc<Unit, FSharpAsync<FSharpOption<Tuple<phTabble, FSharpOption<b_>, bringIntoView>>>> part2 = new ReturnComputation<b_>(computation2);

            return AsyncPrimitives.MakeAsync(new BindTabbleSequence<b_>(popupStep, part2));
        }
    }

    /// <summary>
    /// Async body that awaits the database update's bool and passes it to ResolveTabbleAfterDb.
    /// </summary>
    [Serializable]
    internal sealed class BindDbUpdate<b_> : FSharpFunc<AsyncActivation<FSharpOption<Tuple<phTabble, FSharpOption<b_>, bringIntoView>>>, AsyncReturn>
    {
        public FSharpAsync<bool> computation;

        public FSharpFunc<bool, FSharpAsync<FSharpOption<Tuple<phTabble, FSharpOption<b_>, bringIntoView>>>> binder;

        internal BindDbUpdate(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<FSharpOption<Tuple<phTabble, FSharpOption<b_>, bringIntoView>>>> binder) : base()
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Tuple<phTabble, FSharpOption<b_>, bringIntoView>>> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Entry of the chain: a delayed function that, when run, issues the database update keyed by
    /// the disk's shortcut name and the file's machine and path. It then continues with
    /// ResolveTabbleAfterDb, carrying the same file, flag, user and disk info.
    /// </summary>
    [Serializable]
    internal sealed class UpdateDiskNameAsync<b_> : FSharpFunc<Unit, FSharpAsync<FSharpOption<Tuple<phTabble, FSharpOption<b_>, bringIntoView>>>>
    {
        public fileInDbFormat file;

        public bool siamo_all_avvio_di_tabbles;

        public userData uid;

        public diskNameResult dat;

        internal UpdateDiskNameAsync(fileInDbFormat file, bool siamo_all_avvio_di_tabbles, userData uid, diskNameResult dat) : base()
        {
            this.file = file;
            this.siamo_all_avvio_di_tabbles = siamo_all_avvio_di_tabbles;
            this.uid = uid;
            this.dat = dat;
        }

        public override FSharpAsync<FSharpOption<Tuple<phTabble, FSharpOption<b_>, bringIntoView>>> Invoke(Unit unitVar)
        {
            // The update call is made inside Invoke, so building this object does no database
            // work; the work starts only when the surrounding async is run.
            FSharpAsync<bool> computation = dbFunctionsWithTransactions.dbUpdateNameOfDiskOrCreateNewFshortcut(dat.shortcutName, file.fiMachineName, file.fiPath);
            return AsyncPrimitives.MakeAsync(new BindDbUpdate<b_>(computation, new ResolveTabbleAfterDb<b_>(file, siamo_all_avvio_di_tabbles, uid, dat)));
        }
    }

    [Serializable]
    internal sealed partial class DelayedTabbleComputation<b_> : FSharpFunc<Unit, FSharpAsync<FSharpOption<Tuple<phTabble, FSharpOption<b_>, bringIntoView>>>>
    {
        /// <summary>
        /// Holds a prepared result computation of the same shape that ResolveTabbleAfterDb returns.
        /// </summary>
        public FSharpAsync<FSharpOption<Tuple<phTabble, FSharpOption<b_>, bringIntoView>>> computation2;
    }
}
