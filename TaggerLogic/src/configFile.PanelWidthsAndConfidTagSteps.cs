/*
 * Rewrites a group of settings attributes on one shared XML root element as a chain of F# async
 * steps. Each step edits root directly inside its Invoke and then returns an async that binds an
 * immediately finished Zero computation to a continuation yielding the delayed next step. From
 * ConfidTagRemoveStep the order is: clear and rewrite confid_tag_3_owner from ud, then clear and
 * rewrite side_tree_width (which also clears preview_panel_width), then write preview_panel_width
 * and clear preview_img_height. Every step passes ud, doc and root on unchanged. Removing before
 * adding matters because XElement.Add throws InvalidOperationException when an attribute with the
 * same name is already present.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Microsoft.FSharp.Quotations;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Diagnostics;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using System.Xml.XPath;
using static Tabbles_decl;

public static partial class configFile
{
    /// <summary>
    /// Async body built by PreviewPanelWidthStep. Invoked with an activation context, it runs
    /// computation1 and, once that yields unit, runs the async that part2 returns under the same
    /// context.
    /// </summary>
    [Serializable]
    internal sealed class PreviewPanelBindOuter : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// Every construction shown passes the Zero computation, which completes at once with unit.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal PreviewPanelBindOuter(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Final step shown: writes the preview column width and drops any preview image height from
    /// root.
    /// </summary>
    [Serializable]
    internal sealed class PreviewPanelWidthStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpOption<userData> ud;
        public XDocument doc;
        public XElement root;

        [DebuggerNonUserCode]
        internal PreviewPanelWidthStep(FSharpOption<userData> ud, XDocument doc, XElement root)
        {
            this.ud = ud;
            this.doc = doc;
            this.root = root;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Root must not already carry preview_panel_width here, or Add throws;
            // SideTreeWidthStep removes it just before this step runs.
            XAttribute widthAttribute = new XAttribute(XName.Get("preview_panel_width"), Caching.ConfigValues.gWtPreviewColumn.ToString());
            root.Add(widthAttribute);

            // the preview image height is no longer stored
            XAttribute heightAttribute = root.Attribute(XName.Get("preview_img_height"));
            // Attribute returns null when the name is absent, so a root without preview_img_height
            // is left as is.
            if (heightAttribute != null)
            {
                heightAttribute.Remove();
            }
            // Zero finishes immediately, so binding on it only passes control on after the
            // synchronous edits above.
            FSharpAsync<Unit> removeHeight = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();

            // Delay defers PreviewImgHeightStep.Invoke until the async reaches it, so that step's
            // edits land after these on the same root.
            FSharpAsync<Unit> next = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new PreviewImgHeightStep(ud, doc, root));
            FSharpFunc<Unit, FSharpAsync<Unit>> continuation = new NetworkDrivesFrequencyContinuation(next);
            // The returned async is cold: nothing past the edits above happens until a caller
            // starts it.
            return AsyncPrimitives.MakeAsync<Unit>(new PreviewPanelBindOuter(removeHeight, continuation));
        }
    }

    /// <summary>
    /// Continuation that ignores its unit argument and returns the computation captured at
    /// construction, here the delayed PreviewPanelWidthStep.
    /// </summary>
    [Serializable]
    internal sealed class PreviewPanelReturnStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal PreviewPanelReturnStep(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Same bind shape as PreviewPanelBindOuter; SideTreeWidthStep uses it to run Zero and then
    /// PreviewPanelWidthStep.
    /// </summary>
    [Serializable]
    internal sealed class PreviewPanelBindInner : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal PreviewPanelBindInner(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Writes side_tree_width and clears preview_panel_width so that the following step can add it
    /// afresh.
    /// </summary>
    [Serializable]
    internal sealed class SideTreeWidthStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpOption<userData> ud;
        public XDocument doc;
        public XElement root;

        [DebuggerNonUserCode]
        internal SideTreeWidthStep(FSharpOption<userData> ud, XDocument doc, XElement root)
        {
            this.ud = ud;
            this.doc = doc;
            this.root = root;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Root lacks side_tree_width at this point because SideTreeRemoveStep removed it
            // first. For example, an existing side_tree_width left in place would make this Add
            // throw.
            XAttribute widthAttribute = new XAttribute(XName.Get("side_tree_width"), Caching.ConfigValues.gWtSideTreeColumn.ToString());
            root.Add(widthAttribute);

            // remove the preview panel width if the attribute already exists
            XAttribute previewAttribute = root.Attribute(XName.Get("preview_panel_width"));
            // Clearing it here is what lets PreviewPanelWidthStep add preview_panel_width without
            // a duplicate-name exception.
            if (previewAttribute != null)
            {
                previewAttribute.Remove();
            }
            // Completes at once, so the bind below moves straight on to the continuation.
            FSharpAsync<Unit> removePreview = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();

            // The next step gets the same root instance, so its edits apply to the element changed
            // here.
            FSharpAsync<Unit> next = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new PreviewPanelWidthStep(ud, doc, root));
            FSharpFunc<Unit, FSharpAsync<Unit>> continuation = new PreviewPanelReturnStep(next);
            return AsyncPrimitives.MakeAsync<Unit>(new PreviewPanelBindInner(removePreview, continuation));
        }
    }

    /// <summary>
    /// Returns the captured delayed SideTreeWidthStep, whatever unit it receives.
    /// </summary>
    [Serializable]
    internal sealed class SideTreeReturnStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal SideTreeReturnStep(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Bind used by SideTreeRemoveStep: runs Zero first, then the computation that
    /// SideTreeReturnStep hands back.
    /// </summary>
    [Serializable]
    internal sealed class SideTreeBindInner : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal SideTreeBindInner(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Only removes and writes nothing itself, so that SideTreeWidthStep can add side_tree_width
    /// even when root already has one.
    /// </summary>
    [Serializable]
    internal sealed class SideTreeRemoveStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpOption<userData> ud;
        public XDocument doc;
        public XElement root;

        [DebuggerNonUserCode]
        internal SideTreeRemoveStep(FSharpOption<userData> ud, XDocument doc, XElement root)
        {
            this.ud = ud;
            this.doc = doc;
            this.root = root;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // remove the side tree width if the attribute already exists
            XAttribute sideTreeAttribute = root.Attribute(XName.Get("side_tree_width"));
            // An absent attribute gives null and is skipped; the later Add works either way.
            if (sideTreeAttribute != null)
            {
                sideTreeAttribute.Remove();
            }
            FSharpAsync<Unit> removeSideTree = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();

            // SideTreeWidthStep.Invoke runs only when the bind reaches this delayed async, after
            // the removal above.
            FSharpAsync<Unit> next = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new SideTreeWidthStep(ud, doc, root));
            FSharpFunc<Unit, FSharpAsync<Unit>> continuation = new SideTreeReturnStep(next);
            return AsyncPrimitives.MakeAsync<Unit>(new SideTreeBindInner(removeSideTree, continuation));
        }
    }

    /// <summary>
    /// Hands back the delayed SideTreeRemoveStep built in ConfidTagStep.
    /// </summary>
    [Serializable]
    internal sealed class SideTreeDelayReturn : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal SideTreeDelayReturn(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Bind used by ConfidTagStep: runs Zero, then the side-tree steps through SideTreeDelayReturn.
    /// </summary>
    [Serializable]
    internal sealed class SideTreeBindOuter : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal SideTreeBindOuter(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Writes the confidentiality tag owner from ud, then continues to the side-tree steps whether
    /// or not it wrote anything.
    /// </summary>
    [Serializable]
    internal sealed class ConfidTagStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpOption<userData> ud;
        public XDocument doc;
        public XElement root;

        [DebuggerNonUserCode]
        internal ConfidTagStep(FSharpOption<userData> ud, XDocument doc, XElement root)
        {
            this.ud = ud;
            this.doc = doc;
            this.root = root;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // persist the owner of the confidentiality tag, when known
            if (ud != null)
            {
                // Reaching here means ud is Some, because F# represents None as null; the null
                // test above is therefore the Some test.
                FSharpOption<int> ownerId = ud.Value.udIdOwnerConfidTag3;
                // The same null-as-None test applies to the owner id. With None nothing is
                // written, and since ConfidTagRemoveStep cleared the attribute first, root ends
                // with no confid_tag_3_owner.
                if (ownerId != null)
                {
                    // An int value is written in XML form; for example, Some 42 gives
                    // confid_tag_3_owner="42".
                    XAttribute ownerAttribute = new XAttribute(XName.Get("confid_tag_3_owner"), ownerId.Value);
                    root.Add(ownerAttribute);
                }
            }
            // Finishes immediately, so the chain goes on regardless of which branch ran above.
            FSharpAsync<Unit> addOwner = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();

            // SideTreeRemoveStep runs after this step's edits and on the same root.
            FSharpAsync<Unit> next = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new SideTreeRemoveStep(ud, doc, root));
            FSharpFunc<Unit, FSharpAsync<Unit>> continuation = new SideTreeDelayReturn(next);
            return AsyncPrimitives.MakeAsync<Unit>(new SideTreeBindOuter(addOwner, continuation));
        }
    }

    /// <summary>
    /// Returns the delayed ConfidTagStep built by ConfidTagRemoveStep, ignoring the unit argument.
    /// </summary>
    [Serializable]
    internal sealed class ConfidTagReturnStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal ConfidTagReturnStep(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Bind used by ConfidTagRemoveStep: Zero first, then the ConfidTagStep computation.
    /// </summary>
    [Serializable]
    internal sealed class ConfidTagBindInner : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal ConfidTagBindInner(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Starts the chain shown: clears confid_tag_3_owner, then runs ConfidTagStep, which may write
    /// it back from ud.
    /// </summary>
    [Serializable]
    internal sealed class ConfidTagRemoveStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpOption<userData> ud;
        public XDocument doc;
        public XElement root;

        [DebuggerNonUserCode]
        internal ConfidTagRemoveStep(FSharpOption<userData> ud, XDocument doc, XElement root)
        {
            this.ud = ud;
            this.doc = doc;
            this.root = root;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // remove the owner of the confidentiality tag if the attribute already exists
            XAttribute ownerAttribute = root.Attribute(XName.Get("confid_tag_3_owner"));
            // Without this removal, a root that already had an owner would make ConfidTagStep's
            // Add throw whenever ud supplies an owner id.
            if (ownerAttribute != null)
            {
                ownerAttribute.Remove();
            }
            FSharpAsync<Unit> removeOwner = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();

            // Delay keeps ConfidTagStep from touching root until the removal above is done.
            FSharpAsync<Unit> next = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ConfidTagStep(ud, doc, root));
            FSharpFunc<Unit, FSharpAsync<Unit>> continuation = new ConfidTagReturnStep(next);
            return AsyncPrimitives.MakeAsync<Unit>(new ConfidTagBindInner(removeOwner, continuation));
        }
    }

    /// <summary>
    /// Continuation with the same shape as the other return steps: ignores its unit argument and
    /// returns computation2.
    /// </summary>
    [Serializable]
    internal sealed class ConfidTagDelayReturn : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal ConfidTagDelayReturn(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    [Serializable]
    internal sealed partial class BindWriteTag2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// Same pair of fields as the bind types above: a unit computation and a part2 continuation
        /// over unit.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;
    }
}
