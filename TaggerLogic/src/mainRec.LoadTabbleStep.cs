/*
 * Starts opening a tabble: it records the tabble's use, turns the tabble into a list of active
 * tabbles, gets a file panel for them and chains the rest of the workflow. Invoke first launches
 * the usage update without waiting for it. A physical folder tabble becomes one entry per path
 * returned by Misc.getPathsToPath2, built by ActiveTabbleBuilder. Any other tabble becomes a
 * single entry with its origin and init data. The list then passes through
 * mainSplit2.seNecessarioAggiungiAskUsedODesktop and createNewFilePanelOrReuse, and the panel
 * option is bound to an AfterFilePanelStep carrying the search text, highlight and user data.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;

public static partial class mainRec
{
    [Serializable]
    internal sealed class LoadTabbleStep : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Unit>>
    {
        public FSharpOption<string> mPrefillSearch;

        public Tabbles_decl.logicalTabbleWithInitData Tabble;

        public Tabbles_decl.TabOrigin htwa;

        public FSharpOption<Misc.ctToHighlight> ctToHighlight;

        public Tabbles_decl.userData uid;

        [DebuggerNonUserCode]
        internal LoadTabbleStep(FSharpOption<string> mPrefillSearch, Tabbles_decl.logicalTabbleWithInitData tabble, Tabbles_decl.TabOrigin htwa, FSharpOption<Misc.ctToHighlight> ctToHighlight, Tabbles_decl.userData uid)
        {
            this.mPrefillSearch = mPrefillSearch;
            this.Tabble = tabble;
            this.htwa = htwa;
            this.ctToHighlight = ctToHighlight;
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg284)
        {
            var _arg285 = dbFunctionsWithTransactions.update_usage_of_formula<int>(
                Tabbles_decl.formula_key.NewFkTabble(this.Tabble.ltiLt), this.uid.udUid);
            // Fire-and-forget: the rest of Invoke does not wait for the usage update. A null
            // cancellation token is F# None, so the default token is used.
            FSharpAsync.Start(Misc.catchAsyncExcAndShowCrashExceptCanceled(_arg285),
            null);
            FSharpList<Tabbles_decl.activeTabbleAndData> vals;
            // Only a physical set whose item is a folder expands into several entries; every other
            // tabble kind gives a one-element list.
            if (Tabble.ltiLt is Tabbles_decl.phTabble.PhysicalSetCase _pv
                && _pv.Item is Tabbles_decl.physicalTabbleSet.PtsFolder _pv1)
            {
                var folder = _pv1.Item;
                var _arg308 = folder.lfPath;

                var path_lst = Misc.getPathsToPath2(_arg308, FSharpList<string>.Empty);

                // MapIndexed calls ActiveTabbleBuilder with each path and its index, and the
                // builder also holds the whole path list, so the result keeps one entry per path
                // in the same order.
                vals = ListModule.MapIndexed<string, Tabbles_decl.activeTabbleAndData>(
                    new mainRec.ActiveTabbleBuilder(htwa, uid, folder, path_lst), path_lst);
            }
            else
            {
                vals = FSharpList<Tabbles_decl.activeTabbleAndData>.Cons(new Tabbles_decl.activeTabbleAndData(new Tabbles_decl.active_tabble(this.Tabble.ltiLt, this.htwa),
                                                                        this.Tabble.ltiDat), FSharpList<Tabbles_decl.activeTabbleAndData>.Empty);
            }

            FSharpList<Tabbles_decl.activeTabbleAndData> newVals =
                mainSplit2.seNecessarioAggiungiAskUsedODesktop(vals, uid);

            var _arg309 =
                mainRec.createNewFilePanelOrReuse(newVals, uid);

            return AsyncPrimitives.MakeAsync(new mainRec.BindPanelStep(_arg309, new AfterFilePanelStep(
                this.mPrefillSearch, this.ctToHighlight, this.uid)));
        }
    }
}
