/*
 * Writes the optional prefill text into the panel's search box and then continues with
 * ShowPanelStep. The text is set synchronously during Invoke, so the async built here is empty in
 * both cases. It is sequenced through SequenceThenShowStep and ReturnStoredComputationAfterShow
 * ahead of a delayed ShowPanelStep that gets the same five values. As a result, the panel is
 * focused and shown only after the search box has been filled.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;

public static partial class mainRec
{
    [Serializable]
    internal sealed class PrefillSearchTextStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpOption<string> mPrefillSearch;

        public FSharpOption<Misc.ctToHighlight> ctToHighlight;

        public Tabbles_decl.userData uid;

        public wnd_file_panel FilePanel;

        public bool created;

        [DebuggerNonUserCode]
        internal PrefillSearchTextStep(FSharpOption<string> mPrefillSearch, FSharpOption<Misc.ctToHighlight> ctToHighlight, Tabbles_decl.userData uid, wnd_file_panel filePanel, bool created)
        {
            this.mPrefillSearch = mPrefillSearch;
            this.ctToHighlight = ctToHighlight;
            this.uid = uid;
            this.FilePanel = filePanel;
            this.created = created;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg286)
        {
            FSharpAsync<Unit> part1;
            if (this.mPrefillSearch != null)
            {
                var x = this.mPrefillSearch;
                var _x_str = x.Value;
                var pan = this.FilePanel.txt_search;
                pan.Foreground = Misc.gBlack;
                // The shared flag is true only while Text is assigned, so any handler invoked
                // synchronously by the assignment sees it set; it is reset to false right
                // afterwards.
                Misc.gDisableSearchOptionsPanel.contents = true;
                pan.Text = _x_str;
                Misc.gDisableSearchOptionsPanel.contents = false;
                // Both branches yield an empty async; the real work of this branch has already
                // happened above.
                part1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            else
            {
                part1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            FSharpAsync<Unit> part1_1 = part1;
            // Delay postpones running ShowPanelStep.Invoke, with its focus and Show calls, until
            // the sequence reaches it.
            var part1_1_2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new ShowPanelStep(
                this.mPrefillSearch, this.ctToHighlight, this.uid, this.FilePanel, this.created));
            FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new mainRec.ReturnStoredComputationAfterShow(part1_1_2);
            return AsyncPrimitives.MakeAsync(new mainRec.SequenceThenShowStep(part1_1, part2));
        }
    }
}
