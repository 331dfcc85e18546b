/*
 * Builds the continuation objects behind an asynchronous workflow that computes suggested tabbles
 * and returns them as an optional result. There are two parallel chains, one labelled favorites
 * and one labelled computer. Each chain first runs an async that yields a list of phTabble. The
 * list goes to a closure that starts
 * MiscAfterDb.computeSuggestedTabblesFromDirectlyAssociatedTabbles2 with the panel's ats and the
 * captured user and flag. The result is bound to a wrapper that turns it into Some and resumes the
 * caller through a stored-value continuation. Instances hold only what their constructor receives,
 * except the singleton wrappers and a getter that reads a global flag when invoked.
 */
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Tabbles_decl;
using TaggerLibCSharp;
using SuggestedOption = Microsoft.FSharp.Core.FSharpOption<Tabbles_decl.suggestedTabblesComputationResult>;
using SuggestedActivation = Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.FSharpOption<Tabbles_decl.suggestedTabblesComputationResult>>;
using SuggestedAsync = Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpOption<Tabbles_decl.suggestedTabblesComputationResult>>;
using ResultAsync = Microsoft.FSharp.Control.FSharpAsync<Tabbles_decl.suggestedTabblesComputationResult>;
using TabbleListAsync = Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.phTabble>>;
using ResumeFunc = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.FSharpOption<Tabbles_decl.suggestedTabblesComputationResult>>, Microsoft.FSharp.Control.AsyncReturn>;
using WrapFunc = Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.suggestedTabblesComputationResult, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpOption<Tabbles_decl.suggestedTabblesComputationResult>>>;
using TabbleListFunc = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.phTabble>, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpOption<Tabbles_decl.suggestedTabblesComputationResult>>>;

public static partial class mainSplit3
{
    internal sealed partial class ResumeWithNone : ResumeFunc
    {
        /// <summary>
        /// The option handed to the continuation, exactly as the constructor received it; it can be
        /// Some or None despite the class name.
        /// </summary>
        public SuggestedOption value;

        internal ResumeWithNone(SuggestedOption value)
        {
            this.value = value;
        }

        /// <summary>
        /// Completes the async at once by passing the stored option to the activation's success
        /// path, with no suspension or further work.
        /// </summary>
        public override AsyncReturn Invoke(SuggestedActivation ctxt)
        {
            return SuggestedActivation.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Reads Misc.gShowTagsOfSubordinateUsers each time it is invoked, so callers get the flag's
    /// value at the moment of the call rather than at construction.
    /// </summary>
    [Serializable]
    internal sealed class ShowSubordinateTagsGetter : FSharpFunc<Unit, bool>
    {
        internal ShowSubordinateTagsGetter()
        {
        }

        public override bool Invoke(Unit unitVar0)
        {
            return Misc.gShowTagsOfSubordinateUsers;
        }

        /// <summary>
        /// Shared singleton, which is possible because the getter holds no state.
        /// </summary>
        internal static readonly ShowSubordinateTagsGetter Instance = new ShowSubordinateTagsGetter();
    }

    /// <summary>
    /// Same shape as ResumeWithNone: it succeeds immediately with whatever option it was built
    /// with.
    /// </summary>
    [Serializable]
    internal sealed class ResumeWithStoredOptionOne : ResumeFunc
    {
        public SuggestedOption value;

        internal ResumeWithStoredOptionOne(SuggestedOption value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(SuggestedActivation ctxt)
        {
            return SuggestedActivation.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Another stored-value continuation, identical in behaviour to ResumeWithStoredOptionOne.
    /// </summary>
    [Serializable]
    internal sealed class ResumeWithStoredOptionTwo : ResumeFunc
    {
        public SuggestedOption value;

        internal ResumeWithStoredOptionTwo(SuggestedOption value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(SuggestedActivation ctxt)
        {
            return SuggestedActivation.Success(ctxt, value);
        }
    }

    /// <summary>
    /// The continuation WrapSuggestedResultAsOption uses to deliver its Some value.
    /// </summary>
    [Serializable]
    internal sealed class ResumeWithStoredOptionThree : ResumeFunc
    {
        public SuggestedOption value;

        internal ResumeWithStoredOptionThree(SuggestedOption value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(SuggestedActivation ctxt)
        {
            return SuggestedActivation.Success(ctxt, value);
        }
    }

    [Serializable]
    internal sealed class WrapSuggestedResultAsOption : WrapFunc
    {
        internal WrapSuggestedResultAsOption()
        {
        }

        /// <summary>
        /// Lifts a finished suggestion result into the optional result type. It wraps stcr in Some,
        /// so a computation that reaches this point never yields None, and hands it back through a
        /// ResumeWithStoredOptionThree-backed async.
        /// </summary>
        public override SuggestedAsync Invoke(suggestedTabblesComputationResult stcr)
        {
            SuggestedOption result = SuggestedOption.Some(stcr);
            return AsyncPrimitives.MakeAsync<SuggestedOption>(new ResumeWithStoredOptionThree(result));
        }

        /// <summary>
        /// Stateless, so one shared instance serves every bind that uses it.
        /// </summary>
        internal static readonly WrapSuggestedResultAsOption Instance = new WrapSuggestedResultAsOption();
    }

    /// <summary>
    /// Continuation that sequences two steps: it runs computation and, when that succeeds, feeds
    /// its result to binder, whose async supplies the final option.
    /// </summary>
    [Serializable]
    internal sealed class BindSuggestedResult : ResumeFunc
    {
        public ResultAsync computation;

        public WrapFunc binder;

        internal BindSuggestedResult(ResultAsync computation, WrapFunc binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(SuggestedActivation ctxt)
        {
            // F# async Bind sends exceptions and cancellation from computation to ctxt without
            // calling binder, so the wrapper runs only on success.
            return AsyncPrimitives.Bind<SuggestedOption, suggestedTabblesComputationResult>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Stored-value continuation with the same behaviour as the other ResumeWithStoredOption
    /// classes.
    /// </summary>
    [Serializable]
    internal sealed class ResumeWithStoredOptionFour : ResumeFunc
    {
        public SuggestedOption value;

        internal ResumeWithStoredOptionFour(SuggestedOption value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(SuggestedActivation ctxt)
        {
            return SuggestedActivation.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Used by WrapSuggestedResultAsOptionSecond to return its Some value on the favorites chain.
    /// </summary>
    [Serializable]
    internal sealed class ResumeWithStoredOptionFive : ResumeFunc
    {
        public SuggestedOption value;

        internal ResumeWithStoredOptionFive(SuggestedOption value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(SuggestedActivation ctxt)
        {
            return SuggestedActivation.Success(ctxt, value);
        }
    }

    [Serializable]
    internal sealed class WrapSuggestedResultAsOptionSecond : WrapFunc
    {
        internal WrapSuggestedResultAsOptionSecond()
        {
        }

        /// <summary>
        /// Wraps the favorites suggestion result in Some and returns it through a
        /// ResumeWithStoredOptionFive-backed async.
        /// </summary>
        public override SuggestedAsync Invoke(suggestedTabblesComputationResult stcr)
        {
            SuggestedOption result = SuggestedOption.Some(stcr);
            return AsyncPrimitives.MakeAsync<SuggestedOption>(new ResumeWithStoredOptionFive(result));
        }

        internal static readonly WrapSuggestedResultAsOptionSecond Instance = new WrapSuggestedResultAsOptionSecond();
    }

    /// <summary>
    /// Bind step for the favorites chain: it runs the suggestion computation and passes its result
    /// to the Second wrapper.
    /// </summary>
    [Serializable]
    internal sealed class BindSuggestedResultSecond : ResumeFunc
    {
        public ResultAsync computation;

        public WrapFunc binder;

        internal BindSuggestedResultSecond(ResultAsync computation, WrapFunc binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(SuggestedActivation ctxt)
        {
            return AsyncPrimitives.Bind<SuggestedOption, suggestedTabblesComputationResult>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Second stage of the favorites chain. It receives the tabbles found in favorites and turns
    /// them into an async that yields the suggestions as an option.
    /// </summary>
    [Serializable]
    internal sealed class FavoritesSuggestionComputation : TabbleListFunc
    {
        /// <summary>
        /// Only fp.ats is read from the panel, and only when Invoke runs, so it sees the panel's
        /// state at that time.
        /// </summary>
        public wnd_file_panel fp;

        public userData uid;

        /// <summary>
        /// Captured when the closure is built; later changes to the global flag do not affect this
        /// instance.
        /// </summary>
        public bool showTagsOfSubord;

        internal FavoritesSuggestionComputation(wnd_file_panel fp, userData uid, bool showTagsOfSubord)
        {
            this.fp = fp;
            this.uid = uid;
            this.showTagsOfSubord = showTagsOfSubord;
        }

        public override SuggestedAsync Invoke(FSharpList<phTabble> aksInFavorites)
        {
            // The first argument is a caller label that marks this call site; the list, the user,
            // the captured flag and the panel's ats are forwarded unchanged.
            ResultAsync suggested = MiscAfterDb.computeSuggestedTabblesFromDirectlyAssociatedTabbles2<bool>(
                "chiamato da rebuildfile panel favorites",
                showTagsOfSubord,
                aksInFavorites,
                false,
                uid,
                fp.ats);
            // Wrapping the bind in MakeAsync defers the computation until the returned async is
            // started, instead of running it here.
            return AsyncPrimitives.MakeAsync<SuggestedOption>(
                new BindSuggestedResultSecond(suggested, WrapSuggestedResultAsOptionSecond.Instance));
        }
    }

    /// <summary>
    /// First stage of the favorites chain. It runs the async that produces the favorites tabble
    /// list, then calls binder with that list; binder has the same function type as
    /// FavoritesSuggestionComputation.
    /// </summary>
    [Serializable]
    internal sealed class BindFavoriteTabbles : ResumeFunc
    {
        public TabbleListAsync computation;

        public TabbleListFunc binder;

        internal BindFavoriteTabbles(TabbleListAsync computation, TabbleListFunc binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(SuggestedActivation ctxt)
        {
            // On success the list goes to binder, and the option that binder's async produces
            // becomes this continuation's result.
            return AsyncPrimitives.Bind<SuggestedOption, FSharpList<phTabble>>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Used by WrapSuggestedResultAsOptionThird to return its Some value on the computer chain.
    /// </summary>
    [Serializable]
    internal sealed class ResumeWithStoredOptionSix : ResumeFunc
    {
        public SuggestedOption value;

        internal ResumeWithStoredOptionSix(SuggestedOption value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(SuggestedActivation ctxt)
        {
            return SuggestedActivation.Success(ctxt, value);
        }
    }

    [Serializable]
    internal sealed class WrapSuggestedResultAsOptionThird : WrapFunc
    {
        internal WrapSuggestedResultAsOptionThird()
        {
        }

        /// <summary>
        /// Wraps the computer suggestion result in Some and returns it through a
        /// ResumeWithStoredOptionSix-backed async.
        /// </summary>
        public override SuggestedAsync Invoke(suggestedTabblesComputationResult stcr)
        {
            SuggestedOption result = SuggestedOption.Some(stcr);
            return AsyncPrimitives.MakeAsync<SuggestedOption>(new ResumeWithStoredOptionSix(result));
        }

        internal static readonly WrapSuggestedResultAsOptionThird Instance = new WrapSuggestedResultAsOptionThird();
    }

    /// <summary>
    /// Bind step for the computer chain, pairing the suggestion computation with the Third wrapper.
    /// </summary>
    [Serializable]
    internal sealed class BindSuggestedResultThird : ResumeFunc
    {
        public ResultAsync computation;

        public WrapFunc binder;

        internal BindSuggestedResultThird(ResultAsync computation, WrapFunc binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(SuggestedActivation ctxt)
        {
            return AsyncPrimitives.Bind<SuggestedOption, suggestedTabblesComputationResult>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Mirror of FavoritesSuggestionComputation for the computer chain; only the caller label and
    /// the continuation classes differ.
    /// </summary>
    [Serializable]
    internal sealed class ComputerSuggestionComputation : TabbleListFunc
    {
        public wnd_file_panel fp;

        public userData uid;

        public bool showTagsOfSubord;

        internal ComputerSuggestionComputation(wnd_file_panel fp, userData uid, bool showTagsOfSubord)
        {
            this.fp = fp;
            this.uid = uid;
            this.showTagsOfSubord = showTagsOfSubord;
        }

        public override SuggestedAsync Invoke(FSharpList<phTabble> aksInComputer)
        {
            // Same arguments as on the favorites chain, apart from the label identifying the
            // computer call site.
            ResultAsync suggested = MiscAfterDb.computeSuggestedTabblesFromDirectlyAssociatedTabbles2<bool>(
                "chiamato da rebuildfile panel computer",
                showTagsOfSubord,
                aksInComputer,
                false,
                uid,
                fp.ats);
            return AsyncPrimitives.MakeAsync<SuggestedOption>(
                new BindSuggestedResultThird(suggested, WrapSuggestedResultAsOptionThird.Instance));
        }
    }

    /// <summary>
    /// First stage of the computer chain. It runs the async that yields the computer's tabble list
    /// and binds it to binder, which has the same type as ComputerSuggestionComputation.
    /// </summary>
    [Serializable]
    internal sealed class BindComputerTabbles : ResumeFunc
    {
        public TabbleListAsync computation;

        public TabbleListFunc binder;

        internal BindComputerTabbles(TabbleListAsync computation, TabbleListFunc binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(SuggestedActivation ctxt)
        {
            return AsyncPrimitives.Bind<SuggestedOption, FSharpList<phTabble>>(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed partial class ResultReturner : ResumeFunc
    {
        /// <summary>
        /// The option this continuation carries, stored exactly as given to the constructor.
        /// </summary>
        public SuggestedOption value;

        internal ResultReturner(SuggestedOption value)
        {
            this.value = value;
        }
    }
}
