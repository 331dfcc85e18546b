/*
 * Rewrites a run of attributes on a root XML element as a chain of F# async steps. Each step edits
 * root and returns the next step wrapped in Delay, passing the same doc and root along. The chain
 * runs popup suppression, first_boot removal, first_boot, quick-combine shortcut, global-search
 * shortcut, then the write-tags setter. Each step removes the attribute the following step adds,
 * because XElement.Add throws on a duplicate attribute name. Two helper classes bind one async
 * computation to run before another.
 */
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Xml.Linq;

public static partial class configFile {
  internal sealed partial class DeferredXmlStep : FSharpFunc<Unit, FSharpAsync<Unit>> {
    /// <summary>
    /// Adds the global-search shortcut, whose old copy the quick-combine step has already removed,
    /// then clears write_tags_as_metadata for the setter that runs next.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      XAttribute content3 = new XAttribute(XName.Get("global_shortcut_global_search", ""), Caching.ConfigValues.gGlobalShortcutAltS.ToString());
      root.Add(content3);
      XAttribute xAttribute4 = root.Attribute(XName.Get("write_tags_as_metadata", ""));
      if (!object.ReferenceEquals(xAttribute4, null)) {
        xAttribute4.Remove();
      }
      // Delay defers the setter's work until this async actually runs, which keeps the steps in
      // order.
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new WriteTagsSetter(doc, root));
    }
  }

  [Serializable]
  internal sealed class QuickCombineShortcutStep : FSharpFunc<Unit, FSharpAsync<Unit>> {
    public XDocument doc;
    public XElement root;
    internal QuickCombineShortcutStep(XDocument doc, XElement root) {
      this.doc = doc;
      this.root = root;
    }
    /// <summary>
    /// Writes the quick-combine shortcut from the cached value; the step before this one removed
    /// any existing attribute of that name.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      XAttribute content2 = new XAttribute(XName.Get("global_shortcut_quick_combine", ""), Caching.ConfigValues.gGlobalShortcutAltC.ToString());
      root.Add(content2);
      // Remove the global-search attribute now so that the next step can add it without a
      // duplicate-name error.
      XAttribute xAttribute2 = root.Attribute(XName.Get("global_shortcut_global_search", ""));
      if (!object.ReferenceEquals(xAttribute2, null)) {
        xAttribute2.Remove();
      }
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new DeferredXmlStep(doc, root));
    }
  }

  [Serializable]
  internal sealed class FirstBootStep : FSharpFunc<Unit, FSharpAsync<Unit>> {
    public XDocument doc;
    public XElement root;
    internal FirstBootStep(XDocument doc, XElement root) {
      this.doc = doc;
      this.root = root;
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      // Marks the first boot as done by always writing "false", whatever the old value was.
      XAttribute content4 = new XAttribute(XName.Get("first_boot", ""), "false");
      root.Add(content4);
      XAttribute xAttribute = root.Attribute(XName.Get("global_shortcut_quick_combine", ""));
      if (!object.ReferenceEquals(xAttribute, null)) {
        xAttribute.Remove();
      }
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new QuickCombineShortcutStep(doc, root));
    }
  }

  [Serializable]
  internal sealed class RemoveFirstBootStep : FSharpFunc<Unit, FSharpAsync<Unit>> {
    public XDocument doc;
    public XElement root;
    internal RemoveFirstBootStep(XDocument doc, XElement root) {
      this.doc = doc;
      this.root = root;
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      // Clears first_boot so that the following step can add the same name without throwing.
      XAttribute xAttribute3 = root.Attribute(XName.Get("first_boot", ""));
      if (!object.ReferenceEquals(xAttribute3, null)) {
        xAttribute3.Remove();
      }
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new FirstBootStep(doc, root));
    }
  }

  [Serializable]
  internal sealed class PopupSuppressionStep : FSharpFunc<Unit, FSharpAsync<Unit>> {
    public XDocument doc;
    public XElement root;
    internal PopupSuppressionStep(XDocument doc, XElement root) {
      this.doc = doc;
      this.root = root;
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      // An F# None option is null at runtime, so this type test passes only when a value was set.
      // With None, the attribute is not written.
      if (Misc.gDontWantToSeePopupNewVersionForOneMonth is FSharpOption<bool>) {
        bool value = Misc.gDontWantToSeePopupNewVersionForOneMonth.Value;
        // bool formatting ignores the provider, so this always yields "True" or "False".
        string item = value.ToString(Tabbles_decl.date_culture_invariant);
        XAttribute content = new XAttribute(XName.Get("do_not_want_to_see_popup_new_version_for_1_month", ""), item);
        root.Add(content);
      }
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new RemoveFirstBootStep(doc, root));
    }
  }

  [Serializable]
  internal sealed class PopupSuppressionContinuation : FSharpFunc<Unit, FSharpAsync<Unit>> {
    public FSharpAsync<Unit> computation2;
    internal PopupSuppressionContinuation(FSharpAsync<Unit> computation2) {
      this.computation2 = computation2;
    }
    /// <summary>
    /// Ignores the unit result of the earlier computation and returns the stored one, so this class
    /// can serve as the continuation of a bind.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar0) {
      return computation2;
    }
  }

  [Serializable]
  internal sealed class PopupSuppressionBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    public FSharpAsync<Unit> computation1;
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;
    internal PopupSuppressionBind(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2) {
      this.computation1 = computation1;
      this.part2 = part2;
    }
    /// <summary>
    /// Runs computation1 in this activation context, then calls part2 with its unit result. Paired
    /// with PopupSuppressionContinuation, this runs two computations one after the other.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
    }
  }

  [Serializable]
  internal sealed partial class RemovePopupSuppressionFlag : FSharpFunc<Unit, FSharpAsync<Unit>> {
    /// <summary>
    /// Holds the document and root that this step works on, like the other steps.
    /// </summary>
    public XDocument doc;
    public XElement root;
    internal RemovePopupSuppressionFlag(XDocument doc, XElement root) {
      this.doc = doc;
      this.root = root;
    }
  }
}
