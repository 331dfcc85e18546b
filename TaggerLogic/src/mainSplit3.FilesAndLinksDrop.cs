/*
 * Builds the F# async workflows that run when files, folders or links are dropped onto tags, out
 * of small function objects chained with AsyncPrimitives.Bind. Folder path: DelayedDirectoryCheck
 * defers DirectoryCheckAsync2, which asks DriveLogger.directoryExists and hands the answer to
 * CtFileCreator. List path: CtsDropHandler either shows a popup for an empty list or forwards the
 * items to mainRec.onCtsDroppedOnAtomsOrVicev. Link path: TitleFromUrlAsync looks up a page title,
 * TitleOptionMapper falls back to the URL, and DropUrlWithTitle wraps the link as one item and
 * forwards it the same way. Each object keeps only the values it needs for its own step.
 */
using System;
using System.Diagnostics;
using System.Windows;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static mainRec;
using static popup;
using static Tabbles_decl.ctInDbFormat;
using static Tabbles_decl.phTabble;
using static Tabbles_decl;
using static TaggerLibCSharp.Resource1;
using static TaggerLibCSharp.wnd_file_panel;
using TaggerLibCSharp;

public static partial class mainSplit3
{
    /// <summary>
    /// Asynchronous step that first runs a yes/no computation and then continues with whatever item
    /// workflow the binder builds from that answer; DirectoryCheckAsync2 uses it to chain the
    /// folder check to CtFileCreator.
    /// </summary>
    [Serializable]
                internal sealed class BindBoolAsync : FSharpFunc<AsyncActivation<ctInDbFormat>, AsyncReturn>
                {
                    /// <summary>
                    /// The computation whose boolean result is awaited before the binder is called.
                    /// </summary>
                    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                    public FSharpAsync<bool> computation;

                    /// <summary>
                    /// Turns the boolean into the next workflow; its result becomes this step's
                    /// result.
                    /// </summary>
                    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                    public FSharpFunc<bool, FSharpAsync<ctInDbFormat>> binder;

                    [DebuggerNonUserCode]
                    internal BindBoolAsync(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<ctInDbFormat>> binder)
                    {
                        this.computation = computation;
                        this.binder = binder;
                    }

                    public override AsyncReturn Invoke(AsyncActivation<ctInDbFormat> ctxt)
                    {
                        // Bind starts the computation on the caller's activation context and
                        // passes the boolean to the binder when it completes. Cancellation and
                        // exceptions flow through the same context, so a failure in the check
                        // skips the binder.
                        return AsyncPrimitives.Bind<ctInDbFormat, bool>(ctxt, computation, binder);
                    }
                }

                /// <summary>
                /// Body of the delayed folder check: given the user and a path, it produces the
                /// workflow that tests the path and turns the result into an item.
                /// </summary>
                [Serializable]
                internal sealed class DirectoryCheckAsync2 : FSharpFunc<Unit, FSharpAsync<ctInDbFormat>>
                {
                    /// <summary>
                    /// User passed through to CtFileCreator unchanged.
                    /// </summary>
                    public userData uid;

                    /// <summary>
                    /// Path tested with DriveLogger.directoryExists and also handed to
                    /// CtFileCreator.
                    /// </summary>
                    public string path;

                    [DebuggerNonUserCode]
                    internal DirectoryCheckAsync2(userData uid, string path)
                    {
                        this.uid = uid;
                        this.path = path;
                    }

                    public override FSharpAsync<ctInDbFormat> Invoke(Unit unitVar)
                    {
                        // This only builds the existence check; nothing is queried until the
                        // returned workflow is run by Bind.
                        FSharpAsync<bool> computation = DriveLogger.directoryExists(path);
                        // CtFileCreator receives the boolean from the check together with uid and
                        // path, so it can choose how to describe the item for a folder versus a
                        // non-folder.
                        FSharpFunc<bool, FSharpAsync<ctInDbFormat>> binder = new CtFileCreator(uid, path);
                        // Wraps the bind step as an FSharpAsync so callers can compose it with
                        // other workflows.
                        return AsyncPrimitives.MakeAsync(new BindBoolAsync(computation, binder));
                    }
                }

                /// <summary>
                /// Maps a path string to a deferred check-and-create workflow for the given user;
                /// one instance can be reused for many paths because only uid is stored.
                /// </summary>
                [Serializable]
                internal sealed class DelayedDirectoryCheck : FSharpFunc<string, FSharpAsync<ctInDbFormat>>
                {
                    public userData uid;

                    [DebuggerNonUserCode]
                    internal DelayedDirectoryCheck(userData uid)
                    {
                        this.uid = uid;
                    }

                    public override FSharpAsync<ctInDbFormat> Invoke(string path)
                    {
                        // Delay means DirectoryCheckAsync2.Invoke runs only when the returned
                        // workflow starts, so building the workflow for a path costs nothing and
                        // every run repeats the disk check.
                        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new DirectoryCheckAsync2(uid, path));
                    }
                }

                /// <summary>
                /// Completes at once with the unit value; it keeps no state, so one shared instance
                /// serves every use.
                /// </summary>
                [Serializable]
                internal sealed class UnitSuccess : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
                {
                    internal static readonly UnitSuccess SuccessUnitInstance = new UnitSuccess();

                    [DebuggerNonUserCode]
                    internal UnitSuccess()
                    {
                    }

                    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
                    {
                        // Passing null is how the unit value is represented for F# code.
                        return AsyncActivation<Unit>.Success(ctxt, (Unit)null);
                    }
                }

                /// <summary>
                /// Continuation used after a drop finishes; it ignores its input and returns the
                /// immediately completing UnitSuccess workflow.
                /// </summary>
                [Serializable]
                internal sealed class UnitAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
                {
                    internal static readonly UnitAsync UnitAsyncInstance = new UnitAsync();

                    [DebuggerNonUserCode]
                    internal UnitAsync()
                    {
                    }

                    public override FSharpAsync<Unit> Invoke(Unit _arg108)
                    {
                        // The same stateless activation object is wrapped on every call; only the
                        // FSharpAsync wrapper is new.
                        return AsyncPrimitives.MakeAsync(UnitSuccess.SuccessUnitInstance);
                    }
                }

                /// <summary>
                /// Runs a unit workflow and then the binder's workflow, so the second starts only
                /// after the first completes.
                /// </summary>
                [Serializable]
                internal sealed class BindUnitAsync3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
                {
                    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                    public FSharpAsync<Unit> computation;

                    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

                    [DebuggerNonUserCode]
                    internal BindUnitAsync3(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
                    {
                        this.computation = computation;
                        this.binder = binder;
                    }

                    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
                    {
                        // Bind keeps the two steps in order: the binder is invoked with unit only
                        // after computation has finished.
                        return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
                    }
                }

                /// <summary>
                /// Receives the list of items produced for a drop and either reports that nothing
                /// could be done or applies the drop to the target tags.
                /// </summary>
                [Serializable]
                internal sealed class CtsDropHandler : FSharpFunc<FSharpList<ctInDbFormat>, FSharpAsync<Unit>>
                {
                    /// <summary>
                    /// User passed on to onCtsDroppedOnAtomsOrVicev.
                    /// </summary>
                    public userData uid;

                    /// <summary>
                    /// Tags the dropped items are applied to; passed unchanged to the drop routine.
                    /// </summary>
                    public FSharpList<phTabble> normal_atoms;

                    [DebuggerNonUserCode]
                    internal CtsDropHandler(userData uid, FSharpList<phTabble> normal_atoms)
                    {
                        this.uid = uid;
                        this.normal_atoms = normal_atoms;
                    }

                    public override FSharpAsync<Unit> Invoke(FSharpList<ctInDbFormat> cts)
                    {
                        // An F# list has a null tail only when it is the empty list, so this
                        // branch means no items were produced. For example, a drop whose items all
                        // failed to resolve reaches the popup instead of an empty drop call.
                        if (cts.TailOrNull == null)
                        {
                            // Shows the notice with an empty list of extra actions, so the popup
                            // offers no buttons that start further workflows.
                            popup.showPopup(sd(infoLong), sd(diskDetachedOperationNotCompleted), FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty);
                            // Zero finishes at once with unit, so an empty drop ends here without
                            // calling the drop routine.
                            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                        }
                        else
                        {
                            // Applies all the items to the captured tags as one drop.
                            FSharpAsync<Unit> computation = mainRec.onCtsDroppedOnAtomsOrVicev(cts, normal_atoms, uid);
                            FSharpFunc<Unit, FSharpAsync<Unit>> binder = UnitAsync.UnitAsyncInstance;
                            // Binding to UnitAsync makes this workflow complete only after the
                            // drop routine has completed, still yielding unit.
                            return AsyncPrimitives.MakeAsync(new BindUnitAsync3(computation, binder));
                        }
                    }
                }

                /// <summary>
                /// Connects a workflow that produces the item list to a binder such as
                /// CtsDropHandler, so the list is handed over only after it has been fully built.
                /// </summary>
                [Serializable]
                internal sealed class BindCtListAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
                {
                    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                    public FSharpAsync<FSharpList<ctInDbFormat>> computation;

                    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                    public FSharpFunc<FSharpList<ctInDbFormat>, FSharpAsync<Unit>> binder;

                    [DebuggerNonUserCode]
                    internal BindCtListAsync(FSharpAsync<FSharpList<ctInDbFormat>> computation, FSharpFunc<FSharpList<ctInDbFormat>, FSharpAsync<Unit>> binder)
                    {
                        this.computation = computation;
                        this.binder = binder;
                    }

                    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
                    {
                        // The list computation runs first; its finished list is the binder's
                        // argument, and the binder's unit workflow is the overall result.
                        return AsyncPrimitives.Bind<Unit, FSharpList<ctInDbFormat>>(ctxt, computation, binder);
                    }
                }

                /// <summary>
                /// Completes immediately with the raw URL string; used as the title when no page
                /// title was found.
                /// </summary>
                [Serializable]
                internal sealed class UrlSuccess : FSharpFunc<AsyncActivation<string>, AsyncReturn>
                {
                    public string url_str;

                    [DebuggerNonUserCode]
                    internal UrlSuccess(string url_str)
                    {
                        this.url_str = url_str;
                    }

                    public override AsyncReturn Invoke(AsyncActivation<string> ctxt)
                    {
                        // Delivers the stored URL as the workflow result without further work.
                        return AsyncActivation<string>.Success(ctxt, url_str);
                    }
                }

                /// <summary>
                /// Completes immediately with a found page title.
                /// </summary>
                [Serializable]
                internal sealed class TitleSuccess : FSharpFunc<AsyncActivation<string>, AsyncReturn>
                {
                    public string Title;

                    [DebuggerNonUserCode]
                    internal TitleSuccess(string t)
                    {
                        this.Title = t;
                    }

                    public override AsyncReturn Invoke(AsyncActivation<string> ctxt)
                    {
                        // Delivers the stored title as the workflow result.
                        return AsyncActivation<string>.Success(ctxt, Title);
                    }
                }

                /// <summary>
                /// Turns the optional title from the lookup into a definite string, keeping the URL
                /// as the fallback.
                /// </summary>
                [Serializable]
                internal sealed class TitleOptionMapper : FSharpFunc<FSharpOption<string>, FSharpAsync<string>>
                {
                    public string url_str;

                    [DebuggerNonUserCode]
                    internal TitleOptionMapper(string url_str)
                    {
                        this.url_str = url_str;
                    }

                    public override FSharpAsync<string> Invoke(FSharpOption<string> mt)
                    {
                        // A null option is how None is represented, so the lookup found no title;
                        // the URL itself becomes the link's title.
                        if (mt == null)
                        {
                            return AsyncPrimitives.MakeAsync(new UrlSuccess(url_str));
                        }
                        else
                        {
                            FSharpOption<string> fSharpOption = mt;
                            // The option is Some here, so Value is safe to read.
                            string t = fSharpOption.Value;
                            return AsyncPrimitives.MakeAsync(new TitleSuccess(t));
                        }
                    }
                }

                /// <summary>
                /// Runs the optional-title lookup and then the mapper, so the result is always a
                /// plain string.
                /// </summary>
                [Serializable]
                internal sealed class BindTitleOptionAsync : FSharpFunc<AsyncActivation<string>, AsyncReturn>
                {
                    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                    public FSharpAsync<FSharpOption<string>> computation;

                    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                    public FSharpFunc<FSharpOption<string>, FSharpAsync<string>> binder;

                    [DebuggerNonUserCode]
                    internal BindTitleOptionAsync(FSharpAsync<FSharpOption<string>> computation, FSharpFunc<FSharpOption<string>, FSharpAsync<string>> binder)
                    {
                        this.computation = computation;
                        this.binder = binder;
                    }

                    public override AsyncReturn Invoke(AsyncActivation<string> ctxt)
                    {
                        // Bind passes the lookup's option to TitleOptionMapper once the lookup has
                        // completed.
                        return AsyncPrimitives.Bind<string, FSharpOption<string>>(ctxt, computation, binder);
                    }
                }

                /// <summary>
                /// Starting point of the link path: builds the workflow that fetches a title for
                /// the URL and resolves it to a string.
                /// </summary>
                [Serializable]
                internal sealed class TitleFromUrlAsync : FSharpFunc<Unit, FSharpAsync<string>>
                {
                    public string url_str;

                    [DebuggerNonUserCode]
                    internal TitleFromUrlAsync(string url_str)
                    {
                        this.url_str = url_str;
                    }

                    public override FSharpAsync<string> Invoke(Unit unitVar)
                    {
                        // Builds the title lookup for the URL; the result is an option, None
                        // meaning no title was obtained.
                        FSharpAsync<FSharpOption<string>> computation = Misc.titleOfUrl_mustExecInThread(url_str);
                        FSharpFunc<FSharpOption<string>, FSharpAsync<string>> binder = new TitleOptionMapper(url_str);
                        // The returned workflow yields either the found title or the URL, never a
                        // missing value.
                        return AsyncPrimitives.MakeAsync(new BindTitleOptionAsync(computation, binder));
                    }
                }

                /// <summary>
                /// Same behaviour as UnitSuccess: completes with unit right away and is shared as
                /// one instance.
                /// </summary>
                [Serializable]
                internal sealed class UnitSuccessActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
                {
                    internal static readonly UnitSuccessActivation SucceedUnitInstance = new UnitSuccessActivation();

                    [DebuggerNonUserCode]
                    internal UnitSuccessActivation()
                    {
                    }

                    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
                    {
                        return AsyncActivation<Unit>.Success(ctxt, (Unit)null);
                    }
                }

                /// <summary>
                /// Continuation for the link drop, mirroring UnitAsync: ignores its input and
                /// returns the completed-unit workflow.
                /// </summary>
                [Serializable]
                internal sealed class UnitAsyncFactory6 : FSharpFunc<Unit, FSharpAsync<Unit>>
                {
                    internal static readonly UnitAsyncFactory6 UnitAsyncFactoryInstance = new UnitAsyncFactory6();

                    [DebuggerNonUserCode]
                    internal UnitAsyncFactory6()
                    {
                    }

                    public override FSharpAsync<Unit> Invoke(Unit _arg111)
                    {
                        return AsyncPrimitives.MakeAsync(UnitSuccessActivation.SucceedUnitInstance);
                    }
                }

                /// <summary>
                /// Sequences the link drop routine with the completing continuation, so the link
                /// workflow ends only after the drop has finished.
                /// </summary>
                [Serializable]
                internal sealed class BindUnitDropAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
                {
                    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                    public FSharpAsync<Unit> computation;

                    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

                    [DebuggerNonUserCode]
                    internal BindUnitDropAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
                    {
                        this.computation = computation;
                        this.binder = binder;
                    }

                    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
                    {
                        return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
                    }
                }

                /// <summary>
                /// Receives the resolved title and drops a single link item onto the captured tags.
                /// </summary>
                [Serializable]
                internal sealed class DropUrlWithTitle : FSharpFunc<string, FSharpAsync<Unit>>
                {
                    public userData uid;

                    public FSharpList<phTabble> normal_atoms;

                    /// <summary>
                    /// URL of the dropped link, stored together with the title in the new item.
                    /// </summary>
                    public string url_str;

                    [DebuggerNonUserCode]
                    internal DropUrlWithTitle(userData uid, FSharpList<phTabble> normal_atoms, string url_str)
                    {
                        this.uid = uid;
                        this.normal_atoms = normal_atoms;
                        this.url_str = url_str;
                    }

                    public override FSharpAsync<Unit> Invoke(string title)
                    {
                        // Builds a one-element list holding a URL item made from the URL, the
                        // user's udUid and the title. For example, a lookup that found no title
                        // gives an item whose title equals the URL.
                        FSharpList<ctInDbFormat> cts = FSharpList<ctInDbFormat>.Cons(NewCtUrl(new logicalUrl(url_str, uid.udUid, title)), FSharpList<ctInDbFormat>.Empty);
                        // Uses the same drop routine as CtsDropHandler, so links and other items
                        // are applied to tags the same way.
                        FSharpAsync<Unit> computation = mainRec.onCtsDroppedOnAtomsOrVicev(cts, normal_atoms, uid);
                        FSharpFunc<Unit, FSharpAsync<Unit>> binder = UnitAsyncFactory6.UnitAsyncFactoryInstance;
                        // Wrapped so the caller receives a unit workflow that completes after the
                        // drop.
                        return AsyncPrimitives.MakeAsync(new BindUnitDropAsync(computation, binder));
                    }
                }

                /// <summary>
                /// Joins the title workflow to DropUrlWithTitle: the link is dropped only after its
                /// title, or the URL fallback, is known.
                /// </summary>
                [Serializable]
                internal sealed class BindTitleDropAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
                {
                    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                    public FSharpAsync<string> computation;

                    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                    public FSharpFunc<string, FSharpAsync<Unit>> binder;

                    [DebuggerNonUserCode]
                    internal BindTitleDropAsync(FSharpAsync<string> computation, FSharpFunc<string, FSharpAsync<Unit>> binder)
                    {
                        this.computation = computation;
                        this.binder = binder;
                    }

                    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
                    {
                        // Bind feeds the resolved title string to the binder and returns the
                        // binder's unit workflow.
                        return AsyncPrimitives.Bind<Unit, string>(ctxt, computation, binder);
                    }
                }

                /// <summary>
                /// Continuation that does nothing beyond returning Misc.noActionA; shared as one
                /// instance because it holds no state.
                /// </summary>
                [Serializable]
                internal sealed class NoActionHandler : FSharpFunc<Unit, FSharpAsync<Unit>>
                {
                    internal static readonly NoActionHandler NoActionInstance = new NoActionHandler();

                    [DebuggerNonUserCode]
                    internal NoActionHandler()
                    {
                    }

                    public override FSharpAsync<Unit> Invoke(Unit a)
                    {
                        return Misc.noActionA();
                    }
                }

                /// <summary>
                /// Step that marks the drag event as handled when it runs, then completes with
                /// unit.
                /// </summary>
                [Serializable]
                internal sealed class MarkDragHandled : FSharpFunc<Unit, FSharpAsync<Unit>>
                {
                    /// <summary>
                    /// Drag event whose Handled flag is set; kept so the flag is set when the
                    /// workflow runs rather than when this object is built.
                    /// </summary>
                    public DragEventArgs ea;

                    [DebuggerNonUserCode]
                    internal MarkDragHandled(DragEventArgs ea)
                    {
                        this.ea = ea;
                    }

                    public override FSharpAsync<Unit> Invoke(Unit unitVar)
                    {
                        ((RoutedEventArgs)ea).Handled = true;
                        // Setting Handled on the routed event stops other WPF handlers that do not
                        // ask for handled events from acting on the same drop; the step then
                        // finishes at once.
                        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                    }
                }

                /// <summary>
                /// Ignores its unit input and returns a workflow built beforehand, letting a ready
                /// computation serve as the second half of a sequence.
                /// </summary>
                [Serializable]
                internal sealed class ContinueWithComputation2 : FSharpFunc<Unit, FSharpAsync<Unit>>
                {
                    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                    public FSharpAsync<Unit> computation2;

                    [DebuggerNonUserCode]
                    internal ContinueWithComputation2(FSharpAsync<Unit> computation2)
                    {
                        this.computation2 = computation2;
                    }

                    public override FSharpAsync<Unit> Invoke(Unit unitVar0)
                    {
                        // The same FSharpAsync object is returned on every call; a workflow
                        // re-runs its steps each time it starts, so reuse repeats the work.
                        return computation2;
                    }
                }

                /// <summary>
                /// Runs computation1 to completion and then the workflow returned by part2, giving
                /// strict one-after-the-other order.
                /// </summary>
                [Serializable]
                internal sealed class SequenceUnitAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
                {
                    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                    public FSharpAsync<Unit> computation1;

                    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

                    [DebuggerNonUserCode]
                    internal SequenceUnitAsync(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
                    {
                        this.computation1 = computation1;
                        this.part2 = part2;
                    }

                    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
                    {
                        // If computation1 fails or is cancelled, part2 is never invoked.
                        return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
                    }
                }

                [Serializable]
                internal sealed partial class FileDropComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
                {
                    /// <summary>
                    /// File panel window the drop targets, captured for the workflow.
                    /// </summary>
                    public wnd_file_panel fp;

                    /// <summary>
                    /// User whose identity goes to the items and drop routines built from this
                    /// workflow.
                    /// </summary>
                    public userData uid;

                    /// <summary>
                    /// Brush captured when the workflow is built, held together with the panel.
                    /// </summary>
                    public System.Windows.Media.Brush old_bg;

                    /// <summary>
                    /// Drag event data of the drop being processed.
                    /// </summary>
                    public DragEventArgs ea;

                    /// <summary>
                    /// Stores all four values as given; none is checked for null here.
                    /// </summary>
                    [DebuggerNonUserCode]
                    internal FileDropComputation(wnd_file_panel fp, userData uid, System.Windows.Media.Brush old_bg, DragEventArgs ea)
                    {
                        this.fp = fp;
                        this.uid = uid;
                        this.old_bg = old_bg;
                        this.ea = ea;
                    }
                }
}
