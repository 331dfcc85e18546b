public static partial class mainSplit4 {
    internal sealed partial class BindContinuation2 : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn> {
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal BindContinuation2(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// Starts the stored computation under the caller's activation context; when it finishes,
        /// its unit result goes to the binder, and the async the binder returns carries on under
        /// that same context.
        /// </summary>
        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) {
            return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, this.computation, this.binder);
        }
    }

    [global::System.Serializable]
    internal sealed class AddAppliedRuleStep : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
        /// <summary>
        /// The grouped applied rule, handed both to the window-add step and to the popup gate.
        /// </summary>
        public global::Tabbles_decl.appliedRuleGrouped arg;
        public global::Misc.onlyShowAddedTags TagFilter;
        /// <summary>
        /// Passed through unchanged to the popup gate.
        /// </summary>
        public bool suppressPopups;
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal AddAppliedRuleStep(global::Tabbles_decl.appliedRuleGrouped arg, global::Misc.onlyShowAddedTags tagFilter, bool suppressPopups) {
            this.arg = arg;
            this.TagFilter = tagFilter;
            this.suppressPopups = suppressPopups;
        }

        public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar) {
            // Read when this step is invoked, before either async part runs, so the popup gate
            // gets this value and not one read after the window update.
            global::Tabbles_decl.userData uid = global::Misc.getUid();
            // Only builds the async here; nothing runs until the returned async is started.
            global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation = global::mainSplit1.addAppliedRuleToWndIfAppropriate(this.arg, this.TagFilter);
            global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder = new global::mainSplit4.PopupGateComputation(this.arg, this.TagFilter, this.suppressPopups, uid);
            // Ties the two parts in order: the window-add computation finishes first, then the
            // popup gate runs with the same rule, filter, flag and user data.
            return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(new global::mainSplit4.BindContinuation2(computation, binder));
        }
    }
}
