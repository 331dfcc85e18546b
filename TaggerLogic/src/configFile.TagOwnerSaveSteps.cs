/*
 * Rewrites attributes on an XML root element as a chain of F# async steps: confid_tag_2_name is
 * removed and then re-added from the user data, confid_tag_3_name is handled the same way, and
 * then confid_tag_0_owner is removed before control passes to WriteTag0Computation. Each step
 * class holds the same three captured values: the optional user data, the document and the root.
 * Each step changes the root synchronously inside Invoke, then returns an async that binds an
 * empty Zero computation to a resume thunk. That thunk hands back the next step wrapped in Delay,
 * so the next step's attribute change runs only when the async chain reaches it. The order matters
 * because each add relies on the matching removal just before it.
 */
using Core = global::Microsoft.FSharp.Core;
using List = Microsoft.FSharp.Collections.ListModule;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml.Linq;
using Microsoft.FSharp.Collections;
using static Tabbles_decl;
using Control = Microsoft.FSharp.Control;

public static partial class configFile
{
  internal sealed partial class BindRemoveTag0 : Core.FSharpFunc<Control.AsyncActivation<Core.Unit>, Control.AsyncReturn>
  {
    /// <summary>
    /// Binds the stored first computation to its continuation within the caller's activation
    /// context. OwnerTagRemovalStep builds it with a Zero computation, so the continuation follows
    /// with unit and no other work in between.
    /// </summary>
    public override Control.AsyncReturn Invoke(Control.AsyncActivation<Core.Unit> ctxt)
    {
      return Control.AsyncPrimitives.Bind<Core.Unit, Core.Unit>(ctxt, computation1, part2);
    }
  }

  /// <summary>
  /// Removes confid_tag_0_owner from the root, then continues into WriteTag0Computation with the
  /// same captured values.
  /// </summary>
  [System.Serializable]
  internal sealed class OwnerTagRemovalStep : Core.FSharpFunc<Core.Unit, Control.FSharpAsync<Core.Unit>>
  {
    /// <summary>
    /// These values are passed unchanged to the next step. UserData is an F# option, so null here
    /// means None.
    /// </summary>
    public Core.FSharpOption<userData> UserData;
    public XDocument doc;
    public XElement root;

    internal OwnerTagRemovalStep(Core.FSharpOption<userData> UserData, XDocument doc, XElement root)
    {
      this.UserData = UserData;
      this.doc = doc;
      this.root = root;
    }

    public override Control.FSharpAsync<Core.Unit> Invoke(Core.Unit unitVar)
    {
      // Attribute returns null when the root has no confid_tag_0_owner, so the removal is skipped
      // instead of failing.
      XAttribute ownerAttr = root.Attribute(XName.Get("confid_tag_0_owner"));
      if (ownerAttr != null)
      {
        ownerAttr.Remove();
      }
      // Zero completes with unit at once. It serves only as the first half of the bind, so that
      // the next step is sequenced after it.
      Control.FSharpAsync<Core.Unit> removal = Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      // Delay defers running WriteTag0Computation until this async is executed, so its work
      // follows the removal above rather than happening while the chain is being built.
      Control.FSharpAsync<Core.Unit> next = Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Core.Unit>(new WriteTag0Computation(UserData, doc, root));
      // MakeAsync wraps the bind function as an FSharpAsync. The delayed next step is handed to
      // ReturnDelayedRemoveTag0 as the continuation.
      return Control.AsyncPrimitives.MakeAsync<Core.Unit>(new BindRemoveTag0(removal, new ReturnDelayedRemoveTag0(next)));
    }
  }

  /// <summary>
  /// Continuation thunk that ignores its unit argument and returns the stored computation.
  /// Tag3AddStep stores the delayed OwnerTagRemovalStep here.
  /// </summary>
  [System.Serializable]
  internal sealed class OwnerTagRemovalResume : Core.FSharpFunc<Core.Unit, Control.FSharpAsync<Core.Unit>>
  {
    public Control.FSharpAsync<Core.Unit> computation2;

    internal OwnerTagRemovalResume(Control.FSharpAsync<Core.Unit> computation2)
    {
      this.computation2 = computation2;
    }

    public override Control.FSharpAsync<Core.Unit> Invoke(Core.Unit unitVar0)
    {
      return computation2;
    }
  }

  /// <summary>
  /// Bind used by Tag3AddStep: it runs computation1 (a Zero) and then calls part2 with the unit
  /// result, which yields the delayed owner-removal step.
  /// </summary>
  [System.Serializable]
  internal sealed class Tag3AddBind : Core.FSharpFunc<Control.AsyncActivation<Core.Unit>, Control.AsyncReturn>
  {
    public Control.FSharpAsync<Core.Unit> computation1;
    public Core.FSharpFunc<Core.Unit, Control.FSharpAsync<Core.Unit>> part2;

    internal Tag3AddBind(Control.FSharpAsync<Core.Unit> computation1, Core.FSharpFunc<Core.Unit, Control.FSharpAsync<Core.Unit>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    public override Control.AsyncReturn Invoke(Control.AsyncActivation<Core.Unit> ctxt)
    {
      return Control.AsyncPrimitives.Bind<Core.Unit, Core.Unit>(ctxt, computation1, part2);
    }
  }

  [System.Serializable]
  internal sealed class Tag3AddStep : Core.FSharpFunc<Core.Unit, Control.FSharpAsync<Core.Unit>>
  {
    public Core.FSharpOption<userData> UserData;
    public XDocument doc;
    public XElement root;

    internal Tag3AddStep(Core.FSharpOption<userData> UserData, XDocument doc, XElement root)
    {
      this.UserData = UserData;
      this.doc = doc;
      this.root = root;
    }

    public override Control.FSharpAsync<Core.Unit> Invoke(Core.Unit unitVar)
    {
      // Adds confid_tag_3_name only when both the user data and its udNameOfConfidTag3 are Some.
      // If either is None, the attribute stays absent, because Tag3RemovalStep has just removed
      // it.
      if (UserData != null)
      {
        Core.FSharpOption<string> tagName = UserData.Value.udNameOfConfidTag3;
        if (tagName != null)
        {
          // XElement.Add throws InvalidOperationException on a duplicate attribute name, so this
          // relies on the preceding removal. For example, a root with confid_tag_3_name="a" and a
          // udNameOfConfidTag3 of Some "b" ends up with only confid_tag_3_name="b".
          root.Add(new XAttribute(XName.Get("confid_tag_3_name"), tagName.Value));
        }
      }
      Control.FSharpAsync<Core.Unit> added = Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      // The next step is OwnerTagRemovalStep, reached through OwnerTagRemovalResume once the Zero
      // above completes.
      Control.FSharpAsync<Core.Unit> next = Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Core.Unit>(new OwnerTagRemovalStep(UserData, doc, root));
      return Control.AsyncPrimitives.MakeAsync<Core.Unit>(new Tag3AddBind(added, new OwnerTagRemovalResume(next)));
    }
  }

  /// <summary>
  /// Continuation thunk holding the delayed Tag3AddStep, which Tag3RemovalStep's bind returns after
  /// its Zero completes.
  /// </summary>
  [System.Serializable]
  internal sealed class Tag3AddResume : Core.FSharpFunc<Core.Unit, Control.FSharpAsync<Core.Unit>>
  {
    public Control.FSharpAsync<Core.Unit> computation2;

    internal Tag3AddResume(Control.FSharpAsync<Core.Unit> computation2)
    {
      this.computation2 = computation2;
    }

    public override Control.FSharpAsync<Core.Unit> Invoke(Core.Unit unitVar0)
    {
      return computation2;
    }
  }

  /// <summary>
  /// Bind used by Tag3RemovalStep to sequence its Zero before the continuation that yields
  /// Tag3AddStep.
  /// </summary>
  [System.Serializable]
  internal sealed class Tag3RemovalBind : Core.FSharpFunc<Control.AsyncActivation<Core.Unit>, Control.AsyncReturn>
  {
    public Control.FSharpAsync<Core.Unit> computation1;
    public Core.FSharpFunc<Core.Unit, Control.FSharpAsync<Core.Unit>> part2;

    internal Tag3RemovalBind(Control.FSharpAsync<Core.Unit> computation1, Core.FSharpFunc<Core.Unit, Control.FSharpAsync<Core.Unit>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    public override Control.AsyncReturn Invoke(Control.AsyncActivation<Core.Unit> ctxt)
    {
      return Control.AsyncPrimitives.Bind<Core.Unit, Core.Unit>(ctxt, computation1, part2);
    }
  }

  [System.Serializable]
  internal sealed class Tag3RemovalStep : Core.FSharpFunc<Core.Unit, Control.FSharpAsync<Core.Unit>>
  {
    public Core.FSharpOption<userData> UserData;
    public XDocument doc;
    public XElement root;

    internal Tag3RemovalStep(Core.FSharpOption<userData> UserData, XDocument doc, XElement root)
    {
      this.UserData = UserData;
      this.doc = doc;
      this.root = root;
    }

    public override Control.FSharpAsync<Core.Unit> Invoke(Core.Unit unitVar)
    {
      // Clears any existing confid_tag_3_name so that Tag3AddStep can add it without producing a
      // duplicate.
      XAttribute nameAttr = root.Attribute(XName.Get("confid_tag_3_name"));
      if (nameAttr != null)
      {
        nameAttr.Remove();
      }
      Control.FSharpAsync<Core.Unit> removal = Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      // Same captured values go forward; Tag3AddStep's Invoke runs only when this delayed async
      // starts.
      Control.FSharpAsync<Core.Unit> next = Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Core.Unit>(new Tag3AddStep(UserData, doc, root));
      return Control.AsyncPrimitives.MakeAsync<Core.Unit>(new Tag3RemovalBind(removal, new Tag3AddResume(next)));
    }
  }

  /// <summary>
  /// Continuation thunk holding the delayed Tag3RemovalStep, which Tag2AddStep's bind returns.
  /// </summary>
  [System.Serializable]
  internal sealed class Tag3RemovalResume : Core.FSharpFunc<Core.Unit, Control.FSharpAsync<Core.Unit>>
  {
    public Control.FSharpAsync<Core.Unit> computation2;

    internal Tag3RemovalResume(Control.FSharpAsync<Core.Unit> computation2)
    {
      this.computation2 = computation2;
    }

    public override Control.FSharpAsync<Core.Unit> Invoke(Core.Unit unitVar0)
    {
      return computation2;
    }
  }

  /// <summary>
  /// Bind used by Tag2AddStep: it runs the Zero and then the continuation that yields
  /// Tag3RemovalStep.
  /// </summary>
  [System.Serializable]
  internal sealed class Tag2AddBind : Core.FSharpFunc<Control.AsyncActivation<Core.Unit>, Control.AsyncReturn>
  {
    public Control.FSharpAsync<Core.Unit> computation1;
    public Core.FSharpFunc<Core.Unit, Control.FSharpAsync<Core.Unit>> part2;

    internal Tag2AddBind(Control.FSharpAsync<Core.Unit> computation1, Core.FSharpFunc<Core.Unit, Control.FSharpAsync<Core.Unit>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    public override Control.AsyncReturn Invoke(Control.AsyncActivation<Core.Unit> ctxt)
    {
      return Control.AsyncPrimitives.Bind<Core.Unit, Core.Unit>(ctxt, computation1, part2);
    }
  }

  [System.Serializable]
  internal sealed class Tag2AddStep : Core.FSharpFunc<Core.Unit, Control.FSharpAsync<Core.Unit>>
  {
    public Core.FSharpOption<userData> UserData;
    public XDocument doc;
    public XElement root;

    internal Tag2AddStep(Core.FSharpOption<userData> UserData, XDocument doc, XElement root)
    {
      this.UserData = UserData;
      this.doc = doc;
      this.root = root;
    }

    public override Control.FSharpAsync<Core.Unit> Invoke(Core.Unit unitVar)
    {
      // Adds confid_tag_2_name only when the user data and its udNameOfConfidTag2 are both Some.
      // Otherwise the attribute stays absent after the removal in ConfidTagOneFollowUp.
      if (UserData != null)
      {
        Core.FSharpOption<string> tagName = UserData.Value.udNameOfConfidTag2;
        if (tagName != null)
        {
          // Safe from a duplicate-attribute exception only because ConfidTagOneFollowUp removed
          // any earlier confid_tag_2_name first.
          root.Add(new XAttribute(XName.Get("confid_tag_2_name"), tagName.Value));
        }
      }
      Control.FSharpAsync<Core.Unit> added = Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      // Continues into the confid_tag_3_name pair of steps, starting with its removal.
      Control.FSharpAsync<Core.Unit> next = Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Core.Unit>(new Tag3RemovalStep(UserData, doc, root));
      return Control.AsyncPrimitives.MakeAsync<Core.Unit>(new Tag2AddBind(added, new Tag3RemovalResume(next)));
    }
  }

  /// <summary>
  /// Continuation thunk holding the delayed Tag2AddStep, which ConfidTagOneFollowUp's bind returns.
  /// </summary>
  [System.Serializable]
  internal sealed class Tag2AddResume : Core.FSharpFunc<Core.Unit, Control.FSharpAsync<Core.Unit>>
  {
    public Control.FSharpAsync<Core.Unit> computation2;

    internal Tag2AddResume(Control.FSharpAsync<Core.Unit> computation2)
    {
      this.computation2 = computation2;
    }

    public override Control.FSharpAsync<Core.Unit> Invoke(Core.Unit unitVar0)
    {
      return computation2;
    }
  }

  /// <summary>
  /// Bind used by ConfidTagOneFollowUp to run its Zero before the continuation that yields
  /// Tag2AddStep.
  /// </summary>
  [System.Serializable]
  internal sealed class Tag2RemovalBind : Core.FSharpFunc<Control.AsyncActivation<Core.Unit>, Control.AsyncReturn>
  {
    public Control.FSharpAsync<Core.Unit> computation1;
    public Core.FSharpFunc<Core.Unit, Control.FSharpAsync<Core.Unit>> part2;

    internal Tag2RemovalBind(Control.FSharpAsync<Core.Unit> computation1, Core.FSharpFunc<Core.Unit, Control.FSharpAsync<Core.Unit>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    public override Control.AsyncReturn Invoke(Control.AsyncActivation<Core.Unit> ctxt)
    {
      return Control.AsyncPrimitives.Bind<Core.Unit, Core.Unit>(ctxt, computation1, part2);
    }
  }

  /// <summary>
  /// First step of the chain in this file: it removes confid_tag_2_name and then continues into
  /// Tag2AddStep.
  /// </summary>
  [System.Serializable]
  internal sealed class ConfidTagOneFollowUp : Core.FSharpFunc<Core.Unit, Control.FSharpAsync<Core.Unit>>
  {
    public Core.FSharpOption<userData> UserData;
    public XDocument doc;
    public XElement root;

    internal ConfidTagOneFollowUp(Core.FSharpOption<userData> UserData, XDocument doc, XElement root)
    {
      this.UserData = UserData;
      this.doc = doc;
      this.root = root;
    }

    public override Control.FSharpAsync<Core.Unit> Invoke(Core.Unit unitVar)
    {
      // The root may lack the attribute, which gives null here and skips the removal.
      XAttribute nameAttr = root.Attribute(XName.Get("confid_tag_2_name"));
      if (nameAttr != null)
      {
        nameAttr.Remove();
      }
      Control.FSharpAsync<Core.Unit> removal = Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      Control.FSharpAsync<Core.Unit> next = Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Core.Unit>(new Tag2AddStep(UserData, doc, root));
      // The removal has already happened by this point, because it runs inside Invoke before any
      // async work is built.
      return Control.AsyncPrimitives.MakeAsync<Core.Unit>(new Tag2RemovalBind(removal, new Tag2AddResume(next)));
    }
  }

  /// <summary>
  /// Continuation thunk of the same shape as the resume classes above: it ignores unit and returns
  /// computation2.
  /// </summary>
  [System.Serializable]
  internal sealed class AsyncThunkSix : Core.FSharpFunc<Core.Unit, Control.FSharpAsync<Core.Unit>>
  {
    public Control.FSharpAsync<Core.Unit> computation2;

    internal AsyncThunkSix(Control.FSharpAsync<Core.Unit> computation2)
    {
      this.computation2 = computation2;
    }

    public override Control.FSharpAsync<Core.Unit> Invoke(Core.Unit unitVar0)
    {
      return computation2;
    }
  }

  /// <summary>
  /// Bind of the same shape as the other bind classes: it runs computation1, then passes its unit
  /// result to part2.
  /// </summary>
  [System.Serializable]
  internal sealed class AsyncBindSix : Core.FSharpFunc<Control.AsyncActivation<Core.Unit>, Control.AsyncReturn>
  {
    public Control.FSharpAsync<Core.Unit> computation1;
    public Core.FSharpFunc<Core.Unit, Control.FSharpAsync<Core.Unit>> part2;

    internal AsyncBindSix(Control.FSharpAsync<Core.Unit> computation1, Core.FSharpFunc<Core.Unit, Control.FSharpAsync<Core.Unit>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    public override Control.AsyncReturn Invoke(Control.AsyncActivation<Core.Unit> ctxt)
    {
      return Control.AsyncPrimitives.Bind<Core.Unit, Core.Unit>(ctxt, computation1, part2);
    }
  }

  [System.Serializable]
  internal sealed partial class ConfidTag1Writer : Core.FSharpFunc<Core.Unit, Control.FSharpAsync<Core.Unit>>
  {
    /// <summary>
    /// These are the same three captured values that each step above carries forward to the next
    /// one.
    /// </summary>
    public Core.FSharpOption<userData> UserData;
    public XDocument doc;
    public XElement root;
  }
}
