using System;

public static partial class mainRec
{
  internal sealed partial class DeferredAsyncStep : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal DeferredAsyncStep(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation2)
    {
      this.computation2 = computation2;
    }
    /// <summary>
    /// The unit argument is ignored, and the same async instance is returned every time. Work is
    /// deferred only by the Delay that built computation2.
    /// </summary>
    public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar0)
    {
    return this.computation2;
    }
  }

  /// <summary>
  /// Runs computation1 to completion, then part2 with its unit result. A failure in computation1
  /// means part2 never runs.
  /// </summary>
  [global::System.Serializable]
  internal sealed class BindComputationStep : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
  {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation1;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> part2;
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal BindComputationStep(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation1, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }
    public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
    {
      return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, this.computation1, this.part2);
    }
  }

  /// <summary>
  /// Builds and configures a new ContextMenu on each invocation, then continues with
  /// ContextMenuStepper. Every opening therefore gets a fresh menu and never shares state with an
  /// earlier one.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ContextMenuOpener : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
  {
    public global::Microsoft.FSharp.Collections.FSharpList<global::Misc.AkaEntry> akas;
    public global::Microsoft.FSharp.Core.FSharpOption<global::System.Windows.Controls.Button> plac_target;
    public global::Misc.tabble_menu_kind MenuKind;
    public global::Microsoft.FSharp.Core.FSharpOption<global::TaggerLibCSharp.wnd_file_panel> FilePanel;
    public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> cleanupCode;
    public global::Tabbles_decl.userData uid;
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ContextMenuOpener(global::Microsoft.FSharp.Collections.FSharpList<global::Misc.AkaEntry> akas, global::Microsoft.FSharp.Core.FSharpOption<global::System.Windows.Controls.Button> plac_target, global::Misc.tabble_menu_kind menuKind, global::Microsoft.FSharp.Core.FSharpOption<global::TaggerLibCSharp.wnd_file_panel> filePanel, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> cleanupCode, global::Tabbles_decl.userData uid)
    {
      this.akas = akas;
      this.plac_target = plac_target;
      this.MenuKind = menuKind;
      this.FilePanel = filePanel;
      this.cleanupCode = cleanupCode;
      this.uid = uid;
    }
    public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
    {
      global::System.Windows.Controls.ContextMenu contextMenu = new global::System.Windows.Controls.ContextMenu();

      // Display mode lays text out with pixel-aligned, GDI-style metrics instead of the default
      // Ideal mode. This only affects how the menu text is drawn.
      global::System.Windows.Media.TextOptions.SetTextFormattingMode(contextMenu, global::System.Windows.Media.TextFormattingMode.Display);

      ((global::Microsoft.FSharp.Control.IDelegateEvent<global::System.Windows.RoutedEventHandler>)global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.Windows.RoutedEventHandler, global::System.Windows.RoutedEventArgs>((global::Microsoft.FSharp.Core.FSharpFunc<global::System.Windows.RoutedEventHandler, global::Microsoft.FSharp.Core.Unit>)new mainRec.AddClosedHandler(contextMenu), (global::Microsoft.FSharp.Core.FSharpFunc<global::System.Windows.RoutedEventHandler, global::Microsoft.FSharp.Core.Unit>)new mainRec.RemoveClosedHandler(contextMenu), (global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpFunc<global::System.Object, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Windows.RoutedEventArgs, global::Microsoft.FSharp.Core.Unit>>, global::System.Windows.RoutedEventHandler>)mainRec.RoutedEventHandlerFactory4.Instance)).AddHandler(new global::System.Windows.RoutedEventHandler(new mainRec.ButtonClickHandlerFactory(this.plac_target, this.cleanupCode).Invoke));
      global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation1;
      // An F# None option is represented as null, so this branch runs only when a button was
      // given. Both branches leave computation1 as an empty async, so the test only decides
      // whether a button is set up.
      if (this.plac_target != null)
      {
        global::System.Windows.Controls.Button button1 = ((global::Microsoft.FSharp.Core.FSharpOption<global::System.Windows.Controls.Button>)this.plac_target).Value;

        // IsDefault lets the Enter key activate this button in its window.
        button1.IsDefault = true;


        // With a placement target and PlacementMode.Bottom, the menu opens just below the button.
        // With no button, both properties keep their defaults.
        contextMenu.PlacementTarget = (global::System.Windows.UIElement)button1;

        contextMenu.Placement = global::System.Windows.Controls.Primitives.PlacementMode.Bottom;
        computation1 = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      else
        computation1 = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      // Delay defers building ContextMenuStepper until the bind reaches it. By then the placement
      // setup above has already run.
      global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation2 =
      global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.Unit>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>)new mainRec.ContextMenuStepper(this.akas, this.MenuKind, this.FilePanel, this.cleanupCode, this.uid, contextMenu));
      global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> part2_ = new mainRec.DeferredAsyncStep(computation2);
      return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(new mainRec.BindComputationStep(computation1, part2_));
    }
  }

  /// <summary>
  /// Add half of a Click add/remove pair for the close button of the folder-tabble dialog.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ButtonClickSubscriber2 : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Windows.RoutedEventHandler, global::Microsoft.FSharp.Core.Unit>
  {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::System.Windows.Controls.Button eventTarget;
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ButtonClickSubscriber2(global::System.Windows.Controls.Button eventTarget)
    {
      this.eventTarget = eventTarget;
    }
    public override global::Microsoft.FSharp.Core.Unit Invoke(global::System.Windows.RoutedEventHandler eventDelegate)
    {
      this.eventTarget.Click += eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Remove half of the pair that ButtonClickSubscriber2 adds to. It removes a handler only when
  /// given that same delegate instance.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ButtonClickUnsubscriber2 : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Windows.RoutedEventHandler, global::Microsoft.FSharp.Core.Unit>
  {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::System.Windows.Controls.Button eventTarget;
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ButtonClickUnsubscriber2(global::System.Windows.Controls.Button eventTarget)
    {
      this.eventTarget = eventTarget;
    }
    public override global::Microsoft.FSharp.Core.Unit Invoke(global::System.Windows.RoutedEventHandler eventDelegate)
    {
      this.eventTarget.Click -= eventDelegate;
      return null;
    }
  }

  [global::System.Serializable]
  [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
  [global::System.Runtime.CompilerServices.SpecialName]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class RoutedEventBridge2
  {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Core.FSharpFunc<global::System.Object, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Windows.RoutedEventArgs, global::Microsoft.FSharp.Core.Unit>> callback;
    public RoutedEventBridge2(global::Microsoft.FSharp.Core.FSharpFunc<global::System.Object, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Windows.RoutedEventArgs, global::Microsoft.FSharp.Core.Unit>> callback)
    {
      this.callback = callback;
    }
    internal void Invoke(global::System.Object delegateArg0, global::System.Windows.RoutedEventArgs delegateArg1)
    {
      global::Microsoft.FSharp.Core.FSharpFunc<global::System.Object, global::System.Windows.RoutedEventArgs>.InvokeFast<global::Microsoft.FSharp.Core.Unit>(this.callback, delegateArg0, delegateArg1);
    }
  }

  [global::System.Serializable]
  internal sealed class RoutedEventHandlerFactory5 : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpFunc<global::System.Object, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Windows.RoutedEventArgs, global::Microsoft.FSharp.Core.Unit>>, global::System.Windows.RoutedEventHandler>
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal RoutedEventHandlerFactory5()
    {
    }
    public override global::System.Windows.RoutedEventHandler Invoke(global::Microsoft.FSharp.Core.FSharpFunc<global::System.Object, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Windows.RoutedEventArgs, global::Microsoft.FSharp.Core.Unit>> callback)
    {
      return new global::System.Windows.RoutedEventHandler(new mainRec.RoutedEventBridge2(callback).Invoke);
    }
    internal static readonly mainRec.RoutedEventHandlerFactory5 Instance;
    
    /// <summary>
    /// The static constructor runs once before first use, so every caller shares the same stateless
    /// Instance.
    /// </summary>
    static RoutedEventHandlerFactory5()
    {
    mainRec.RoutedEventHandlerFactory5.Instance = new mainRec.RoutedEventHandlerFactory5();
    }
  }

  [global::System.Serializable]
  [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
  [global::System.Runtime.CompilerServices.SpecialName]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class CloseDialogHandler
  {
    public global::TaggerLibCSharp.wnd_first_time_clicked_on_folder_tabble wnd;
    public CloseDialogHandler(global::TaggerLibCSharp.wnd_first_time_clicked_on_folder_tabble wnd)
    {
      this.wnd = wnd;
    }
    internal void Invoke(global::System.Object s, global::System.Windows.RoutedEventArgs ea)
    {
      // A true DialogResult is what makes ShowDialog return true, and FirstTimeDialogPrompt
      // requires that before it reads the checkbox. Setting DialogResult is only valid while the
      // window is shown modally, and this handler is attached only to a window opened with
      // ShowDialog.
      this.wnd.DialogResult = new global::System.Nullable<global::System.Boolean>(true);
      this.wnd.Close();
    }
  }

  /// <summary>
  /// Shows the folder-tabble dialog only when isRootD is false. Every path returns an empty async,
  /// so the only lasting effect is the global flag.
  /// </summary>
  [global::System.Serializable]
  internal sealed class FirstTimeDialogPrompt : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Boolean, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
  {
    public global::System.Windows.Window owner;
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal FirstTimeDialogPrompt(global::System.Windows.Window owner)
    {
      this.owner = owner;
    }
    public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::System.Boolean isRootD)
    {
      if (!isRootD)
      {
        global::TaggerLibCSharp.wnd_first_time_clicked_on_folder_tabble wnd1 = new global::TaggerLibCSharp.wnd_first_time_clicked_on_folder_tabble();
        // The owner is set before ShowDialog, so the dialog opens already owned and stays above
        // its owner.
        global::Misc.setOwnerSafe((global::System.Windows.Window)wnd1, this.owner);
        global::System.Windows.Controls.Button btnClose = wnd1.btn_close;
        ((global::Microsoft.FSharp.Control.IDelegateEvent<global::System.Windows.RoutedEventHandler>)global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.Windows.RoutedEventHandler, global::System.Windows.RoutedEventArgs>((global::Microsoft.FSharp.Core.FSharpFunc<global::System.Windows.RoutedEventHandler, global::Microsoft.FSharp.Core.Unit>)new mainRec.ButtonClickSubscriber2(btnClose), (global::Microsoft.FSharp.Core.FSharpFunc<global::System.Windows.RoutedEventHandler, global::Microsoft.FSharp.Core.Unit>)new mainRec.ButtonClickUnsubscriber2(btnClose), (global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpFunc<global::System.Object, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Windows.RoutedEventArgs, global::Microsoft.FSharp.Core.Unit>>, global::System.Windows.RoutedEventHandler>)mainRec.RoutedEventHandlerFactory5.Instance)).AddHandler(new global::System.Windows.RoutedEventHandler(new mainRec.CloseDialogHandler(wnd1).Invoke));
        global::System.Windows.Window window1 = (global::System.Windows.Window)wnd1;
        // ShowDialog blocks this thread in a nested message loop until the dialog closes. Closing
        // it without the close button leaves DialogResult not true.
        global::System.Nullable<global::System.Boolean> nullable = window1.ShowDialog();
        if (global::Misc.nullableIsTrue(nullable))
        {
          if (global::Misc.nullableIsTrue(wnd1.chk_do_not_show.IsChecked))
          {
            // The flag is cleared only when the dialog was accepted and the checkbox was ticked.
            // Every other outcome leaves it unchanged.
            global::mainSplit1.g_never_clicked_on_folder_tabble =
            false;

            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
          }

          return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }

        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }

      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Runs the bool-returning computation, then passes its result to binder. If the computation
  /// fails, binder is never called.
  /// </summary>
  [global::System.Serializable]
  internal sealed class BindBoolStep : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
  {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Control.FSharpAsync<global::System.Boolean> computation;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Core.FSharpFunc<global::System.Boolean, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder;
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal BindBoolStep(global::Microsoft.FSharp.Control.FSharpAsync<global::System.Boolean> computation, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Boolean, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
    {
      return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::System.Boolean>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Checks whether foldPath.lfPath is a root directory and passes the answer to
  /// FirstTimeDialogPrompt. The check is finished before any dialog can appear.
  /// </summary>
  [global::System.Serializable]
  internal sealed class CheckRootFolderPrompt : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
  {
    public global::System.Windows.Window owner;
    public global::Tabbles_decl.logicalFolderShortcut foldPath;
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal CheckRootFolderPrompt(global::System.Windows.Window owner, global::Tabbles_decl.logicalFolderShortcut foldPath)
    {
      this.owner = owner;
      this.foldPath = foldPath;
    }
    public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
    {
      global::Microsoft.FSharp.Control.FSharpAsync<global::System.Boolean> computation =
      global::Misc.isARootDirectory(foldPath.lfPath);
      global::Microsoft.FSharp.Core.FSharpFunc<global::System.Boolean, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder = new mainRec.FirstTimeDialogPrompt(this.owner);
      return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(new mainRec.BindBoolStep(computation, binder));
    }
  }

  /// <summary>
  /// Returns Some for every exception, so each one is handled by mainRec.logFirstClickPromptFailure
  /// instead of being rethrown from the TryWith.
  /// </summary>
  [global::System.Serializable]
  internal sealed class TryWithExceptionHandler : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>>
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal TryWithExceptionHandler()
    {
    }
    /// <summary>
    /// The failure is handled by continuing with the async that logFirstClickPromptFailure returns.
    /// That async decides what the caller finally sees.
    /// </summary>
    public override global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> Invoke(global::System.Exception x)
    {
      return (global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>)global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>.Some((global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>)mainRec.logFirstClickPromptFailure(x));
    }
    internal static readonly mainRec.TryWithExceptionHandler Instance;
    
    static TryWithExceptionHandler()
    {
    mainRec.TryWithExceptionHandler.Instance = new mainRec.TryWithExceptionHandler();
    }
  }

  /// <summary>
  /// Wraps computation so its exceptions go to TryWithExceptionHandler.Instance. The same shared
  /// handler serves every instance.
  /// </summary>
  [global::System.Serializable]
  internal sealed class TryWithStep : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
  {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal TryWithStep(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation)
    {
      this.computation = computation;
    }
    public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
    {
      return global::Microsoft.FSharp.Control.AsyncPrimitives.TryWith<global::Microsoft.FSharp.Core.Unit>(ctxt, this.computation, (global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>>)mainRec.TryWithExceptionHandler.Instance);
    }
  }

  /// <summary>
  /// Add half of a Click add/remove pair for the close button of the tabble dialog.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ButtonClickSubscriberAlt : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Windows.RoutedEventHandler, global::Microsoft.FSharp.Core.Unit>
  {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::System.Windows.Controls.Button eventTarget;
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ButtonClickSubscriberAlt(global::System.Windows.Controls.Button eventTarget)
    {
      this.eventTarget = eventTarget;
    }
    public override global::Microsoft.FSharp.Core.Unit Invoke(global::System.Windows.RoutedEventHandler eventDelegate)
    {
      this.eventTarget.Click += eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Remove half of the pair that ButtonClickSubscriberAlt adds to.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ButtonClickUnsubscriberAlt : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Windows.RoutedEventHandler, global::Microsoft.FSharp.Core.Unit>
  {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::System.Windows.Controls.Button eventTarget;
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ButtonClickUnsubscriberAlt(global::System.Windows.Controls.Button eventTarget)
    {
      this.eventTarget = eventTarget;
    }
    public override global::Microsoft.FSharp.Core.Unit Invoke(global::System.Windows.RoutedEventHandler eventDelegate)
    {
      this.eventTarget.Click -= eventDelegate;
      return null;
    }
  }

  [global::System.Serializable]
  [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
  [global::System.Runtime.CompilerServices.SpecialName]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class RoutedEventBridgeAlt
  {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Core.FSharpFunc<global::System.Object, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Windows.RoutedEventArgs, global::Microsoft.FSharp.Core.Unit>> callback;
    public RoutedEventBridgeAlt(global::Microsoft.FSharp.Core.FSharpFunc<global::System.Object, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Windows.RoutedEventArgs, global::Microsoft.FSharp.Core.Unit>> callback)
    {
      this.callback = callback;
    }
    internal void Invoke(global::System.Object delegateArg0, global::System.Windows.RoutedEventArgs delegateArg1)
    {
      global::Microsoft.FSharp.Core.FSharpFunc<global::System.Object, global::System.Windows.RoutedEventArgs>.InvokeFast<global::Microsoft.FSharp.Core.Unit>(this.callback, delegateArg0, delegateArg1);
    }
  }

  /// <summary>
  /// Stateless factory with a single Instance that its static constructor creates once.
  /// </summary>
  [global::System.Serializable]
  internal sealed class RoutedEventHandlerFactoryAlt : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpFunc<global::System.Object, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Windows.RoutedEventArgs, global::Microsoft.FSharp.Core.Unit>>, global::System.Windows.RoutedEventHandler>
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal RoutedEventHandlerFactoryAlt()
    {
    }
    public override global::System.Windows.RoutedEventHandler Invoke(global::Microsoft.FSharp.Core.FSharpFunc<global::System.Object, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Windows.RoutedEventArgs, global::Microsoft.FSharp.Core.Unit>> callback)
    {
      return new global::System.Windows.RoutedEventHandler(new mainRec.RoutedEventBridgeAlt(callback).Invoke);
    }
    internal static readonly mainRec.RoutedEventHandlerFactoryAlt Instance;
    
    static RoutedEventHandlerFactoryAlt()
    {
    mainRec.RoutedEventHandlerFactoryAlt.Instance = new mainRec.RoutedEventHandlerFactoryAlt();
    }
  }

  [global::System.Serializable]
  [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
  [global::System.Runtime.CompilerServices.SpecialName]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class CloseTabbleDialogHandler
  {
    public global::TaggerLibCSharp.wnd_first_time_clicked_on_a_tabble wnd;
    public CloseTabbleDialogHandler(global::TaggerLibCSharp.wnd_first_time_clicked_on_a_tabble wnd)
    {
      this.wnd = wnd;
    }
    internal void Invoke(global::System.Object s, global::System.Windows.RoutedEventArgs ea)
    {
      this.wnd.DialogResult = new global::System.Nullable<global::System.Boolean>(true);
      this.wnd.Close();
    }
  }

  /// <summary>
  /// No first-time dialog is shown for a tabble that is in the address bar. Otherwise the click
  /// goes to mainRec.ShowFirstTimeClickDialog.
  /// </summary>
  [global::System.Serializable]
  internal sealed class TabbleOpenStep : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
  {
    public global::System.Boolean thisTabbleIsInTheAddressBar;
    public global::TaggerLibCSharp.TabbleControl t_cliccato;
    public global::System.Windows.Window owner;
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal TabbleOpenStep(global::System.Boolean thisTabbleIsInTheAddressBar, global::TaggerLibCSharp.TabbleControl t_cliccato, global::System.Windows.Window owner)
    {
      this.thisTabbleIsInTheAddressBar = thisTabbleIsInTheAddressBar;
      this.t_cliccato = t_cliccato;
      this.owner = owner;
    }
    public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
    {
      if (this.thisTabbleIsInTheAddressBar)
      {
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }

    return mainRec.ShowFirstTimeClickDialog(this.t_cliccato, this.owner, null);
    }
  }

  /// <summary>
  /// Predicate that is true when FolderShortcut is a parent of the active tabble's CurrentTab, as
  /// decided by Misc.folderTabbleIsParentOfTabble.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ActiveTabbleParentFilter : global::Microsoft.FSharp.Core.FSharpFunc<global::Tabbles_decl.activeTabbleAndData, global::System.Boolean>
  {
    public global::Tabbles_decl.logicalFolderShortcut FolderShortcut;
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ActiveTabbleParentFilter(global::Tabbles_decl.logicalFolderShortcut folderShortcut)
    {
      this.FolderShortcut = folderShortcut;
    }
    public override global::System.Boolean Invoke(global::Tabbles_decl.activeTabbleAndData at)
    {
      return global::Misc.folderTabbleIsParentOfTabble(this.FolderShortcut, at.atdAt.CurrentTab);
    }
  }

  /// <summary>
  /// Completes at once with unit, which compiles to null. It does no work and never fails.
  /// </summary>
  [global::System.Serializable]
  internal sealed class SuccessReturnStep2 : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal SuccessReturnStep2()
    {
    }
    public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
    {
      return global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>.Success(ctxt, (global::Microsoft.FSharp.Core.Unit)null);
    }
    internal static readonly mainRec.SuccessReturnStep2 Instance;
    
    static SuccessReturnStep2()
    {
    mainRec.SuccessReturnStep2.Instance = new mainRec.SuccessReturnStep2();
    }
  }

  /// <summary>
  /// Each call returns a new async that finishes immediately with unit. All of them share
  /// SuccessReturnStep2.Instance.
  /// </summary>
  [global::System.Serializable]
  internal sealed class EmptyAsyncFactory2 : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal EmptyAsyncFactory2()
    {
    }
    public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
    {
      return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(mainRec.SuccessReturnStep2.Instance);
    }
    internal static readonly mainRec.EmptyAsyncFactory2 Instance;
    
    static EmptyAsyncFactory2()
    {
    mainRec.EmptyAsyncFactory2.Instance = new mainRec.EmptyAsyncFactory2();
    }
  }

  [global::System.Serializable]
  internal sealed partial class BindContinuation2 : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
  {
    /// <summary>
    /// Bind state: computation runs first, and binder gets its unit result only if it succeeds.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder;
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal BindContinuation2(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
  }
}
