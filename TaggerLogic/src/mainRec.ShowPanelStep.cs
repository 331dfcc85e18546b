/*
 * Brings the file panel forward before its contents are refreshed. Invoke first focuses the
 * new-tabble button. For a newly created panel, it shows the window and binds
 * mainSplit2.filePanelInitAfterShow to AsyncUnitStarter2's shared instance. For an existing panel,
 * it restores a minimized window and then runs a delayed WindowActivator. Whichever computation
 * was built runs first. A delayed OpenTabbleStep, carrying the same five values, follows through
 * SequenceThenStep and ReturnStoredComputation2.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;

public static partial class mainRec
{
    [Serializable]
    internal sealed class ShowPanelStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpOption<string> mPrefillSearch;

        public FSharpOption<Misc.ctToHighlight> ctToHighlight;

        public Tabbles_decl.userData uid;

        public wnd_file_panel FilePanel;

        public bool created;

        [DebuggerNonUserCode]
        internal ShowPanelStep(FSharpOption<string> mPrefillSearch, FSharpOption<Misc.ctToHighlight> ctToHighlight, Tabbles_decl.userData uid, wnd_file_panel filePanel, bool created)
        {
            this.mPrefillSearch = mPrefillSearch;
            this.ctToHighlight = ctToHighlight;
            this.uid = uid;
            this.FilePanel = filePanel;
            this.created = created;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Focus runs synchronously during Invoke, before the window is shown or restored; its
            // returned value is not used.
            var _arg292 = this.FilePanel.btnNewTabble.Focus();
            FSharpAsync<Unit> part;
            FSharpFunc<Unit, FSharpAsync<Unit>> binder;
            FSharpAsync<Unit> computation;
            if (created)
            {
                // Show runs synchronously here, before filePanelInitAfterShow's async is even
                // created.
                FilePanel.Show();
                part = mainSplit2.filePanelInitAfterShow(this.FilePanel);
                binder = mainRec.AsyncUnitStarter2.StarterInstance;
                computation = AsyncPrimitives.MakeAsync(new mainRec.AsyncBindStep8(part, binder));
            }
            else
            {
                FSharpAsync<Unit> computation2;
                // Only a minimized window changes state; a normal or maximized one is left as is,
                // and both branches yield an empty async.
                if (this.FilePanel.WindowState == System.Windows.WindowState.Minimized)
                {
                    this.FilePanel.WindowState = System.Windows.WindowState.Normal;
                    computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
                else
                {
                    computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
                part = computation2;
                // Delay makes WindowActivator run only when the sequence reaches it, after the
                // restore above.
                FSharpAsync<Unit> activation =
                        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
                        new mainRec.WindowActivator(FilePanel));
                binder = new mainRec.ConstantAsync3(activation);
                computation = AsyncPrimitives.MakeAsync(new mainRec.AsyncSequence2(part, binder));
            }
            FSharpAsync<Unit> computation1 = computation;
            // created is passed on because OpenTabbleStep uses it to choose whether to rebuild the
            // side panel.
            part = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new OpenTabbleStep(
                this.mPrefillSearch, this.ctToHighlight, this.uid, this.FilePanel, this.created));
            binder = new mainRec.ReturnStoredComputation2(part);
            return AsyncPrimitives.MakeAsync(new mainRec.SequenceThenStep(computation1, binder));
        }
    }
}
