/*
 * Rewrites attributes on a settings XML root as a chain of F# async steps, each editing root in
 * place and then handing on to the next. From RemoveSytadorMode the order is WriteSytadorMode,
 * RemoveLastShownPopupVersion, WriteLastShownPopupVersion, RemovePopupSuppressionFlag, then
 * PopupSuppressionStep. Each step does its XML edit synchronously inside Invoke, then builds an
 * already-finished Zero. It wraps the delayed next step in a continuation class that just returns
 * it, and joins the two through a Bind class. The doc and root values pass unchanged from step to
 * step, so every step edits the same element.
 */
using System;
using System.Xml.Linq;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;

public static partial class configFile
{
	internal sealed partial class RemovePopupSuppressionFlag : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
	/// <summary>
	/// Drops do_not_want_to_see_popup_new_version_for_1_month from root if present and adds nothing
	/// back here, so after this step the flag is absent whatever it held before. A missing
	/// attribute is not an error. It then chains to PopupSuppressionStep with the same doc and
	/// root.
	/// </summary>
	public override FSharpAsync<Unit> Invoke(Unit unitVar)
	{
		XAttribute xAttribute = root.Attribute(XName.Get("do_not_want_to_see_popup_new_version_for_1_month"));
		FSharpAsync<Unit> computation;
		// Attribute returns null when root has no attribute of that name, and generic equality
		// with null is true only in that case.
		if (!LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<XAttribute>(xAttribute, null))
		{
			xAttribute.Remove();
			// Both branches yield the same finished Zero, because the edit has already happened
			// during Invoke. The async part only carries control on to the next step.
			computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
		}
		else
		{
			computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
		}
		// Delay keeps the next step's Invoke from running now. It runs only when the bind calls
		// the continuation after computation completes.
		FSharpAsync<Unit> computation3 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new PopupSuppressionStep(doc, root));
		FSharpFunc<Unit, FSharpAsync<Unit>> part = new PopupSuppressionContinuation(computation3);
		return AsyncPrimitives.MakeAsync<Unit>(new PopupSuppressionBind(computation, part));
	}
	}
	
	/// <summary>
	/// Ignores its unit argument and returns the delayed RemovePopupSuppressionFlag computation
	/// stored at construction, the same object on every call.
	/// </summary>
	[Serializable]
	internal sealed class PopupFlagRemovalContinuation : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	public FSharpAsync<Unit> computation2;
	
	[System.Diagnostics.DebuggerNonUserCode]
	internal PopupFlagRemovalContinuation(FSharpAsync<Unit> computation2)
	{
		this.computation2 = computation2;
	}
	public override FSharpAsync<Unit> Invoke(Unit unitVar0)
	{
		return this.computation2;
	}
	}
	
	/// <summary>
	/// Binds computation1, the Zero from WriteLastShownPopupVersion, to part2 through the caller's
	/// activation context. part2 runs only after computation1 completes, and an exception from
	/// computation1 skips part2.
	/// </summary>
	[Serializable]
	internal sealed class PopupFlagRemovalBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	public FSharpAsync<Unit> computation1;
	
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	public FSharpFunc<Unit, FSharpAsync<Unit>> part2;
	
	[System.Diagnostics.DebuggerNonUserCode]
	internal PopupFlagRemovalBind(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
	{
		this.computation1 = computation1;
		this.part2 = part2;
	}
	public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
	{
		return AsyncPrimitives.Bind(ctxt, this.computation1, this.part2);
	}
	}
	
	/// <summary>
	/// Writes last_shown_popup_new_version from the global Misc.gLastShownPopupNewVersion. Because
	/// this step is delayed, the global is read when Invoke runs, not when the chain is built.
	/// </summary>
	[Serializable]
	internal sealed class WriteLastShownPopupVersion : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
	/// <summary>
	/// These steps never read doc themselves; it is only passed on to the next step.
	/// </summary>
	public XDocument doc;
	
	public XElement root;
	
	[System.Diagnostics.DebuggerNonUserCode]
	internal WriteLastShownPopupVersion(XDocument doc, XElement root)
	{
		this.doc = doc;
		this.root = root;
	}
	public override FSharpAsync<Unit> Invoke(Unit unitVar)
	{
		FSharpAsync<Unit> computation;
		FSharpOption<DateTime> fSharpOption = Misc.gLastShownPopupNewVersion;
		// None leaves root without the attribute, because the step before removed it. For example,
		// a file that had last_shown_popup_new_version and a None global ends up with neither the
		// old value nor a new one.
		if (fSharpOption != null)
		{
			FSharpOption<DateTime> fSharpOption2 = fSharpOption;
			DateTime value = fSharpOption2.Value;
			string str = value.ToString(Tabbles_decl.date_culture_invariant);
			XAttribute content = new XAttribute(XName.Get("last_shown_popup_new_version"), str);
			// Add would throw if root still had last_shown_popup_new_version, so this step depends
			// on RemoveLastShownPopupVersion having just removed it from the same root.
			this.root.Add(content);
			computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
		}
		else
		{
			computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
		}
		// Next comes removal of the popup suppression flag, again delayed so it runs only after
		// this step's Zero completes.
		FSharpAsync<Unit> computation3 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new RemovePopupSuppressionFlag(doc, root));
		FSharpFunc<Unit, FSharpAsync<Unit>> part = new PopupFlagRemovalContinuation(computation3);
		return AsyncPrimitives.MakeAsync<Unit>(new PopupFlagRemovalBind(computation, part));
	}
	}
	
	/// <summary>
	/// Returns the delayed WriteLastShownPopupVersion computation for any unit argument.
	/// </summary>
	[Serializable]
	internal sealed class LastShownPopupContinuation : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	public FSharpAsync<Unit> computation2;
	
	[System.Diagnostics.DebuggerNonUserCode]
	internal LastShownPopupContinuation(FSharpAsync<Unit> computation2)
	{
		this.computation2 = computation2;
	}
	public override FSharpAsync<Unit> Invoke(Unit unitVar0)
	{
		return this.computation2;
	}
	}
	
	/// <summary>
	/// Sequences RemoveLastShownPopupVersion's Zero before the write step held in part2.
	/// </summary>
	[Serializable]
	internal sealed class LastShownPopupBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	public FSharpAsync<Unit> computation1;
	
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	public FSharpFunc<Unit, FSharpAsync<Unit>> part2;
	
	[System.Diagnostics.DebuggerNonUserCode]
	internal LastShownPopupBind(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
	{
		this.computation1 = computation1;
		this.part2 = part2;
	}
	public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
	{
		return AsyncPrimitives.Bind(ctxt, this.computation1, this.part2);
	}
	}
	
	/// <summary>
	/// Clears last_shown_popup_new_version so the write step after it can add a fresh attribute
	/// without a duplicate name. The removal happens during Invoke, before any async work starts.
	/// </summary>
	[Serializable]
	internal sealed class RemoveLastShownPopupVersion : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
	public XDocument doc;
	
	public XElement root;
	
	[System.Diagnostics.DebuggerNonUserCode]
	internal RemoveLastShownPopupVersion(XDocument doc, XElement root)
	{
		this.doc = doc;
		this.root = root;
	}
	public override FSharpAsync<Unit> Invoke(Unit unitVar)
	{
		XAttribute xAttribute = root.Attribute(XName.Get("last_shown_popup_new_version"));
		FSharpAsync<Unit> computation;
		if (!LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<XAttribute>(xAttribute, null))
		{
			xAttribute.Remove();
			computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
		}
		else
		{
			computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
		}
		// The write is handed the same root, so it sees the element with the old attribute already
		// gone.
		FSharpAsync<Unit> computation3 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new WriteLastShownPopupVersion(doc, root));
		FSharpFunc<Unit, FSharpAsync<Unit>> part = new LastShownPopupContinuation(computation3);
		return AsyncPrimitives.MakeAsync<Unit>(new LastShownPopupBind(computation, part));
	}
	}
	
	/// <summary>
	/// Returns the delayed RemoveLastShownPopupVersion computation built by WriteSytadorMode.
	/// </summary>
	[Serializable]
	internal sealed class RemoveLastShownPopupContinuation : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	public FSharpAsync<Unit> computation2;
	
	[System.Diagnostics.DebuggerNonUserCode]
	internal RemoveLastShownPopupContinuation(FSharpAsync<Unit> computation2)
	{
		this.computation2 = computation2;
	}
	public override FSharpAsync<Unit> Invoke(Unit unitVar0)
	{
		return this.computation2;
	}
	}
	
	/// <summary>
	/// Sequences WriteSytadorMode's Zero before the last-shown-date removal.
	/// </summary>
	[Serializable]
	internal sealed class RemoveLastShownPopupBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	public FSharpAsync<Unit> computation1;
	
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	public FSharpFunc<Unit, FSharpAsync<Unit>> part2;
	
	[System.Diagnostics.DebuggerNonUserCode]
	internal RemoveLastShownPopupBind(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
	{
		this.computation1 = computation1;
		this.part2 = part2;
	}
	public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
	{
		return AsyncPrimitives.Bind(ctxt, this.computation1, this.part2);
	}
	}
	
	/// <summary>
	/// Writes sytador_mode as "cloud", "lan" or "local" from Tabbles_decl.gTabblesMode, then goes
	/// on to the date steps.
	/// </summary>
	[Serializable]
	internal sealed class WriteSytadorMode : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
	public XDocument doc;
	
	public XElement root;
	
	[System.Diagnostics.DebuggerNonUserCode]
	internal WriteSytadorMode(XDocument doc, XElement root)
	{
		this.doc = doc;
		this.root = root;
	}
	public override FSharpAsync<Unit> Invoke(Unit unitVar)
	{
		FSharpAsync<Unit> computation;
		FSharpOption<Tabbles_decl.tabblesMode> fSharpOption = Tabbles_decl.gTabblesMode;
		// When no mode is set, nothing is written, and because the old attribute was already
		// removed, the file ends up with no sytador_mode at all.
		if (fSharpOption != null)
		{
			FSharpOption<Tabbles_decl.tabblesMode> fSharpOption2 = fSharpOption;
			Tabbles_decl.tabblesMode sytadorMode = fSharpOption2.Value;
			string str;
			if (sytadorMode.IsTmCloud)
			{
				str = "cloud";
			}
			else if (sytadorMode.IsTmLan)
			{
				str = "lan";
			}
			else
			{
				str = "local";
			}
			// XElement.Add throws if the root already has an attribute of this name, so this step
			// relies on RemoveSytadorMode having run just before it on the same root.
			XAttribute content = new XAttribute(XName.Get("sytador_mode"), str);
			this.root.Add(content);
			computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
		}
		else
		{
			computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
		}
		// With the mode settled, control moves on to the remove-then-write pair for the date
		// attribute. For example, mode Some TmCloud and a None date turn a root holding
		// sytador_mode="local" and a date into one holding only sytador_mode="cloud".
		FSharpAsync<Unit> computation3 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new RemoveLastShownPopupVersion(doc, root));
		FSharpFunc<Unit, FSharpAsync<Unit>> part = new RemoveLastShownPopupContinuation(computation3);
		return AsyncPrimitives.MakeAsync<Unit>(new RemoveLastShownPopupBind(computation, part));
	}
	}
	
	/// <summary>
	/// Holds the delayed WriteSytadorMode computation and returns it once the removal's Zero
	/// completes.
	/// </summary>
	[Serializable]
	internal sealed class SytadorModeContinuation : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	public FSharpAsync<Unit> computation2;
	
	[System.Diagnostics.DebuggerNonUserCode]
	internal SytadorModeContinuation(FSharpAsync<Unit> computation2)
	{
		this.computation2 = computation2;
	}
	public override FSharpAsync<Unit> Invoke(Unit unitVar0)
	{
		return this.computation2;
	}
	}
	
	/// <summary>
	/// Binds RemoveSytadorMode's Zero to SytadorModeContinuation, so the mode is written only after
	/// the old attribute is gone.
	/// </summary>
	[Serializable]
	internal sealed class SytadorModeBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	public FSharpAsync<Unit> computation1;
	
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	public FSharpFunc<Unit, FSharpAsync<Unit>> part2;
	
	[System.Diagnostics.DebuggerNonUserCode]
	internal SytadorModeBind(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
	{
		this.computation1 = computation1;
		this.part2 = part2;
	}
	public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
	{
		return AsyncPrimitives.Bind(ctxt, this.computation1, this.part2);
	}
	}
	
	/// <summary>
	/// Deletes any sytador_mode attribute so WriteSytadorMode can add one without a duplicate name.
	/// An absent attribute is simply skipped.
	/// </summary>
	[Serializable]
	internal sealed class RemoveSytadorMode : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
	public XDocument doc;
	
	public XElement root;
	
	[System.Diagnostics.DebuggerNonUserCode]
	internal RemoveSytadorMode(XDocument doc, XElement root)
	{
		this.doc = doc;
		this.root = root;
	}
	public override FSharpAsync<Unit> Invoke(Unit unitVar)
	{
		XAttribute xAttribute = root.Attribute(XName.Get("sytador_mode"));
		FSharpAsync<Unit> computation;
		if (!LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<XAttribute>(xAttribute, null))
		{
			xAttribute.Remove();
			computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
		}
		else
		{
			computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
		}
		// The write step is delayed, so it reads gTabblesMode only when this bind resumes, not
		// when the chain is built; removal here always finishes first.
		FSharpAsync<Unit> computation3 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new WriteSytadorMode(doc, root));
		FSharpFunc<Unit, FSharpAsync<Unit>> part = new SytadorModeContinuation(computation3);
		return AsyncPrimitives.MakeAsync<Unit>(new SytadorModeBind(computation, part));
	}
	}
	
	/// <summary>
	/// Stores one computation and returns it unchanged for the unit argument, so a Bind can resume
	/// into it.
	/// </summary>
	[Serializable]
	internal sealed class RemoveSytadorModeContinuation : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	public FSharpAsync<Unit> computation2;
	
	[System.Diagnostics.DebuggerNonUserCode]
	internal RemoveSytadorModeContinuation(FSharpAsync<Unit> computation2)
	{
		this.computation2 = computation2;
	}
	public override FSharpAsync<Unit> Invoke(Unit unitVar0)
	{
		return this.computation2;
	}
	}
	
	/// <summary>
	/// Binds computation1 to part2 through AsyncPrimitives.Bind. part2 is invoked with unit once
	/// computation1 finishes, and an exception from computation1 skips part2.
	/// </summary>
	[Serializable]
	internal sealed class RemoveSytadorModeBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	public FSharpAsync<Unit> computation1;
	
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	public FSharpFunc<Unit, FSharpAsync<Unit>> part2;
	
	[System.Diagnostics.DebuggerNonUserCode]
	internal RemoveSytadorModeBind(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
	{
		this.computation1 = computation1;
		this.part2 = part2;
	}
	public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
	{
		return AsyncPrimitives.Bind(ctxt, this.computation1, this.part2);
	}
	}
	
	[Serializable]
	internal sealed partial class SaveUserDataComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
	/// <summary>
	/// Optional user data. A None value is held as a null reference, as F# options are.
	/// </summary>
	public FSharpOption<Tabbles_decl.userData> UserData;
	
	public XDocument doc;
	
	public XElement root;
	
	/// <summary>
	/// The constructor only stores its three arguments and does not touch root.
	/// </summary>
	[System.Diagnostics.DebuggerNonUserCode]
	internal SaveUserDataComputation(FSharpOption<Tabbles_decl.userData> ud, XDocument doc, XElement root)
	{
		this.UserData = ud;
		this.doc = doc;
		this.root = root;
	}
	}
}
