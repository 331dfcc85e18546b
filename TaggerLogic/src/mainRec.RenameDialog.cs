/*
 * Builds the F# async workflows behind two tabble commands: renaming a tag or folder tag through a
 * dialog, and moving a file panel up to the parent of its folder. Each step is a closure object
 * whose constructor captures values and whose Invoke builds the next async, and the Bind classes
 * chain one async after another through AsyncPrimitives.Bind. For a rename, RenameDialogClosure
 * prepares the window and defers RenameDialogBody, so the dialog appears only when the async runs.
 * A folder rename ends by adding the old and new tabble to a shared global list and waking the
 * file-panel updater. Other classes complete an async with unit, read shared globals, join
 * strings, test a folder relation or step through a non-generic sequence.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using TaggerLibCSharp;
using static Misc;
using static Tabbles_decl;

public static partial class mainRec
{
	internal sealed partial class RenameDialogClosure<a> : FSharpFunc<Unit, FSharpAsync<Unit>> where a : Window
	{
		/// <summary>
		/// The tabble entry whose readable name fills the text box and which RenameDialogBody later
		/// renames.
		/// </summary>
		public AkaEntry Target;

		/// <summary>
		/// F# option of the owner window. None is represented as null, and Invoke relies on that
		/// null check to center the dialog on screen instead.
		/// </summary>
		public FSharpOption<a> OwnerWindow;

		public userData uid;

		[DebuggerNonUserCode]
		internal RenameDialogClosure(AkaEntry target, FSharpOption<a> ownerWindow, userData uid)
		{
			this.Target = target;
			this.OwnerWindow = ownerWindow;
			this.uid = uid;
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			// Invoke only prepares the window; nothing is shown here. The OK handler sets
			// DialogResult to true, which closes the modal dialog and makes ShowDialog return true
			// in RenameDialogBody. Closing it any other way leaves the result not true, so no
			// rename happens.
			wnd_rename_file rename_tabble_or_file = new wnd_rename_file();
			rename_tabble_or_file.btnOk.Click += (s, e) => rename_tabble_or_file.DialogResult = true;
			// The box starts with the current readable name and is then focused with all its text
			// selected, so typing replaces the whole name.
			string text2 = (rename_tabble_or_file.txt_name.Text = stringOfAkForTabble(whatNameForFolderTabble.WhatNameForFolderTabble_readableName, Target.Tabble));
			setFocus(rename_tabble_or_file.txt_name);
			TextBox tbox = rename_tabble_or_file.txt_name;
			tbox.SelectionStart = 0;
			tbox.SelectionLength = tbox.Text.Length;
			FSharpAsync<Unit> fSharpAsync;
			if (OwnerWindow == null)
			{
				rename_tabble_or_file.WindowStartupLocation = WindowStartupLocation.CenterScreen;
				// Both branches yield the same empty async and differ only in how the window is
				// placed: centered on screen, or given an owner.
				fSharpAsync = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
			}
			else
			{
				FSharpOption<a> fSharpOption = OwnerWindow;
				a val = fSharpOption.Value;
				setOwnerSafe(rename_tabble_or_file, val);
				fSharpAsync = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
			}
			FSharpAsync<Unit> computation = fSharpAsync;
			// Delay wraps RenameDialogBody so that ShowDialog and the rename run only when the
			// returned async is started, after the empty first step, and not while Invoke builds
			// it.
			FSharpAsync<Unit> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new RenameDialogBody(Target, uid, rename_tabble_or_file));
			FSharpFunc<Unit, FSharpAsync<Unit>> binder = new ContinueWithComputation2(computation2);
			return AsyncPrimitives.MakeAsync<Unit>(new BindAsyncFirst(computation, binder));
		}
	}

	/// <summary>
	/// Body of the rename dialog: shows it, and on OK with a new, non-empty name renames the tag
	/// through renameTagAndShowPopup, or the folder tag through renameFolderShortcut, after which the
	/// file panels show the new name. Other kinds of tabble have no name of their own to change.
	/// </summary>
	[Serializable]
	internal sealed class RenameDialogBody : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		public AkaEntry Target;

		public userData uid;

		/// <summary>
		/// The window prepared by RenameDialogClosure; each Invoke calls ShowDialog on it once.
		/// </summary>
		public wnd_rename_file Dialog;

		[DebuggerNonUserCode]
		internal RenameDialogBody(AkaEntry target, userData uid, wnd_rename_file dialog)
		{
			this.Target = target;
			this.uid = uid;
			this.Dialog = dialog;
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			bool? ok = Dialog.ShowDialog();
			// Trimming happens before the checks, so a name made only of spaces becomes empty and
			// is ignored, and "  Docs " is compared as "Docs".
			string newName = Dialog.txt_name.Text.Trim();
			// string.Equals is ordinal and case-sensitive here, so a case-only change such as
			// "Docs" to "docs" counts as a new name and is renamed. An unchanged name fails this
			// test.
			if (nullableIsTrue(ok) && newName != "" && Target.Tabble is phTabble.PhysicalSetCase pts && pts.Item is physicalTabbleSet.PtsTag tag && !string.Equals(newName, tag.Item.pgName))
			{
				return mainRec.renameTagAndShowPopup(tag.Item, newName, Target, uid);
			}
			// The OK and non-empty checks are repeated because the tag branch returns only when
			// all its conditions hold. A tag whose name did not change fails both branches and
			// reaches the final empty async.
			if (nullableIsTrue(ok) && newName != "" && Target.Tabble is phTabble.PhysicalSetCase ptsF && ptsF.Item is physicalTabbleSet.PtsFolder folder && !string.Equals(newName, folder.Item.lfName))
			{
				// Once renamed in the database, the folder tag is queued (old, new) for the updater of
				// the file panels, which redraws them with the new name.
				logicalFolderShortcut lf = folder.Item;
				return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(MiscAfterDb.renameFolderShortcut(lf, newName), FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
				{
					// The new tabble copies the machine name, path and owner from the old shortcut
					// and changes only the name. Cons puts the newest pair at the head of the
					// shared list, and the list is updated before the wake-up call, so the entry
					// is already there when the updater is woken.
					gAksToUpdateInFilePanelsBecauseTheyWereRenamed = FSharpList<Tuple<phTabble, phTabble>>.Cons(Tuple.Create(Target.Tabble, phTabble.NewPts(physicalTabbleSet.NewPtsFolder(new logicalFolderShortcut(lf.lfMachineName, lf.lfPath, lf.lfIdUserOwner, newName)))), gAksToUpdateInFilePanelsBecauseTheyWereRenamed);
					wakeUpThreadWhoUpdatesFilePanel();
					return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
				}));
			}
			return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
		}
	}

	/// <summary>
	/// Predicate over active tabbles that is true when folderTabbleIsParentOfTabble holds for the
	/// captured folder shortcut and the entry's current tab.
	/// </summary>
	[Serializable]
	[CompilerGenerated]
	internal sealed class FolderParentFilter2 : FSharpFunc<activeTabbleAndData, bool>
	{
		public logicalFolderShortcut fPath;

		[DebuggerNonUserCode]
		internal FolderParentFilter2(logicalFolderShortcut fPath)
		{
			this.fPath = fPath;
		}

		public override bool Invoke(activeTabbleAndData at2)
		{
			return folderTabbleIsParentOfTabble(fPath, at2.atdAt.CurrentTab);
		}
	}

	/// <summary>
	/// Completes an async activation at once with the unit result. It holds no state, so one static
	/// instance is shared.
	/// </summary>
	[Serializable]
	[CompilerGenerated]
	internal sealed class SucceedWithUnit2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		internal static readonly SucceedWithUnit2 Instance;

		[DebuggerNonUserCode]
		internal SucceedWithUnit2()
		{
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncActivation<Unit>.Success(ctxt, (Unit)null);
		}

		[DebuggerNonUserCode]
		[CompilerGenerated]
		static SucceedWithUnit2()
		{
			Instance = new SucceedWithUnit2();
		}
	}

	/// <summary>
	/// Binder that ignores the previous result and returns an async that succeeds immediately
	/// through SucceedWithUnit2, so the chain it ends yields unit.
	/// </summary>
	[Serializable]
	[CompilerGenerated]
	internal sealed class CompletedAsync2 : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		internal static readonly CompletedAsync2 Instance;

		[DebuggerNonUserCode]
		internal CompletedAsync2()
		{
		}

		public override FSharpAsync<Unit> Invoke(Unit _arg14)
		{
			return AsyncPrimitives.MakeAsync<Unit>(SucceedWithUnit2.Instance);
		}

		[DebuggerNonUserCode]
		[CompilerGenerated]
		static CompletedAsync2()
		{
			Instance = new CompletedAsync2();
		}
	}

	/// <summary>
	/// Runs computation, then passes its unit result to binder through AsyncPrimitives.Bind.
	/// RenameDialogClosure uses it for the empty first step followed by the dialog, and
	/// SearchFolderPanelActivation uses it for the panel activation followed by CompletedAsync2.
	/// </summary>
	[Serializable]
	[CompilerGenerated]
	internal sealed class BindAsyncFirst : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

		[DebuggerNonUserCode]
		internal BindAsyncFirst(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncPrimitives.Bind(ctxt, computation, binder);
		}
	}

	/// <summary>
	/// Second step of moving to the parent folder, run after disp(). It asks activateSearchFp to
	/// show the parent folder in panel fp, with the folder just left marked for highlighting.
	/// </summary>
	[Serializable]
	[CompilerGenerated]
	internal sealed class SearchFolderPanelActivation : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		public wnd_file_panel fp;

		public userData uid;

		/// <summary>
		/// Curried function of eight arguments: tabble, origin, flag, panel, item to highlight,
		/// filter reset, user and element data. Invoke applies it through InvokeFast in two groups.
		/// </summary>
		public FSharpFunc<phTabble, FSharpFunc<TabOrigin, FSharpFunc<bool, FSharpFunc<wnd_file_panel, FSharpFunc<FSharpOption<ctToHighlight>, FSharpFunc<reset_file_filter, FSharpFunc<userData, FSharpFunc<initTabbleElementData, FSharpAsync<Unit>>>>>>>>> activateSearchFp;

		public logicalFolderShortcut cur_dir;

		public DirectoryInfo parent_dir;

		[DebuggerNonUserCode]
		internal SearchFolderPanelActivation(wnd_file_panel fp, userData uid, FSharpFunc<phTabble, FSharpFunc<TabOrigin, FSharpFunc<bool, FSharpFunc<wnd_file_panel, FSharpFunc<FSharpOption<ctToHighlight>, FSharpFunc<reset_file_filter, FSharpFunc<userData, FSharpFunc<initTabbleElementData, FSharpAsync<Unit>>>>>>>>> activateSearchFp, logicalFolderShortcut cur_dir, DirectoryInfo parent_dir)
		{
			this.fp = fp;
			this.uid = uid;
			this.activateSearchFp = activateSearchFp;
			this.cur_dir = cur_dir;
			this.parent_dir = parent_dir;
		}

		public override FSharpAsync<Unit> Invoke(Unit _arg13)
		{
			// The current folder is recorded as the panel's last highlighted item before the
			// parent is shown. Its path and machine come from cur_dir, and its organization comes
			// from the user.
			fp.last_highlighted_ct = FSharpOption<ctInDbFormat>.Some(ctInDbFormat.NewCtFile(new fileInDbFormat(cur_dir.lfPath, cur_dir.lfMachineName, uid.udOrganization, true)));
			// string.Equals with null is true only when FullName is null. That case is handed to
			// fail2 before any tabble is built from the path.
			if (string.Equals(parent_dir.FullName, (string)null))
			{
				fail2<Unit>("parent_dir.FullName is null fr9ijriffr");
			}
			// The parent tabble uses the full parent path as both path and name, with the current
			// user as owner. For example, a cur_dir.lfPath of C:\Work\Docs gives a path and name
			// of C:\Work.
			phTabble phTabble2 = phTabble.NewPts(physicalTabbleSet.NewPtsFolder(new logicalFolderShortcut(cur_dir.lfMachineName, parent_dir.FullName, uid.udUid, parent_dir.FullName)));
			// The folder just left, C:\Work\Docs in the example above, is the item to highlight in
			// the parent's listing.
			ctToHighlight value = new ctToHighlight(ctInDbFormat.NewCtFile(new fileInDbFormat(cur_dir.lfPath, cur_dir.lfMachineName, uid.udOrganization, true)), false);
			FSharpOption<ctToHighlight> cth = FSharpOption<ctToHighlight>.Some(value);
			// Element data for the new tabble: its readable name, the "--disk" option, and the
			// user's generic color and user name. assume_is_already_tagged_if_has_atid is set and
			// assume_need_save is cleared.
			initTabbleElementData ited = new initTabbleElementData(stringOfAkForTabble(whatNameForFolderTabble.WhatNameForFolderTabble_readableName, phTabble2), FSharpOption<string>.Some("--disk"), false, assume_is_already_tagged_if_has_atid: true, uid.udColorGeneric, false, FSharpOption<string>.Some(uid.udUserName), assume_need_save: false, null);
			FSharpFunc<phTabble, FSharpFunc<TabOrigin, FSharpFunc<bool, FSharpFunc<wnd_file_panel, FSharpFunc<FSharpOption<ctToHighlight>, FSharpFunc<reset_file_filter, FSharpFunc<userData, FSharpFunc<initTabbleElementData, FSharpAsync<Unit>>>>>>>>> activate = this.activateSearchFp;
			phTabble argumentPhTabble2 = phTabble2;
			TabOrigin receivingHtwa = TabOrigin.NewHtwa_from_ground_floor(htwagf.Htwagf_none);
			bool newOrActive = true;
			wnd_file_panel receivingFp = this.fp;
			FSharpOption<ctToHighlight> cth2 = cth;
			reset_file_filter rf = reset_file_filter.Rf_reset_filter;
			userData user = this.uid;
			// The first InvokeFast applies the first five arguments and yields a function, and the
			// second InvokeFast applies the last three to it. The result is the activation async,
			// which does not run yet.
			FSharpAsync<Unit> callSourceFunction = FSharpFunc<reset_file_filter, userData>.InvokeFast(FSharpFunc<phTabble, TabOrigin>.InvokeFast(activate, argumentPhTabble2, receivingHtwa, newOrActive, receivingFp, cth2), rf, user, ited);
			FSharpFunc<Unit, FSharpAsync<Unit>> binder = CompletedAsync2.Instance;
			// Binding to CompletedAsync2 makes this step finish with unit once the activation
			// completes.
			return AsyncPrimitives.MakeAsync<Unit>(new BindAsyncFirst(callSourceFunction, binder));
		}
	}

	/// <summary>
	/// Same binding as BindAsyncFirst. SearchPanelArgs uses it so that disp() runs before
	/// SearchFolderPanelActivation.
	/// </summary>
	[Serializable]
	[CompilerGenerated]
	internal sealed class BindAsyncSecond : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

		[DebuggerNonUserCode]
		internal BindAsyncSecond(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncPrimitives.Bind(ctxt, computation, binder);
		}
	}

	[Serializable]
	[CompilerGenerated]
	internal sealed class SearchPanelArgs : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		public wnd_file_panel fp;

		public userData uid;

		/// <summary>
		/// Passed on unchanged to SearchFolderPanelActivation, which makes the actual call.
		/// </summary>
		public FSharpFunc<phTabble, FSharpFunc<TabOrigin, FSharpFunc<bool, FSharpFunc<wnd_file_panel, FSharpFunc<FSharpOption<ctToHighlight>, FSharpFunc<reset_file_filter, FSharpFunc<userData, FSharpFunc<initTabbleElementData, FSharpAsync<Unit>>>>>>>>> activateSearchFp;

		[DebuggerNonUserCode]
		internal SearchPanelArgs(wnd_file_panel fp, userData uid, FSharpFunc<phTabble, FSharpFunc<TabOrigin, FSharpFunc<bool, FSharpFunc<wnd_file_panel, FSharpFunc<FSharpOption<ctToHighlight>, FSharpFunc<reset_file_filter, FSharpFunc<userData, FSharpFunc<initTabbleElementData, FSharpAsync<Unit>>>>>>>>> activateSearchFp)
		{
			this.fp = fp;
			this.uid = uid;
			this.activateSearchFp = activateSearchFp;
		}

		/// <summary>
		/// Body of go_to_parent_dir: only a panel showing exactly one folder tabble, whose folder
		/// has a parent, moves up to that parent.
		/// </summary>
		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			// Tests that the F# list has exactly one element. TailOrNull is null only for the
			// empty list, and the tail's TailOrNull is null only when that tail is empty. For
			// example, [a] passes, [] fails the first test and [a; b] fails the second.
			if (fp.ats.TailOrNull != null && fp.ats.TailOrNull.TailOrNull == null
				&& fp.ats.HeadOrDefault.atdAt.CurrentTab is phTabble.PhysicalSetCase pts && pts.Item is physicalTabbleSet.PtsFolder folder)
			{
				logicalFolderShortcut cur_dir = folder.Item;
				// DirectoryInfo.Parent is null for a root such as C:\, so a panel already at a
				// drive root does nothing.
				DirectoryInfo parent_dir = new DirectoryInfo(cur_dir.lfPath).Parent;
				if (parent_dir != null)
				{
					// disp() runs first, and the move to the parent starts only after it
					// completes.
					return AsyncPrimitives.MakeAsync<Unit>(new BindAsyncSecond(disp(), new SearchFolderPanelActivation(fp, uid, activateSearchFp, cur_dir, parent_dir)));
				}
			}
			// A panel with no tabble, several tabbles or a non-folder tabble, and a folder at a
			// root, all end here with an empty async.
			return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
		}
	}

	/// <summary>
	/// Joins two strings with a comma and no spaces. For example, "a" and "b" give "a,b", and "a,b"
	/// with "c" gives "a,b,c".
	/// </summary>
	[Serializable]
	[CompilerGenerated]
	internal sealed class CommaJoiner : OptimizedClosures.FSharpFunc<string, string, string>
	{
		internal static readonly CommaJoiner Instance;

		[DebuggerNonUserCode]
		internal CommaJoiner()
		{
		}

		public override string Invoke(string a, string b)
		{
			return a + "," + b;
		}

		[DebuggerNonUserCode]
		[CompilerGenerated]
		static CommaJoiner()
		{
			Instance = new CommaJoiner();
		}
	}

	/// <summary>
	/// Same behavior as SucceedWithUnit2: completes at once with unit. EmptyAsync3 wraps it.
	/// </summary>
	[Serializable]
	[CompilerGenerated]
	internal sealed class SucceedWithUnitCopy : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		internal static readonly SucceedWithUnitCopy Instance;

		[DebuggerNonUserCode]
		internal SucceedWithUnitCopy()
		{
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncActivation<Unit>.Success(ctxt, (Unit)null);
		}

		[DebuggerNonUserCode]
		[CompilerGenerated]
		static SucceedWithUnitCopy()
		{
			Instance = new SucceedWithUnitCopy();
		}
	}

	/// <summary>
	/// Binder that ignores its input and returns an async that succeeds immediately with unit
	/// through SucceedWithUnitCopy.
	/// </summary>
	[Serializable]
	[CompilerGenerated]
	internal sealed class EmptyAsync3 : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		internal static readonly EmptyAsync3 Instance;

		[DebuggerNonUserCode]
		internal EmptyAsync3()
		{
		}

		public override FSharpAsync<Unit> Invoke(Unit _arg15)
		{
			return AsyncPrimitives.MakeAsync<Unit>(SucceedWithUnitCopy.Instance);
		}

		[DebuggerNonUserCode]
		[CompilerGenerated]
		static EmptyAsync3()
		{
			Instance = new EmptyAsync3();
		}
	}

	/// <summary>
	/// Runs computation, then binder with its result, through AsyncPrimitives.Bind, like the other
	/// two Bind classes.
	/// </summary>
	[Serializable]
	[CompilerGenerated]
	internal sealed class BindAsyncThird : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

		[DebuggerNonUserCode]
		internal BindAsyncThird(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncPrimitives.Bind(ctxt, computation, binder);
		}
	}

	/// <summary>
	/// Reads the shared tabble-relations result when called, not when created. If that global is
	/// None, which is null here, fail2 is called with a message instead of returning a value.
	/// </summary>
	[Serializable]
	[CompilerGenerated]
	internal sealed class AllTabblesResultGetter : FSharpFunc<Unit, suggestedTabblesComputationResult>
	{
		internal static readonly AllTabblesResultGetter Instance;

		[DebuggerNonUserCode]
		internal AllTabblesResultGetter()
		{
		}

		public override suggestedTabblesComputationResult Invoke(Unit unitVar0)
		{
			FSharpOption<suggestedTabblesComputationResult> fSharpOption = Misc.gAllTabblesWithTheirParentChildRels;
			return (fSharpOption != null) ? fSharpOption.Value : fail2<suggestedTabblesComputationResult>("dati tabble non calcolati fr8fu4ur848");
		}

		[DebuggerNonUserCode]
		[CompilerGenerated]
		static AllTabblesResultGetter()
		{
			Instance = new AllTabblesResultGetter();
		}
	}

	/// <summary>
	/// Returns the shared list of file panels as it is at call time, so each call sees panels added
	/// or removed since the previous call.
	/// </summary>
	[Serializable]
	[CompilerGenerated]
	internal sealed class FpsListGetter : FSharpFunc<Unit, FSharpList<wnd_file_panel>>
	{
		internal static readonly FpsListGetter Instance;

		[DebuggerNonUserCode]
		internal FpsListGetter()
		{
		}

		public override FSharpList<wnd_file_panel> Invoke(Unit unitVar0)
		{
			return Misc.g_fps;
		}

		[DebuggerNonUserCode]
		[CompilerGenerated]
		static FpsListGetter()
		{
			Instance = new FpsListGetter();
		}
	}

	/// <summary>
	/// Returns a fresh enumerator over the captured non-generic sequence on each call. With
	/// MoveNextFunc3 and CurrentFunc3 it supplies the three steps of a walk: get an enumerator,
	/// advance, and read the current item.
	/// </summary>
	[Serializable]
	[CompilerGenerated]
	internal sealed class SequenceEnumeratorGetter : FSharpFunc<Unit, IEnumerator>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public IEnumerable inputSequence;

		[DebuggerNonUserCode]
		internal SequenceEnumeratorGetter(IEnumerable inputSequence)
		{
			this.inputSequence = inputSequence;
		}

		public override IEnumerator Invoke(Unit unitVar)
		{
			return inputSequence.GetEnumerator();
		}
	}

	/// <summary>
	/// Advances the enumerator. A result of false means the end was reached and Current must not be
	/// read.
	/// </summary>
	[Serializable]
	[CompilerGenerated]
	internal sealed class MoveNextFunc3 : FSharpFunc<IEnumerator, bool>
	{
		internal static readonly MoveNextFunc3 Instance;

		[DebuggerNonUserCode]
		internal MoveNextFunc3()
		{
		}

		public override bool Invoke(IEnumerator enumerator)
		{
			return enumerator.MoveNext();
		}

		[DebuggerNonUserCode]
		[CompilerGenerated]
		static MoveNextFunc3()
		{
			Instance = new MoveNextFunc3();
		}
	}

	/// <summary>
	/// Returns the current item as object. It is valid only after MoveNext has returned true.
	/// </summary>
	[Serializable]
	[CompilerGenerated]
	internal sealed class CurrentFunc3 : FSharpFunc<IEnumerator, object>
	{
		internal static readonly CurrentFunc3 Instance;

		[DebuggerNonUserCode]
		internal CurrentFunc3()
		{
		}

		public override object Invoke(IEnumerator enumerator)
		{
			return enumerator.Current;
		}

		[DebuggerNonUserCode]
		[CompilerGenerated]
		static CurrentFunc3()
		{
			Instance = new CurrentFunc3();
		}
	}

	/// <summary>
	/// Another unit-success activation, identical in behavior to SucceedWithUnit2.
	/// </summary>
	[Serializable]
	[CompilerGenerated]
	internal sealed class SucceedWithUnitThird : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		internal static readonly SucceedWithUnitThird Instance;

		[DebuggerNonUserCode]
		internal SucceedWithUnitThird()
		{
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncActivation<Unit>.Success(ctxt, (Unit)null);
		}

		[DebuggerNonUserCode]
		[CompilerGenerated]
		static SucceedWithUnitThird()
		{
			Instance = new SucceedWithUnitThird();
		}
	}

	/// <summary>
	/// Same as SequenceEnumeratorGetter, over its own captured sequence.
	/// </summary>
	[Serializable]
	[CompilerGenerated]
	internal sealed class SequenceEnumeratorGetterTwo : FSharpFunc<Unit, IEnumerator>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public IEnumerable inputSequence;

		[DebuggerNonUserCode]
		internal SequenceEnumeratorGetterTwo(IEnumerable inputSequence)
		{
			this.inputSequence = inputSequence;
		}

		public override IEnumerator Invoke(Unit unitVar)
		{
			return inputSequence.GetEnumerator();
		}
	}

	/// <summary>
	/// Same as MoveNextFunc3: true while items remain.
	/// </summary>
	[Serializable]
	[CompilerGenerated]
	internal sealed class MoveNextFuncTwo : FSharpFunc<IEnumerator, bool>
	{
		internal static readonly MoveNextFuncTwo Instance;

		[DebuggerNonUserCode]
		internal MoveNextFuncTwo()
		{
		}

		public override bool Invoke(IEnumerator enumerator)
		{
			return enumerator.MoveNext();
		}

		[DebuggerNonUserCode]
		[CompilerGenerated]
		static MoveNextFuncTwo()
		{
			Instance = new MoveNextFuncTwo();
		}
	}

	/// <summary>
	/// Same as CurrentFunc3: the item under the enumerator, as object.
	/// </summary>
	[Serializable]
	[CompilerGenerated]
	internal sealed class CurrentFuncTwo : FSharpFunc<IEnumerator, object>
	{
		internal static readonly CurrentFuncTwo Instance;

		[DebuggerNonUserCode]
		internal CurrentFuncTwo()
		{
		}

		public override object Invoke(IEnumerator enumerator)
		{
			return enumerator.Current;
		}

		[DebuggerNonUserCode]
		[CompilerGenerated]
		static CurrentFuncTwo()
		{
			Instance = new CurrentFuncTwo();
		}
	}

	/// <summary>
	/// Same as SequenceEnumeratorGetter. Each call starts a new enumeration from the beginning of
	/// the sequence.
	/// </summary>
	[Serializable]
	[CompilerGenerated]
	internal sealed class SequenceEnumeratorGetterThree : FSharpFunc<Unit, IEnumerator>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public IEnumerable inputSequence;

		[DebuggerNonUserCode]
		internal SequenceEnumeratorGetterThree(IEnumerable inputSequence)
		{
			this.inputSequence = inputSequence;
		}

		public override IEnumerator Invoke(Unit unitVar)
		{
			return inputSequence.GetEnumerator();
		}
	}
}
