/*
 * Builds asynchronous steps from FSharpFunc subclasses, chained with AsyncPrimitives.Bind and
 * MakeAsync, that collect AkaEntry lists and pass them to a combo-search creator.
 * FilterAndActivateAkas starts the chain: it keeps the akas that HasNoMatchingTabbleFunc accepts,
 * then runs DelayedTabbleLoad, which gets an ISelectableTabble list and passes it to
 * LoadAkasForTabbles. That step awaits Tabbles_decl.bg(), and then ActiveAkasFetcher turns each
 * entry of the panel's ats into an aka task and runs the tasks through Misc.execTasks.
 * AppendInactiveAkas puts the filtered akas after the fetched ones. ComboSearchActivator takes
 * such a list and calls the supplied creator only when the list has at least two entries.
 */
using System;
using System.Diagnostics;

using TaggerLibCSharp;
using static Misc;

using fcompose = Microsoft.FSharp.Core.ExtraTopLevelOperators;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;


  public static partial class mainSplit2
  {
            internal sealed partial class ActiveAkasFetcher : FSharpFunc<Unit, FSharpAsync<FSharpList<AkaEntry>>>
            {
                /// <summary>
                /// Only stores the three values, so the panel's ats list is read later, when Invoke
                /// runs, and not when the object is built.
                /// </summary>
                [DebuggerNonUserCode]
                internal ActiveAkasFetcher(wnd_file_panel filePanel, Tabbles_decl.userData uid, FSharpList<ISelectableTabble> tabbles_in_atb)
                {
                    this.filePanel = filePanel;
                    this.uid = uid;
                    this.tabbles_in_atb = tabbles_in_atb;
                }

                /// <summary>
                /// Runs as the binder after Tabbles_decl.bg() completes, so the unit argument
                /// carries nothing. Each activeTabbleAndData in filePanel.ats is mapped, in order,
                /// to one async AkaEntry by DelayAkaForActiveTabbleFunc, which also gets
                /// tabbles_in_atb. For example, three active tabbles give three tasks. The async
                /// that Misc.execTasks builds from them is returned as is.
                /// </summary>
                public override FSharpAsync<FSharpList<AkaEntry>> Invoke(Unit _arg3)
                {
                    FSharpList<FSharpAsync<AkaEntry>> akaTasks = ListModule.Map<Tabbles_decl.activeTabbleAndData, FSharpAsync<AkaEntry>>(new DelayAkaForActiveTabbleFunc(filePanel, uid, tabbles_in_atb), filePanel.ats);
                    return Misc.execTasks<AkaEntry>(akaTasks);
                }
            }

            /// <summary>
            /// Async body that runs computation, feeds its unit result to binder and continues with
            /// ctxt. LoadAkasForTabbles uses it to order bg() before the fetch.
            /// </summary>
            [Serializable]
            internal sealed class BindAsyncActivation : FSharpFunc<AsyncActivation<FSharpList<AkaEntry>>, AsyncReturn>
            {
                /// <summary>
                /// The step that must finish first; binder is reached only after this computation
                /// succeeds.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                public FSharpAsync<Unit> computation;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                public FSharpFunc<Unit, FSharpAsync<FSharpList<AkaEntry>>> binder;

                [DebuggerNonUserCode]
                internal BindAsyncActivation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<FSharpList<AkaEntry>>> binder)
                {
                    this.computation = computation;
                    this.binder = binder;
                }

                [DebuggerNonUserCode]
                public override AsyncReturn Invoke(AsyncActivation<FSharpList<AkaEntry>> ctxt)
                {
                    // Whatever binder's async produces is what ctxt receives, so the whole async
                    // yields the fetched AkaEntry list.
                    return AsyncPrimitives.Bind(ctxt, computation, binder);
                }
            }

            /// <summary>
            /// Binder stage that receives the tabble list produced by DelayTabbleListFunc and turns
            /// it into the aka-fetch async.
            /// </summary>
            [Serializable]
            internal sealed class LoadAkasForTabbles : FSharpFunc<FSharpList<ISelectableTabble>, FSharpAsync<FSharpList<AkaEntry>>>
            {
                public wnd_file_panel fp;

                public Tabbles_decl.userData uid;

                [DebuggerNonUserCode]
                internal LoadAkasForTabbles(wnd_file_panel fp, Tabbles_decl.userData uid)
                {
                    this.fp = fp;
                    this.uid = uid;
                }

                [DebuggerNonUserCode]
                public override FSharpAsync<FSharpList<AkaEntry>> Invoke(FSharpList<ISelectableTabble> tabbles_in_atb)
                {
                    // Calling bg() here only builds the async. It runs when the MakeAsync result
                    // is started, and the fetch waits for it to finish.
                    FSharpAsync<Unit> computation = Tabbles_decl.bg();
                    // tabbles_in_atb is captured now so ActiveAkasFetcher can pass it to every
                    // per-tabble task later.
                    FSharpFunc<Unit, FSharpAsync<FSharpList<AkaEntry>>> binder = new ActiveAkasFetcher(fp, uid, tabbles_in_atb);
                    return AsyncPrimitives.MakeAsync(new BindAsyncActivation(computation, binder));
                }
            }

            /// <summary>
            /// Same Bind shape as BindAsyncActivation, but the computation yields an
            /// ISelectableTabble list, which becomes the binder's argument.
            /// </summary>
            [Serializable]
            internal sealed class BindTabblesContinuation : FSharpFunc<AsyncActivation<FSharpList<AkaEntry>>, AsyncReturn>
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                public FSharpAsync<FSharpList<ISelectableTabble>> computation;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                public FSharpFunc<FSharpList<ISelectableTabble>, FSharpAsync<FSharpList<AkaEntry>>> binder;

                [DebuggerNonUserCode]
                internal BindTabblesContinuation(FSharpAsync<FSharpList<ISelectableTabble>> computation, FSharpFunc<FSharpList<ISelectableTabble>, FSharpAsync<FSharpList<AkaEntry>>> binder)
                {
                    this.computation = computation;
                    this.binder = binder;
                }

                [DebuggerNonUserCode]
                public override AsyncReturn Invoke(AsyncActivation<FSharpList<AkaEntry>> ctxt)
                {
                    return AsyncPrimitives.Bind(ctxt, computation, binder);
                }
            }

            /// <summary>
            /// Fetch branch used by FilterAndActivateAkas under Delay, so nothing here runs until
            /// the outer async is started.
            /// </summary>
            [Serializable]
            internal sealed class DelayedTabbleLoad : FSharpFunc<Unit, FSharpAsync<FSharpList<AkaEntry>>>
            {
                public wnd_file_panel fp;

                public Tabbles_decl.userData uid;

                [DebuggerNonUserCode]
                internal DelayedTabbleLoad(wnd_file_panel fp, Tabbles_decl.userData uid)
                {
                    this.fp = fp;
                    this.uid = uid;
                }

                [DebuggerNonUserCode]
                public override FSharpAsync<FSharpList<AkaEntry>> Invoke(Unit unitVar)
                {
                    // Wrapping DelayTabbleListFunc in Delay means it is invoked only when this
                    // computation is started by Bind, not when Invoke builds it.
                    FSharpAsync<FSharpList<ISelectableTabble>> computation = fcompose.DefaultAsyncBuilder.Delay(new DelayTabbleListFunc(fp));
                    FSharpFunc<FSharpList<ISelectableTabble>, FSharpAsync<FSharpList<AkaEntry>>> binder = new LoadAkasForTabbles(fp, uid);
                    return AsyncPrimitives.MakeAsync(new BindTabblesContinuation(computation, binder));
                }
            }

            /// <summary>
            /// Completes at once with a precomputed list, the async form of return; no work is left
            /// when it runs.
            /// </summary>
            [Serializable]
            internal sealed class ReturnValueActivation : FSharpFunc<AsyncActivation<FSharpList<AkaEntry>>, AsyncReturn>
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                public FSharpList<AkaEntry> value;

                [DebuggerNonUserCode]
                internal ReturnValueActivation(FSharpList<AkaEntry> value)
                {
                    this.value = value;
                }

                [DebuggerNonUserCode]
                public override AsyncReturn Invoke(AsyncActivation<FSharpList<AkaEntry>> ctxt)
                {
                    // OnSuccess hands value straight to the continuation. The value is an empty
                    // list if both appended lists were empty.
                    return ctxt.OnSuccess(value);
                }
            }

            /// <summary>
            /// Final binder of FilterAndActivateAkas. For example, fetched [a; b] and filtered [c]
            /// give [a; b; c]. Entries found in both lists stay twice, because op_Append does not
            /// remove duplicates.
            /// </summary>
            [Serializable]
            internal sealed class AppendInactiveAkas : FSharpFunc<FSharpList<AkaEntry>, FSharpAsync<FSharpList<AkaEntry>>>
            {
                public FSharpList<AkaEntry> akas_selezionate_non_attive;

                [DebuggerNonUserCode]
                internal AppendInactiveAkas(FSharpList<AkaEntry> akas_selezionate_non_attive)
                {
                    this.akas_selezionate_non_attive = akas_selezionate_non_attive;
                }

                [DebuggerNonUserCode]
                public override FSharpAsync<FSharpList<AkaEntry>> Invoke(FSharpList<AkaEntry> akas_attive)
                {
                    FSharpList<AkaEntry> value = Operators.op_Append(akas_attive, akas_selezionate_non_attive);
                    return AsyncPrimitives.MakeAsync(new ReturnValueActivation(value));
                }
            }

            /// <summary>
            /// Binds the fetch branch's AkaEntry list to AppendInactiveAkas, and the appended list
            /// becomes the result.
            /// </summary>
            [Serializable]
            internal sealed class BindAkaListContinuation : FSharpFunc<AsyncActivation<FSharpList<AkaEntry>>, AsyncReturn>
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                public FSharpAsync<FSharpList<AkaEntry>> computation;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                public FSharpFunc<FSharpList<AkaEntry>, FSharpAsync<FSharpList<AkaEntry>>> binder;

                [DebuggerNonUserCode]
                internal BindAkaListContinuation(FSharpAsync<FSharpList<AkaEntry>> computation, FSharpFunc<FSharpList<AkaEntry>, FSharpAsync<FSharpList<AkaEntry>>> binder)
                {
                    this.computation = computation;
                    this.binder = binder;
                }

                [DebuggerNonUserCode]
                public override AsyncReturn Invoke(AsyncActivation<FSharpList<AkaEntry>> ctxt)
                {
                    return AsyncPrimitives.Bind(ctxt, computation, binder);
                }
            }

            /// <summary>
            /// Starting point of the aka-collection chain. It holds the selected akas plus the
            /// panel and user data that the later steps need.
            /// </summary>
            [Serializable]
            internal sealed class FilterAndActivateAkas : FSharpFunc<Unit, FSharpAsync<FSharpList<AkaEntry>>>
            {
                public FSharpList<AkaEntry> akas;

                public wnd_file_panel fp;

                public Tabbles_decl.userData uid;

                [DebuggerNonUserCode]
                internal FilterAndActivateAkas(FSharpList<AkaEntry> akas, wnd_file_panel fp, Tabbles_decl.userData uid)
                {
                    this.akas = akas;
                    this.fp = fp;
                    this.uid = uid;
                }

                [DebuggerNonUserCode]
                public override FSharpAsync<FSharpList<AkaEntry>> Invoke(Unit unitVar)
                {
                    // The filter runs synchronously when Invoke is called, before any fetch
                    // starts, and keeps the original order. An empty akas gives an empty list, so
                    // the final result is then just the fetched akas.
                    FSharpList<AkaEntry> akas_selezionate_non_attive = Microsoft.FSharp.Collections.ListModule.Filter(new HasNoMatchingTabbleFunc(fp), akas);
                    // The fetch branch is deferred with Delay, so DelayedTabbleLoad.Invoke runs
                    // only when Bind starts it.
                    FSharpAsync<FSharpList<AkaEntry>> computation = fcompose.DefaultAsyncBuilder.Delay(new DelayedTabbleLoad(fp, uid));
                    FSharpFunc<FSharpList<AkaEntry>, FSharpAsync<FSharpList<AkaEntry>>> binder = new AppendInactiveAkas(akas_selezionate_non_attive);
                    return AsyncPrimitives.MakeAsync(new BindAkaListContinuation(computation, binder));
                }
            }

            /// <summary>
            /// Stateless async body that succeeds with unit. F# represents the unit value as null,
            /// hence OnSuccess(null); the shared Instance avoids new allocations.
            /// </summary>
            [Serializable]
            internal sealed class UnitSuccess3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
            {
                internal static readonly UnitSuccess3 Instance = new UnitSuccess3();

                internal UnitSuccess3()
                {
                }

                [DebuggerNonUserCode]
                public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
                {
                    return ctxt.OnSuccess(null);
                }
            }

            /// <summary>
            /// Binder placed after the combo-search creator. It ignores the unit it receives and
            /// returns an async that just succeeds, so the combined async ends with unit.
            /// </summary>
            [Serializable]
            internal sealed class UnitAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
            {
                internal static readonly UnitAsync Instance = new UnitAsync();

                internal UnitAsync()
                {
                }

                [DebuggerNonUserCode]
                public override FSharpAsync<Unit> Invoke(Unit _arg8)
                {
                    return AsyncPrimitives.MakeAsync(UnitSuccess3.Instance);
                }
            }

            /// <summary>
            /// Bind shape for unit-to-unit steps, used to run the creator's async and then
            /// UnitAsync.
            /// </summary>
            [Serializable]
            internal sealed class BindUnitContinuation2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                public FSharpAsync<Unit> computation;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

                [DebuggerNonUserCode]
                internal BindUnitContinuation2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
                {
                    this.computation = computation;
                    this.binder = binder;
                }

                [DebuggerNonUserCode]
                public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
                {
                    return AsyncPrimitives.Bind(ctxt, computation, binder);
                }
            }

            /// <summary>
            /// Binder that receives the full list of akas to activate and starts the combo search
            /// for it.
            /// </summary>
            [Serializable]
            internal sealed class ComboSearchActivator : FSharpFunc<FSharpList<AkaEntry>, FSharpAsync<Unit>>
            {
                public wnd_file_panel fp;

                /// <summary>
                /// Curried function that takes, in order, a bool, the aka list, a bool, the file
                /// panel and the user data, and produces the unit async.
                /// </summary>
                public FSharpFunc<bool, FSharpFunc<FSharpList<AkaEntry>, FSharpFunc<bool, FSharpFunc<wnd_file_panel, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>> createComboSearchFp;

                public Tabbles_decl.userData uid;

                [DebuggerNonUserCode]
                internal ComboSearchActivator(wnd_file_panel fp, FSharpFunc<bool, FSharpFunc<FSharpList<AkaEntry>, FSharpFunc<bool, FSharpFunc<wnd_file_panel, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>> createComboSearchFp, Tabbles_decl.userData uid)
                {
                    this.fp = fp;
                    this.createComboSearchFp = createComboSearchFp;
                    this.uid = uid;
                }

                [DebuggerNonUserCode]
                public override FSharpAsync<Unit> Invoke(FSharpList<AkaEntry> akasTotaliDaAttivare)
                {
                    // TailOrNull is null only for the empty list, so this test passes for two or
                    // more entries. For example, [a] has a non-null empty tail whose own
                    // TailOrNull is null, so [a] lands in this branch.
                    if (!(akasTotaliDaAttivare.TailOrNull != null && akasTotaliDaAttivare.TailOrNull.TailOrNull != null))
                    {
                        // Within the short-list case, this splits one entry from none. An empty
                        // list reaches the fail2 call just below, and a one-element list goes to
                        // the message after it.
                        if (!(akasTotaliDaAttivare.TailOrNull != null && akasTotaliDaAttivare.TailOrNull.TailOrNull == null))
                        {
                            // Empty list: reports through fail2 and returns Zero, a unit async
                            // that completes without calling the creator.
                            Tabbles_decl.fail2<Unit>("b9ibmd,mx,c");
                            return fcompose.DefaultAsyncBuilder.Zero();
                        }

                        // A single aka is also reported through fail2. As with the empty case, the
                        // creator is skipped and Zero is returned.
                        Tabbles_decl.fail2<Unit>("should never happen - if I just added an ak, there should be at least two aks overall");
                        return fcompose.DefaultAsyncBuilder.Zero();
                    }

                    // InvokeFast applies all five curried arguments in one call: false, the list,
                    // true, fp and uid. It only builds the creator's async; starting it is left to
                    // Bind below.
                    FSharpAsync<Unit> computation = FSharpFunc<bool, FSharpList<AkaEntry>>.InvokeFast<bool, wnd_file_panel, Tabbles_decl.userData, FSharpAsync<Unit>>(createComboSearchFp, false, akasTotaliDaAttivare, true, fp, uid);

                    // The shared stateless instance is enough here because the binder captures
                    // nothing.
                    FSharpFunc<Unit, FSharpAsync<Unit>> binder = UnitAsync.Instance;
                    return AsyncPrimitives.MakeAsync(new BindUnitContinuation2(computation, binder));
                }
            }

            /// <summary>
            /// Bind shape for an AkaEntry-list computation followed by a unit-returning binder,
            /// such as ComboSearchActivator, so the list produced first becomes that binder's
            /// argument.
            /// </summary>
            [Serializable]
            internal sealed class BindUnitToAkaList : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                public FSharpAsync<FSharpList<AkaEntry>> computation;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                public FSharpFunc<FSharpList<AkaEntry>, FSharpAsync<Unit>> binder;

                [DebuggerNonUserCode]
                internal BindUnitToAkaList(FSharpAsync<FSharpList<AkaEntry>> computation, FSharpFunc<FSharpList<AkaEntry>, FSharpAsync<Unit>> binder)
                {
                    this.computation = computation;
                    this.binder = binder;
                }

                [DebuggerNonUserCode]
                public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
                {
                    return AsyncPrimitives.Bind(ctxt, computation, binder);
                }
            }

            [Serializable]
            internal sealed partial class ComboSearchStarter : FSharpFunc<Unit, FSharpAsync<Unit>>
            {
                /// <summary>
                /// Together these four fields are the values that the FilterAndActivateAkas and
                /// ComboSearchActivator constructors take between them.
                /// </summary>
                public FSharpList<AkaEntry> akas;

                public wnd_file_panel fp;

                /// <summary>
                /// Same curried signature as ComboSearchActivator's createComboSearchFp.
                /// </summary>
                public FSharpFunc<bool, FSharpFunc<FSharpList<AkaEntry>, FSharpFunc<bool, FSharpFunc<wnd_file_panel, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>> createComboSearchFp;

                public Tabbles_decl.userData uid;

                /// <summary>
                /// Only stores the arguments; no work is done at construction.
                /// </summary>
                [DebuggerNonUserCode]
                internal ComboSearchStarter(FSharpList<AkaEntry> akas, wnd_file_panel fp, FSharpFunc<bool, FSharpFunc<FSharpList<AkaEntry>, FSharpFunc<bool, FSharpFunc<wnd_file_panel, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>> createComboSearchFp, Tabbles_decl.userData uid)
                {
                    this.akas = akas;
                    this.fp = fp;
                    this.createComboSearchFp = createComboSearchFp;
                    this.uid = uid;
                }
            }
  }
