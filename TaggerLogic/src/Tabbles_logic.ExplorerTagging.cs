/*
 * Connects the results of tag, untag and special-tag database operations to F# async workflows and
 * error popups. Each binder class holds a computation and a continuation; when the async runtime
 * invokes it with an activation context, it passes both to AsyncPrimitives.Bind, so the
 * continuation runs on the computation's result. AsyncPrimitives.MakeAsync turns such a binder
 * into an FSharpAsync. The handler classes are those continuations: they inspect a result, show an
 * error popup when the operation was not done, and return either a further async step or the empty
 * DefaultAsyncBuilder.Zero(). The only state is what each closure captures in its constructor,
 * while the stateless handlers are shared through static Instance fields.
 */
using System;
using System.Diagnostics;
using System.Xml.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;

public static partial class Tabbles_logic
{
    /// <summary>
    /// Continuation for a tagResult. A successful tagging chains further async work, and each
    /// refusal shows an error popup and ends with an empty async.
    /// </summary>
    [Serializable]
    internal sealed class TagResultHandler : FSharpFunc<dbFunctionsWithTransactions.tagResult, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal TagResultHandler()
        {
        }

        public override FSharpAsync<Unit> Invoke(dbFunctionsWithTransactions.tagResult res)
        {
            // Tag is the union case index. Each handled case casts res to the subtype for that
            // index, and the cast is valid only for that index.
            switch (res.Tag)
            {
                case 0:
                    dbFunctionsWithTransactions.tagResult.Tagged tagged = (dbFunctionsWithTransactions.tagResult.Tagged)res;
                    FSharpList<Tabbles_decl.phTag> newTagsAdded = tagged._tagsThatExistedInDb;
                    // Post-tagging work receives the tag list carried by the Tagged case and the
                    // DoNotUpdateAks option.
                    FSharpAsync<Unit> awaiter = MiscAfterDb.afterCtsTagged(Misc.recalculateSuggestedAndUpdateAks.DoNotUpdateAks, newTagsAdded);
                    FSharpFunc<Unit, FSharpAsync<Unit>> binder = UnitSuccessAsyncStep.UnitSuccessAsyncInstance;
                    // The post-tagging work is not run here. It is wrapped in BindComputationStep
                    // and MakeAsync, so it runs only when the caller starts the returned async,
                    // and UnitSuccessAsyncInstance follows it.
                    return AsyncPrimitives.MakeAsync<Unit>(new BindComputationStep(awaiter, binder));
                case 1:
                    dbFunctionsWithTransactions.tagResult.NotTagged_TagWithoutPermission tagWithoutPermission = (dbFunctionsWithTransactions.tagResult.NotTagged_TagWithoutPermission)res;
                    string tagWithoutPermission_ = tagWithoutPermission.item;
                    // The {T} placeholder in the localized template is replaced with the tag name
                    // carried by the result.
                    popup.showPopupNoLists(Tabbles_decl.sd(Resource1.infoLong), Tabbles_decl.sd(Resource1.taggingNotDoneInsufficientPermissions2).Replace("{T}", tagWithoutPermission_), Tabbles_decl.popupKind.PkNormal, Misc.popupColor.PopupColorError);
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                case 3:
                    popup.showPopupNoLists(Tabbles_decl.sd(Resource1.infoLong), Tabbles_decl.sd(Resource1.taggingNotDoneDriveForbidden), Tabbles_decl.popupKind.PkNormal, Misc.popupColor.PopupColorError);
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                case 4:
                    dbFunctionsWithTransactions.tagResult.NotTagged_filePathTooLongForDb pathTooLong = (dbFunctionsWithTransactions.tagResult.NotTagged_filePathTooLongForDb)res;
                    string pathTooLong_ = pathTooLong.item;
                    // The offending path is appended to the localized message after a single
                    // space.
                    popup.showPopupNoLists(Tabbles_decl.sd(Resource1.infoLong), Tabbles_decl.sd(Resource1.taggingNotDoneFilePathTooLong) + " " + pathTooLong_, Tabbles_decl.popupKind.PkNormal, Misc.popupColor.PopupColorError);
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                case 5:
                    popup.showPopupNoLists(Tabbles_decl.sd(Resource1.infoLong), Tabbles_decl.sd(Resource1.UrlTooLong), Tabbles_decl.popupKind.PkNormal, Misc.popupColor.PopupColorError);
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            // Any Tag value not matched above, case 2 included, falls through to the general
            // message that the user may not tag files.
            popup.showPopupNoLists(Tabbles_decl.sd(Resource1.infoLong), Tabbles_decl.sd(Resource1.taggingNotDoneYouDontHavePermissionToTagFiles), Tabbles_decl.popupKind.PkNormal, Misc.popupColor.PopupColorError);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }

        /// <summary>
        /// The handler captures no state, so one shared instance serves every binding.
        /// </summary>
        internal static readonly TagResultHandler Instance = new TagResultHandler();
    }

    /// <summary>
    /// Async step that runs a tagResult-producing computation and feeds its result to binder. It is
    /// wrapped by MakeAsync to become an FSharpAsync&lt;Unit&gt;.
    /// </summary>
    [Serializable]
    internal sealed class TagResultBinder(FSharpAsync<dbFunctionsWithTransactions.tagResult> computation, FSharpFunc<dbFunctionsWithTransactions.tagResult, FSharpAsync<Unit>> binder) : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<dbFunctionsWithTransactions.tagResult> computation = computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<dbFunctionsWithTransactions.tagResult, FSharpAsync<Unit>> binder = binder;

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Bind runs computation under ctxt and then continues with the async that binder
            // returns for the result.
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Continuation for a single-file untag result. UrOk ends quietly, UrNoPermission names the tag
    /// that could not be removed, and every other case shows the general no-permission message.
    /// </summary>
    [Serializable]
    internal sealed class UntagSingleFileHandler : FSharpFunc<dbFunctionsWithTransactions.untagResultSingleFile, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal UntagSingleFileHandler()
        {
        }

        public override FSharpAsync<Unit> Invoke(dbFunctionsWithTransactions.untagResultSingleFile res)
        {
            dbFunctionsWithTransactions.untagResultSingleFile untagResultSingleFile = res;
            // UrOk and UrNoPermission are both turned into a list of tags to report, which holds
            // one tag or none. Every other case skips to the general popup below.
            if (untagResultSingleFile is dbFunctionsWithTransactions.untagResultSingleFile.UrNoPermission || untagResultSingleFile is dbFunctionsWithTransactions.untagResultSingleFile.UrOk)
            {
                FSharpList<string> fSharpList;
                dbFunctionsWithTransactions.untagResultSingleFile untagResultSingleFile2 = res;
                FSharpList<string> source;
                if (untagResultSingleFile2 is dbFunctionsWithTransactions.untagResultSingleFile.UrNoPermission)
                {
                    dbFunctionsWithTransactions.untagResultSingleFile.UrNoPermission uRNoPermission = (dbFunctionsWithTransactions.untagResultSingleFile.UrNoPermission)res;
                    // UrNoPermission yields a one-element list holding the tag the user may not
                    // remove.
                    source = FSharpList<string>.Cons(uRNoPermission._tagForWhichYouDontHavePermission, FSharpList<string>.Empty);
                }
                else if (untagResultSingleFile2 is dbFunctionsWithTransactions.untagResultSingleFile._UrNoPermissionToUntagInGeneral)
                {
                    source = Tabbles_decl.fail2<FSharpList<string>>("managed above y6y6rffds");
                }
                else
                {
                    // UrOk yields an empty list, so no popup is shown for a successful untag.
                    source = FSharpList<string>.Empty;
                }
                fSharpList = source;
                // TailOrNull is null only for the empty F# list. For the UrOk case the method
                // therefore returns the empty async without a popup.
                if (fSharpList.TailOrNull == null)
                {
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
                FSharpList<string> tl = fSharpList;
                // The list is non-empty at this point, so its head is the tag from UrNoPermission.
                string tag = tl.HeadOrDefault;
                popup.showPopupNoLists(Tabbles_decl.sd(Resource1.infoLong), Tabbles_decl.sd(Resource1.untaggingNotDoneInsufficientPermissions2).Replace("{T}", tag), Tabbles_decl.popupKind.PkNormal, Misc.popupColor.PopupColorError);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            // Reached for any untag result other than UrOk and UrNoPermission.
            popup.showPopupNoLists(Tabbles_decl.sd(Resource1.infoLong), Tabbles_decl.sd(Resource1.untaggingNotDoneYouDontHavePermissionToUntagFiles), Tabbles_decl.popupKind.PkNormal, Misc.popupColor.PopupColorError);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }

        internal static readonly UntagSingleFileHandler Instance = new UntagSingleFileHandler();
    }

    /// <summary>
    /// Same Bind wrapper as TagResultBinder, for untagResultSingleFile computations.
    /// </summary>
    [Serializable]
    internal sealed class UntagSingleFileBinder(FSharpAsync<dbFunctionsWithTransactions.untagResultSingleFile> computation, FSharpFunc<dbFunctionsWithTransactions.untagResultSingleFile, FSharpAsync<Unit>> binder) : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<dbFunctionsWithTransactions.untagResultSingleFile> computation = computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<dbFunctionsWithTransactions.untagResultSingleFile, FSharpAsync<Unit>> binder = binder;

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed partial class TagListContinuation(XElement elementoDaGestire, int confidLevel, Tabbles_decl.phTabble tabble) : FSharpFunc<FSharpOption<FSharpList<Tabbles_decl.ctInDbFormat>>, FSharpAsync<Unit>>
    {
        /// <summary>
        /// XML element passed in by SpecialTagHandler. It is kept with confidLevel and tabble so
        /// they are at hand when the tag-list result arrives.
        /// </summary>
        public XElement elementoDaGestire = elementoDaGestire;

        public int confidLevel = confidLevel;

        public Tabbles_decl.phTabble tabble = tabble;
    }

    /// <summary>
    /// Bind wrapper that runs the optional ctInDbFormat list computation and hands its result to
    /// binder. SpecialTagHandler pairs it with TagListContinuation.
    /// </summary>
    [Serializable]
    internal sealed class TagListBinder(FSharpAsync<FSharpOption<FSharpList<Tabbles_decl.ctInDbFormat>>> computation, FSharpFunc<FSharpOption<FSharpList<Tabbles_decl.ctInDbFormat>>, FSharpAsync<Unit>> binder) : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<FSharpOption<FSharpList<Tabbles_decl.ctInDbFormat>>> computation = computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpOption<FSharpList<Tabbles_decl.ctInDbFormat>>, FSharpAsync<Unit>> binder = binder;

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Continuation for the lookup of a special tag. It aborts with an error popup when the tag is
    /// absent. Otherwise it tags the captured paths for uid and continues with the found tabble.
    /// </summary>
    [Serializable]
    internal sealed class SpecialTagHandler(Tabbles_decl.userData uid, XElement elementoDaGestire, int confidLevel, FSharpList<string> paths) : FSharpFunc<FSharpOption<Tabbles_decl.phTabble>, FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData uid = uid;

        public XElement elementoDaGestire = elementoDaGestire;

        public int confidLevel = confidLevel;

        public FSharpList<string> paths = paths;

        public override FSharpAsync<Unit> Invoke(FSharpOption<Tabbles_decl.phTabble> mtabble)
        {
            // F# represents FSharpOption None as null, so a missing special tag ends here with an
            // error popup and no tagging.
            if (mtabble == null)
            {
                popup.showPopupNoLists(Tabbles_decl.sd(Resource1.error), Tabbles_decl.sd(Resource1.yourDbDoesNotHaveThatSpecialTag), Tabbles_decl.popupKind.PkNormal, Misc.popupColor.PopupColorError);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            Tabbles_decl.phTabble tabble = mtabble.Value;
            // Tagging is built as one blob over all captured paths for uid. Its optional list
            // result is then bound to a TagListContinuation that carries the tabble found by the
            // lookup.
            FSharpAsync<FSharpOption<FSharpList<Tabbles_decl.ctInDbFormat>>> computation = tagFilesAsSingleBlob(uid, paths);
            FSharpFunc<FSharpOption<FSharpList<Tabbles_decl.ctInDbFormat>>, FSharpAsync<Unit>> binder = new TagListContinuation(elementoDaGestire, confidLevel, tabble);
            return AsyncPrimitives.MakeAsync<Unit>(new TagListBinder(computation, binder));
        }
    }

    /// <summary>
    /// Bind wrapper that feeds the special-tag lookup result, an optional phTabble, to a
    /// SpecialTagHandler-style continuation.
    /// </summary>
    [Serializable]
    internal sealed class SpecialTagBinder(FSharpAsync<FSharpOption<Tabbles_decl.phTabble>> computation, FSharpFunc<FSharpOption<Tabbles_decl.phTabble>, FSharpAsync<Unit>> binder) : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<FSharpOption<Tabbles_decl.phTabble>> computation = computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpOption<Tabbles_decl.phTabble>, FSharpAsync<Unit>> binder = binder;

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Continuation that ignores its unit argument and returns an already-complete empty async. It
    /// is stateless, so it is shared through Instance.
    /// </summary>
    [Serializable]
    internal sealed class EmptyContinuation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal EmptyContinuation()
        {
        }
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }

        internal static readonly EmptyContinuation Instance = new EmptyContinuation();
    }

    /// <summary>
    /// Ignores its unit argument and returns the stored computation. Binding a first computation to
    /// it therefore runs computation2 after the first one finishes.
    /// </summary>
    [Serializable]
    internal sealed class ResultComputationContinuation(FSharpAsync<Unit> computation2) : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2 = computation2;

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Runs computation1 to completion and then runs the async that part2 returns for unit, which
    /// gives two-step sequencing.
    /// </summary>
    [Serializable]
    internal sealed class SequenceBinder(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2) : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1 = computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2 = part2;

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation1, part2);
        }
    }

    [Serializable]
    internal sealed partial class UserDataContinuation(Tabbles_decl.userData uid) : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// User data for the per-user step that runs once the preceding step finishes.
        /// </summary>
        public Tabbles_decl.userData uid = uid;
    }

    /// <summary>
    /// Bind wrapper that RandomDelayStep2 uses to run its sleep and then the UserDataContinuation.
    /// </summary>
    [Serializable]
    internal sealed class DelayedBinder(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation = computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder = binder;

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Async step that waits a short, slightly randomized time and then continues with the
    /// UserDataContinuation for uid.
    /// </summary>
    [Serializable]
    internal sealed class RandomDelayStep2(Tabbles_decl.userData uid, System.Random rnd) : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData uid = uid;

        public System.Random rnd = rnd;

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // rnd.Next(10) returns a value from 0 to 9, so the sleep lasts 100 to 109 ms; for
            // example, a draw of 7 gives 107 ms. Every invocation draws from the same captured
            // Random.
            FSharpAsync<Unit> computation = FSharpAsync.Sleep(100 + rnd.Next(10));
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new UserDataContinuation(uid);
            return AsyncPrimitives.MakeAsync<Unit>(new DelayedBinder(computation, binder));
        }
    }

    /// <summary>
    /// Same unit-to-unit Bind wrapper as DelayedBinder and SequenceBinder: it runs computation and
    /// then the async that binder returns.
    /// </summary>
    [Serializable]
    internal sealed class ChainedBinder(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation = computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder = binder;

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed partial class RandomDelayContinuation(Tabbles_decl.userData uid, System.Random rnd) : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// User data and Random instance captured for this continuation. The Random is the one
        /// supplied by the constructor's caller.
        /// </summary>
        public Tabbles_decl.userData uid = uid;

        public System.Random rnd = rnd;
    }
}
