/*
 * Chains asynchronous stages that work through one batch of change lists for a user.
 * ProcessDeletedTabblesAsync first obtains the renamed-tabble pairs, then hands every list to
 * ProcessMovedCtsAsync. That stage handles each moved item and then calls ProcessCreatedCtsAsync,
 * which handles each created item and ends by invoking a CtuDeletedWorkflow with the lists still
 * left. Each stage takes the lists it does not consume and passes them on unchanged, so items are
 * handled strictly in the order moved, then created, then the deleted workflow. Because F# asyncs
 * are cold, nothing runs until the caller starts the returned async.
 */
using Db;

using static Misc;

using System;

using static Tabbles_decl;

public static partial class Tabbles_logic
{
    /// <summary>
    /// Runs processMovedCtuAsync on each entry of ctusMovedManually one at a time, in list order;
    /// with an empty list the loop finishes at once. Combine starts the second part only after the
    /// loop completes. Delay means the ProcessCreatedCtsAsync workflow is not built until that
    /// point. ctusMovedManually is not passed on, so later stages never see the moved items. Every
    /// other list, including the renamed pairs, goes forward untouched.
    /// </summary>
    public
    static
    Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>
    ProcessMovedCtsAsync(
        userData uid,
        Microsoft.FSharp.Collections.FSharpList<ctUnknown> ctusCreatedByUserOrProgram,
        Microsoft.FSharp.Collections.FSharpList<ctUnknown> ctusDeletedManually,
        Microsoft.FSharp.Collections.FSharpList<ctUnknown> ctusRenamed,
        Microsoft.FSharp.Collections.FSharpList<ctUnknown> ctusMovedManually,
        Microsoft.FSharp.Collections.FSharpList<operationUpdateTagsOfCts> ctusChangedTabblesOps,
        Microsoft.FSharp.Collections.FSharpList<urlRenameData> urlsRenamed,
        Microsoft.FSharp.Collections.FSharpList<genRenameData> gensRenamed,
        Microsoft.FSharp.Collections.FSharpList<phTabble> aksToProcessBecauseTheyWereCreated,
        Microsoft.FSharp.Collections.FSharpList<phTag> aksToUpdateInSuggestedArea__SLOW__causesSuggestedRecalc,
        Microsoft.FSharp.Collections.FSharpList<phTabble> aksToProcessBecauseTheyWereDeleted,
        Microsoft.FSharp.Collections.FSharpList<Tuple<phTabble, phTabble>> aksToUpdateInFilePanelsBecauseTheyWereRenamed
    ) =>
        Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Combine(
            Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.For(ctusMovedManually,
                Microsoft.FSharp.Core.FSharpFunc<ctUnknown, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>.FromConverter(newctu =>
                    processMovedCtuAsync(uid, newctu))),
            Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
                Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>.FromConverter(_unitVar =>
                    ProcessCreatedCtsAsync(uid, ctusCreatedByUserOrProgram, ctusDeletedManually, ctusRenamed, ctusChangedTabblesOps, urlsRenamed, gensRenamed, aksToProcessBecauseTheyWereCreated, aksToUpdateInSuggestedArea__SLOW__causesSuggestedRecalc, aksToProcessBecauseTheyWereDeleted, aksToUpdateInFilePanelsBecauseTheyWereRenamed))));

    /// <summary>
    /// The chain's entry point. It binds on the async returned by
    /// critSec(TakeRenamedTabbles.Instance). The list of (phTabble, phTabble) pairs that this async
    /// yields becomes the aksToUpdateInFilePanelsBecauseTheyWereRenamed argument for
    /// ProcessMovedCtsAsync. That list is therefore read once, before any moved or created item is
    /// handled, and not read again later in the batch. Callers pass every other list, and they are
    /// forwarded as given.
    /// </summary>
    public
    static
    Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>
    ProcessDeletedTabblesAsync(
        userData uid,
        Microsoft.FSharp.Collections.FSharpList<ctUnknown> ctusCreatedByUserOrProgram,
        Microsoft.FSharp.Collections.FSharpList<ctUnknown> ctusDeletedManually,
        Microsoft.FSharp.Collections.FSharpList<ctUnknown> ctusRenamed,
        Microsoft.FSharp.Collections.FSharpList<ctUnknown> ctusMovedManually,
        Microsoft.FSharp.Collections.FSharpList<operationUpdateTagsOfCts> ctusChangedTabblesOps,
        Microsoft.FSharp.Collections.FSharpList<urlRenameData> urlsRenamed,
        Microsoft.FSharp.Collections.FSharpList<genRenameData> gensRenamed,
        Microsoft.FSharp.Collections.FSharpList<phTabble> aksToProcessBecauseTheyWereCreated,
        Microsoft.FSharp.Collections.FSharpList<phTag> aksToUpdateInSuggestedArea__SLOW__causesSuggestedRecalc,
        Microsoft.FSharp.Collections.FSharpList<phTabble> aksToProcessBecauseTheyWereDeleted
    ) =>
        Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(
            critSec(TakeRenamedTabbles.Instance),
            Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<Tuple<phTabble, phTabble>>, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>.FromConverter(aksToUpdateInFilePanelsBecauseTheyWereRenamed =>
                ProcessMovedCtsAsync(uid, ctusCreatedByUserOrProgram, ctusDeletedManually, ctusRenamed, ctusMovedManually, ctusChangedTabblesOps, urlsRenamed, gensRenamed, aksToProcessBecauseTheyWereCreated, aksToUpdateInSuggestedArea__SLOW__causesSuggestedRecalc, aksToProcessBecauseTheyWereDeleted, aksToUpdateInFilePanelsBecauseTheyWereRenamed)));

    /// <summary>
    /// Awaits processCreatedCtuAsync for each entry of ctusCreatedByUserOrProgram in sequence, then
    /// builds a CtuDeletedWorkflow from the remaining lists and invokes it. The null passed to
    /// Invoke is F#'s unit value, which starts that closure's workflow. Delay defers building the
    /// workflow until every created item is done. So if one created item's async fails, the deleted
    /// workflow is never built and never runs.
    /// </summary>
    public
    static
    Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>
    ProcessCreatedCtsAsync(
        userData uid,
        Microsoft.FSharp.Collections.FSharpList<ctUnknown> ctusCreatedByUserOrProgram,
        Microsoft.FSharp.Collections.FSharpList<ctUnknown> ctusDeletedManually,
        Microsoft.FSharp.Collections.FSharpList<ctUnknown> ctusRenamed,
        Microsoft.FSharp.Collections.FSharpList<operationUpdateTagsOfCts> ctusChangedTabblesOps,
        Microsoft.FSharp.Collections.FSharpList<urlRenameData> urlsRenamed,
        Microsoft.FSharp.Collections.FSharpList<genRenameData> gensRenamed,
        Microsoft.FSharp.Collections.FSharpList<phTabble> aksToProcessBecauseTheyWereCreated,
        Microsoft.FSharp.Collections.FSharpList<phTag> aksToUpdateInSuggestedArea__SLOW__causesSuggestedRecalc,
        Microsoft.FSharp.Collections.FSharpList<phTabble> aksToProcessBecauseTheyWereDeleted,
        Microsoft.FSharp.Collections.FSharpList<Tuple<phTabble, phTabble>> aksToUpdateInFilePanelsBecauseTheyWereRenamed
    ) =>
        Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Combine(
            Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.For(ctusCreatedByUserOrProgram,
                Microsoft.FSharp.Core.FSharpFunc<ctUnknown, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>.FromConverter(createdctu =>
                    processCreatedCtuAsync(uid, createdctu))),
            Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
                Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>.FromConverter(_unitVar =>
                    new CtuDeletedWorkflow(uid, ctusDeletedManually, ctusRenamed, ctusChangedTabblesOps, urlsRenamed, gensRenamed, aksToProcessBecauseTheyWereCreated, aksToUpdateInSuggestedArea__SLOW__causesSuggestedRecalc, aksToProcessBecauseTheyWereDeleted, aksToUpdateInFilePanelsBecauseTheyWereRenamed).Invoke(null))));
}
