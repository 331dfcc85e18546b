/*
 * Last stage of opening a tabble on a panel that is already shown. It decides what to refresh. If
 * a highlight is present, it animates the address bar and rebuilds the file window. For a newly
 * created panel, it rebuilds the side panel and then runs an AnimateAddressBarWorkflow. If only a
 * prefilled search is set, it animates and rebuilds again. Otherwise it does nothing. Each
 * non-empty branch is wrapped with MakeAsync around its own bind step.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;

public static partial class mainRec
{
    [Serializable]
    internal sealed class OpenTabbleStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpOption<string> mPrefillSearch;

        public FSharpOption<Misc.ctToHighlight> ctToHighlight;

        public Tabbles_decl.userData uid;

        public wnd_file_panel FilePanel;

        public bool created;

        [DebuggerNonUserCode]
        internal OpenTabbleStep(FSharpOption<string> mPrefillSearch, FSharpOption<Misc.ctToHighlight> ctToHighlight, Tabbles_decl.userData uid, wnd_file_panel filePanel, bool created)
        {
            this.mPrefillSearch = mPrefillSearch;
            this.ctToHighlight = ctToHighlight;
            this.uid = uid;
            this.FilePanel = filePanel;
            this.created = created;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> result;
            FSharpFunc<Unit, FSharpAsync<Unit>> binder;
            // The highlight takes priority: created and mPrefillSearch are examined only when
            // ctToHighlight is None (null).
            if (this.ctToHighlight != null)
            {
                result = mainSplit2b.animateAddressBarAndRebuildFileWindow(this.FilePanel,
                    this.ctToHighlight, this.uid);
                binder = mainRec.AsyncUnitStarterD.StarterInstanceD;
                return AsyncPrimitives.MakeAsync(new mainRec.AddressBarBindStep(result, binder));
            }
            else
            {
                if (created)
                {
                    result = rebuildSidePanel(FilePanel);
                    binder = new mainRec.AnimateAddressBarWorkflow(uid, FilePanel);
                    return AsyncPrimitives.MakeAsync(new mainRec.AsyncBindChain3(result, binder));
                }
                else if (this.mPrefillSearch != null)
                {
                    // ctToHighlight is always None here, since this branch is reached only when
                    // the first check failed.
                    result = mainSplit2b.animateAddressBarAndRebuildFileWindow(this.FilePanel, this.ctToHighlight, uid);
                    binder = mainRec.AsyncUnitStarterC.StarterInstanceC;
                    return AsyncPrimitives.MakeAsync(new mainRec.AsyncBindNext(result, binder));
                }
                else
                {
                    // An existing panel with no highlight and no search text needs no refresh.
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
            }
        }
    }
}
