/*
 * Builds the asynchronous workflow that fills in a tabble control's label and wires
 * bookmark-window events. TabbleLabelAsync chooses the display text, a brush or short text badge,
 * and a contrasting foreground. It then draws them and ends with an AllowDropStep computation,
 * whose bool becomes the workflow's result. LayoutThenLabelAsync awaits Tabbles_decl.disp(), then
 * runs SingleColumnLayoutAsync, which may switch the control's column layout before delaying
 * TabbleLabelAsync; ConstantAsync and the Bind wrappers sequence these steps. The other classes
 * adapt curried F# callbacks into WPF SizeChanged and GotKeyboardFocus delegates, add or remove
 * them, and either record the window size into a shared global or call SelectAllIfNameNotBlank.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using static Tabbles_decl;

public static partial class mainRec
{
	internal sealed partial class TabbleLabelAsync : FSharpFunc<Unit, FSharpAsync<bool>>
	{
		/// <summary>
		/// Runs in four phases in a fixed order: folder text, brush choice, text badge, then
		/// drawing followed by the final step. The later phases read the values computed by the
		/// earlier ones, so reordering them breaks the captured arguments passed to the draw and
		/// finish closures.
		/// </summary>
		public override FSharpAsync<bool> Invoke(Unit unitVar)
		{
			// Read once up front so the final AllowDropStep receives the value as it was when the
			// workflow started.
			bool isUnwatchedDir = InitData.uiuIsUnwatchedDir;
			string folderText;
			logicalTabbleWithInitData d = new logicalTabbleWithInitData(PhysicalTabble, InitData);
			if (CanvasTarget.Tag != 1)
			{
				// For every canvas tag except 1, the readable name of the tabble is used.
				folderText = Misc.stringOfTabbleWithInitData2(Misc.whatNameForFolderTabble.WhatNameForFolderTabble_readableName, d);
			}
			else
			{
				phTabble workspaceTabble = uid.udWorkspaceTabble;
				// On canvas tag 1, the workspace tabble shows the localized resource string
				// instead of a path. Any other tabble shows its file name with the trailing slash
				// removed by Misc.removeTrailingSlash.
				folderText = (PhysicalTabble.Equals(workspaceTabble, LanguagePrimitives.GenericEqualityComparer) ? sd(Resource1.youHaventOpenedAnyTag) : Misc.removeTrailingSlash(Misc.stringOfTabbleWithInitData2(Misc.whatNameForFolderTabble.WhatNameForFolderTabble_fileName, d)));
			}
			mainSplit1.drawingbrush_type brushType;
			// A tabble is either a where-case or a set-case; the else branch casts directly to the
			// set case, so any third case would throw an InvalidCastException here.
			if (PhysicalTabble is phTabble.PhysicalWhereCase ptw)
			{
				switch (ptw.Item.Tag)
				{
				case physicalTabbleWhere.Tags.PtwTaggableNameContains:
					brushType = fail2<mainSplit1.drawingbrush_type>("éLaàa.do,");
					break;
				case 5:
					// Where-tag 5 and set-tag 3 (below) both get the shared grey logo brush from
					// Globals.
					brushType = mainSplit1.drawingbrush_type.NewDbr_imagebrush(Globals.gImageBrushTabblesLogoGrey);
					break;
				default:
					brushType = mainSplit1.drawingbrush_type.Dbr_none;
					break;
				}
			}
			else
			{
				phTabble.PhysicalSetCase pts = (phTabble.PhysicalSetCase)PhysicalTabble;
				switch (pts.Item.Tag)
				{
				case physicalTabbleSet.Tags.PtsTag:
				{
					phTag tag = ((physicalTabbleSet.PtsTag)pts.Item).Item;
					// Tag tabbles delegate brush selection to TagDrawingBrush, which may return
					// any drawingbrush_type case, including Dbr_none.
					brushType = mainRec.TagDrawingBrush(CanvasTarget, uid, tag, null);
					break;
				}
				case physicalTabbleSet.Tags.PtsFolder:
					brushType = mainSplit1.drawingbrush_type.Dbr_none;
					break;
				case 3:
					brushType = mainSplit1.drawingbrush_type.NewDbr_imagebrush(Globals.gImageBrushTabblesLogoGrey);
					break;
				default:
				{
					// Set cases not matched above get a new brush over the extra-large internet
					// icon. Freezing makes it read-only so WPF can share it without change
					// tracking.
					ImageBrush imageBrush = new ImageBrush(Globals.gIconInternetExtraLarge);
					imageBrush.Freeze();
					brushType = mainSplit1.drawingbrush_type.NewDbr_imagebrush(imageBrush);
					break;
				}
				}
			}
			Tuple<TileBrush, string> brushAndText;
			// Without a brush, the label may fall back to a short text badge instead; in this
			// branch the brush slot of the tuple is always null.
			if (brushType.IsDbr_none)
			{
				TileBrush tileBrush = null;
				string text;
				switch (CanvasTarget.Tag)
				{
				case 1:
				case 4:
				case 6:
					// Canvas tags 1, 4 and 6 never show a text badge.
					text = null;
					break;
				default:
				{
					// Only extension-based where-tabbles carry a file type; every other tabble
					// leaves fileType null and so uses the abbreviated folder text.
					physicalTabbleWhere where = (PhysicalTabble is phTabble.PhysicalWhereCase whereTabble) ? whereTabble.Item : null;
					logicalFileType fileType;
					if (where is physicalTabbleWhere.PtwExtensionIs extensionIs)
					{
						fileType = extensionIs.Item;
					}
					else if (where is physicalTabbleWhere.PtwExtensionIsNot extensionIsNot)
					{
						fileType = extensionIsNot.Item;
					}
					else
					{
						fileType = null;
					}
					if (fileType == null)
					{
						text = mainRec.AbbreviateNucleusText(folderText, null);
					}
					else if (fileType is logicalFileType.LftFile lftFile)
					{
						logicalExt ext = lftFile.Item;
						// Drops the first character of lfeExt and keeps at most four of the rest.
						// For example, ".markdown" becomes "markdown" and then "mark", while
						// ".png" gives "png". lfeExt must be non-empty, or Substring throws.
						string extText = ext.lfeExt.Substring(1, ext.lfeExt.Length - 1);
						text = ((extText.Length > 4) ? extText.Substring(0, 4) : extText);
					}
					else
					{
						// File types other than LftFile yield no badge text.
						text = null;
					}
					break;
				}
				}
				brushAndText = new Tuple<TileBrush, string>(tileBrush, text);
			}
			else if (brushType is mainSplit1.drawingbrush_type.Dbr_parsed parsed)
			{
				// Parsed and image brushes are used as they are, with no text.
				brushAndText = new Tuple<TileBrush, string>(parsed.item, null);
			}
			else if (brushType is mainSplit1.drawingbrush_type.Dbr_imagebrush imageBrushCase)
			{
				brushAndText = new Tuple<TileBrush, string>(imageBrushCase.item, null);
			}
			else
			{
				// Any remaining brush case is converted by BrushTupleOfDrawingBrush, which
				// supplies both the brush and the text.
				brushAndText = mainRec.BrushTupleOfDrawingBrush(brushType, null);
			}
			string labelText = brushAndText.Item2;
			TileBrush labelBrush = brushAndText.Item1;
			color textColor = InitData.uiuTextColor;
			// The foreground is a colour chosen by colors.bianco_o_nero_per_contrastare_con_4col
			// against the tabble's text colour at full alpha (255). It is frozen so the same brush
			// can be handed to the async draw steps.
			Color contrastColor = colors.bianco_o_nero_per_contrastare_con_4col(Tabbles_decl.windowsColorOfColor(textColor), 255);
			SolidColorBrush solidColorBrush = new SolidColorBrush(contrastColor);
			solidColorBrush.Freeze();
			SolidColorBrush foreground = solidColorBrush;
			FSharpAsync<Unit> drawStep;
			switch (CanvasTarget.Tag)
			{
			case 1:
			case 2:
			{
				// Canvas tags 1 and 2 first resolve a nucleus kind and string for the tabble. That
				// result is then bound into ApplyControlStateAfterDisposeAsync together with the
				// label values computed above.
				FSharpAsync<Tuple<nucleusKind, string>> nucleus = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Tuple<nucleusKind, string>>(new ResolveNucleusKindAsync(PhysicalTabble, uid));
				FSharpFunc<Tuple<nucleusKind, string>, FSharpAsync<Unit>> drawNucleus = new ApplyControlStateAfterDisposeAsync(Control, PhysicalTabble, labParent, CanvasTarget, selected, uid, labelText, labelBrush, textColor, foreground);
				drawStep = AsyncPrimitives.MakeAsync<Unit>(new BindNucleusKindAsync(nucleus, drawNucleus));
				break;
			}
			case 0:
			case 4:
			case what_canvas_to_put_tabble_into.Tags.Wctpti_file_panel:
			case 6:
			case what_canvas_to_put_tabble_into.Tags.WctTabblesMenu:
			{
				// The other listed canvases await disp() and then update the control directly,
				// with no nucleus lookup.
				FSharpAsync<Unit> dispatch = Tabbles_decl.disp();
				FSharpFunc<Unit, FSharpAsync<Unit>> drawLabel = new UpdateTabbleControlAsync(Control, PhysicalTabble, labParent, CanvasTarget, selected, labelText, labelBrush, textColor, foreground);
				drawStep = AsyncPrimitives.MakeAsync<Unit>(new BindUnitStep2(dispatch, drawLabel));
				break;
			}
			default:
				// Unknown canvas tags call fail2. If that returns, drawing becomes an empty step,
				// so the final step still runs.
				fail2<Unit>("2of9o3ik34r9riw.d_f,gkx");
				drawStep = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
				break;
			}
			// Delay keeps AllowDropStep from starting until drawStep has finished. ConstantAsync
			// ignores drawStep's unit result and hands back this computation, whose bool is the
			// workflow's result.
			FSharpAsync<bool> finish = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>(new AllowDropStep(Control, PhysicalTabble, CanvasTarget, uid, InitData, isUnwatchedDir, folderText));
			FSharpFunc<Unit, FSharpAsync<bool>> finishThunk = new ConstantAsync(finish);
			return AsyncPrimitives.MakeAsync<bool>(new BindBoolAsync2(drawStep, finishThunk));
		}
	}

	/// <summary>
	/// A continuation that ignores its unit argument and returns the same stored computation each
	/// time. It is used to run a prepared step after another one.
	/// </summary>
	[Serializable]
	internal sealed class ConstantAsync : FSharpFunc<Unit, FSharpAsync<bool>>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<bool> computation2;

		[DebuggerNonUserCode]
		internal ConstantAsync(FSharpAsync<bool> computation2)
		{
			this.computation2 = computation2;
		}

		public override FSharpAsync<bool> Invoke(Unit unitVar0)
		{
			return computation2;
		}
	}

	/// <summary>
	/// Runs computation1 and, when it completes, continues with part2 within the same async
	/// activation.
	/// </summary>
	[Serializable]
	internal sealed class BindBoolAsync2 : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation1;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<Unit, FSharpAsync<bool>> part2;

		[DebuggerNonUserCode]
		internal BindBoolAsync2(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<bool>> part2)
		{
			this.computation1 = computation1;
			this.part2 = part2;
		}

		public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
		{
			return AsyncPrimitives.Bind(ctxt, computation1, part2);
		}
	}

	/// <summary>
	/// Applies the file-view layout setting to the control, then runs TabbleLabelAsync.
	/// </summary>
	[Serializable]
	internal sealed class SingleColumnLayoutAsync : FSharpFunc<Unit, FSharpAsync<bool>>
	{
		public TabbleControl Control;

		public phTabble PhysicalTabble;

		public labParentsForMoving labParent;

		public what_canvas_to_put_tabble_into CanvasTarget;

		public bool selected;

		public userData uid;

		public initTabbleElementData InitData;

		[DebuggerNonUserCode]
		internal SingleColumnLayoutAsync(TabbleControl control, phTabble physicalTabble, labParentsForMoving labParent, what_canvas_to_put_tabble_into canvasTarget, bool selected, userData uid, initTabbleElementData initData)
		{
			this.Control = control;
			this.PhysicalTabble = physicalTabble;
			this.labParent = labParent;
			this.CanvasTarget = canvasTarget;
			this.selected = selected;
			this.uid = uid;
			this.InitData = initData;
		}

		public override FSharpAsync<bool> Invoke(Unit _arg237)
		{
			FSharpAsync<Unit> item;
			// Only canvas tag 2 follows the global view mode. Mode tag 2 turns single-column
			// layout off, tag 3 turns it on, and any other mode leaves the control's layout
			// unchanged.
			if (CanvasTarget.Tag == 2)
			{
				switch (Misc.gFileViewMode.Tag)
				{
				case 2:
					Control.tcSetSingleColumnLayout(false);
					break;
				case 3:
					Control.tcSetSingleColumnLayout(true);
					break;
				}
			}
			// The layout change above happens synchronously when Invoke runs, so the bound first
			// step is only an empty computation.
			item = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
			FSharpAsync<Unit> item2 = item;
			FSharpAsync<bool> item3 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>(new TabbleLabelAsync(Control, PhysicalTabble, labParent, CanvasTarget, selected, uid, InitData));
			FSharpFunc<Unit, FSharpAsync<bool>> item4 = new ConstantAsync(item3);
			return AsyncPrimitives.MakeAsync<bool>(new BindBoolAsync2(item2, item4));
		}
	}

	/// <summary>
	/// Same sequencing as BindBoolAsync2; LayoutThenLabelAsync uses it to run disp() before the
	/// layout step.
	/// </summary>
	[Serializable]
	internal sealed class BindDispAsync2 : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<Unit, FSharpAsync<bool>> binder;

		[DebuggerNonUserCode]
		internal BindDispAsync2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<bool>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
		{
			return AsyncPrimitives.Bind(ctxt, computation, binder);
		}
	}

	[Serializable]
	internal sealed class LayoutThenLabelAsync : FSharpFunc<Unit, FSharpAsync<bool>>
	{
		public TabbleControl Control;

		public phTabble PhysicalTabble;

		public labParentsForMoving labParent;

		public what_canvas_to_put_tabble_into CanvasTarget;

		public bool selected;

		public userData uid;

		public initTabbleElementData InitData;

		[DebuggerNonUserCode]
		internal LayoutThenLabelAsync(TabbleControl control, phTabble physicalTabble, labParentsForMoving labParent, what_canvas_to_put_tabble_into canvasTarget, bool selected, userData uid, initTabbleElementData initData)
		{
			this.Control = control;
			this.PhysicalTabble = physicalTabble;
			this.labParent = labParent;
			this.CanvasTarget = canvasTarget;
			this.selected = selected;
			this.uid = uid;
			this.InitData = initData;
		}

		/// <summary>
		/// Entry point of the chain: disp(), then SingleColumnLayoutAsync, then TabbleLabelAsync,
		/// then AllowDropStep.
		/// </summary>
		public override FSharpAsync<bool> Invoke(Unit unitVar)
		{
			FSharpAsync<Unit> item = Tabbles_decl.disp();
			FSharpFunc<Unit, FSharpAsync<bool>> item2 = new SingleColumnLayoutAsync(Control, PhysicalTabble, labParent, CanvasTarget, selected, uid, InitData);
			return AsyncPrimitives.MakeAsync<bool>(new BindDispAsync2(item, item2));
		}
	}

	/// <summary>
	/// Together with RemoveSizeChangedHandler, forms the add/remove pair for the window's
	/// SizeChanged event. Removal only detaches a delegate equal to the one that was added.
	/// </summary>
	[Serializable]
	internal sealed class AddSizeChangedHandler : FSharpFunc<SizeChangedEventHandler, Unit>
	{
		public TaggerLibCSharp.wnd_create_bookmark wnd;

		[DebuggerNonUserCode]
		internal AddSizeChangedHandler(TaggerLibCSharp.wnd_create_bookmark wnd)
		{
			this.wnd = wnd;
		}

		public override Unit Invoke(SizeChangedEventHandler eventDelegate)
		{
			wnd.SizeChanged += eventDelegate;
			// null is how the F# Unit value is returned.
			return null;
		}
	}

	[Serializable]
	internal sealed class RemoveSizeChangedHandler : FSharpFunc<SizeChangedEventHandler, Unit>
	{
		public TaggerLibCSharp.wnd_create_bookmark wnd;

		[DebuggerNonUserCode]
		internal RemoveSizeChangedHandler(TaggerLibCSharp.wnd_create_bookmark wnd)
		{
			this.wnd = wnd;
		}

		public override Unit Invoke(SizeChangedEventHandler eventDelegate)
		{
			wnd.SizeChanged -= eventDelegate;
			return null;
		}
	}

	/// <summary>
	/// Adapts a curried F# callback of sender then args into the two-argument shape the WPF
	/// delegate needs.
	/// </summary>
	[Serializable]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[SpecialName]
	[CompilationMapping(SourceConstructFlags.Closure)]
	internal sealed class SizeChangedForwarder
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<object, FSharpFunc<SizeChangedEventArgs, Unit>> callback;

		public SizeChangedForwarder(FSharpFunc<object, FSharpFunc<SizeChangedEventArgs, Unit>> callback)
		{
			this.callback = callback;
		}

		internal void Invoke(object delegateArg0, SizeChangedEventArgs delegateArg1)
		{
			// InvokeFast applies both arguments in one call instead of invoking the curried
			// function twice.
			FSharpFunc<object, SizeChangedEventArgs>.InvokeFast(callback, delegateArg0, delegateArg1);
		}
	}

	/// <summary>
	/// Stateless, so one shared Instance is enough.
	/// </summary>
	[Serializable]
	internal sealed class SizeChangedHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<SizeChangedEventArgs, Unit>>, SizeChangedEventHandler>
	{
		internal static readonly SizeChangedHandlerFactory Instance = new SizeChangedHandlerFactory();

		[DebuggerNonUserCode]
		internal SizeChangedHandlerFactory()
		{
		}

		/// <summary>
		/// Each call creates a new forwarder and delegate, so unsubscribing requires keeping the
		/// delegate returned here.
		/// </summary>
		public override SizeChangedEventHandler Invoke(FSharpFunc<object, FSharpFunc<SizeChangedEventArgs, Unit>> callback)
		{
			SizeChangedForwarder forwarder = new SizeChangedForwarder(callback);
			return forwarder.Invoke;
		}
	}

	/// <summary>
	/// Size-changed handler for the bookmark window.
	/// </summary>
	[Serializable]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[SpecialName]
	[CompilationMapping(SourceConstructFlags.Closure)]
	internal sealed class BookmarkSizeRecorder
	{
		public TaggerLibCSharp.wnd_create_bookmark wnd;

		public BookmarkSizeRecorder(TaggerLibCSharp.wnd_create_bookmark wnd)
		{
			this.wnd = wnd;
		}

		internal void Invoke(object s, SizeChangedEventArgs ea)
		{
			// Overwrites the shared global on each resize, so the last size reported wins;
			// ActualWidth and ActualHeight give the rendered size.
			mainSplit1.g_size_quick_add_bookmark = new System.Windows.Size(wnd.ActualWidth, wnd.ActualHeight);
		}
	}

	/// <summary>
	/// Add half of the add/remove pair for a TextBox's GotKeyboardFocus event.
	/// </summary>
	[Serializable]
	internal sealed class AddKeyboardFocusHandler : FSharpFunc<KeyboardFocusChangedEventHandler, Unit>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public TextBox eventTarget;

		[DebuggerNonUserCode]
		internal AddKeyboardFocusHandler(TextBox eventTarget)
		{
			this.eventTarget = eventTarget;
		}

		public override Unit Invoke(KeyboardFocusChangedEventHandler eventDelegate)
		{
			eventTarget.GotKeyboardFocus += eventDelegate;
			return null;
		}
	}

	/// <summary>
	/// Remove half; it must be given the same delegate instance that was added.
	/// </summary>
	[Serializable]
	internal sealed class RemoveKeyboardFocusHandler : FSharpFunc<KeyboardFocusChangedEventHandler, Unit>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public TextBox eventTarget;

		[DebuggerNonUserCode]
		internal RemoveKeyboardFocusHandler(TextBox eventTarget)
		{
			this.eventTarget = eventTarget;
		}

		public override Unit Invoke(KeyboardFocusChangedEventHandler eventDelegate)
		{
			eventTarget.GotKeyboardFocus -= eventDelegate;
			return null;
		}
	}

	/// <summary>
	/// Same adapter as SizeChangedForwarder, for keyboard-focus events.
	/// </summary>
	[Serializable]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[SpecialName]
	[CompilationMapping(SourceConstructFlags.Closure)]
	internal sealed class KeyboardFocusForwarder
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<object, FSharpFunc<KeyboardFocusChangedEventArgs, Unit>> callback;

		public KeyboardFocusForwarder(FSharpFunc<object, FSharpFunc<KeyboardFocusChangedEventArgs, Unit>> callback)
		{
			this.callback = callback;
		}

		internal void Invoke(object delegateArg0, KeyboardFocusChangedEventArgs delegateArg1)
		{
			FSharpFunc<object, KeyboardFocusChangedEventArgs>.InvokeFast(callback, delegateArg0, delegateArg1);
		}
	}

	/// <summary>
	/// Stateless factory with a shared Instance; each call wraps the callback in a new forwarder.
	/// </summary>
	[Serializable]
	internal sealed class KeyboardFocusHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<KeyboardFocusChangedEventArgs, Unit>>, KeyboardFocusChangedEventHandler>
	{
		internal static readonly KeyboardFocusHandlerFactory Instance = new KeyboardFocusHandlerFactory();

		[DebuggerNonUserCode]
		internal KeyboardFocusHandlerFactory()
		{
		}

		public override KeyboardFocusChangedEventHandler Invoke(FSharpFunc<object, FSharpFunc<KeyboardFocusChangedEventArgs, Unit>> callback)
		{
			KeyboardFocusForwarder forwarder = new KeyboardFocusForwarder(callback);
			return forwarder.Invoke;
		}
	}

	/// <summary>
	/// Focus handler that ignores its sender and arguments and acts on the stored window.
	/// </summary>
	[Serializable]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[SpecialName]
	[CompilationMapping(SourceConstructFlags.Closure)]
	internal sealed class KeyboardFocusBookmarkHandler
	{
		public TaggerLibCSharp.wnd_create_bookmark wnd;

		public KeyboardFocusBookmarkHandler(TaggerLibCSharp.wnd_create_bookmark wnd)
		{
			this.wnd = wnd;
		}

		internal void Invoke(object s, KeyboardFocusChangedEventArgs ea)
		{
			// Calls SelectAllIfNameNotBlank for the stored window each time focus arrives.
			mainRec.SelectAllIfNameNotBlank(wnd, null);
		}
	}
}
