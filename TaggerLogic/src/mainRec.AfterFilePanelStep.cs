/*
 * Continues opening a tabble once a file panel lookup has finished. The input is an optional
 * (panel, created) pair. None ends the workflow. Some runs Tabbles_decl.disp() first and then a
 * PrefillSearchTextStep that carries the panel, the created flag and this step's stored search
 * text, highlight and user data. The three fields only pass values on to later steps.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;

public static partial class mainRec
{
    [Serializable]
    internal sealed class AfterFilePanelStep : FSharpFunc<
        FSharpOption<Tuple<wnd_file_panel, bool>>, FSharpAsync<Unit>>
    {
        public FSharpOption<string> mPrefillSearch;

        public FSharpOption<Misc.ctToHighlight> ctToHighlight;

        public Tabbles_decl.userData uid;

        [DebuggerNonUserCode]
        internal AfterFilePanelStep(FSharpOption<string> mPrefillSearch, FSharpOption<Misc.ctToHighlight> ctToHighlight, Tabbles_decl.userData uid)
        {
            this.mPrefillSearch = mPrefillSearch;
            this.ctToHighlight = ctToHighlight;
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(FSharpOption<Tuple<wnd_file_panel, bool>> mpair)
        {
            // An F# None option is represented as null, so a missing panel ends the chain with an
            // empty async and no later step runs.
            if (mpair == null)
            {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            else
            {
                var _arg306 = mpair;
                var fp = _arg306.Value.Item1;
                var created = _arg306.Value.Item2;
                FSharpAsync<Unit> part1 = Tabbles_decl.disp();
                FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new mainRec.PrefillSearchTextStep(this.mPrefillSearch, this.ctToHighlight, this.uid, fp, created);
                // Bind sequences the two: disp must finish before the prefill step's async is
                // built and run, and if disp fails the prefill step is skipped.
                return AsyncPrimitives.MakeAsync(new mainRec.BindAfterDisposeStep(part1, part2));
            }
        }
    }
}
