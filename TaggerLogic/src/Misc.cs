/*
 * Static helpers for the file panel's WPF interface: registering Alt hotkeys, opacity, colour,
 * scale and scroll animations, choosing the "no files here" label text, converting F# options to
 * .NET nullables, and keeping a drag window on the primary screen. Colours, hotkey ids and the
 * smooth-scroll state are forwarded from AppGlobals2, so every caller shares one copy. The members
 * that return FSharpAsync only wrap a closure in Delay, so their work runs each time the async is
 * started, not when the method is called. The animation helpers start their animations at once,
 * and any completion handler is attached before BeginAnimation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Caching;
using App;
using TaggerLibCSharp;
using Color = System.Windows.Media.Color;
using Image = System.Windows.Controls.Image;
using Panel = System.Windows.Controls.Panel;
using Point = System.Windows.Point;
using TreeViewItem = System.Windows.Controls.TreeViewItem;
using unit = Microsoft.FSharp.Core.Unit;
using wnd_drag_explan = TaggerLibCSharp.wnd_drag_explan;
using static Tabbles_decl;

public static partial class Misc {
	public static FSharpAsync<bool> reset_filter_fp(wnd_file_panel fp) {
		// Delay defers the closure, so the filter is reset only when the returned async runs, and
		// again on every run.
		return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>(new ResetFilterClosure(fp));
	}

	[CompilationArgumentCounts(new[] { 1, 1 })]
	public static b op_PipeLeft<a, b>(FSharpFunc<a, b> c, a d) {
		// Applies c to d, the same as F#'s backward pipe.
		return c.Invoke(d);
	}

	public static string trasforma_pattern_togliendo_search(string pat) {
		// The match ignores case and surrounding spaces, so a box still showing the localized
		// search prompt counts as an empty pattern; any other input is returned untrimmed.
		if (pat.ToLowerInvariant().Trim().Equals(sd(Resource1.search_tabbles_2).ToLowerInvariant().Trim())) {
			return "";
		}

		return pat;
	}

	/// <summary>
	/// 786 is the Win32 WM_HOTKEY message id (0x0312).
	/// </summary>
	public static int WM_HOTKEY { [DebuggerNonUserCode] get => 786; }

	public static int gIdHotKeyTabblesAltC => AppGlobals2.gIdHotKeyTabblesAltC;

	public static int gIdHotKeyTabblesAltS => AppGlobals2.gIdHotKeyTabblesAltS;

	public static int gIdHotKeyTabblesAltH => AppGlobals2.gIdHotKeyTabblesAltH;

	public static bool myRegisterHotKeyAltC(IntPtr hwnd) {
		try {
			// The shared hotkey id lets the same key be unregistered or recognised in WM_HOTKEY
			// later.
			if (!RegisterHotKey(hwnd, gIdHotKeyTabblesAltC, (uint)System.Windows.Input.ModifierKeys.Alt, (uint)System.Windows.Forms.Keys.C)) {
				int lastError = Marshal.GetLastWin32Error();
				// 1409 is Win32's ERROR_HOTKEY_ALREADY_REGISTERED. Any other error raises
				// Win32Exception, which the catch below also turns into false, so a caller cannot
				// tell the failures apart.
				if (lastError == 1409) {
					return false;
				}
				else {
					throw new Win32Exception();
				}
			}

			return true;
		}
		catch (Exception) {
			return false;
		}
	}

	public static bool myRegisterHotKeyAltH(IntPtr hwnd) {
		try {
			// Same pattern as the Alt+C registration, with its own id and the H key.
			if (!RegisterHotKey(hwnd, gIdHotKeyTabblesAltH, (uint)System.Windows.Input.ModifierKeys.Alt, (uint)System.Windows.Forms.Keys.H)) {
				int lastError = Marshal.GetLastWin32Error();
				if (lastError == 1409) {
					return false;
				}
				else {
					throw new Win32Exception();
				}
			}

			return true;
		}
		catch (Exception) {
			return false;
		}
	}

	public static bool myRegisterHotKeyAltS(IntPtr hwnd) {
		try {
			// Same pattern as the Alt+C registration, with its own id and the S key.
			if (!RegisterHotKey(hwnd, gIdHotKeyTabblesAltS, (uint)System.Windows.Input.ModifierKeys.Alt, (uint)System.Windows.Forms.Keys.S)) {
				int lastError = Marshal.GetLastWin32Error();
				if (lastError == 1409) {
					return false;
				}
				else {
					throw new Win32Exception();
				}
			}

			return true;
		}
		catch (Exception) {
			return false;
		}
	}

	[CompilationArgumentCounts(new[] { 1, 1 })]
	public static void attivaODisattivaKitASecondaSeEInAtb(ucTabbleTree kit, FSharpList<ucTabbleTree> kits_in_atb) {
		// A kit that the predicate finds in the list is dimmed to half opacity, and any other kit
		// is restored to full opacity.
		if (ListModule.Exists(new KitInAtbPredicate(kit), kits_in_atb)) {
			kit.Opacity = 0.5;
		}
		else {
			kit.Opacity = 1.0;
		}
	}

	[CompilationArgumentCounts(new[] { 1, 1 })]
	public static void tviSetVisibilityOfTriangle(TreeViewItem tvi, bool visible) {
		System.Windows.Controls.Primitives.ToggleButton expander =
			(System.Windows.Controls.Primitives.ToggleButton)tvi.Template.FindName("Expander", tvi);
		// If the expander is missing, the method does nothing.
		if (!LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(expander,
			    (System.Windows.Controls.Primitives.ToggleButton)null)) {
			System.Windows.Controls.Primitives.ToggleButton button = expander;
			button.Visibility = !visible ? Visibility.Collapsed : Visibility.Visible;
			return;
		}
	}

	public static Color colorOfPleaseWaitTextInQuickDialog => AppGlobals2.colorOfPleaseWaitTextInQuickDialog;

	public static void showImageAndStartBlinking(Image img) {
		img.Visibility = Visibility.Visible;
		DoubleAnimation da = new DoubleAnimation();
		da.From = 0.0;
		da.To = 1.0;
		// AutoReverse makes each cycle 0 to 1 to 0, which is 0.8 s at 0.4 s per direction, and it
		// repeats until stopped.
		da.AutoReverse = true;
		da.RepeatBehavior = RepeatBehavior.Forever;
		da.Duration = new Duration(TimeSpan.FromSeconds(0.4));
		img.BeginAnimation(UIElement.OpacityProperty, da);
	}

	public static void stopBlinkingAndCollapseImage(Image img) {
		img.Visibility = Visibility.Collapsed;
		// Passing null removes the running animation, so opacity goes back to its base value the
		// next time the image is shown.
		img.BeginAnimation(UIElement.OpacityProperty, null);
	}

	public static Nullable<a> nullableOfOption<a>(FSharpOption<a> op) where a : struct {
		// F# represents None as null, so a null option gives an empty Nullable.
		if (op != null) {
				return new Nullable<a>(op.Value);
		}

		return default(Nullable<a>);
	}

	public static a nullableObjOfOption<a>(FSharpOption<a> op) where a : class {
		if (op != null) {
			return op.Value;
		}

		// For reference types, None maps to null.
		return default(a);
	}

	public static Color color_tabble_evidenziato => AppGlobals2.color_tabble_evidenziato;

	[CompilationArgumentCounts(new[] { 1, 1, 1, 1 })]
	public static void
		fai_lampeggiare_bordo(bordo_o_rett bor, double ripetizioni, flash_max_intensity flash_int, bool leave_selected) {
		ColorAnimation ca = new ColorAnimation();
		ca.From = Color.FromArgb((byte)0, (byte)0, (byte)0, (byte)0);
		// Tag 1 flashes to light grey, and any other tag flashes to orange. The flash starts from
		// fully transparent black.
		ca.To = (flash_int.Tag == 1 ? Color.FromRgb((byte)200, (byte)200, (byte)200) : Color.FromRgb((byte)255, (byte)183, (byte)20));
		ca.Duration = new Duration(TimeSpan.FromSeconds(0.4));
		ca.AutoReverse = true;
		// Each repetition lasts 0.8 s because of AutoReverse, so ripetizioni = 3 runs for 2.4 s.
		RepeatBehavior rb = new RepeatBehavior(ripetizioni);
		ca.RepeatBehavior = rb;
		// The cast to SolidColorBrush throws if the rectangle's Fill or the border's Background is
		// another kind of brush.
		SolidColorBrush brush = (bor is bordo_o_rett.Bor_rect ? (SolidColorBrush)((bordo_o_rett.Bor_rect)bor).item.Fill : (SolidColorBrush)((bordo_o_rett.Bor_border)bor).item.Background);
		Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<EventHandler, EventArgs>(
				new BorderBlinkAdd(ca), new BorderBlinkRemove(ca), BorderBlinkEventFactory.Instance)
			.AddHandler(new EventHandler(new BorderBlinkHandler(brush).Invoke));
		brush.BeginAnimation(SolidColorBrush.ColorProperty, ca);
		if (leave_selected) {
			// This sets the brush's base colour. While the animation clock drives ColorProperty,
			// the animated value takes precedence over it.
			brush.Color = color_tabble_evidenziato;
		}
	}

	[CompilationArgumentCounts(new[] { 1, 1 })]
	public static void fai_lampeggiare_tabble_ora(TabbleControl tc, double ripetiz) {
		Duration durata = new Duration(TimeSpan.FromSeconds(0.3));
		DoubleAnimation animation = new DoubleAnimation();
		animation.RepeatBehavior = new RepeatBehavior(ripetiz);
		animation.AutoReverse = true;
		// With no From, scaling starts at the current scale and grows to 1.7, so 1.0 goes to 1.7
		// and back in 0.6 s for each repetition.
		animation.To = 1.7;
		animation.Duration = durata;
		// The same animation on both axes keeps the nucleus in proportion.
		tc.tcNucleusRenderTransformScale.BeginAnimation(ScaleTransform.ScaleXProperty, animation);
		tc.tcNucleusRenderTransformScale.BeginAnimation(ScaleTransform.ScaleYProperty, animation);
	}

	[CompilationArgumentCounts(new[] { 1, 1 })]
	public static void fai_lampeggiare_nucleo_tabble(System.Windows.Shapes.Shape el, double ripetizioni) {
		ColorAnimation ca = new ColorAnimation();
		// Flashes from the current fill to white and back in 0.2 s each way, repeated ripetizioni
		// times.
		ca.To = Color.FromRgb((byte)255, (byte)255, (byte)255);
		ca.Duration = new Duration(TimeSpan.FromSeconds(0.2));
		ca.AutoReverse = true;
		RepeatBehavior rb = new RepeatBehavior(ripetizioni);
		ca.RepeatBehavior = rb;
		SolidColorBrush brush = (SolidColorBrush)el.Fill;
		Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<EventHandler, EventArgs>(
				new TabbleBlinkAdd(ca), new TabbleBlinkRemove(ca), TabbleBlinkEventFactory.Instance)
			.AddHandler(new EventHandler(new TabbleBlinkHandler(brush).Invoke));
		brush.BeginAnimation(SolidColorBrush.ColorProperty, ca);
	}

	public static Panel getActivePanel(wnd_file_panel fp) {
		// View mode tags 0, 1 and 3 use wpFiles. Tag 2, and any other tag, uses spFiles.
		switch (gFileViewMode.Tag) {
			case 0:
			case 1:
			case 3:
				return fp.wpFiles;
			case 2:
				return fp.spFiles;
		}

		return fp.spFiles;
	}

	internal static string noFilesHereMessage(bool utenteHaCreatoAlmenoUnTag, wnd_file_panel fp, string file_filter_untrimmed,
		bool stoVedendoIlWorkspace, unit unitVar) {
		FSharpList<activeTabbleAndData> ats = fp.ats;
		// An empty F# list has a null tail, so this branch means there are no active tabbles.
		if (ats.TailOrNull == null) {
			return fail2<string>("38fss");
		}
		else {
			FSharpList<activeTabbleAndData> nonEmpty = ats;
			// A null tail of the tail means the list holds exactly one active tabble.
			if (nonEmpty.TailOrNull.TailOrNull == null) {
				activeTabbleAndData single = nonEmpty.HeadOrDefault;
				// A non-blank filter means the filter hid the files, and that message takes
				// priority over the tab kind.
				if (!file_filter_untrimmed.Trim().Equals("")) {
					return sd(Resource1.String20);
				}
				else {
					phTabble tabble = single.atdAt.CurrentTab;
					if (tabble is phTabble.PhysicalWhereCase) {
						return fail2<string>("c9c8d9 a");
					}
					else {
						phTabble.PhysicalSetCase pts = (phTabble.PhysicalSetCase)tabble;
						// Set-case tags 0, 2 and 3 have their own messages. Any other tag falls
						// through to String22 below.
						switch (pts.Item.Tag) {
							case 0: {
								// Only tag 0 depends on the workspace view and on whether the user
								// has created a tag yet.
								if (stoVedendoIlWorkspace) {
									return sd(Resource1.welcomeToTabbles) + " " + (utenteHaCreatoAlmenoUnTag
										? sd(Resource1.toGetStartedClickATagToTheLeft)
										: sd(Resource1.createTagToGetStarted));
								}
								else {
									return sd(Resource1.emptyDragFilesHere);
								}
							}

							case 3:
								return sd(Resource1.String24_2);
							case 2:
								return sd(Resource1.String25);
						}
					}

					return sd(Resource1.String22);
				}
			}
			else {
				// With several active tabbles, a blank filter and a non-blank filter each get a
				// generic message.
				return (file_filter_untrimmed.Trim().Equals("")) ? sd(Resource1.String26_2z_2) : sd(Resource1.String20);
			}
		}
	}

	[CompilationArgumentCounts(new[] { 1, 1, 1, 1, 1 })]
	public static void
		updateNoFilesHereText<a>(bool utenteHaCreatoAlmenoUnTag, wnd_file_panel fp,
			FSharpOption<FSharpList<a>> filesCheStoPerMettereNelFilePanel, string file_filter_untrimmed,
			userData uid) {
		bool noFilesInQueue =
			(filesCheStoPerMettereNelFilePanel != null ? filesCheStoPerMettereNelFilePanel.Value.TailOrNull == null : getActivePanel(fp).Children.Count == 0);
		bool stoVedendoIlWorkspace =
			fp.ats.TailOrNull != null && fp.ats.TailOrNull.TailOrNull == null
			&& uid.udWorkspaceTabble.Equals(fp.ats.HeadOrDefault.atdAt.CurrentTab, LanguagePrimitives.GenericEqualityComparer);
		// In the workspace, the label is shown even when files are present.
		fp.lbl_no_files_here.Visibility = ((stoVedendoIlWorkspace || noFilesInQueue)
			? Visibility.Visible
			: Visibility.Collapsed);
		fp.lbl_no_files_here.Text = ((stoVedendoIlWorkspace || noFilesInQueue)
			? (ListModule.ForAll(AllTabblesPredicate.Instance, fp.ats)
				? sd(Resource1.String22)
				: noFilesHereMessage(utenteHaCreatoAlmenoUnTag, fp, file_filter_untrimmed, stoVedendoIlWorkspace, null))
			: "");
	}

	public static smooth_scroll_state g_smooth_scroll_state {
		get => AppGlobals2.g_smooth_scroll_state;
		set => AppGlobals2.g_smooth_scroll_state = value;
	}

	[CompilationArgumentCounts(new[] { 1, 1, 1, 1 })]
	public static void scrollUpOrDownWheel(ScrollViewer sv, ScrollViewerOffsetMediator mediator, bool down, double dy) {
		DoubleAnimation animazione = new DoubleAnimation();
		// The target is not clamped here. With an offset of 100, dy 48 and down, the target is
		// 148, and scrolling up from 20 by 48 gives -28.
		double newy = (down ? sv.VerticalOffset + dy : sv.VerticalOffset - dy);
		animazione.To = newy;
		animazione.From = sv.VerticalOffset;
		animazione.Duration = new Duration(TimeSpan.FromSeconds(0.15));
		Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<EventHandler, EventArgs>(
				new WheelScrollVerticalAdd(animazione), new WheelScrollVerticalRemove(animazione), WheelScrollVerticalFactory.Instance)
			.AddHandler(new EventHandler(new WheelScrollVerticalHandler(sv, mediator, newy).Invoke));
		// The animation runs on the mediator's property, and the handler is given sv, the mediator
		// and the target offset.
		mediator.BeginAnimation(ScrollViewerOffsetMediator.VerticalOffsetProperty, animazione);
	}

	[CompilationArgumentCounts(new[] { 1, 1, 1, 1 })]
	public static void
		scrollLeftOrRightWheel(ScrollViewer sv, ScrollViewerOffsetMediator mediator, bool right, double dy) {
		DoubleAnimation animazione = new DoubleAnimation();
		// Same as the vertical case: with a horizontal offset of 100, dy 48 and right, the target
		// is 148.
		double newx = (right ? sv.HorizontalOffset + dy : sv.HorizontalOffset - dy);
		animazione.To = newx;
		animazione.From = sv.HorizontalOffset;
		animazione.Duration = new Duration(TimeSpan.FromSeconds(0.15));
		Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<EventHandler, EventArgs>(
				new WheelScrollHorizontalAdd(animazione), new WheelScrollHorizontalRemove(animazione), WheelScrollHorizontalFactory.Instance)
			.AddHandler(new EventHandler(new WheelScrollHorizontalHandler(sv, mediator, newx).Invoke));
		mediator.BeginAnimation(ScrollViewerOffsetMediator.HorizontalOffsetProperty, animazione);
	}

	[CompilationArgumentCounts(new[] { 1, 1 })]
	public static Point drag_explan_adjust_pos(Point pos, wnd_drag_explan wnd) {
		double right = pos.X + wnd.ActualWidth;
		double bottom = pos.Y + wnd.ActualHeight;
		// Only the primary screen is checked. With a width of 1920, a window width of 300 and X
		// 1800, the right edge is 2100, so X becomes 1620.
		double x = (right > SystemParameters.PrimaryScreenWidth
			? SystemParameters.PrimaryScreenWidth - wnd.ActualWidth
			: pos.X);
		// An overflowing window is moved above the pointer instead. With a screen height of 1080,
		// a window height of 200 and Y 1000, Y becomes 1000 - 80 - 200 = 720.
		double y = (bottom > SystemParameters.PrimaryScreenHeight
			? pos.Y - 80.0 - wnd.ActualHeight
			: pos.Y);
		return new Point(x, y);
	}

	internal static FSharpAsync<FSharpList<DirectoryInfo>> emptyListOnPathTooLong(Exception ex) {
		// Only PathTooLongException is swallowed; it becomes an async that yields an empty
		// directory list.
		if (ex is PathTooLongException) {
			FSharpList<DirectoryInfo> empty = FSharpList<DirectoryInfo>.Empty;
			return AsyncPrimitives.MakeAsync<FSharpList<DirectoryInfo>>(new EmptyDirectoryListAsync(empty));
		}
		else {
			// Rethrowing through ExceptionDispatchInfo keeps the original stack trace. The null
			// return below is never reached.
			ExceptionDispatchInfo.Capture(ex).Throw();
			return null;
		}
	}

	[CompilationArgumentCounts(new[] { 1, 1, 1, 1, 1 })]
	public static FSharpAsync<unit> iterFilesInDirRecursively(FSharpList<DirectoryInfo> frontiera,
		FSharpFunc<string, FSharpAsync<unit>> funForEachDir, FSharpFunc<string, FSharpAsync<unit>> fun_for_each_file,
		FSharpFunc<unit, bool> exitNormally, FSharpFunc<unit, FSharpAsync<bool>> mustAbort) {
		// The frontier, both callbacks, exitNormally and mustAbort are captured unchanged by the
		// closure, which runs only when the async is started.
		return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<unit>(new RecursiveDirIterator(frontiera, funForEachDir, fun_for_each_file,
			exitNormally, mustAbort));
	}

	public static FSharpAsync<FSharpList<i_file_item>> allIfisInFp(wnd_file_panel fp) {
		// Defers collecting the panel's file items until the async runs.
		return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpList<i_file_item>>(new AllIfisProvider(fp));
	}

	[CompilationArgumentCounts(new[] { 1, 1 })]
	public static FSharpAsync<unit> setta_stato_selected_di_tutti_i_ct_item(IEnumerable<ctInDbFormat> selected_cts,
		wnd_file_panel fp) {
		// Captures selected_cts as a sequence without copying it, so the sequence is enumerated
		// when the async runs, not now.
		return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<unit>(new SetSelectedStateAsync(selected_cts, fp));
	}
}
