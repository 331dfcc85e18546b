/*
 * Builds an asynchronous chain that places a file item into a panel and then scrolls it into view
 * when it matches a requested highlight target. DisposeWorkflow binds Tabbles_decl.disp(), then
 * ActivePanelWorkflow reads the active panel and binds Tabbles_decl.bg(), then InsertFileWorkflow
 * picks an insert path from the whereToInsertFile case, and finally HighlightAndBringIntoView
 * runs. Each step receives its state by copying fields into the next step's constructor, so the
 * same values travel down the chain. The small bind classes each run one unit computation and then
 * hand control to a binder, which keeps every step strictly after the one before it.
 */
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Controls;
using TaggerLibCSharp;
using static Tabbles_decl;
using static Misc;
    public static partial class mainSplit2b
    {
        internal sealed partial class HighlightAndBringIntoView : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<i_file_item>>
        {
            /// <summary>
            /// Every branch yields a unit computation from Zero(), so the only visible effect is
            /// the BringIntoView call. That call happens when this delayed body is invoked, which
            /// in the chain is after the insert step has finished.
            /// </summary>
            public override FSharpAsync<i_file_item> Invoke(Microsoft.FSharp.Core.Unit unitVar)
            {
                FSharpAsync<Microsoft.FSharp.Core.Unit> item;
                // A null FSharpOption is F#'s None, so no highlight target means no scrolling, and
                // the item is still returned.
                if (ctToHighlight != null)
                {
                    FSharpOption<ctToHighlight> value = ctToHighlight;
                    ctToHighlight highlight = value.Value;
                    // The Ct field of the highlight target is compared with this item's key
                    // using F# structural equality, not reference equality, so an equal key built
                    // elsewhere still matches.
                    if (highlight.Ct.Equals(ItemKey, LanguagePrimitives.GenericEqualityComparer))
                    {
                        FileItem.ifi_fwel.BringIntoView();
                        item = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                    }
                    else
                    {
                        item = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                    }
                }
                else
                {
                    item = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }

                // The unit result is sequenced before computation2, so the file item is produced
                // only after any BringIntoView call has been made.
                FSharpAsync<Microsoft.FSharp.Core.Unit> computation1 = item;
                // Delay means FileItemResultThunk's body runs only when this computation is
                // started, not when it is built here.
                FSharpAsync<i_file_item> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<i_file_item>(new FileItemResultThunk(FileItem));
                FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<i_file_item>> part2 = new FileItemComputationThunk(computation2);
                return AsyncPrimitives.MakeAsync(new FileItemBindStep(computation1, part2));
            }
        }

        /// <summary>
        /// Ignores its unit argument and returns the same prebuilt computation on every call, so it
        /// can serve as the continuation of a Bind. The computation it holds is a Delay, so its
        /// body runs each time it is started, not when it is stored.
        /// </summary>
        [Serializable]
        internal sealed class ComputationThunk : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<i_file_item>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<i_file_item> computation2;

            [DebuggerNonUserCode]
            internal ComputationThunk(FSharpAsync<i_file_item> computation2)
            {
                this.computation2 = computation2;
            }

            public override FSharpAsync<i_file_item> Invoke(Microsoft.FSharp.Core.Unit unitVar0)
            {
                return computation2;
            }
        }

        /// <summary>
        /// Binds computation1 inside the caller's activation and then continues with part2 and its
        /// i_file_item result. Under F# async Bind, a failure or cancellation in computation1 goes
        /// to ctxt's handlers and part2 is never invoked.
        /// </summary>
        [Serializable]
        internal sealed class BindContinuation : FSharpFunc<AsyncActivation<i_file_item>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Microsoft.FSharp.Core.Unit> computation1;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<i_file_item>> part2;

            [DebuggerNonUserCode]
            internal BindContinuation(FSharpAsync<Microsoft.FSharp.Core.Unit> computation1, FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<i_file_item>> part2)
            {
                this.computation1 = computation1;
                this.part2 = part2;
            }

            public override AsyncReturn Invoke(AsyncActivation<i_file_item> ctxt)
            {
                return AsyncPrimitives.Bind<i_file_item, Microsoft.FSharp.Core.Unit>(ctxt, computation1, part2);
            }
        }

        /// <summary>
        /// The type parameter b is used only for DataPayload, which this class stores and passes on
        /// without reading it.
        /// </summary>
        [Serializable]
        internal sealed class InsertFileWorkflow<b> : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<i_file_item>>
        {
            /// <summary>
            /// When Some, the async returned by this function is run before the item is added in
            /// the WtaPos and fallback branches. The calculated branch passes it on instead.
            /// </summary>
            public FSharpOption<FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>> funThatThrowsIfYouLostAccessToThisFp;

            public FSharpOption<ctToHighlight> ctToHighlight;

            public ctInDbFormat ItemKey;

            public wnd_file_panel FilePanel;

            public whereToInsertFile InsertPosition;

            /// <summary>
            /// Within this class the payload is only forwarded to CalculatedInsertWorkflow.
            /// </summary>
            public b DataPayload;

            /// <summary>
            /// Only forwarded to CalculatedInsertWorkflow; it is not called here.
            /// </summary>
            public FSharpFunc<ctInDbFormat, Tuple<ctInDbFormat, string>> annotateCtWithName;

            public i_file_item FileItem;

            /// <summary>
            /// The panel that ActivePanelWorkflow resolved before switching with Tabbles_decl.bg().
            /// It is passed in rather than looked up again here.
            /// </summary>
            public Panel ActivePanel;

            /// <summary>
            /// Parameter names differ from field names: ct2 becomes ItemKey, fp becomes FilePanel,
            /// wta becomes InsertPosition, dp becomes DataPayload, ifi becomes FileItem and pan
            /// becomes ActivePanel.
            /// </summary>
            [DebuggerNonUserCode]
            internal InsertFileWorkflow(FSharpOption<FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>> funThatThrowsIfYouLostAccessToThisFp, FSharpOption<ctToHighlight> ctToHighlight, ctInDbFormat ct2, wnd_file_panel fp, whereToInsertFile wta, b dp, FSharpFunc<ctInDbFormat, Tuple<ctInDbFormat, string>> annotateCtWithName, i_file_item ifi,
                Panel pan)
            {
                this.funThatThrowsIfYouLostAccessToThisFp = funThatThrowsIfYouLostAccessToThisFp;
                this.ctToHighlight = ctToHighlight;
                this.ItemKey = ct2;
                this.FilePanel = fp;
                this.InsertPosition = wta;
                this.DataPayload = dp;
                this.annotateCtWithName = annotateCtWithName;
                this.FileItem = ifi;
                this.ActivePanel = pan;
            }

            /// <summary>
            /// Chooses among three insert paths by the case of InsertPosition: a WtaPos position, a
            /// calculated position, or any other case. Whatever it builds is then bound before the
            /// highlight step.
            /// </summary>
            public override FSharpAsync<i_file_item> Invoke(Microsoft.FSharp.Core.Unit _arg17)
            {
                FSharpAsync<Microsoft.FSharp.Core.Unit> item;
                whereToInsertFile whereToInsertFile = InsertPosition;
                // WtaPos is tested first; the _WtaCalc test and the fallback run only for other
                // cases.
                if (!(whereToInsertFile is whereToInsertFile.WtaPos))
                {
                    if (!(whereToInsertFile is whereToInsertFile._WtaCalc))
                    {
                        FSharpAsync<Microsoft.FSharp.Core.Unit> item2;
                        // None skips the access check, and Zero() stands in for it so the
                        // sequencing below stays the same.
                        if (funThatThrowsIfYouLostAccessToThisFp != null)
                        {
                            FSharpOption<FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>> fSharpOption = funThatThrowsIfYouLostAccessToThisFp;
                            FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> value = fSharpOption.Value;
                            // F# unit is passed as null. Invoking the function only builds its
                            // async; the async's own work runs later, when the chain reaches it.
                            FSharpAsync<Microsoft.FSharp.Core.Unit> arg = value.Invoke(null);
                            FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> emptyThunk = EmptyAsyncThunk.Instance;
                            // The check's async is bound to EmptyAsyncThunk.Instance as its
                            // continuation, giving a single unit computation to sequence before
                            // the panel add.
                            item2 = AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new AsyncBindFirst(arg, emptyThunk));
                        }
                        else
                        {
                            item2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                        }

                        FSharpAsync<Microsoft.FSharp.Core.Unit> computation = item2;
                        // Delay keeps AddItemToPanelAsync from touching FileItem or ActivePanel
                        // until the check computation has completed.
                        FSharpAsync<Microsoft.FSharp.Core.Unit> arg2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(new AddItemToPanelAsync(FileItem, ActivePanel));
                        FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> binder = new AsyncReturnUnit(arg2);
                        // If the check fails, the Bind does not call the binder, so
                        // AddItemToPanelAsync never runs and the failure goes up the chain.
                        item = AsyncPrimitives.MakeAsync(new AsyncSequenceUnit(computation, binder));
                    }
                    else
                    {
                        // In the calculated branch the access check is not run here. It is handed
                        // to CalculatedInsertWorkflow, which runs after a second Tabbles_decl.bg()
                        // switch. Any ordering rule for the check in this branch therefore lives
                        // in that class.
                        FSharpAsync<Microsoft.FSharp.Core.Unit> computation = Tabbles_decl.bg();
                        FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> binder = new CalculatedInsertWorkflow<b>(funThatThrowsIfYouLostAccessToThisFp, FilePanel, DataPayload, annotateCtWithName, FileItem, ActivePanel);
                        item = AsyncPrimitives.MakeAsync(new CalculatedInsertBindStep(computation, binder));
                    }
                }
                else
                {
                    // The type test above guarantees this cast succeeds.
                    whereToInsertFile.WtaPos wtaPos = (whereToInsertFile.WtaPos)(object)InsertPosition;
                    // The integer carried by the case is passed on unchanged; for example, WtaPos
                    // carrying 3 reaches PanelInsertWorkflow as its third argument, 3.
                    int item4 = wtaPos.item;
                    FSharpAsync<Microsoft.FSharp.Core.Unit> item5;
                    // Same access-check pattern as the fallback branch, but the check's async is
                    // bound to EmptyAsyncProvider.Instance through AsyncBindDelay.
                    if (funThatThrowsIfYouLostAccessToThisFp != null)
                    {
                        FSharpOption<FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>> fSharpOption = funThatThrowsIfYouLostAccessToThisFp;
                        FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> value = fSharpOption.Value;
                        FSharpAsync<Microsoft.FSharp.Core.Unit> arg = value.Invoke(null);
                        FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> emptyProvider = EmptyAsyncProvider.Instance;
                        item5 = AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new AsyncBindDelay(arg, emptyProvider));
                    }
                    else
                    {
                        item5 = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                    }

                    FSharpAsync<Microsoft.FSharp.Core.Unit> computation = item5;
                    // Delay postpones the positioned insert until the check computation has
                    // finished.
                    FSharpAsync<Microsoft.FSharp.Core.Unit> arg3 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(new PanelInsertWorkflow(FileItem, ActivePanel, item4));
                    FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> binder = new ReturnComputationStep(arg3);
                    item = AsyncPrimitives.MakeAsync(new AsyncSequenceStep2(computation, binder));
                }

                // Whichever branch ran, its unit computation comes first, so the highlight step
                // sees the item after the chosen insert path has completed.
                FSharpAsync<Microsoft.FSharp.Core.Unit> computation1 = item;
                // HighlightAndBringIntoView is built now from ctToHighlight, ItemKey and FileItem,
                // but Delay means its Invoke, and thus the key comparison, runs only after
                // computation1.
                FSharpAsync<i_file_item> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<i_file_item>(new HighlightAndBringIntoView(ctToHighlight, ItemKey, FileItem));
                FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<i_file_item>> part2 = new ComputationThunk(computation2);
                return AsyncPrimitives.MakeAsync(new BindContinuation(computation1, part2));
            }
        }

        /// <summary>
        /// Runs computation before binder, with the same Bind shape as BindContinuation.
        /// ActivePanelWorkflow uses it to run Tabbles_decl.bg() and then InsertFileWorkflow.
        /// </summary>
        [Serializable]
        internal sealed class BindStep : FSharpFunc<AsyncActivation<i_file_item>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Microsoft.FSharp.Core.Unit> computation;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<i_file_item>> binder;

            [DebuggerNonUserCode]
            internal BindStep(FSharpAsync<Microsoft.FSharp.Core.Unit> computation, FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<i_file_item>> binder)
            {
                this.computation = computation;
                this.binder = binder;
            }

            public override AsyncReturn Invoke(AsyncActivation<i_file_item> ctxt)
            {
                return AsyncPrimitives.Bind<i_file_item, Microsoft.FSharp.Core.Unit>(ctxt, computation, binder);
            }
        }

        /// <summary>
        /// Resolves the active panel from FilePanel, then switches with Tabbles_decl.bg() and hands the
        /// panel to InsertFileWorkflow.
        /// </summary>
        [Serializable]
        internal sealed class ActivePanelWorkflow<b> : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<i_file_item>>
        {
            /// <summary>
            /// Same values as InsertFileWorkflow without the panel, which this step is the one to
            /// resolve.
            /// </summary>
            public FSharpOption<FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>> funThatThrowsIfYouLostAccessToThisFp;

            public FSharpOption<ctToHighlight> ctToHighlight;

            public ctInDbFormat ItemKey;

            public wnd_file_panel FilePanel;

            public whereToInsertFile InsertPosition;

            public b DataPayload;

            public FSharpFunc<ctInDbFormat, Tuple<ctInDbFormat, string>> annotateCtWithName;

            public i_file_item FileItem;

            /// <summary>
            /// As in InsertFileWorkflow, ct2, fp, wta, dp and ifi are stored as ItemKey, FilePanel,
            /// InsertPosition, DataPayload and FileItem.
            /// </summary>
            [DebuggerNonUserCode]
            internal ActivePanelWorkflow(FSharpOption<FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>> funThatThrowsIfYouLostAccessToThisFp, FSharpOption<ctToHighlight> ctToHighlight, ctInDbFormat ct2, wnd_file_panel fp, whereToInsertFile wta, b dp, FSharpFunc<ctInDbFormat, Tuple<ctInDbFormat, string>> annotateCtWithName, i_file_item ifi)
            {
                this.funThatThrowsIfYouLostAccessToThisFp = funThatThrowsIfYouLostAccessToThisFp;
                this.ctToHighlight = ctToHighlight;
                this.ItemKey = ct2;
                this.FilePanel = fp;
                this.InsertPosition = wta;
                this.DataPayload = dp;
                this.annotateCtWithName = annotateCtWithName;
                this.FileItem = ifi;
            }

            public override FSharpAsync<i_file_item> Invoke(Microsoft.FSharp.Core.Unit _arg16)
            {
                // The active panel is read here, before Tabbles_decl.bg() is bound, so the lookup runs
                // right after Tabbles_decl.disp() completes and on whatever context Tabbles_decl.disp() left. Moving
                // it into InsertFileWorkflow would run it after the switch to the background.
                Panel activePanel = getActivePanel(FilePanel);
                // The background switch is bound after the panel lookup above, so every insert
                // path in InsertFileWorkflow starts after this computation completes.
                FSharpAsync<Microsoft.FSharp.Core.Unit> computation = Tabbles_decl.bg();
                FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<i_file_item>> binder = new InsertFileWorkflow<b>(funThatThrowsIfYouLostAccessToThisFp, ctToHighlight, ItemKey, FilePanel, InsertPosition, DataPayload, annotateCtWithName, FileItem, activePanel);
                return AsyncPrimitives.MakeAsync(new BindStep(computation, binder));
            }
        }

        /// <summary>
        /// Same Bind shape as BindStep; DisposeWorkflow uses it to run Tabbles_decl.disp() before
        /// ActivePanelWorkflow.
        /// </summary>
        [Serializable]
        internal sealed class DisposeBindStep : FSharpFunc<AsyncActivation<i_file_item>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Microsoft.FSharp.Core.Unit> computation;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<i_file_item>> binder;

            [DebuggerNonUserCode]
            internal DisposeBindStep(FSharpAsync<Microsoft.FSharp.Core.Unit> computation, FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<i_file_item>> binder)
            {
                this.computation = computation;
                this.binder = binder;
            }

            public override AsyncReturn Invoke(AsyncActivation<i_file_item> ctxt)
            {
                return AsyncPrimitives.Bind<i_file_item, Microsoft.FSharp.Core.Unit>(ctxt, computation, binder);
            }
        }

        /// <summary>
        /// Entry step of the add-item workflow. It binds Tabbles_decl.disp() first so that every later step
        /// runs after that switch.
        /// </summary>
        [Serializable]
        internal sealed class DisposeWorkflow<b> : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<i_file_item>>
        {
            /// <summary>
            /// These fields are handed unchanged to ActivePanelWorkflow; this step reads none of
            /// them itself.
            /// </summary>
            public FSharpOption<FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>> funThatThrowsIfYouLostAccessToThisFp;

            public FSharpOption<ctToHighlight> ctToHighlight;

            public ctInDbFormat ItemKey;

            public wnd_file_panel FilePanel;

            public whereToInsertFile InsertPosition;

            public b DataPayload;

            public FSharpFunc<ctInDbFormat, Tuple<ctInDbFormat, string>> annotateCtWithName;

            public i_file_item FileItem;

            /// <summary>
            /// Constructing this object starts nothing; the chain begins only when Invoke's async
            /// is run.
            /// </summary>
            [DebuggerNonUserCode]
            internal DisposeWorkflow(FSharpOption<FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>> funThatThrowsIfYouLostAccessToThisFp, FSharpOption<ctToHighlight> ctToHighlight, ctInDbFormat ct2, wnd_file_panel fp, whereToInsertFile wta, b dp, FSharpFunc<ctInDbFormat, Tuple<ctInDbFormat, string>> annotateCtWithName, i_file_item ifi)
            {
                this.funThatThrowsIfYouLostAccessToThisFp = funThatThrowsIfYouLostAccessToThisFp;
                this.ctToHighlight = ctToHighlight;
                this.ItemKey = ct2;
                this.FilePanel = fp;
                this.InsertPosition = wta;
                this.DataPayload = dp;
                this.annotateCtWithName = annotateCtWithName;
                this.FileItem = ifi;
            }

            public override FSharpAsync<i_file_item> Invoke(Microsoft.FSharp.Core.Unit _arg15)
            {
                // Top of the chain: Tabbles_decl.disp(), then ActivePanelWorkflow (panel lookup,
                // Tabbles_decl.bg()), then InsertFileWorkflow (check, insert), then
                // HighlightAndBringIntoView. Each step is started only after the previous one
                // finishes.
                FSharpAsync<Microsoft.FSharp.Core.Unit> computation = Tabbles_decl.disp();
                // ActivePanelWorkflow is only constructed here; its Invoke, including the panel
                // lookup, runs once the disp() computation completes.
                FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<i_file_item>> binder = new ActivePanelWorkflow<b>(funThatThrowsIfYouLostAccessToThisFp, ctToHighlight, ItemKey, FilePanel, InsertPosition, DataPayload, annotateCtWithName, FileItem);
                return AsyncPrimitives.MakeAsync(new DisposeBindStep(computation, binder));
            }
        }

        /// <summary>
        /// Another unit-then-binder Bind step of the same shape as BindStep, with an i_file_item
        /// result.
        /// </summary>
        [Serializable]
        internal sealed class ContinuationBindStep : FSharpFunc<AsyncActivation<i_file_item>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Microsoft.FSharp.Core.Unit> computation;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<i_file_item>> binder;

            [DebuggerNonUserCode]
            internal ContinuationBindStep(FSharpAsync<Microsoft.FSharp.Core.Unit> computation, FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<i_file_item>> binder)
            {
                this.computation = computation;
                this.binder = binder;
            }

            public override AsyncReturn Invoke(AsyncActivation<i_file_item> ctxt)
            {
                return AsyncPrimitives.Bind<i_file_item, Microsoft.FSharp.Core.Unit>(ctxt, computation, binder);
            }
        }

        [Serializable]
        internal sealed partial class CtTabblesLoader<a, b> : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<i_file_item>> where a : Dictionary<ctInDbFormat, ctInfo>
        {
            /// <summary>
            /// Holds the same access-check option as the insert workflows, alongside the extra
            /// lookup values below.
            /// </summary>
            public FSharpOption<FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>> funThatThrowsIfYouLostAccessToThisFp;

            /// <summary>
            /// Optional dictionary from ctInDbFormat keys to ctInfo; the type parameter a is
            /// constrained to Dictionary&lt;ctInDbFormat, ctInfo&gt; or a subclass.
            /// </summary>
            public FSharpOption<a> aTabblesOfCtLower;

            public FSharpOption<ctToHighlight> ctToHighlight;

            public bool thereIsAFolderInAtb;

            public string pattern;

            /// <summary>
            /// Stored from the ct2 constructor parameter, the value the other steps call ItemKey.
            /// </summary>
            public ctInDbFormat CtInDb;

            public wnd_file_panel FilePanel;

            /// <summary>
            /// Stored from wta, the same whereToInsertFile value the other steps keep as
            /// InsertPosition.
            /// </summary>
            public whereToInsertFile InsertPlacement;

            public b DataPayload;

            public userData uid;

            public FSharpFunc<ctInDbFormat, Tuple<ctInDbFormat, string>> annotateCtWithName;

            public i_file_item FileItem;

            /// <summary>
            /// Copies each argument into its field and does nothing else; ct2, fp, wta, dp and ifi
            /// land in CtInDb, FilePanel, InsertPlacement, DataPayload and FileItem.
            /// </summary>
            [DebuggerNonUserCode]
            internal CtTabblesLoader(FSharpOption<FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>> funThatThrowsIfYouLostAccessToThisFp, FSharpOption<a> aTabblesOfCtLower, FSharpOption<ctToHighlight> ctToHighlight, bool thereIsAFolderInAtb, string pattern, ctInDbFormat ct2, wnd_file_panel fp, whereToInsertFile wta, b dp, userData uid, FSharpFunc<ctInDbFormat, Tuple<ctInDbFormat, string>> annotateCtWithName,
                i_file_item ifi)
            {
                this.funThatThrowsIfYouLostAccessToThisFp = funThatThrowsIfYouLostAccessToThisFp;
                this.aTabblesOfCtLower = aTabblesOfCtLower;
                this.ctToHighlight = ctToHighlight;
                this.thereIsAFolderInAtb = thereIsAFolderInAtb;
                this.pattern = pattern;
                this.CtInDb = ct2;
                this.FilePanel = fp;
                this.InsertPlacement = wta;
                this.DataPayload = dp;
                this.uid = uid;
                this.annotateCtWithName = annotateCtWithName;
                this.FileItem = ifi;
            }
        }
    }
