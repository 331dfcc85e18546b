/*
 * Implements, as FSharpFunc subclasses, the steps of F# async workflows that handle a command line
 * and open search desktops on tags. When another launch of the program starts,
 * NextInstanceArgsHandler turns its arguments into a list, CommandLineArgsThunk logs them and
 * yields MclOk, and ResultToUnitZero drops that result. To open tags, OpenTabblesByAksStep
 * receives a bool, fetches tabble data, then hands it to ActivateSearchDesktopStep for one tag or
 * TabbleListUidHandler for several. Each bind class stores a computation and a binder and gives
 * both to AsyncPrimitives.Bind, while each success class completes its activation with a fixed
 * value.
 */
using Db;
using System;
using FSharp = Microsoft.FSharp.Core;
using Microsoft.FSharp.Core;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Collections.Generic;
using System.Windows.Markup;
using System.Linq.Expressions;
using Microsoft.FSharp.Control;
using System.Windows.Controls;
using Microsoft.FSharp.Collections;
using TaggerLibCSharp;
using System.Windows;
using static Tabbles_decl;

public static partial class Tabbles_logic
{
    internal sealed partial class UnitThenResultBind : FSharpFunc<AsyncActivation<manageCommandLineResult>, AsyncReturn>
    {
        /// <summary>
        /// The unit computation that runs first; its result is passed to binder.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        /// <summary>
        /// Called with the unit from computation; the async it returns produces the final
        /// manageCommandLineResult.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<manageCommandLineResult>> binder;

        [DebuggerNonUserCode]
        internal UnitThenResultBind(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<manageCommandLineResult>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// Bind starts computation under ctxt and, when it finishes, runs binder on its result, so
        /// the value reaching ctxt is whatever binder's async produces; an exception in either step
        /// goes to ctxt's exception continuation.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<manageCommandLineResult> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Completes an activation at once with a stored result, without any further async work.
    /// </summary>
    [Serializable]
    internal sealed class ValueSuccess : FSharpFunc<AsyncActivation<manageCommandLineResult>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public manageCommandLineResult value;

        [DebuggerNonUserCode]
        internal ValueSuccess(manageCommandLineResult value)
        {
            this.value = value;
        }

        /// <summary>
        /// Success hands value to ctxt's success continuation, so the caller receives exactly the
        /// stored result.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<manageCommandLineResult> ctxt)
        {
            return AsyncActivation<manageCommandLineResult>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Same behaviour as ValueSuccess; MclOkAsyncFactory builds its async from this class.
    /// </summary>
    [Serializable]
    internal sealed class ValueSuccessCopy : FSharpFunc<AsyncActivation<manageCommandLineResult>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public manageCommandLineResult value;

        [DebuggerNonUserCode]
        internal ValueSuccessCopy(manageCommandLineResult value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<manageCommandLineResult> ctxt)
        {
            return AsyncActivation<manageCommandLineResult>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Shared step that yields an async producing MclOk whatever unit it is given.
    /// </summary>
    [Serializable]
    internal sealed class MclOkAsyncFactory : FSharpFunc<Unit, FSharpAsync<manageCommandLineResult>>
    {
        internal static readonly MclOkAsyncFactory Instance = new MclOkAsyncFactory();

        [DebuggerNonUserCode]
        internal MclOkAsyncFactory()
        {
        }

        public override FSharpAsync<manageCommandLineResult> Invoke(Unit unit)
        {
            // A new ValueSuccessCopy, and so a new async, is built on each call; the shared
            // Instance keeps no state between runs.
            manageCommandLineResult result = manageCommandLineResult.MclOk;
            return AsyncPrimitives.MakeAsync(new ValueSuccessCopy(result));
        }
    }
    /// <summary>
    /// Same shape as UnitThenResultBind: a unit computation followed by a binder that yields a
    /// manageCommandLineResult.
    /// </summary>
    [Serializable]
    internal sealed class UnitThenResultBindAlt : FSharpFunc<AsyncActivation<manageCommandLineResult>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<manageCommandLineResult>> binder;

        [DebuggerNonUserCode]
        internal UnitThenResultBindAlt(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<manageCommandLineResult>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<manageCommandLineResult> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Another step that completes its activation with a fixed manageCommandLineResult.
    /// </summary>
    [Serializable]
    internal sealed class ValueSuccessAlt : FSharpFunc<AsyncActivation<manageCommandLineResult>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public manageCommandLineResult value;

        [DebuggerNonUserCode]
        internal ValueSuccessAlt(manageCommandLineResult value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<manageCommandLineResult> ctxt)
        {
            return AsyncActivation<manageCommandLineResult>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Holds the argument list of one launch until the async built around it is run.
    /// </summary>
    [Serializable]
    internal sealed class CommandLineArgsThunk : FSharpFunc<Unit, FSharpAsync<manageCommandLineResult>>
    {
        /// <summary>
        /// An empty list is allowed and only skips the log line.
        /// </summary>
        public FSharpList<string> args;

        [DebuggerNonUserCode]
        internal CommandLineArgsThunk(FSharpList<string> args)
        {
            this.args = args;
        }

        /// <summary>
        /// The command line carries no request that the first commit handles: it is logged, and the
        /// program goes on.
        /// </summary>
        public override FSharpAsync<manageCommandLineResult> Invoke(Unit unitVar)
        {
            if (!args.IsEmpty)
            {
                // Arguments are joined with single spaces, so an argument holding a space reads
                // like two in the log; for example ["a"; "b c"] logs "command line: a b c".
                myLog.logPrint("command line: " + string.Join(" ", args), null, false);
            }
            // Every path through this method returns MclOk, whether or not anything was logged.
            return MclOkAsyncFactory.Instance.Invoke(null);
        }
    }

    /// <summary>
    /// Turns any manageCommandLineResult into a unit async, so a command-line workflow can run
    /// where a unit result is expected.
    /// </summary>
    [Serializable]
    internal sealed class ResultToUnitZero : FSharpFunc<manageCommandLineResult, FSharpAsync<Unit>>
    {
        internal static readonly ResultToUnitZero Instance = new ResultToUnitZero();

        [DebuggerNonUserCode]
        internal ResultToUnitZero()
        {
        }

        public override FSharpAsync<Unit> Invoke(manageCommandLineResult res)
        {
            // Both branches return the builder's Zero, an async that finishes at once with unit,
            // so the tag does not change the outcome.
            if (res.Tag != 0)
            {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }
    
    /// <summary>
    /// Runs a computation that yields a manageCommandLineResult, then passes that value to binder,
    /// whose unit async completes ctxt.
    /// </summary>
    [Serializable]
    internal sealed class ResultThenUnitBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<manageCommandLineResult> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<manageCommandLineResult, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal ResultThenUnitBind(FSharpAsync<manageCommandLineResult> computation, FSharpFunc<manageCommandLineResult, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed class NextInstanceArgsHandler : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Event data of a later launch; its CommandLine is read each time Invoke runs.
        /// </summary>
        public Microsoft.VisualBasic.ApplicationServices.StartupNextInstanceEventArgs EventArgs;

        [DebuggerNonUserCode]
        internal NextInstanceArgsHandler(Microsoft.VisualBasic.ApplicationServices.StartupNextInstanceEventArgs e)
        {
            this.EventArgs = e;
        }

        /// <summary>
        /// The command line of the later launch is handled as the first one was; its result is
        /// not used, since this instance keeps running.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // CommandLine is copied into an F# list now, while Invoke runs, but Delay postpones
            // the thunk, so the log line is written only once the returned async is started.
            FSharpAsync<manageCommandLineResult> res = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new CommandLineArgsThunk(ListModule.OfSeq(EventArgs.CommandLine)));
            // Binding to ResultToUnitZero discards the MclOk and gives the caller a plain unit
            // async.
            return AsyncPrimitives.MakeAsync(new ResultThenUnitBind(res, ResultToUnitZero.Instance));
        }
    }

    /// <summary>
    /// Adds each value it is called with to a list it shares with its creator; the list is changed
    /// in place, not copied.
    /// </summary>
    [Serializable]
    internal sealed class ListAppender<T> : FSharpFunc<T, Unit>
    {
        public List<T> Items;

        [DebuggerNonUserCode]
        internal ListAppender(List<T> items)
        {
            this.Items = items;
        }

        public override Unit Invoke(T x)
        {
            Items.Add(x);
            // Null is how F# unit is represented in .NET.
            return null;
        }
    }

    /// <summary>
    /// Reads the global Misc.gShowTagsOfSubordinateUsers when invoked, not at construction, so a
    /// later change to the flag is seen by the next call.
    /// </summary>
    [Serializable]
    internal sealed class ShowTagsFlagGetter : FSharpFunc<Unit, bool>
    {
        internal static readonly ShowTagsFlagGetter Instance = new ShowTagsFlagGetter();

        [DebuggerNonUserCode]
        internal ShowTagsFlagGetter()
        {
        }

        public override bool Invoke(Unit unit)
        {
            return Misc.gShowTagsOfSubordinateUsers;
        }
    }

    /// <summary>
    /// Completes an activation at once with unit.
    /// </summary>
    [Serializable]
    internal sealed class UnitSuccess2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal static readonly UnitSuccess2 Instance = new UnitSuccess2();

        [DebuggerNonUserCode]
        internal UnitSuccess2()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }
    /// <summary>
    /// Shared step that yields an async finishing at once with unit, used as a do-nothing
    /// continuation.
    /// </summary>
    [Serializable]
    internal sealed class UnitAsyncFactory4 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly UnitAsyncFactory4 Instance = new UnitAsyncFactory4();

        [DebuggerNonUserCode]
        internal UnitAsyncFactory4()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unit)
        {
            return AsyncPrimitives.MakeAsync(Tabbles_logic.UnitSuccess2.Instance);
        }
    }

    /// <summary>
    /// Runs one unit computation and then the unit async that binder returns.
    /// </summary>
    [Serializable]
    internal sealed class UnitBindStep3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal UnitBindStep3(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Opens one search desktop from already fetched tabble data, for the user held in uid.
    /// </summary>
    [Serializable]
    internal sealed class ActivateSearchDesktopStep : FSharpFunc<FSharpList<logicalTabbleWithInitData>, FSharpAsync<Unit>>
    {
        public userData uid;
        [DebuggerNonUserCode]
        internal ActivateSearchDesktopStep(userData uid)
        {
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(FSharpList<logicalTabbleWithInitData> lti)
        {
            // Only the head of the fetched list is opened; any further elements are not used here.
            logicalTabbleWithInitData firstTabble = ListUtils.headSafe2("vkcljvubcfiyhui23", lti);
            // The tab origin is fixed to Htwa_from_dialog and both null arguments are passed
            // unchanged on each call.
            FSharpAsync<Unit> activation = mainRec.activateSearchDesktop(null, firstTabble, TabOrigin.Htwa_from_dialog, null, uid);
            // The continuation does nothing but finish with unit, so this step completes once the
            // activation has.
            FSharpFunc<Unit, FSharpAsync<Unit>> continuation = Tabbles_logic.UnitAsyncFactory4.Instance;
            return AsyncPrimitives.MakeAsync(new UnitBindStep3(activation, continuation));
        }
    }

    /// <summary>
    /// Runs an async that fetches tabble data, then hands the list to binder.
    /// </summary>
    [Serializable]
    internal sealed class ListBindStep2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<FSharpList<logicalTabbleWithInitData>> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpList<logicalTabbleWithInitData>, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal ListBindStep2(FSharpAsync<FSharpList<logicalTabbleWithInitData>> computation, FSharpFunc<FSharpList<logicalTabbleWithInitData>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Same behaviour as UnitSuccess2: completes its activation at once with unit.
    /// </summary>
    [Serializable]
    internal sealed class UnitSuccessAlt : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal static readonly UnitSuccessAlt Instance = new UnitSuccessAlt();

        [DebuggerNonUserCode]
        internal UnitSuccessAlt()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    /// <summary>
    /// Same behaviour as UnitAsyncFactory4, built on UnitSuccessAlt.
    /// </summary>
    [Serializable]
    internal sealed class UnitAsyncFactoryAlt : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly UnitAsyncFactoryAlt Instance = new UnitAsyncFactoryAlt();

        [DebuggerNonUserCode]
        internal UnitAsyncFactoryAlt()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unit)
        {
            return AsyncPrimitives.MakeAsync(Tabbles_logic.UnitSuccessAlt.Instance);
        }
    }

    /// <summary>
    /// Same shape as UnitBindStep3: a unit computation followed by a unit binder.
    /// </summary>
    [Serializable]
    internal sealed class UnitBindStepAlt : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal UnitBindStepAlt(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }
    /// <summary>
    /// Opens a search desktop for every element of the fetched list, using the same uid for each
    /// one.
    /// </summary>
    [Serializable]
    internal sealed class TabbleListUidHandler : FSharpFunc<FSharpList<logicalTabbleWithInitData>, FSharpAsync<Unit>>
    {
        public userData uid;

        [DebuggerNonUserCode]
        internal TabbleListUidHandler(userData uid)
        {
            this.uid = uid;
        }

        /// <summary>
        /// Opens the search desktop on each of the tags, one after another.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(FSharpList<logicalTabbleWithInitData> lti)
        {
            // For runs the body once per element in list order and waits for each activation to
            // finish before starting the next; an empty list finishes at once with unit, and an
            // exception stops the remaining openings.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.For(lti, FSharpFunc<logicalTabbleWithInitData, FSharpAsync<Unit>>.FromConverter(lt =>
                mainRec.activateSearchDesktop(null, lt, TabOrigin.Htwa_from_dialog, null, uid)));
        }
    }

    /// <summary>
    /// Same shape as ListBindStep2; OpenTabblesByAksStep uses it on the path for several tags.
    /// </summary>
    [Serializable]
    internal sealed class ListBindStepAlt : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<FSharpList<logicalTabbleWithInitData>> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpList<logicalTabbleWithInitData>, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal ListBindStepAlt(FSharpAsync<FSharpList<logicalTabbleWithInitData>> computation, FSharpFunc<FSharpList<logicalTabbleWithInitData>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }
    /// <summary>
    /// Chooses between the single-tag and several-tag paths by the length of Phtabbles, and passes
    /// the bool it receives on to the data fetch.
    /// </summary>
    [Serializable]
    internal sealed class OpenTabblesByAksStep : FSharpFunc<bool, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Must hold at least one element, or Invoke throws.
        /// </summary>
        public FSharpList<phTabble> Phtabbles;

        public userData uid;

        [DebuggerNonUserCode]
        internal OpenTabblesByAksStep(FSharpList<phTabble> aks, userData uid)
        {
            this.Phtabbles = aks;
            this.uid = uid;
        }

        /// <summary>
        /// The flag is passed unchanged to uiInitOrUpdateTabbleElementGetData; the same string
        /// label goes with both fetches.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(bool includeTagsOfSubord)
        {
            // In an F# list only the empty list has a null TailOrNull, so this test means "no
            // elements"; for [] it throws before any data is fetched.
            if (Phtabbles.TailOrNull == null)
            {
                throw new Exception("Empty list of aks");
            }
            // The tail's tail is non-null only for two or more elements: for [a; b] the tail is
            // [b] and its tail is [], which is not null, so this path runs; for [a] the tail is []
            // and its tail is null, so it does not.
            if (Phtabbles.TailOrNull.TailOrNull != null)
            {
                FSharpAsync<FSharpList<logicalTabbleWithInitData>> allData = dbFunctionsWithTransactions.uiInitOrUpdateTabbleElementGetData(includeTagsOfSubord, "openTabblesWindowWithGivenAks", Phtabbles);
                var allHandler = new TabbleListUidHandler(uid);
                return AsyncPrimitives.MakeAsync(new ListBindStepAlt(allData, allHandler));
            }
            // Only reached with exactly one element, so the head is that element.
            phTabble single = Phtabbles.HeadOrDefault;
            // A new one-element list holding the same element is passed, so the fetch gets the
            // same contents as Phtabbles.
            var singleData = dbFunctionsWithTransactions.uiInitOrUpdateTabbleElementGetData(includeTagsOfSubord, "openTabblesWindowWithGivenAks",
                ListModule.OfArray(new phTabble[]
                {
                    single
                }));
            // The single-tag path opens only the head of the fetched list, while the path for
            // several tags opens every element.
            var singleHandler = new ActivateSearchDesktopStep(uid);
            return AsyncPrimitives.MakeAsync(new ListBindStep2(singleData, singleHandler));
        }
    }
    [Serializable]
    internal sealed partial class BoolBindContinuation2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// Async that produces the bool handed to binder.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<bool> computation;

        /// <summary>
        /// Receives that bool and returns the unit async that follows it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<bool, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BoolBindContinuation2(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
    }
}
