/*
 * Builds a chain of asynchronous steps that rewrite settings attributes on one root XML element,
 * one attribute per step. Each step edits root as soon as it is invoked. It then returns an async
 * that binds an empty Zero computation to a thunk, and the thunk yields the delayed next step, so
 * that step's Invoke runs only after the previous async has run. The order shown is
 * AdvancedSearchWriter, SearchIndexWriter, ConfidTag0Writer, ConfidTag1Remover, ConfidTag1Writer,
 * then ConfidTagOneFollowUp. Every step passes the same user-data option, document and root along,
 * so all edits land on one shared element.
 */
using System;
using System.Xml.Linq;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Tabbles_decl;

public static partial class configFile
{
    internal sealed partial class ConfidTag1Writer : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Only stores the shared option, document and root; nothing is read until the workflow
        /// reaches this step.
        /// </summary>
        internal ConfidTag1Writer(FSharpOption<userData> userData, XDocument doc, XElement root)
        {
            this.UserData = userData;
            this.doc = doc;
            this.root = root;
        }

        /// <summary>
        /// Writes confid_tag_1_name when it is available, then hands control to
        /// ConfidTagOneFollowUp through the same Zero, bind and delay pattern as the other steps.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // A null FSharpOption is None, so with no user data or no tag name the attribute is
            // left absent rather than written empty.
            if (UserData != null)
            {
                FSharpOption<string> tagName = UserData.Value.udNameOfConfidTag1;
                if (tagName != null)
                {
                    // ConfidTag1Remover runs just before this step and strips any existing
                    // confid_tag_1_name, which keeps XElement.Add from throwing on a duplicate
                    // attribute name.
                    root.Add(new XAttribute(XName.Get("confid_tag_1_name"), tagName.Value));
                }
            }
            FSharpAsync<Unit> addStep = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            // Delay captures the next step's arguments now, but its Invoke and its XML edits
            // happen only when the workflow executes.
            FSharpAsync<Unit> rest = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ConfidTagOneFollowUp(UserData, doc, root));
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindSix(addStep, new AsyncThunkSix(rest)));
        }
    }

    /// <summary>
    /// Ignores its unit argument and returns the stored computation, so AsyncBindOne resumes with
    /// the already delayed next step.
    /// </summary>
    [Serializable]
    internal sealed class AsyncThunkOne : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal AsyncThunkOne(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Runs computation1, then calls part2 for the computation to continue with; MakeAsync turns
    /// this into the async that ConfidTag1Remover returns.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindOne : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal AsyncBindOne(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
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
    /// Deletes any confid_tag_1_name from root so that ConfidTag1Writer, which runs next, can add
    /// it fresh.
    /// </summary>
    [Serializable]
    internal sealed class ConfidTag1Remover : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpOption<userData> ud;
        public XDocument doc;
        public XElement root;

        internal ConfidTag1Remover(FSharpOption<userData> ud, XDocument doc, XElement root)
        {
            this.ud = ud;
            this.doc = doc;
            this.root = root;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            XAttribute existing = root.Attribute(XName.Get("confid_tag_1_name"));
            // Attribute returns null when the name is absent, so a root that never had the
            // attribute is left unchanged.
            if (existing != null)
            {
                existing.Remove();
            }
            FSharpAsync<Unit> removeStep = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            FSharpAsync<Unit> rest = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ConfidTag1Writer(ud, doc, root));
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindOne(removeStep, new AsyncThunkOne(rest)));
        }
    }

    /// <summary>
    /// Same role as AsyncThunkOne, paired with AsyncBindTwo inside ConfidTag0Writer.
    /// </summary>
    [Serializable]
    internal sealed class AsyncThunkTwo : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal AsyncThunkTwo(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Same bind as AsyncBindOne, used by ConfidTag0Writer.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindTwo : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal AsyncBindTwo(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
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
    /// Writes confid_tag_0_name from the user data, then continues with ConfidTag1Remover.
    /// </summary>
    [Serializable]
    internal sealed class ConfidTag0Writer : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpOption<userData> ud;
        public XDocument doc;
        public XElement root;

        internal ConfidTag0Writer(FSharpOption<userData> ud, XDocument doc, XElement root)
        {
            this.ud = ud;
            this.doc = doc;
            this.root = root;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Example: with user data whose tag 0 name is "A" and whose tag 1 name is None, the
            // chain leaves confid_tag_0_name="A" on root and no confid_tag_1_name, because the
            // remover still clears the old value.
            if (ud != null)
            {
                FSharpOption<string> tagName = ud.Value.udNameOfConfidTag0;
                if (tagName != null)
                {
                    // SearchIndexWriter removes any previous confid_tag_0_name just before this
                    // step, so this add cannot collide.
                    root.Add(new XAttribute(XName.Get("confid_tag_0_name"), tagName.Value));
                }
            }
            FSharpAsync<Unit> addStep = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            FSharpAsync<Unit> rest = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ConfidTag1Remover(ud, doc, root));
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindTwo(addStep, new AsyncThunkTwo(rest)));
        }
    }

    /// <summary>
    /// Same role as AsyncThunkOne, paired with AsyncBindThree inside SearchIndexWriter.
    /// </summary>
    [Serializable]
    internal sealed class AsyncThunkThree : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal AsyncThunkThree(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Same bind as AsyncBindOne, used by SearchIndexWriter.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindThree : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal AsyncBindThree(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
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
    /// Adds search_in_windows_index, clears confid_tag_0_name so ConfidTag0Writer can re-add it,
    /// then continues with ConfidTag0Writer.
    /// </summary>
    [Serializable]
    internal sealed class SearchIndexWriter : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpOption<userData> ud;
        public XDocument doc;
        public XElement root;

        internal SearchIndexWriter(FSharpOption<userData> ud, XDocument doc, XElement root)
        {
            this.ud = ud;
            this.doc = doc;
            this.root = root;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Added unconditionally from the global gSearchInWindowsIndex; AdvancedSearchWriter
            // has already removed any earlier attribute of this name.
            root.Add(new XAttribute(XName.Get("search_in_windows_index"), gSearchInWindowsIndex));
            XAttribute existing = root.Attribute(XName.Get("confid_tag_0_name"));
            if (existing != null)
            {
                existing.Remove();
            }
            FSharpAsync<Unit> removeStep = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            FSharpAsync<Unit> rest = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ConfidTag0Writer(ud, doc, root));
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindThree(removeStep, new AsyncThunkThree(rest)));
        }
    }

    /// <summary>
    /// Same role as AsyncThunkOne, paired with AsyncBindFour inside AdvancedSearchWriter.
    /// </summary>
    [Serializable]
    internal sealed class AsyncThunkFour : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal AsyncThunkFour(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Same bind as AsyncBindOne, used by AdvancedSearchWriter.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindFour : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal AsyncBindFour(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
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
    /// Adds show_advanced_search_options, clears search_in_windows_index for the next step, then
    /// continues with SearchIndexWriter.
    /// </summary>
    [Serializable]
    internal sealed class AdvancedSearchWriter : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpOption<userData> ud;
        public XDocument doc;
        public XElement root;

        internal AdvancedSearchWriter(FSharpOption<userData> ud, XDocument doc, XElement root)
        {
            this.ud = ud;
            this.doc = doc;
            this.root = root;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // No removal precedes this add in these steps, so root must not already carry
            // show_advanced_search_options when this step runs, or XElement.Add throws.
            root.Add(new XAttribute(XName.Get("show_advanced_search_options"), gShowAdvancedSearchOptionsInAltS));
            XAttribute existing = root.Attribute(XName.Get("search_in_windows_index"));
            if (existing != null)
            {
                existing.Remove();
            }
            FSharpAsync<Unit> removeStep = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            FSharpAsync<Unit> rest = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new SearchIndexWriter(ud, doc, root));
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindFour(removeStep, new AsyncThunkFour(rest)));
        }
    }

    /// <summary>
    /// Same shape as AsyncThunkOne: returns its stored computation and ignores the unit argument.
    /// </summary>
    [Serializable]
    internal sealed class AsyncThunkFive : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal AsyncThunkFive(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Same shape as AsyncBindOne: runs computation1, then continues with the computation that
    /// part2 returns.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindFive : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal AsyncBindFive(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    internal sealed partial class AddSearchFileContentSetting : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Holds the same user-data option, document and root that every step in the chain passes
        /// to the next.
        /// </summary>
        public FSharpOption<userData> UserData;
        public XDocument doc;
        public XElement root;

        internal AddSearchFileContentSetting(FSharpOption<userData> userData, XDocument doc, XElement root)
        {
            this.UserData = userData;
            this.doc = doc;
            this.root = root;
        }
    }
}
