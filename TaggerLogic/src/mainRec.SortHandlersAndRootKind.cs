/*
 * Menu click handlers set the global file sort mode to size or to name-descending, reset the
 * panel's page index to zero, and then start an asynchronous rebuild of that file panel, wrapped
 * by Misc.catchAsyncExcAndShowCrashExceptCanceled. On each click the rebuild function is read out
 * of the shared ref cell mainSplit2b.gRebuildFilePanel through a small function object, not when
 * the handler is made. Helper function objects add and remove RoutedEventHandler delegates on a
 * MenuItem's Click event and adapt curried two-argument callbacks into such delegates.
 * RootKindAsync sorts a logical folder shortcut's path into a standalone file system root or
 * removable, and returns that pair through an async that completes at once with a stored value.
 */
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class mainRec
{
  /// <summary>
  /// Function object that takes the ref cell holding an optional curried rebuild function and
  /// yields that function through MiscBeforeDb.callRef. SortBySizeHandler uses its shared Instance
  /// as the first step of an InvokeFast chain.
  /// </summary>
  [Serializable]
  internal sealed class PanelRebuildFunc : FSharpFunc<FSharpRef<FSharpOption<FSharpFunc<Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<TaggerLibCSharp.wnd_file_panel, FSharpFunc<FSharpOption<Misc.ctToHighlight>, FSharpAsync<Unit>>>>>>>, FSharpFunc<Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<TaggerLibCSharp.wnd_file_panel, FSharpFunc<FSharpOption<Misc.ctToHighlight>, FSharpAsync<Unit>>>>>>
  {
    internal PanelRebuildFunc()
    {
    }

    /// <summary>
    /// The parameter is the cell itself, not its contents, so the lookup happens on every call and
    /// sees whatever function is stored in the cell at that moment.
    /// </summary>
    public override FSharpFunc<Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<TaggerLibCSharp.wnd_file_panel, FSharpFunc<FSharpOption<Misc.ctToHighlight>, FSharpAsync<Unit>>>>> Invoke(FSharpRef<FSharpOption<FSharpFunc<Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<TaggerLibCSharp.wnd_file_panel, FSharpFunc<FSharpOption<Misc.ctToHighlight>, FSharpAsync<Unit>>>>>>> mf)
    {
      return MiscBeforeDb.callRef<FSharpFunc<Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<TaggerLibCSharp.wnd_file_panel, FSharpFunc<FSharpOption<Misc.ctToHighlight>, FSharpAsync<Unit>>>>>>(mf);
    }

    /// <summary>
    /// Holds no state, so one shared instance serves every call.
    /// </summary>
    internal static readonly PanelRebuildFunc Instance = new PanelRebuildFunc();
  }

  /// <summary>
  /// Holds the file panel that a size-sort click applies to. Invoke has the sender and event-args
  /// shape of a RoutedEventHandler, so it can be bound to one.
  /// </summary>
  [Serializable]
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
  [System.Runtime.CompilerServices.CompilerGenerated]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class SortBySizeHandler
  {
    public TaggerLibCSharp.wnd_file_panel fp;

    public SortBySizeHandler(TaggerLibCSharp.wnd_file_panel fp)
    {
      this.fp = fp;
    }

    internal void Invoke(object s, System.Windows.RoutedEventArgs ea)
    {
      // The mode and page are set before the rebuild is created and started, so both are already
      // in place when the rebuild begins running.
      MiscAfterDb2.g_file_sort_mode = MiscAfterDb2.file_sort_mode.Fsm_size;
      fp.curPage = 0;
      // InvokeFast applies PanelRebuildFunc.Instance to the ref cell to get the rebuild function,
      // then passes it the four remaining curried arguments in one call: Fpr_recalc_files_yes,
      // false, this panel, and null, which is how F# represents None for the highlight option.
      // Nothing runs yet, and the result is an unstarted async.
      FSharpAsync<Unit> a = FSharpFunc<FSharpRef<FSharpOption<FSharpFunc<Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<TaggerLibCSharp.wnd_file_panel, FSharpFunc<FSharpOption<Misc.ctToHighlight>, FSharpAsync<Unit>>>>>>>, Misc.file_panel_rebuild_option>.InvokeFast<bool, TaggerLibCSharp.wnd_file_panel, FSharpOption<Misc.ctToHighlight>, FSharpAsync<Unit>>(mainRec.PanelRebuildFunc.Instance, mainSplit2b.gRebuildFilePanel, Misc.file_panel_rebuild_option.Fpr_recalc_files_yes, false, this.fp, null);
      // StartImmediate runs the async on the calling thread, which for a WPF click is the UI
      // thread, up to its first asynchronous wait. The null cancellation argument is None, so the
      // default token applies.
      FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(a), null);
    }
  }

  /// <summary>
  /// Adds the given delegate to the captured menu item's Click event and returns unit, which is
  /// represented by null.
  /// </summary>
  [Serializable]
  internal sealed class AddClickHandler : FSharpFunc<System.Windows.RoutedEventHandler, Unit>
  {
    public System.Windows.Controls.MenuItem TargetMenuItem;

    internal AddClickHandler(System.Windows.Controls.MenuItem TargetMenuItem)
    {
      this.TargetMenuItem = TargetMenuItem;
    }

    public override Unit Invoke(System.Windows.RoutedEventHandler eventDelegate)
    {
      TargetMenuItem.Click += eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Counterpart of AddClickHandler. Removal matches by delegate equality, meaning the same target
  /// and the same method. If a delegate that was never added is passed, nothing is removed and no
  /// error is raised.
  /// </summary>
  [Serializable]
  internal sealed class RemoveClickHandler : FSharpFunc<System.Windows.RoutedEventHandler, Unit>
  {
    public System.Windows.Controls.MenuItem TargetMenuItem;

    internal RemoveClickHandler(System.Windows.Controls.MenuItem TargetMenuItem)
    {
      this.TargetMenuItem = TargetMenuItem;
    }

    public override Unit Invoke(System.Windows.RoutedEventHandler eventDelegate)
    {
      TargetMenuItem.Click -= eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Holds a curried F# callback that takes the sender and then the event args, and exposes it as
  /// an ordinary two-parameter method that a RoutedEventHandler can bind to.
  /// </summary>
  [Serializable]
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
  [System.Runtime.CompilerServices.CompilerGenerated]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class EventCallbackAdapter
  {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<object, FSharpFunc<System.Windows.RoutedEventArgs, Unit>> callback;

    public EventCallbackAdapter(FSharpFunc<object, FSharpFunc<System.Windows.RoutedEventArgs, Unit>> callback)
    {
      this.callback = callback;
    }

    internal void Invoke(object delegateArg0, System.Windows.RoutedEventArgs delegateArg1)
    {
      // InvokeFast passes both arguments in one step when the callback supports it, which avoids
      // building an intermediate partial application. The unit result is discarded.
      FSharpFunc<object, System.Windows.RoutedEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
    }
  }

  /// <summary>
  /// Wraps a curried callback in a new EventCallbackAdapter and returns a RoutedEventHandler bound
  /// to it. Each call gives a delegate with a new target, so a caller who wants to detach it later
  /// through RemoveClickHandler has to keep the returned delegate.
  /// </summary>
  [Serializable]
  internal sealed class HandlerFactory3 : FSharpFunc<FSharpFunc<object, FSharpFunc<System.Windows.RoutedEventArgs, Unit>>, System.Windows.RoutedEventHandler>
  {
    internal HandlerFactory3()
    {
    }

    public override System.Windows.RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<System.Windows.RoutedEventArgs, Unit>> callback)
    {
      return new System.Windows.RoutedEventHandler(new EventCallbackAdapter(callback).Invoke);
    }

    internal static readonly HandlerFactory3 Instance = new HandlerFactory3();
  }

  /// <summary>
  /// Performs the same lookup as PanelRebuildFunc, reading the rebuild function out of its ref cell
  /// through MiscBeforeDb.callRef. SortByNameDescHandler uses this instance.
  /// </summary>
  [Serializable]
  internal sealed class PanelRebuildFactory : FSharpFunc<FSharpRef<FSharpOption<FSharpFunc<Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<TaggerLibCSharp.wnd_file_panel, FSharpFunc<FSharpOption<Misc.ctToHighlight>, FSharpAsync<Unit>>>>>>>, FSharpFunc<Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<TaggerLibCSharp.wnd_file_panel, FSharpFunc<FSharpOption<Misc.ctToHighlight>, FSharpAsync<Unit>>>>>>
  {
    internal PanelRebuildFactory()
    {
    }

    public override FSharpFunc<Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<TaggerLibCSharp.wnd_file_panel, FSharpFunc<FSharpOption<Misc.ctToHighlight>, FSharpAsync<Unit>>>>> Invoke(FSharpRef<FSharpOption<FSharpFunc<Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<TaggerLibCSharp.wnd_file_panel, FSharpFunc<FSharpOption<Misc.ctToHighlight>, FSharpAsync<Unit>>>>>>> mf)
    {
      return MiscBeforeDb.callRef<FSharpFunc<Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<TaggerLibCSharp.wnd_file_panel, FSharpFunc<FSharpOption<Misc.ctToHighlight>, FSharpAsync<Unit>>>>>>(mf);
    }

    internal static readonly PanelRebuildFactory Instance = new PanelRebuildFactory();
  }

  /// <summary>
  /// Takes the same steps as SortBySizeHandler, but sets the name-descending mode and gets the
  /// rebuild function through PanelRebuildFactory.
  /// </summary>
  [Serializable]
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
  [System.Runtime.CompilerServices.CompilerGenerated]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class SortByNameDescHandler
  {
    public TaggerLibCSharp.wnd_file_panel fp;

    public SortByNameDescHandler(TaggerLibCSharp.wnd_file_panel fp)
    {
      this.fp = fp;
    }

    internal void Invoke(object s, System.Windows.RoutedEventArgs ea)
    {
      MiscAfterDb2.g_file_sort_mode = MiscAfterDb2.file_sort_mode.Fsm_name_desc;
      fp.curPage = 0;
      // The arguments match the size handler's: recalculate files, false, this panel, and None for
      // the highlight.
      FSharpAsync<Unit> a = FSharpFunc<FSharpRef<FSharpOption<FSharpFunc<Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<TaggerLibCSharp.wnd_file_panel, FSharpFunc<FSharpOption<Misc.ctToHighlight>, FSharpAsync<Unit>>>>>>>, Misc.file_panel_rebuild_option>.InvokeFast<bool, TaggerLibCSharp.wnd_file_panel, FSharpOption<Misc.ctToHighlight>, FSharpAsync<Unit>>(mainRec.PanelRebuildFactory.Instance, mainSplit2b.gRebuildFilePanel, Misc.file_panel_rebuild_option.Fpr_recalc_files_yes, false, this.fp, null);
      FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(a), null);
    }
  }

  /// <summary>
  /// Predicate over char.IsDigit, which accepts any Unicode decimal digit and not only '0' to '9'.
  /// For example, the Arabic-Indic digit three also returns true.
  /// </summary>
  [Serializable]
  internal sealed class DigitCharTest : FSharpFunc<char, bool>
  {
    internal DigitCharTest()
    {
    }

    public override bool Invoke(char ch)
    {
      return char.IsDigit(ch);
    }

    internal static readonly DigitCharTest Instance = new DigitCharTest();
  }

  [Serializable]
  internal sealed class ConstantResultAsyncA : FSharpFunc<AsyncActivation<System.Tuple<TaggerLibCSharp.nucleusKind, string>>, AsyncReturn>
  {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public System.Tuple<TaggerLibCSharp.nucleusKind, string> value;

    internal ConstantResultAsyncA(System.Tuple<TaggerLibCSharp.nucleusKind, string> value)
    {
      this.value = value;
    }

    public override AsyncReturn Invoke(AsyncActivation<System.Tuple<TaggerLibCSharp.nucleusKind, string>> ctxt)
    {
      return AsyncActivation<System.Tuple<TaggerLibCSharp.nucleusKind, string>>.Success(ctxt, this.value);
    }
  }

  [Serializable]
  internal sealed class ConstantResultAsyncB : FSharpFunc<AsyncActivation<System.Tuple<TaggerLibCSharp.nucleusKind, string>>, AsyncReturn>
  {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public System.Tuple<TaggerLibCSharp.nucleusKind, string> value;

    internal ConstantResultAsyncB(System.Tuple<TaggerLibCSharp.nucleusKind, string> value)
    {
      this.value = value;
    }

    public override AsyncReturn Invoke(AsyncActivation<System.Tuple<TaggerLibCSharp.nucleusKind, string>> ctxt)
    {
      return AsyncActivation<System.Tuple<TaggerLibCSharp.nucleusKind, string>>.Success(ctxt, this.value);
    }
  }

  [Serializable]
  internal sealed class ConstantResultAsyncC : FSharpFunc<AsyncActivation<System.Tuple<TaggerLibCSharp.nucleusKind, string>>, AsyncReturn>
  {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public System.Tuple<TaggerLibCSharp.nucleusKind, string> value;

    internal ConstantResultAsyncC(System.Tuple<TaggerLibCSharp.nucleusKind, string> value)
    {
      this.value = value;
    }

    public override AsyncReturn Invoke(AsyncActivation<System.Tuple<TaggerLibCSharp.nucleusKind, string>> ctxt)
    {
      return AsyncActivation<System.Tuple<TaggerLibCSharp.nucleusKind, string>>.Success(ctxt, this.value);
    }
  }

  [Serializable]
  internal sealed class ConstantResultAsyncD : FSharpFunc<AsyncActivation<System.Tuple<TaggerLibCSharp.nucleusKind, string>>, AsyncReturn>
  {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public System.Tuple<TaggerLibCSharp.nucleusKind, string> value;

    internal ConstantResultAsyncD(System.Tuple<TaggerLibCSharp.nucleusKind, string> value)
    {
      this.value = value;
    }

    public override AsyncReturn Invoke(AsyncActivation<System.Tuple<TaggerLibCSharp.nucleusKind, string>> ctxt)
    {
      return AsyncActivation<System.Tuple<TaggerLibCSharp.nucleusKind, string>>.Success(ctxt, this.value);
    }
  }

  [Serializable]
  internal sealed class ConstantResultAsyncE : FSharpFunc<AsyncActivation<System.Tuple<TaggerLibCSharp.nucleusKind, string>>, AsyncReturn>
  {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public System.Tuple<TaggerLibCSharp.nucleusKind, string> value;

    internal ConstantResultAsyncE(System.Tuple<TaggerLibCSharp.nucleusKind, string> value)
    {
      this.value = value;
    }

    public override AsyncReturn Invoke(AsyncActivation<System.Tuple<TaggerLibCSharp.nucleusKind, string>> ctxt)
    {
      return AsyncActivation<System.Tuple<TaggerLibCSharp.nucleusKind, string>>.Success(ctxt, this.value);
    }
  }

  [Serializable]
  internal sealed class ConstantResultAsyncF : FSharpFunc<AsyncActivation<System.Tuple<TaggerLibCSharp.nucleusKind, string>>, AsyncReturn>
  {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public System.Tuple<TaggerLibCSharp.nucleusKind, string> value;

    internal ConstantResultAsyncF(System.Tuple<TaggerLibCSharp.nucleusKind, string> value)
    {
      this.value = value;
    }

    public override AsyncReturn Invoke(AsyncActivation<System.Tuple<TaggerLibCSharp.nucleusKind, string>> ctxt)
    {
      return AsyncActivation<System.Tuple<TaggerLibCSharp.nucleusKind, string>>.Success(ctxt, this.value);
    }
  }

  [Serializable]
  internal sealed class ConstantResultAsyncG : FSharpFunc<AsyncActivation<System.Tuple<TaggerLibCSharp.nucleusKind, string>>, AsyncReturn>
  {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public System.Tuple<TaggerLibCSharp.nucleusKind, string> value;

    internal ConstantResultAsyncG(System.Tuple<TaggerLibCSharp.nucleusKind, string> value)
    {
      this.value = value;
    }

    public override AsyncReturn Invoke(AsyncActivation<System.Tuple<TaggerLibCSharp.nucleusKind, string>> ctxt)
    {
      return AsyncActivation<System.Tuple<TaggerLibCSharp.nucleusKind, string>>.Success(ctxt, this.value);
    }
  }

  [Serializable]
  internal sealed class ConstantResultAsyncH : FSharpFunc<AsyncActivation<System.Tuple<TaggerLibCSharp.nucleusKind, string>>, AsyncReturn>
  {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public System.Tuple<TaggerLibCSharp.nucleusKind, string> value;

    internal ConstantResultAsyncH(System.Tuple<TaggerLibCSharp.nucleusKind, string> value)
    {
      this.value = value;
    }

    public override AsyncReturn Invoke(AsyncActivation<System.Tuple<TaggerLibCSharp.nucleusKind, string>> ctxt)
    {
      return AsyncActivation<System.Tuple<TaggerLibCSharp.nucleusKind, string>>.Success(ctxt, this.value);
    }
  }

  [Serializable]
  internal sealed class ConstantResultAsyncI : FSharpFunc<AsyncActivation<System.Tuple<TaggerLibCSharp.nucleusKind, string>>, AsyncReturn>
  {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public System.Tuple<TaggerLibCSharp.nucleusKind, string> value;

    internal ConstantResultAsyncI(System.Tuple<TaggerLibCSharp.nucleusKind, string> value)
    {
      this.value = value;
    }

    public override AsyncReturn Invoke(AsyncActivation<System.Tuple<TaggerLibCSharp.nucleusKind, string>> ctxt)
    {
      return AsyncActivation<System.Tuple<TaggerLibCSharp.nucleusKind, string>>.Success(ctxt, this.value);
    }
  }

  /// <summary>
  /// Wraps a logical folder shortcut and produces the async that reports its nucleus kind and root.
  /// </summary>
  [Serializable]
  internal sealed class RootKindAsync : FSharpFunc<Unit, FSharpAsync<System.Tuple<TaggerLibCSharp.nucleusKind, string>>>
  {
    public Tabbles_decl.logicalFolderShortcut Shortcut;

    internal RootKindAsync(Tabbles_decl.logicalFolderShortcut Shortcut)
    {
      this.Shortcut = Shortcut;
    }

    /// <summary>
    /// The classification runs eagerly when Invoke is called: the path root is computed here,
    /// before the returned async is started. The async only hands back the finished pair.
    /// </summary>
    public override FSharpAsync<System.Tuple<TaggerLibCSharp.nucleusKind, string>> Invoke(Unit unitVar)
    {
      string a = Shortcut.lfPath;
      // A null result is None, meaning no root was found for the path. The branch below then
      // yields Removable with no path.
      FSharpOption<string> b = Misc.getPathRootMaybe2(a);
      System.Tuple<TaggerLibCSharp.nucleusKind, string> c;
      if (!(null != b))
      {
        c = new System.Tuple<TaggerLibCSharp.nucleusKind, string>(TaggerLibCSharp.nucleusKind.Removable, null);
        return AsyncPrimitives.MakeAsync(new ConstantResultAsyncG(c));
      }

      FSharpOption<string> d = b;
      string e = d.Value;
      // The static string.Equals compares ordinally and case-sensitively. For example, if the root
      // found for C:\ is C:\, the shortcut is standalone with that root. For C:\docs with root
      // C:\, or for c:\ with root C:\, it falls through to Removable.
      if (string.Equals(a, e))
      {
        // Only a path that is itself its root gets the Standalone_file_system kind, and the root
        // string becomes the second item of the pair.
        c = new System.Tuple<TaggerLibCSharp.nucleusKind, string>(TaggerLibCSharp.nucleusKind.Standalone_file_system, e);
        return AsyncPrimitives.MakeAsync(new ConstantResultAsyncH(c));
      }

      // Any path that is not exactly its root gets the same result as the no-root case: Removable
      // with a null path.
      c = new System.Tuple<TaggerLibCSharp.nucleusKind, string>(TaggerLibCSharp.nucleusKind.Removable, null);
      return AsyncPrimitives.MakeAsync(new ConstantResultAsyncI(c));
    }
  }

  [Serializable]
  internal sealed partial class ConstantResultAsyncJ : FSharpFunc<AsyncActivation<System.Tuple<TaggerLibCSharp.nucleusKind, string>>, AsyncReturn>
  {
    /// <summary>
    /// The pair this async completes with, fixed when the object is constructed.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public System.Tuple<TaggerLibCSharp.nucleusKind, string> value;

    internal ConstantResultAsyncJ(System.Tuple<TaggerLibCSharp.nucleusKind, string> value)
    {
      this.value = value;
    }
  }
}
