using System;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

/// <summary>
/// The parts of mainRec (for the later mainRec files and the odd copies) that no file held, joined to
/// the copies that stand for them.
/// </summary>
public static partial class mainRec
{
    /// <summary>
    /// The bookmark window's create-tag click (BookmarkClickHandler) does what
    /// StartCreateTabbleHandler does: it runs CreateTabbleAsync, which holds the body.
    /// </summary>
    internal sealed partial class CreateBookmarkComputation
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar) => new CreateTabbleAsync(this.wnd, this.uid).Invoke(unitVar);
    }

    /// <summary>
    /// Fallback of ResolveNucleusKindAsync's folder-shortcut branch: when the root of the folder
    /// can't be read, the tile shows the badge of a folder that is not a drive root, as RootKindAsync
    /// does for a path with no root.
    /// </summary>
    internal static FSharpAsync<Tuple<TaggerLibCSharp.nucleusKind, string>> removableNucleusOnError(Exception x) =>
        AsyncPrimitives.MakeAsync(new ConstantResultAsyncJ(new Tuple<TaggerLibCSharp.nucleusKind, string>(TaggerLibCSharp.nucleusKind.Removable, null)));

    /// <summary>
    /// Handler of the first-click folder prompt (TryWithStep): a failure of the prompt is logged and
    /// the click goes on.
    /// </summary>
    internal static FSharpAsync<Unit> logFirstClickPromptFailure(Exception x)
    {
        myLog.logPrint("first click on a folder tag: " + Tabbles_decl.stringOfException(x), null, false);
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }

    /// <summary>
    /// Runs the suggested-tag recalculation after an untag, then hands its unit result to the
    /// given function (a no-op in UntagResultStep).
    /// </summary>
    [Serializable]
    internal sealed class AfterUntagBody : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, Unit> then;

        internal AfterUntagBody(FSharpAsync<Unit> computation, FSharpFunc<Unit, Unit> then)
        {
            this.computation = computation;
            this.then = then;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) =>
            AsyncPrimitives.Bind(ctxt, computation, FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(u => ExtraTopLevelOperators.DefaultAsyncBuilder.Return(then.Invoke(u))));
    }

    /// <summary>The untag's data that ProcessPanelsAsync hands to UntagPanelsBody.</summary>
    internal sealed partial class ProcessPanelsAsync
    {
        public Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.phTag> akStrL;
        public Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.ctInDbFormat> foldersThatDecreasedTabbles;
        public dbFunctionsWithTransactions.untagResultSingleFile resFile;
    }
}
