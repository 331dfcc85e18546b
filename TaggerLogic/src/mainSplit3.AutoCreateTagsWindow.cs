/*
 * Runs the dialog that turns selected folders into tags. A click handler starts an async chain
 * that builds a wndAutoCreateTags owned by the file panel, fills its colour combo, hooks up its
 * parent, cancel, OK and manage-colours controls, and then shows it modally. The parent picker and
 * the OK handler share one FSharpRef list of parent tags, made fresh for each dialog: the picker
 * writes it and OK reads it. OK reads the chosen colour, closes the dialog, keeps only directory
 * entries, and queues a task that appears in the task window and is enqueued inside critSec. The
 * small FSharpFunc classes are bind steps, event add/remove functions and delegate adapters that
 * join these async chains to WPF events.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Reflection;
using TaggerLibCSharp;
using static Tabbles_decl;
using Control = System.Windows.Controls.Control;
using MessageBox = System.Windows.MessageBox;
using RuntimeHelpers = Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers;


public static partial class mainSplit3

{
  internal sealed partial class OkClickHandler
  {
    /// <summary>
    /// The items the dialog was opened for. Only the directory file entries among them become tags,
    /// and they are filtered when OK runs.
    /// </summary>
    public FSharpList<ctInDbFormat> TagDefinitions;
    public userData uid;
    public wndAutoCreateTags winCreate;
    /// <summary>
    /// The same ref cell that the parent picker writes. It is read when OK runs, so it holds the
    /// last confirmed pick, or the empty list if nothing was picked.
    /// </summary>
    public FSharpRef<FSharpList<phTag>> padriScelti;

    public OkClickHandler(FSharpList<ctInDbFormat> cts, userData uid, wndAutoCreateTags winCreate, FSharpRef<FSharpList<phTag>> padriScelti)
    {
      this.TagDefinitions = cts;
      this.uid = uid;
      this.winCreate = winCreate;
      this.padriScelti = padriScelti;
    }

    internal void Invoke(object s, RoutedEventArgs ea)
    {
      // Delay defers building the work until the async starts. The crash wrapper reports
      // exceptions other than cancellation. StartImmediate begins running on the calling thread,
      // which is the UI thread for a click, so the window's controls are touched from their own
      // thread.
      FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new mainSplit3.CreateFolderTagsAsync(TagDefinitions, uid, winCreate, padriScelti));
      FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), (FSharpOption<System.Threading.CancellationToken>)null);
    }
  }

  /// <summary>
  /// Add function for a TextBlock's MouseLeftButtonDown event. CreateEvent uses it to subscribe a
  /// delegate, and it returns unit as null.
  /// </summary>
  [Serializable]
  internal sealed class AddMouseLeftButtonDownHandler : FSharpFunc<MouseButtonEventHandler, Unit>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public TextBlock eventTarget;

    [DebuggerNonUserCode]
    internal AddMouseLeftButtonDownHandler(TextBlock eventTarget) => this.eventTarget = eventTarget;

    public override Unit Invoke(MouseButtonEventHandler eventDelegate)
    {
      eventTarget.MouseLeftButtonDown += eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Counterpart of AddMouseLeftButtonDownHandler: it unsubscribes the delegate from the same
  /// TextBlock.
  /// </summary>
  [Serializable]
  internal sealed class RemoveMouseLeftButtonDownHandler : FSharpFunc<MouseButtonEventHandler, Unit>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public TextBlock eventTarget;

    [DebuggerNonUserCode]
    internal RemoveMouseLeftButtonDownHandler(TextBlock eventTarget) => this.eventTarget = eventTarget;

    public override Unit Invoke(MouseButtonEventHandler eventDelegate)
    {
      eventTarget.MouseLeftButtonDown -= eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Lets a curried F# handler, taking the sender and then the event args, be bound as a
  /// MouseButtonEventHandler. InvokeFast passes both arguments in one call instead of applying them
  /// one at a time.
  /// </summary>
  [SpecialName]
  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  internal sealed class MouseButtonHandlerAdapter
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback;

    public MouseButtonHandlerAdapter(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback) => this.callback = callback;

    internal void Invoke(object delegateArg0, MouseButtonEventArgs delegateArg1)
    {
      FSharpFunc<object, MouseButtonEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
    }
  }

  /// <summary>
  /// Single shared instance that turns an F# handler function into a MouseButtonEventHandler
  /// through the adapter. It is the delegate factory given to CreateEvent for the manage-colours
  /// label.
  /// </summary>
  [Serializable]
  internal sealed class MouseButtonHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
  {
    [DebuggerNonUserCode]
    internal MouseButtonHandlerFactory()
    {
    }

    public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
    {
      return new MouseButtonEventHandler(new mainSplit3.MouseButtonHandlerAdapter(callback).Invoke);
    }

    internal static readonly mainSplit3.MouseButtonHandlerFactory Instance = new mainSplit3.MouseButtonHandlerFactory();
  }

  /// <summary>
  /// Final step of an async chain: it completes the activation successfully with unit.
  /// </summary>
  [Serializable]
  internal sealed class AsyncSuccessReturn : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerNonUserCode]
    internal AsyncSuccessReturn()
    {
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncActivation<Unit>.Success(ctxt, (Unit)null);

    internal static readonly mainSplit3.AsyncSuccessReturn Instance = new mainSplit3.AsyncSuccessReturn();
  }

  /// <summary>
  /// Continuation that ignores its unit input and returns an async that succeeds at once. It ends
  /// the manage-colours chain after the combo rebuild.
  /// </summary>
  [Serializable]
  internal sealed class AsyncUnitCompletion : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal AsyncUnitCompletion()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      return AsyncPrimitives.MakeAsync<Unit>(mainSplit3.AsyncSuccessReturn.Instance);
    }

    internal static readonly mainSplit3.AsyncUnitCompletion Instance = new mainSplit3.AsyncUnitCompletion();
  }

  /// <summary>
  /// Bind step: inside the given activation context, it runs computation and then hands its unit
  /// result to binder.
  /// </summary>
  [Serializable]
  internal sealed class AsyncBindStep2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal AsyncBindStep2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
    }
  }

  /// <summary>
  /// Continuation after the colour management window. It rebuilds the dialog's colour combo so that
  /// colours changed in that window appear in the list, then completes.
  /// </summary>
  [Serializable]
  internal sealed class RebuildColorCombosAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public wndAutoCreateTags winCreate;

    [DebuggerNonUserCode]
    internal RebuildColorCombosAsync(wndAutoCreateTags winCreate) => this.winCreate = winCreate;

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      FSharpAsync<Unit> computation = mainSplit2b.rebuild_color_combos(winCreate.cmb_normal_category);
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = mainSplit3.AsyncUnitCompletion.Instance;
      return AsyncPrimitives.MakeAsync<Unit>(
        new mainSplit3.AsyncBindStep2(computation, binder));
    }
  }

  /// <summary>
  /// Same bind shape as AsyncBindStep2. Here it makes the colour window finish before the combo is
  /// rebuilt.
  /// </summary>
  [Serializable]
  internal sealed class AsyncBindThen : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal AsyncBindThen(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
    }
  }

  /// <summary>
  /// Body of the manage-colours click: show_manage_color_window runs for this dialog and user, and
  /// RebuildColorCombosAsync starts only after that async completes.
  /// </summary>
  [Serializable]
  internal sealed class ShowManageColorWindowAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public userData uid;

    public wndAutoCreateTags winCreate;

    [DebuggerNonUserCode]
    internal ShowManageColorWindowAsync(userData uid, wndAutoCreateTags winCreate)
    {
      this.uid = uid;
      this.winCreate = winCreate;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      FSharpAsync<Unit> computation = mainSplit2.show_manage_color_window(winCreate, uid);
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = new mainSplit3.RebuildColorCombosAsync(winCreate);
      return AsyncPrimitives.MakeAsync<Unit>(
        new mainSplit3.AsyncBindThen(computation, binder));
    }
  }

  /// <summary>
  /// Target of MouseLeftButtonDown on the manage-colours label. Each press starts its own async
  /// chain.
  /// </summary>
  [SpecialName]
  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  internal sealed class ManageColorsClickHandler
  {
    public userData uid;

    public wndAutoCreateTags winCreate;

    public ManageColorsClickHandler(userData uid, wndAutoCreateTags winCreate)
    {
      this.uid = uid;
      this.winCreate = winCreate;
    }

    internal void Invoke(object s, MouseButtonEventArgs ea)
    {
      FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new mainSplit3.ShowManageColorWindowAsync(uid, winCreate));
      // Runs on the UI thread through StartImmediate, and any exception other than cancellation
      // goes through the crash wrapper.
      FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), (FSharpOption<System.Threading.CancellationToken>)null);
    }
  }

  /// <summary>
  /// Continuation that runs once the colour combo has been filled. It wires the dialog's controls
  /// and then shows the dialog.
  /// </summary>
  [Serializable]
  internal sealed class ManageTagsDialogAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public FSharpList<ctInDbFormat> TagDefinitions;

    public userData uid;

    public wndAutoCreateTags winCreate;

    [DebuggerNonUserCode]
    internal ManageTagsDialogAsync(FSharpList<ctInDbFormat> cts, userData uid, wndAutoCreateTags winCreate)
    {
      this.TagDefinitions = cts;
      this.uid = uid;
      this.winCreate = winCreate;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // One ref cell per dialog, starting empty, captured by both the parent picker and the OK
      // handler. A new dialog therefore starts with no parents.
      FSharpRef<FSharpList<phTag>> padriScelti = new FSharpRef<FSharpList<phTag>>(FSharpList<phTag>.Empty);
      Button wc = winCreate.btnParentTag;
      // CreateEvent builds an F# event from an add function, a remove function and a delegate
      // factory. AddHandler then subscribes the handler to the button's Click.
      RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(
        new mainSplit3.ButtonClickAttacher(wc),
        new mainSplit3.ButtonClickDetacher(wc),
        mainSplit3.ButtonClickHandlerFactory.Instance
      ).AddHandler(new RoutedEventHandler(new mainSplit3.ChooseParentTagsClickHandler(uid, winCreate, padriScelti).Invoke));
      // Cancel only closes the window. Nothing is created or queued.
      wc = winCreate.btnCancel;
      RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(
        new mainSplit3.ButtonClickAttacher(wc),
        new mainSplit3.ButtonClickDetacher(wc),
        mainSplit3.ButtonClickHandlerFactory.Instance
      ).AddHandler(new RoutedEventHandler(new mainSplit3.CloseAutoCreateWindowHandler(winCreate).Invoke));
      // The OK handler gets the same parent cell as the picker, plus the items and the user.
      wc = winCreate.btnOk;
      RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(
        new mainSplit3.ButtonClickAttacher(wc),
        new mainSplit3.ButtonClickDetacher(wc),
        mainSplit3.ButtonClickHandlerFactory.Instance
      ).AddHandler(new RoutedEventHandler(new mainSplit3.OkClickHandler(TagDefinitions, uid, winCreate, padriScelti).Invoke));
      // The manage-colours control is a TextBlock, so it listens to MouseLeftButtonDown rather
      // than Click.
      TextBlock tb = winCreate.lbl_manage_colors_normal;
      RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>(
        new mainSplit3.AddMouseLeftButtonDownHandler(tb),
        new mainSplit3.RemoveMouseLeftButtonDownHandler(tb),
        mainSplit3.MouseButtonHandlerFactory.Instance
      ).AddHandler(new MouseButtonEventHandler(new mainSplit3.ManageColorsClickHandler(uid, winCreate).Invoke));
      // ShowDialog blocks until the window closes, whether through Cancel, OK or the window frame.
      // Its result is not used, and Zero then completes the async.
      bool? dialogResult = winCreate.ShowDialog();
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Bind step for opening the dialog: the colour combo is filled first, then ManageTagsDialogAsync
  /// runs.
  /// </summary>
  [Serializable]
  internal sealed class AsyncBindSequence : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal AsyncBindSequence(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
    }
  }

  /// <summary>
  /// Creates one dialog for the given items, owned by the file panel.
  /// </summary>
  [Serializable]
  internal sealed class CreateAutoTagsWindowAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public FSharpList<ctInDbFormat> TagDefinitions;
    public wnd_file_panel FilePanel;
    public userData uid;

    [DebuggerNonUserCode]
    internal CreateAutoTagsWindowAsync(FSharpList<ctInDbFormat> cts, wnd_file_panel fp, userData uid)
    {
      this.TagDefinitions = cts;
      this.FilePanel = fp;
      this.uid = uid;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      wndAutoCreateTags winCreate = new wndAutoCreateTags();
      // The file panel becomes the owner before the window is shown, so the modal dialog is tied
      // to that window.
      Misc.setOwnerSafe(winCreate, FilePanel);
      // The binder runs only after this rebuild completes, so the combo is populated before the
      // controls are wired and the dialog appears.
      FSharpAsync<Unit> computation = mainSplit2b.rebuild_color_combos(winCreate.cmb_normal_category);
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = new mainSplit3.ManageTagsDialogAsync(TagDefinitions, uid, winCreate);
      return AsyncPrimitives.MakeAsync<Unit>(
        new mainSplit3.AsyncBindSequence(computation, binder));
    }
  }

  /// <summary>
  /// Entry point: a click handler that opens the folder-to-tag dialog for the given items, file
  /// panel and user.
  /// </summary>
  [SpecialName]
  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  internal sealed class AutoCreateTagsClickHandler
  {
    public FSharpList<ctInDbFormat> TagDefinitions;
    public wnd_file_panel FilePanel;
    public userData uid;

    public AutoCreateTagsClickHandler(FSharpList<ctInDbFormat> cts, wnd_file_panel fp, userData uid)
    {
      this.TagDefinitions = cts;
      this.FilePanel = fp;
      this.uid = uid;
    }
    internal void Invoke(object s, RoutedEventArgs ea)
    {
      // Every click builds a new window and therefore a new parent cell.
      FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new mainSplit3.CreateAutoTagsWindowAsync(TagDefinitions, FilePanel, uid));
      FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), (FSharpOption<System.Threading.CancellationToken>)null);
    }
  }

  /// <summary>
  /// Add function for a MenuItem's SubmenuOpened event, in the form CreateEvent expects.
  /// </summary>
  [Serializable]
  internal sealed class AddSubmenuOpenedHandler : FSharpFunc<RoutedEventHandler, Unit>
  {
    public MenuItem miSub;

    [DebuggerNonUserCode]
    internal AddSubmenuOpenedHandler(MenuItem miSub) => this.miSub = miSub;

    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      miSub.SubmenuOpened += eventDelegate;
      return (Unit)null;
    }
  }

  /// <summary>
  /// Counterpart of AddSubmenuOpenedHandler: it unsubscribes from SubmenuOpened on the same
  /// MenuItem.
  /// </summary>
  [Serializable]
  internal sealed class RemoveSubmenuOpenedHandler : FSharpFunc<RoutedEventHandler, Unit>
  {
    public MenuItem miSub;

    [DebuggerNonUserCode]
    internal RemoveSubmenuOpenedHandler(MenuItem miSub) => this.miSub = miSub;

    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      miSub.SubmenuOpened -= eventDelegate;
      return (Unit)null;
    }
  }

  /// <summary>
  /// Lets a curried F# handler be bound as a RoutedEventHandler, calling it with the sender and the
  /// args in one InvokeFast call.
  /// </summary>
  [SpecialName]
  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  internal sealed class RoutedEventHandlerAdapter
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

    public RoutedEventHandlerAdapter(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback) => this.callback = callback;

    internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
    {
      FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
    }
  }

  [Serializable]
  internal sealed partial class RoutedEventHandlerFactory2 : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
  {
    /// <summary>
    /// Holds no state.
    /// </summary>
    [DebuggerNonUserCode]
    internal RoutedEventHandlerFactory2()
    {
    }
  }

  /// <summary>
  /// The parent button of the window that creates tags from folders: the tags chosen become the
  /// parents of the new tags, and their names are shown on the button.
  /// </summary>
  [Serializable]
  internal sealed class ChooseParentTagsClickHandler
  {
    public userData uid;
    public wndAutoCreateTags winCreate;
    /// <summary>
    /// Cell shared with the OK handler. It is overwritten only when the chooser returns a
    /// selection.
    /// </summary>
    public FSharpRef<FSharpList<phTag>> padriScelti;

    public ChooseParentTagsClickHandler(userData uid, wndAutoCreateTags winCreate, FSharpRef<FSharpList<phTag>> padriScelti)
    {
      this.uid = uid;
      this.winCreate = winCreate;
      this.padriScelti = padriScelti;
    }

    internal void Invoke(object s, RoutedEventArgs ea)
    {
      // Fields are copied into locals, which the lambdas below capture.
      userData uid = this.uid;
      wndAutoCreateTags winCreate = this.winCreate;
      FSharpRef<FSharpList<phTag>> padriScelti = this.padriScelti;
      // Delay keeps the chooser from opening until StartImmediate at the end runs the async.
      FSharpAsync<Unit> work = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
      {
        // Opens the general-purpose tabble chooser in its pick-for-rule mode, with winCreate as
        // the window argument and g_size_quick_open as the size. It yields an option holding the
        // picked tabbles.
        FSharpAsync<FSharpOption<FSharpList<Tabbles_decl.phTabble>>> chooser = MiscAfterDb2.uiChooseTabblesGeneralPurpose<
                FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>,
                    FSharpFunc<Misc.che_cosa_sto_digitando_da_tastiera,
                    FSharpFunc<Tabbles_decl.suggestedTabblesComputationResult,
                    FSharpFunc<Tabbles_decl.userData,
                    FSharpFunc<System.Windows.Threading.DispatcherPriority,
                    FSharpFunc<TreeView,
                    FSharpFunc<WrapPanel,
                    FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector,
                    FSharpFunc<bool,
                    FSharpFunc<string,
                    FSharpFunc<Misc.matching_criterion,
                    FSharpFunc<Window,
                    FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog,
                    FSharpFunc<Style,
                    FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>>>>>>>,
                FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>,
                    FSharpFunc<System.Windows.Threading.DispatcherPriority,
                    FSharpFunc<ListView,
                    FSharpFunc<bool,
                    FSharpFunc<WrapPanel,
                    FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector,
                    FSharpFunc<Tabbles_decl.compact_sort,
                    FSharpFunc<FSharpList<Tabbles_decl.logicalTabbleWithInitData>,
                    FSharpFunc<bool,
                    FSharpFunc<string,
                    FSharpFunc<Misc.matching_criterion,
                    FSharpFunc<Window,
                    FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog,
                    FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>>>>>>>>>>,
                Tabbles_decl.userData,
                TaggerLibCSharp.wnd_file_panel>(
                    mainRec.TreeClosureFactory.Instance,
                    mainRec.ListClosureFactory.Instance,
                    Misc.uiChooseTabblesGeneralPurposeWindowType.GpwPickTabblesForRule,
                    mainRec.ComputeOrderedTabblesFunc.Instance,
                    Misc.g_size_quick_open,
                    winCreate,
                    mainRec.InitComboArrangeQuickFunc.Instance,
                    mainRec.QuickDialogBuilder.Instance,
                    mainRec.KeyDownHandlerFactory.Instance,
                    mainRec.TabbleContextMenuFactory.Instance,
                    mainRec.QuickDialogOpenerFactory.Instance,
                    uid);
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(chooser, FSharpFunc<FSharpOption<FSharpList<phTabble>>, FSharpAsync<Unit>>.FromConverter(scelti =>
        {
          // In F# the None option is null, so a null result leaves the button text and the stored
          // parents unchanged. For example, picking tabbles A and B sets the button to "A, B" and
          // stores two parent tags.
          if (scelti != null)
          {
            // Each tabble is named with its readable form, which is the form that applies to
            // folder tabbles.
            FSharpList<string> names = ListModule.Map(FSharpFunc<phTabble, string>.FromConverter(ak => Misc.stringOfAkForTabble(Misc.whatNameForFolderTabble.WhatNameForFolderTabble_readableName, ak)), scelti.Value);
            winCreate.btnParentTag.Content = ListUtils.aggregateStringList(", ", names);
            // The new pick replaces the stored list rather than adding to it, so a second pick
            // discards the first.
            padriScelti.contents = ListModule.Map(mainRec.PhTagSelector.Instance, scelti.Value);
          }
          return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }));
      }));
      // Started on the UI thread; exceptions other than cancellation go through the crash wrapper.
      FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(work), null);
    }
  }

  /// <summary>
  /// The cancel button of the window that creates tags from folders.
  /// </summary>
  [Serializable]
  internal sealed class CloseAutoCreateWindowHandler
  {
    /// <summary>
    /// Closing this window ends the ShowDialog wait in ManageTagsDialogAsync.
    /// </summary>
    public wndAutoCreateTags winCreate;

    public CloseAutoCreateWindowHandler(wndAutoCreateTags winCreate)
    {
      this.winCreate = winCreate;
    }

    internal void Invoke(object s, RoutedEventArgs ea)
    {
      winCreate.Close();
    }
  }

  /// <summary>
  /// The OK button of the window that creates tags from folders: a task of the task list
  /// creates a tag named as each folder, with the chosen colour and parents, and tags the folder
  /// with it.
  /// </summary>
  [Serializable]
  internal sealed class CreateFolderTagsAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public FSharpList<ctInDbFormat> TagDefinitions;
    public userData uid;
    public wndAutoCreateTags winCreate;
    /// <summary>
    /// Read only when Invoke runs, so it holds the parents picked last.
    /// </summary>
    public FSharpRef<FSharpList<phTag>> padriScelti;

    [DebuggerNonUserCode]
    internal CreateFolderTagsAsync(FSharpList<ctInDbFormat> cts, userData uid, wndAutoCreateTags winCreate, FSharpRef<FSharpList<phTag>> padriScelti)
    {
      this.TagDefinitions = cts;
      this.uid = uid;
      this.winCreate = winCreate;
      this.padriScelti = padriScelti;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // Uses the cat of the selected colour item. With nothing selected, it falls back to the
      // user's generic colour id.
      int category = winCreate.cmb_normal_category.SelectedItem == null ? uid.udIdColorGeneric : ((cat_combo_item_color)winCreate.cmb_normal_category.SelectedItem).cat;
      // The colour is read from the live combo before closing. Closing also ends the modal wait
      // that opened the dialog.
      winCreate.Close();
      // Choose keeps, in list order, only CtFile entries whose file is a directory, mapping each
      // to its path. For example, one folder and two files give a list of one path. With no
      // folders, the task is still built, with an empty list.
      FSharpList<string> folders = ListModule.Choose(FSharpFunc<ctInDbFormat, FSharpOption<string>>.FromConverter(ct =>
        ct is ctInDbFormat.CtFile f && f.Item.fiIsDir ? FSharpOption<string>.Some(f.Item.fiPath) : null), TagDefinitions);
      ucTaskListItem item = new ucTaskListItem();
      // The task receives the folders, the current parent tags, the colour, the list item's
      // progress bar and false.
      task newTask = task.NewTaCreateTagsWithFolderNamesAndThenTag(new taskCreateTagsWithFolderNamesAndThenTagFolders(folders, padriScelti.contents, category, item.progress, false));
      // The item refers to its task, and its text is derived from that task.
      item.Task = newTask;
      item.Text = Misc.stringOfTask(newTask);
      // Indeterminate, since no progress count is set here.
      item.progress.IsIndeterminate = true;
      // The item is added to the task window's list before the task is enqueued.
      Misc.gWndTasks.lb.Items.Add(item);
      // Enqueued inside critSec. The returned async is the one that the OK click's StartImmediate
      // runs.
      return Tabbles_decl.critSec(new mainRec.EnqueueCategorizationTask(newTask));
    }
  }
}
