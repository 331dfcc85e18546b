/*
 * Builds each step of an import as a chain of F# async closure objects. For each tabble entry an
 * abort check runs first. A true answer throws UserAskedToAbortImportXml. Otherwise entries whose
 * key tag is 0 or 1 are imported, and every entry that passes the check goes on to a progress
 * step. Each Bind-style class just hands its stored computation and continuation to
 * AsyncPrimitives.Bind, and each Return-style class gives back a computation it captured, so the
 * order of effects depends on how the objects are nested. Parent links are added by name, with
 * some names mapped to the owner's favorites or workspace tags and known failures logged, and the
 * child may be taken out of the owner's workspace tag, depending on an import flag.
 */
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Controls;
using static Tabbles_decl;

public static partial class dbImportExport
{
    internal sealed partial class ImportCategoryState : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Holds everything one entry needs after the abort check has passed, including the iTag
        /// reference cell shared with other entries' steps.
        /// </summary>
        [DebuggerNonUserCode]
        internal ImportCategoryState(ProgressBar progressBar, dbImportExport.ImportContext importDataSet, userData uid, Dictionary<int, int> colIndexOfOldIndex, FSharpRef<int> iTag, double countTagsF, KeyValuePair<dbImportExport.xTabble, dbImportExport.atom_data> entry)
        {
            this.progressBar = progressBar;
            this.importDataSet = importDataSet;
            this.uid = uid;
            this.colIndexOfOldIndex = colIndexOfOldIndex;
            this.iTag = iTag;
            this.countTagsF = countTagsF;
            this.Entry = entry;
        }

        /// <summary>
        /// Runs only when the enclosing Delay is started, so the entry's key is read after the
        /// abort check, not when this object is built.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            dbImportExport.xTabble key = this.Entry.Key;
            int tag = key.Tag;
            FSharpAsync<Unit> fSharpAsync;
            // Only key tags 0 and 1 trigger an import. Any other tag yields an empty computation
            // but still reaches the progress step built below, so entries that pass the abort
            // check go through it whether or not they are imported.
            if (tag == 0 || tag == 1)
            {
                fSharpAsync = dbImportExport.ImportTabbleItemIfNeeded(this.importDataSet, this.uid, this.colIndexOfOldIndex, this.Entry, key, null);
            }
            else
            {
                fSharpAsync = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            FSharpAsync<Unit> computation = fSharpAsync;
            // Delay defers building the progress step until the sequence reaches it, after the
            // import computation.
            FSharpAsync<Unit> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new dbImportExport.AdvanceProgressStep(this.progressBar, this.iTag, this.countTagsF));
            FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new dbImportExport.ReturnDisplayStep(computation2);
            // SequenceDisplayStep receives the import computation and the continuation that yields
            // the progress step, in that order.
            return AsyncPrimitives.MakeAsync<Unit>(new dbImportExport.SequenceDisplayStep(computation, part2));
        }
    }

    /// <summary>
    /// Continuation that ignores its unit argument and returns the computation captured at
    /// construction. ContinueAfterAbortCheck uses it to resume with the delayed import step.
    /// </summary>
    [Serializable]
    internal sealed class ReturnImportComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal ReturnImportComputation(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return this.computation2;
        }
    }

    /// <summary>
    /// Async body that runs computation1 under the caller's activation context and then hands its
    /// unit result to part2 through AsyncPrimitives.Bind.
    /// </summary>
    [Serializable]
    internal sealed class BindThenPart : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal BindThenPart(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, this.computation1, this.part2);
        }
    }

    /// <summary>
    /// Continuation fed the abort check's result for one entry. It carries the state
    /// ImportCategoryState needs so the entry can still be imported if the import goes on.
    /// </summary>
    [Serializable]
    internal sealed class ContinueAfterAbortCheck : FSharpFunc<bool, FSharpAsync<Unit>>
    {
        public ProgressBar progressBar;

        public dbImportExport.ImportContext dat2;

        public userData uid;

        public Dictionary<int, int> colIndexOfOldIndex;

        /// <summary>
        /// The same reference cell is passed to the steps of every entry, so a change made through
        /// it is visible to later entries.
        /// </summary>
        public FSharpRef<int> iTag;

        public double countTagsF;

        public KeyValuePair<dbImportExport.xTabble, dbImportExport.atom_data> Entry;

        [DebuggerNonUserCode]
        internal ContinueAfterAbortCheck(ProgressBar progressBar, dbImportExport.ImportContext dat2, userData uid, Dictionary<int, int> colIndexOfOldIndex, FSharpRef<int> iTag, double countTagsF, KeyValuePair<dbImportExport.xTabble, dbImportExport.atom_data> entry)
        {
            this.progressBar = progressBar;
            this.dat2 = dat2;
            this.uid = uid;
            this.colIndexOfOldIndex = colIndexOfOldIndex;
            this.iTag = iTag;
            this.countTagsF = countTagsF;
            this.Entry = entry;
        }

        public override FSharpAsync<Unit> Invoke(bool mus)
        {
            // A true result ends the whole import by throwing, which also skips this entry's
            // import and progress step. The exception propagates out through the async chain.
            if (mus)
            {
                // the user asked to abort the xml import
                throw new dbImportExport.UserAskedToAbortImportXml();
            }
            // An empty Zero is bound first, so the import step is reached as the continuation of a
            // Bind; with Zero the bind just passes unit on.
            FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            // Because of Delay, ImportCategoryState.Invoke is called only when the bind reaches
            // it, so nothing of the entry is read before the abort check has passed.
            FSharpAsync<Unit> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new dbImportExport.ImportCategoryState(this.progressBar, this.dat2, this.uid, this.colIndexOfOldIndex, this.iTag, this.countTagsF, this.Entry));
            FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new dbImportExport.ReturnImportComputation(computation2);
            return AsyncPrimitives.MakeAsync<Unit>(new dbImportExport.BindThenPart(computation, part2));
        }
    }

    /// <summary>
    /// Async body that binds the bool from the abort check to its continuation.
    /// </summary>
    [Serializable]
    internal sealed class BindAbortCheck : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<bool> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<bool, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindAbortCheck(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<Unit>> binder)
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
    /// Per-entry function: given one key-value pair, it returns an async that asks mustAbort and
    /// then continues in ContinueAfterAbortCheck. Its fields are the same for every entry it is
    /// applied to, including the iTag cell and the colIndexOfOldIndex dictionary.
    /// </summary>
    [Serializable]
    internal sealed class CheckAbortThenImport : FSharpFunc<KeyValuePair<dbImportExport.xTabble, dbImportExport.atom_data>, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Invoked once per entry, so the abort check is repeated before every entry rather than
        /// once for the whole import.
        /// </summary>
        public FSharpFunc<Unit, FSharpAsync<bool>> mustAbort;

        public ProgressBar progressBar;

        public dbImportExport.ImportContext dat2;

        public userData uid;

        public Dictionary<int, int> colIndexOfOldIndex;

        public FSharpRef<int> iTag;

        public double countTagsF;

        [DebuggerNonUserCode]
        internal CheckAbortThenImport(FSharpFunc<Unit, FSharpAsync<bool>> mustAbort, ProgressBar progressBar, dbImportExport.ImportContext dat2, userData uid, Dictionary<int, int> colIndexOfOldIndex, FSharpRef<int> iTag, double countTagsF)
        {
            this.mustAbort = mustAbort;
            this.progressBar = progressBar;
            this.dat2 = dat2;
            this.uid = uid;
            this.colIndexOfOldIndex = colIndexOfOldIndex;
            this.iTag = iTag;
            this.countTagsF = countTagsF;
        }

        public override FSharpAsync<Unit> Invoke(KeyValuePair<dbImportExport.xTabble, dbImportExport.atom_data> fkp)
        {
            // mustAbort is called as soon as this function is applied to an entry, not when the
            // returned async runs. Only the async it returns is deferred.
            FSharpAsync<bool> computation = this.mustAbort.Invoke((Unit)null);
            FSharpFunc<bool, FSharpAsync<Unit>> binder = new dbImportExport.ContinueAfterAbortCheck(this.progressBar, this.dat2, this.uid, this.colIndexOfOldIndex, this.iTag, this.countTagsF, fkp);
            return AsyncPrimitives.MakeAsync<Unit>(new dbImportExport.BindAbortCheck(computation, binder));
        }
    }

    /// <summary>
    /// Continuation after adding a parent. It logs why the link was not made for result tags 1, 2
    /// and 3 and logs nothing for any other tag. In every case it finishes with Zero, so the import
    /// goes on.
    /// </summary>
    [Serializable]
    internal sealed class LogAddParentResult : FSharpFunc<dbFunctionsWithTransactions.addParentResult, FSharpAsync<Unit>>
    {
        public phTabble akChild;

        public phTag tagPar;

        [DebuggerNonUserCode]
        internal LogAddParentResult(phTabble akChild, phTag tagPar)
        {
            this.akChild = akChild;
            this.tagPar = tagPar;
        }

        public override FSharpAsync<Unit> Invoke(dbFunctionsWithTransactions.addParentResult res)
        {
            switch (res.Tag)
            {
                case 1:
                    // The child is shown in the log by its file-name form.
                    string stringOfAkForTabble = Misc.stringOfAkForTabble(Misc.whatNameForFolderTabble.WhatNameForFolderTabble_fileName, this.akChild);
                    myLog.logPrint("add parent ignored: child does not exist:" + stringOfAkForTabble, null, false);
                    break;
                case 2:
                    string pgName = this.tagPar.pgName;
                    myLog.logPrint("add parent ignored: parent does not exist:" + pgName, null, false);
                    break;
                case 3:
                    string pgName2 = this.tagPar.pgName;
                    myLog.logPrint("add parent ignored: cannot move shared tags! " + pgName2, null, false);
                    break;
            }
            // Returning Zero turns the logging into a completed unit step, so the bound chain
            // carries on.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Async body that binds the add-parent result to the logging continuation.
    /// </summary>
    [Serializable]
    internal sealed class BindAddParentResult : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<dbFunctionsWithTransactions.addParentResult> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<dbFunctionsWithTransactions.addParentResult, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindAddParentResult(FSharpAsync<dbFunctionsWithTransactions.addParentResult> computation, FSharpFunc<dbFunctionsWithTransactions.addParentResult, FSharpAsync<Unit>> binder)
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
    /// Adds one parent, given by name, to the child akChild. The checks run in a fixed order. A
    /// name matching the second special name is skipped. Otherwise the first maps to the owner's
    /// favorites tag, the third to the owner's workspace tag, and any other name to a tag built
    /// from the name and the importing user's uid.
    /// </summary>
    [Serializable]
    internal sealed class AddParentByName : FSharpFunc<string, FSharpAsync<Unit>>
    {
        public dbImportExport.ImportContext dat2;

        public userData uid;

        public userData OwnerData;

        public phTabble akChild;

        [DebuggerNonUserCode]
        internal AddParentByName(dbImportExport.ImportContext dat2, userData uid, userData ownerData, phTabble akChild)
        {
            this.dat2 = dat2;
            this.uid = uid;
            this.OwnerData = ownerData;
            this.akChild = akChild;
        }

        public override FSharpAsync<Unit> Invoke(string par)
        {
            // Because this test comes first, a name that would also match the first or third check
            // is still skipped. Returning Zero lets the caller's sequence continue.
            if (!dbImportExport.MatchesSecondTagName(this.dat2, par))
            {
                phTag phTag;
                if (dbImportExport.MatchesFirstTagName(this.dat2, par))
                {
                    // Favorites and workspace tags come from OwnerData, not from uid, so they may
                    // belong to a different user than the one new tags are created for.
                    phTag = this.OwnerData.udFavoritesTag;
                }
                else if (dbImportExport.MatchesThirdTagName(this.dat2, par))
                {
                    phTag = this.OwnerData.udWorkspaceTag;
                }
                else
                {
                    // Any other name becomes a tag keyed by that name and uid.udUid. Whether that
                    // tag exists is left to dbAddParentToAkE, whose result tag 2 is logged as a
                    // missing parent.
                    phTag = new phTag(par, this.uid.udUid);
                }
                phTag phTag2 = phTag;
                // The add runs as uid even when the parent tag was taken from OwnerData.
                FSharpAsync<dbFunctionsWithTransactions.addParentResult> computation = dbFunctionsWithTransactions.dbAddParentToAkE<userData>(phTag2, this.akChild, this.uid);
                FSharpFunc<dbFunctionsWithTransactions.addParentResult, FSharpAsync<Unit>> binder = new dbImportExport.LogAddParentResult(this.akChild, phTag2);
                return AsyncPrimitives.MakeAsync<Unit>(new dbImportExport.BindAddParentResult(computation, binder));
            }
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Continuation that discards the remove result. A single shared Instance is used because the
    /// class holds no state.
    /// </summary>
    [Serializable]
    internal sealed class IgnoreRemoveResult : FSharpFunc<dbFunctionsWithTransactions.resultRemoveTabblesFromParent, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal IgnoreRemoveResult()
        {
        }

        public override FSharpAsync<Unit> Invoke(dbFunctionsWithTransactions.resultRemoveTabblesFromParent _arg14)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }

        internal static readonly dbImportExport.IgnoreRemoveResult Instance = new dbImportExport.IgnoreRemoveResult();
    }

    /// <summary>
    /// Async body that binds the remove result to its continuation.
    /// </summary>
    [Serializable]
    internal sealed class BindRemoveResult : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<dbFunctionsWithTransactions.resultRemoveTabblesFromParent> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<dbFunctionsWithTransactions.resultRemoveTabblesFromParent, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindRemoveResult(FSharpAsync<dbFunctionsWithTransactions.resultRemoveTabblesFromParent> computation, FSharpFunc<dbFunctionsWithTransactions.resultRemoveTabblesFromParent, FSharpAsync<Unit>> binder)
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
    /// Step that takes akChild out of the owner's workspace tag and ignores the outcome.
    /// </summary>
    [Serializable]
    internal sealed class RemoveFromWorkspaceAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public userData uid;

        public userData OwnerData;

        public dbImportExport.ImportFlags ImportFlags;

        public phTabble akChild;

        [DebuggerNonUserCode]
        internal RemoveFromWorkspaceAsync(userData uid, userData ownerData, dbImportExport.ImportFlags importFlags, phTabble akChild)
        {
            this.uid = uid;
            this.OwnerData = ownerData;
            this.ImportFlags = importFlags;
            this.akChild = akChild;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The child is taken out of the owner's workspace tag only when ImportFlags.CommonData.inWorkspace
            // is false. When it is true, the item stays in the workspace.
            if (!this.ImportFlags.CommonData.inWorkspace)
            {
                // The removal runs under uid.udUid while the tag comes from OwnerData. Whatever
                // the returned result says is dropped by IgnoreRemoveResult.
                FSharpAsync<dbFunctionsWithTransactions.resultRemoveTabblesFromParent> computation = dbFunctionsWithTransactions.uiRemoveTabbleFromParent(this.akChild, this.OwnerData.udWorkspaceTag, this.uid.udUid);
                FSharpFunc<dbFunctionsWithTransactions.resultRemoveTabblesFromParent, FSharpAsync<Unit>> binder = dbImportExport.IgnoreRemoveResult.Instance;
                return AsyncPrimitives.MakeAsync<Unit>(new dbImportExport.BindRemoveResult(computation, binder));
            }
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }

    }

    /// <summary>
    /// Continuation that returns a captured computation, the same shape as ReturnImportComputation.
    /// </summary>
    [Serializable]
    internal sealed class ReturnRemoveComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal ReturnRemoveComputation(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return this.computation2;
        }
    }

    /// <summary>
    /// Async body that runs computation1 and then part2 through AsyncPrimitives.Bind, the same
    /// shape as BindThenPart.
    /// </summary>
    [Serializable]
    internal sealed class BindUnitThen : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal BindUnitThen(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, this.computation1, this.part2);
        }
    }

    /// <summary>
    /// Logs the same messages as LogAddParentResult for result tags 1, 2 and 3, with the child held
    /// in ChildTabble. Any other tag is silent and the chain continues with Zero.
    /// </summary>
    [Serializable]
    internal sealed class LogAddParentFailure : FSharpFunc<dbFunctionsWithTransactions.addParentResult, FSharpAsync<Unit>>
    {
        public phTabble ChildTabble;

        public phTag tagPar;

        [DebuggerNonUserCode]
        internal LogAddParentFailure(phTabble childTabble, phTag tagPar)
        {
            this.ChildTabble = childTabble;
            this.tagPar = tagPar;
        }

        public override FSharpAsync<Unit> Invoke(dbFunctionsWithTransactions.addParentResult res)
        {
            switch (res.Tag)
            {
                case 1:
                    string stringOfAkForTabble = Misc.stringOfAkForTabble(Misc.whatNameForFolderTabble.WhatNameForFolderTabble_fileName, this.ChildTabble);
                    myLog.logPrint("add parent ignored: child does not exist:" + stringOfAkForTabble, null, false);
                    break;
                case 2:
                    string pgName = this.tagPar.pgName;
                    myLog.logPrint("add parent ignored: parent does not exist:" + pgName, null, false);
                    break;
                case 3:
                    string pgName2 = this.tagPar.pgName;
                    myLog.logPrint("add parent ignored: cannot move shared tags! " + pgName2, null, false);
                    break;
            }
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    [Serializable]
    internal sealed partial class AddParentAsyncStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// The add-parent computation whose result is passed on to binder.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<dbFunctionsWithTransactions.addParentResult> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<dbFunctionsWithTransactions.addParentResult, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AddParentAsyncStep(FSharpAsync<dbFunctionsWithTransactions.addParentResult> computation, FSharpFunc<dbFunctionsWithTransactions.addParentResult, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
    }
}
