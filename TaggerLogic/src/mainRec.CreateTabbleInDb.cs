/*
 * Builds, as hand-written F# async state machines, the steps that follow a request to create a
 * tabble. CreateTabbleThenHandleAsync runs the database creation and binds its result to
 * HandleCreateResultAsync. On success, that handler puts the new tabble in a shared global list
 * for the file panels and wakes the thread that updates them. For a tag, it can also add a
 * file-name rule, and then it delays into ShowCreatedPopupAsync. That last step shows a popup,
 * notifies each plugin when a tag was created, and ends with MakeTabbleResultAsync. The small
 * FSharpFunc classes supply the Bind bodies and constant continuations that chain these steps in
 * order.
 */
using System;

using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;

using TaggerLibCSharp;

public static partial class mainRec
{
    /// <summary>
    /// Shows the "created" popup, notifies the plugins of a new tag and returns the creation result.
    /// </summary>
    internal sealed partial class ShowCreatedPopupAsync : FSharpFunc<Unit, FSharpAsync<dbFunctionsWithTransactions.createTabbleRes>>
    {
        /// <summary>
        /// Runs when the surrounding Delay starts, so everything before the return (the name lookup
        /// and the popup) happens at that point. The plugin notification and the final result run
        /// later, inside the returned computation.
        /// </summary>
        public override FSharpAsync<dbFunctionsWithTransactions.createTabbleRes> Invoke(Unit unitVar)
        {
            // The readable name is computed even when the folder message, which does not use it,
            // is chosen.
            string tabbleName = Misc.stringOfAkForTabble(Misc.whatNameForFolderTabble.WhatNameForFolderTabble_readableName, TabbleHandle);

            string message;
            // A physical folder set gets the folder-shortcut text. Every other handle, tag or not,
            // gets the generic text with {T} replaced by the name: a template "Tabble {T} created"
            // with name "Work" would read "Tabble Work created".
            if (TabbleHandle is Tabbles_decl.phTabble.PhysicalSetCase created && created.Item is Tabbles_decl.physicalTabbleSet.PtsFolder)
            {
                message = Tabbles_decl.sd(Resource1.folderShortcutCreated);
            }
            else
            {
                message = Tabbles_decl.sd(Resource1.tabbleCreated_3).Replace("{T}", tabbleName);
            }

            // The popup is shown synchronously, before any plugin is notified. The empty list
            // means no string/async pairs are attached to it.
            popup.showPopup(Tabbles_decl.sd(Resource1.infoLong), message, FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty);

            FSharpAsync<Unit> notifyPlugins;
            // Only a tag creation is reported to plugins. The async For runs
            // NotifyTagCreatedPlugin for each entry of MiscBeforeDb.gPlugins in sequence, so one
            // plugin's notification completes before the next begins.
            if (TabbleHandle is Tabbles_decl.phTabble.PhysicalSetCase pts &&
                pts.Item is Tabbles_decl.physicalTabbleSet.PtsTag ptsTag)
            {
                notifyPlugins = ExtraTopLevelOperators.DefaultAsyncBuilder.For<TaggerApi.IPlugin>(MiscBeforeDb.gPlugins, FSharpFunc<TaggerApi.IPlugin, FSharpAsync<Unit>>.FromConverter(plugin => NotifyTagCreatedPlugin(ptsTag.Item, plugin)));
            }
            else
            {
                notifyPlugins = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            // Delay keeps MakeTabbleResultAsync from running while this chain is built; it runs
            // only after notifyPlugins has completed.
            FSharpAsync<dbFunctionsWithTransactions.createTabbleRes> result =
                ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<dbFunctionsWithTransactions.createTabbleRes>(FSharpFunc<Unit, FSharpAsync<dbFunctionsWithTransactions.createTabbleRes>>.FromConverter(_ => MakeTabbleResultAsync(res)));
            FSharpFunc<Unit, FSharpAsync<dbFunctionsWithTransactions.createTabbleRes>> rest = new ConstantAsyncThunk(result);

            // Plugins are notified first. The constant thunk then ignores the unit result and
            // yields the delayed result computation, whose value becomes the value of the whole
            // step.
            return AsyncPrimitives.MakeAsync<dbFunctionsWithTransactions.createTabbleRes>(new BindThenContinueAsync(notifyPlugins, rest));
        }
    }

    /// <summary>
    /// Continuation that ignores its unit argument and returns the same prebuilt computation on
    /// every call. This lets Bind put a unit-valued step in front of a fixed next step.
    /// </summary>
    internal sealed class ConstantAsyncThunk : FSharpFunc<Unit, FSharpAsync<dbFunctionsWithTransactions.createTabbleRes>>
    {
        public FSharpAsync<dbFunctionsWithTransactions.createTabbleRes> computation2;

        internal ConstantAsyncThunk(FSharpAsync<dbFunctionsWithTransactions.createTabbleRes> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<dbFunctionsWithTransactions.createTabbleRes> Invoke(Unit unitVar)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Async body for MakeAsync. Within the given activation it runs computation1, then passes its
    /// unit result to part2, so the final value is whatever part2's computation produces.
    /// </summary>
    internal sealed class BindThenContinueAsync : FSharpFunc<AsyncActivation<dbFunctionsWithTransactions.createTabbleRes>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<dbFunctionsWithTransactions.createTabbleRes>> part2;

        internal BindThenContinueAsync(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<dbFunctionsWithTransactions.createTabbleRes>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<dbFunctionsWithTransactions.createTabbleRes> ctxt)
        {
            return AsyncPrimitives.Bind<dbFunctionsWithTransactions.createTabbleRes, Unit>(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// On a successful creation, queues the new tabble for the file panels and, for a tag,
    /// adds the file name rule when a pattern was given.
    /// </summary>
    internal sealed class HandleCreateResultAsync : FSharpFunc<dbFunctionsWithTransactions.createTabbleRes, FSharpAsync<dbFunctionsWithTransactions.createTabbleRes>>
    {
        public FSharpOption<string> fileNamePattern;
        public Tabbles_decl.userData uid;
        public dbFunctionsWithTransactions.parent parent;

        internal HandleCreateResultAsync(FSharpOption<string> fileNamePattern, Tabbles_decl.userData uid, dbFunctionsWithTransactions.parent parent)
        {
            this.fileNamePattern = fileNamePattern;
            this.uid = uid;
            this.parent = parent;
        }

        /// <summary>
        /// Results other than CreateTableOk are only wrapped with AsyncSuccessPrimary. For them, no
        /// panel update, rule or popup takes place.
        /// </summary>
        public override FSharpAsync<dbFunctionsWithTransactions.createTabbleRes> Invoke(dbFunctionsWithTransactions.createTabbleRes res)
        {
            if (!(res is dbFunctionsWithTransactions.createTabbleRes.CreateTableOk ok))
            {
                return AsyncPrimitives.MakeAsync<dbFunctionsWithTransactions.createTabbleRes>(new dbFunctionsWithTransactions.AsyncSuccessPrimary(res));
            }

            // Item1 of the success tuple is the physical handle used for the panel list, the tag
            // test and the popup.
            Tabbles_decl.phTabble pt = ok.item.Item1;

            // The list is updated and the panel thread woken as soon as Invoke runs, before the
            // rule step or the popup. Cons puts the new handle at the head, so the newest creation
            // comes first.
            Misc.gAksToBuildInFilePanelsBecauseTheyWereCreated =
                FSharpList<Tabbles_decl.phTabble>.Cons(pt, Misc.gAksToBuildInFilePanelsBecauseTheyWereCreated);

            Misc.wakeUpThreadWhoUpdatesFilePanel();

            FSharpAsync<Unit> act;

            if (pt is Tabbles_decl.phTabble.PhysicalSetCase pts &&
                pts.Item is Tabbles_decl.physicalTabbleSet.PtsTag ptsTag)
            {
                Tabbles_decl.phTag ak = ptsTag.Item;

                string rulestr;
                // An F# None option is null in C#, so this branch covers a tag created with no
                // pattern. In that case the rule string comes from Tabbles_decl.fail2 instead.
                if (fileNamePattern == null)
                {
                    rulestr = Tabbles_decl.fail2<string>("v98fdojrio4rkrfl");
                }
                else
                {
                    rulestr = fileNamePattern.Value.Trim();
                }

                // Because of the trim, blank input adds no rule. "  *.txt " becomes "*.txt" and
                // adds one, while "   " becomes "" and leaves act as Zero.
                if (!string.Equals(rulestr, ""))
                {
                    FSharpAsync<FSharpList<Tabbles_decl.logicalRule>> addRule =
                        dbFunctionsWithTransactions.addRuleOnFileNamePattern<string, int>(rulestr, uid.udUid, ak);
                    // ClearRulesCacheAsync receives the rule list returned by
                    // addRuleOnFileNamePattern, so the cache is cleared only after the rule has
                    // been added.
                    FSharpFunc<FSharpList<Tabbles_decl.logicalRule>, FSharpAsync<Unit>> afterRule = FSharpFunc<FSharpList<Tabbles_decl.logicalRule>, FSharpAsync<Unit>>.FromConverter(ClearRulesCacheAsync);
                    act = AsyncPrimitives.MakeAsync<Unit>(new BindRulesAsync(addRule, afterRule));
                }
                else
                {
                    act = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
            }
            else
            {
                act = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            // Delay defers running ShowCreatedPopupAsync until act has finished. So for a tag with
            // a pattern, the popup and the plugin calls follow the rule insertion.
            FSharpAsync<dbFunctionsWithTransactions.createTabbleRes> showPopup =
                ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<dbFunctionsWithTransactions.createTabbleRes>(new ShowCreatedPopupAsync(parent, res, pt));
            FSharpFunc<Unit, FSharpAsync<dbFunctionsWithTransactions.createTabbleRes>> rest = new ConstantAsyncThunk(showPopup);

            // The whole step yields the value of the popup stage, not the value of act.
            return AsyncPrimitives.MakeAsync<dbFunctionsWithTransactions.createTabbleRes>(new BindThenContinueAsync(act, rest));
        }
    }

    /// <summary>
    /// Async body that runs the creation computation and passes its createTabbleRes to binder. The
    /// computation binder returns gives the final value.
    /// </summary>
    internal sealed class BindCreateResultAsync : FSharpFunc<AsyncActivation<dbFunctionsWithTransactions.createTabbleRes>, AsyncReturn>
    {
        public FSharpAsync<dbFunctionsWithTransactions.createTabbleRes> computation;
        public FSharpFunc<dbFunctionsWithTransactions.createTabbleRes, FSharpAsync<dbFunctionsWithTransactions.createTabbleRes>> binder;

        internal BindCreateResultAsync(FSharpAsync<dbFunctionsWithTransactions.createTabbleRes> computation, FSharpFunc<dbFunctionsWithTransactions.createTabbleRes, FSharpAsync<dbFunctionsWithTransactions.createTabbleRes>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<dbFunctionsWithTransactions.createTabbleRes> ctxt)
        {
            return AsyncPrimitives.Bind<dbFunctionsWithTransactions.createTabbleRes, dbFunctionsWithTransactions.createTabbleRes>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Creates the tabble in the database, then handles the result.
    /// </summary>
    internal sealed class CreateTabbleThenHandleAsync : FSharpFunc<Unit, FSharpAsync<dbFunctionsWithTransactions.createTabbleRes>>
    {
        public FSharpOption<string> fileNamePattern;
        public Tabbles_decl.logiTabble ak_des;
        public int colorDesired;
        public Tabbles_decl.userData uid;
        public dbFunctionsWithTransactions.parent parent;

        internal CreateTabbleThenHandleAsync(FSharpOption<string> fileNamePattern, Tabbles_decl.logiTabble ak_des, int colorDesired, Tabbles_decl.userData uid, dbFunctionsWithTransactions.parent parent)
        {
            this.fileNamePattern = fileNamePattern;
            this.ak_des = ak_des;
            this.colorDesired = colorDesired;
            this.uid = uid;
            this.parent = parent;
        }

        /// <summary>
        /// Entry point of the chain. The colour is always passed as a present int?, and the third
        /// argument is always null.
        /// </summary>
        public override FSharpAsync<dbFunctionsWithTransactions.createTabbleRes> Invoke(Unit unitVar)
        {
            FSharpAsync<dbFunctionsWithTransactions.createTabbleRes> create =
                dbFunctionsWithTransactions.dbCreateTabble4(ak_des, new int?(colorDesired), null, parent);
            // The handler captures fileNamePattern, uid and parent now. It receives the creation
            // result only when Bind calls it.
            FSharpFunc<dbFunctionsWithTransactions.createTabbleRes, FSharpAsync<dbFunctionsWithTransactions.createTabbleRes>> handle =
                new HandleCreateResultAsync(fileNamePattern, uid, parent);
            return AsyncPrimitives.MakeAsync<dbFunctionsWithTransactions.createTabbleRes>(new BindCreateResultAsync(create, handle));
        }
    }

    /// <summary>
    /// Async body that completes at once with unit, which F# represents as null.
    /// </summary>
    internal sealed class ReturnUnitActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal ReturnUnitActivation()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        /// <summary>
        /// A single shared instance is enough because the class holds no state.
        /// </summary>
        internal static readonly ReturnUnitActivation UnitActivationInstance = new ReturnUnitActivation();
    }

    /// <summary>
    /// Thunk that returns a new async each time it is called; each of these asyncs finishes
    /// immediately with unit through the shared activation.
    /// </summary>
    internal sealed class UnitAsyncThunk : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal UnitAsyncThunk()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return AsyncPrimitives.MakeAsync<Unit>(ReturnUnitActivation.UnitActivationInstance);
        }

        internal static readonly UnitAsyncThunk UnitAsyncThunkInstance = new UnitAsyncThunk();
    }

    /// <summary>
    /// Async body that runs computation, then runs the async that binder returns for its unit
    /// result, within the same activation.
    /// </summary>
    internal sealed class BindUnitAsync3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindUnitAsync3(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Behaves the same as ReturnUnitActivation: it completes immediately with a null unit.
    /// </summary>
    internal sealed class ReturnVoidActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal ReturnVoidActivation()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly ReturnVoidActivation VoidActivationInstance = new ReturnVoidActivation();
    }

    /// <summary>
    /// Behaves the same as UnitAsyncThunk, but uses ReturnVoidActivation's shared instance.
    /// </summary>
    internal sealed class VoidAsyncThunk : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal VoidAsyncThunk()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return AsyncPrimitives.MakeAsync<Unit>(ReturnVoidActivation.VoidActivationInstance);
        }

        internal static readonly VoidAsyncThunk VoidAsyncThunkInstance = new VoidAsyncThunk();
    }

    /// <summary>
    /// Same Bind&lt;Unit, Unit&gt; sequencing as BindUnitAsync3.
    /// </summary>
    internal sealed class BindVoidAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindVoidAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Behaves the same as ReturnUnitActivation: it completes immediately with a null unit.
    /// </summary>
    internal sealed class ReturnEmptyActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal ReturnEmptyActivation()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly ReturnEmptyActivation EmptyActivationInstance = new ReturnEmptyActivation();
    }

    /// <summary>
    /// Behaves the same as UnitAsyncThunk, but uses ReturnEmptyActivation's shared instance.
    /// </summary>
    internal sealed class EmptyAsyncThunk : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal EmptyAsyncThunk()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return AsyncPrimitives.MakeAsync<Unit>(ReturnEmptyActivation.EmptyActivationInstance);
        }

        internal static readonly EmptyAsyncThunk EmptyAsyncThunkInstance = new EmptyAsyncThunk();
    }

    /// <summary>
    /// Same Bind&lt;Unit, Unit&gt; sequencing as BindUnitAsync3.
    /// </summary>
    internal sealed class BindEmptyAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindEmptyAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    internal sealed partial class CreateTabbleResultHandler : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// These fields hold the values captured for this unit-to-async function: a label, the
        /// creation window, whether that window was topmost, a continuation that takes a
        /// mainSplit1.resCreateTabble, and the database result. The constructor only stores them.
        /// </summary>
        public string lab;
        public win_create_tabble wndOwner;
        public bool wndOwnerWasTopMost;
        public FSharpFunc<mainSplit1.resCreateTabble, FSharpAsync<Unit>> cont;
        public dbFunctionsWithTransactions.createTabbleRes res;

        internal CreateTabbleResultHandler(string lab, win_create_tabble wndOwner, bool wndOwnerWasTopMost, FSharpFunc<mainSplit1.resCreateTabble, FSharpAsync<Unit>> cont, dbFunctionsWithTransactions.createTabbleRes res)
        {
            this.lab = lab;
            this.wndOwner = wndOwner;
            this.wndOwnerWasTopMost = wndOwnerWasTopMost;
            this.cont = cont;
            this.res = res;
        }
    }
}
