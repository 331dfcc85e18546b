/*
 * Builds the tag-combine menu entry as a chain of F# async steps, where each step does its WPF
 * work and then binds to the next. EnableAndWireMenu runs first: it sets the item's enabled state,
 * attaches a click handler chosen by how many entries ists_non_neg holds, and then defers to
 * MenuItemSetup. MenuItemSetup adds the item to its host, builds a second MenuItem whose header
 * text depends on the entry count and panel state, and passes it with the computed flag to
 * TabbleMenuItemStep. The remaining classes are small closures: bind and constant continuations,
 * Click add/remove pairs, factories that turn curried F# callbacks into RoutedEventHandler
 * delegates, and a file-action click handler.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using TaggerLibCSharp;
using static Misc;
using static Tabbles_decl;

public static partial class mainSplit3
{
  /// <summary>
  /// Async step that shows the item and prepares the combine sub-item; EnableAndWireMenu creates it
  /// with a copy of its own captured state, and it forwards that state to TabbleMenuItemStep.
  /// </summary>
  [Serializable]
  internal sealed class MenuItemSetup : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public userData uid;
    public ItemsControl ItemsHost;
    public FSharpList<AkaEntry> akas;
    public tabble_menu_kind MenuKind;
    /// <summary>
    /// Null stands for F# None, so no file panel is available.
    /// </summary>
    public FSharpOption<wnd_file_panel> FilePanel;
    public FSharpFunc<Unit, Unit> cleanupCode;
    public FSharpFunc<Unit, Unit> close_dialog_if_open;
    /// <summary>
    /// Count text that is substituted for the {N} placeholder in the multi-entry header.
    /// </summary>
    public string count;
    public cosaSuccederebbeAlDoppioClickSulTabble cosaSuccederebbeAlDoppioClickSulTabble;
    public MenuItem Item;
    public FSharpList<AkaEntry> ists_non_neg;

    [DebuggerNonUserCode]
    internal MenuItemSetup(
      userData uid,
      ItemsControl itemsHost,
      FSharpList<AkaEntry> akas,
      tabble_menu_kind menuKind,
      FSharpOption<wnd_file_panel> filePanel,
      FSharpFunc<Unit, Unit> cleanupCode,
      FSharpFunc<Unit, Unit> close_dialog_if_open,
      string count,
      cosaSuccederebbeAlDoppioClickSulTabble cosaSuccederebbeAlDoppioClickSulTabble,
      MenuItem item,
      FSharpList<AkaEntry> ists_non_neg)
    {
      this.uid = uid;
      this.ItemsHost = itemsHost;
      this.akas = akas;
      this.MenuKind = menuKind;
      this.FilePanel = filePanel;
      this.cleanupCode = cleanupCode;
      this.close_dialog_if_open = close_dialog_if_open;
      this.count = count;
      this.cosaSuccederebbeAlDoppioClickSulTabble = cosaSuccederebbeAlDoppioClickSulTabble;
      this.Item = item;
      this.ists_non_neg = ists_non_neg;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // Item is added to the host here, but menuItem1 is not; menuItem1 is only handed on to
      // TabbleMenuItemStep.
      ItemsHost.Items.Add((object) Item);
      MenuItem menuItem1 = new MenuItem();
      string str;
      // A single entry uses the combineTabble2 resource. For any other length, combine3 is used
      // with {N} replaced by count, so count "3" turns "{N}" into "3".
      if (akas.Length == 1)
      {
        str = Tabbles_decl.sd(Resource1.combineTabble2);
      }
      else
      {
        str = Tabbles_decl.sd(Resource1.combine3).Replace("{N}", count);
      }
      string s = str;
      bool flag;
      // The flag can only be true when a file panel is present. It then also needs every aka to
      // pass AkaNotActiveInPanel for that panel and no aka to match PtsTagOneChecker; with no
      // panel it is false.
      if (FilePanel != null)
      {
        FSharpOption<wnd_file_panel> fsharpOption = FilePanel;
        wnd_file_panel v = fsharpOption.Value;
        flag = ListModule.ForAll<AkaEntry>(new mainSplit3.AkaNotActiveInPanel(v), akas) && !SeqModule.Exists<AkaEntry>(mainSplit3.PtsTagOneChecker.Instance, (IEnumerable<AkaEntry>) akas);
      }
      else
        flag = false;
      FSharpAsync<Unit> b;
      // When flag is true, the header is a TextBlock that is set through an async step. Otherwise
      // the plain string is assigned directly and nothing more happens before the next step.
      if (flag)
      {
        TextBlock textBlock = new TextBlock();
        FSharpAsync<Unit> fsharpAsync;
        // A Tag value of 2 on the double-click descriptor renders the label in bold; any other tag
        // gives a plain Run. Both branches yield a completed Zero async.
        if (cosaSuccederebbeAlDoppioClickSulTabble.Tag == 2)
        {
          ((TextElementCollection<Inline>) textBlock.Inlines).Add((Inline) new Bold((Inline) new Run(s)));
          fsharpAsync = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
        else
        {
          ((TextElementCollection<Inline>) textBlock.Inlines).Add((Inline) new Run(s));
          fsharpAsync = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
        FSharpAsync<Unit> init = fsharpAsync;
        // Delay postpones SetMenuHeaderAsync until the bound computation actually runs, so the
        // header is not set while this method is still building the chain.
        FSharpAsync<Unit> subsequ = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new mainSplit3.SetMenuHeaderAsync(menuItem1, textBlock));
        FSharpFunc<Unit, FSharpAsync<Unit>> bind = new mainSplit3.ReturnComputation(subsequ);
        // Runs the completed init and then the deferred header step.
        b = AsyncPrimitives.MakeAsync<Unit>(new mainSplit3.BindComputation(init, bind));
      }
      else
      {
        ((HeaderedItemsControl) menuItem1).Header = (object) s;
        b = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      FSharpAsync<Unit> init1 = b;
      // The next step receives the new sub-item and the computed flag together with every captured
      // value, so it sees the same panel and aka lists used to decide the header.
      FSharpAsync<Unit> subsequ1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new mainSplit3.TabbleMenuItemStep(this.uid, this.ItemsHost, this.akas, this.MenuKind, this.FilePanel, this.cleanupCode, this.close_dialog_if_open, this.count, this.cosaSuccederebbeAlDoppioClickSulTabble, this.ists_non_neg, menuItem1, flag));
      FSharpFunc<Unit, FSharpAsync<Unit>> bind1 = new mainSplit3.ComputationPassthroughAsync(subsequ1);
      // Ordering: the header step (or the immediate string header) finishes before
      // TabbleMenuItemStep starts.
      return AsyncPrimitives.MakeAsync<Unit>(new mainSplit3.FirstThenSecondAsyncStep(init1, bind1));
    }
  }

  /// <summary>
  /// Continuation that ignores its unit argument and returns the async it was built with; it is
  /// used to sequence a fixed next step after a bind.
  /// </summary>
  [Serializable]
  internal sealed class ConstantAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation2;

    [DebuggerNonUserCode]
    internal ConstantAsync(FSharpAsync<Unit> computation2) => this.computation2 = computation2;

    public override FSharpAsync<Unit> Invoke(Unit unitVar0) => this.computation2;
  }

  /// <summary>
  /// Async body that runs computation1 and then part2 on the same activation context;
  /// EnableAndWireMenu uses it to follow its wiring step with MenuItemSetup.
  /// </summary>
  [Serializable]
  internal sealed class BindAsync2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

    [DebuggerNonUserCode]
    internal BindAsync2(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      // Bind starts computation1 and, once it completes, calls part2 with its unit result to get
      // the async to continue with.
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation1, this.part2);
    }
  }

  /// <summary>
  /// First step of the chain. It sets IsEnabled, attaches the click behaviour, and then defers to
  /// MenuItemSetup with the same captured state.
  /// </summary>
  [Serializable]
  internal sealed class EnableAndWireMenu : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public userData uid;
    public ItemsControl ItemsHost;
    public FSharpList<AkaEntry> akas;
    public tabble_menu_kind MenuKind;
    public FSharpOption<wnd_file_panel> FilePanel;
    public FSharpFunc<Unit, Unit> cleanupCode;
    public FSharpFunc<Unit, Unit> close_dialog_if_open;
    public string count;
    public cosaSuccederebbeAlDoppioClickSulTabble cosaSuccederebbeAlDoppioClickSulTabble;
    public MenuItem Item;
    /// <summary>
    /// Entries that decide which click handler is attached; the akas list is only passed along
    /// here.
    /// </summary>
    public FSharpList<AkaEntry> ists_non_neg;
    public bool Enabled;

    [DebuggerNonUserCode]
    internal EnableAndWireMenu(
      userData uid,
      ItemsControl itemsHost,
      FSharpList<AkaEntry> akas,
      tabble_menu_kind menuKind,
      FSharpOption<wnd_file_panel> filePanel,
      FSharpFunc<Unit, Unit> cleanupCode,
      FSharpFunc<Unit, Unit> close_dialog_if_open,
      string count,
      cosaSuccederebbeAlDoppioClickSulTabble cosaSuccederebbeAlDoppioClickSulTabble,
      MenuItem item,
      FSharpList<AkaEntry> ists_non_neg,
      bool enabled)
    {
      this.uid = uid;
      this.ItemsHost = itemsHost;
      this.akas = akas;
      this.MenuKind = menuKind;
      this.FilePanel = filePanel;
      this.cleanupCode = cleanupCode;
      this.close_dialog_if_open = close_dialog_if_open;
      this.count = count;
      this.cosaSuccederebbeAlDoppioClickSulTabble = cosaSuccederebbeAlDoppioClickSulTabble;
      this.Item = item;
      this.ists_non_neg = ists_non_neg;
      this.Enabled = enabled;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      Item.IsEnabled = this.Enabled;
      FSharpList<AkaEntry> source = this.ists_non_neg;
      FSharpAsync<Unit> fsharpAsync;
      // In an F# list, an empty node has a null tail. An empty list therefore attaches no click
      // handler, and a list with one element has a head whose tail is empty.
      if (source.TailOrNull == null)
      {
        fsharpAsync = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      else if (source.TailOrNull.TailOrNull == null)
      {
        AkaEntry HeadOrDefault = source.HeadOrDefault;
        // With exactly one entry, for example [a], the handler captures a as its head, so a click
        // acts on that single entry.
        Item.Click += new RoutedEventHandler(new mainSplit3.MenuClickCommand(this.uid, this.MenuKind, this.FilePanel, this.cleanupCode, HeadOrDefault).Invoke);
        fsharpAsync = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      else
      {
        // With two or more entries, the handler captures only uid, MenuKind, FilePanel and
        // cleanupCode, not the entries themselves.
        Item.Click += new RoutedEventHandler(new mainSplit3.MenuCommandHandler(this.uid, this.MenuKind, this.FilePanel, this.cleanupCode).Invoke);
        fsharpAsync = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      FSharpAsync<Unit> init = fsharpAsync;
      FSharpAsync<Unit> subsequ = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new mainSplit3.MenuItemSetup(this.uid, this.ItemsHost, this.akas, this.MenuKind, this.FilePanel, this.cleanupCode, this.close_dialog_if_open, this.count, this.cosaSuccederebbeAlDoppioClickSulTabble, this.Item, this.ists_non_neg));
      FSharpFunc<Unit, FSharpAsync<Unit>> bind = new mainSplit3.ConstantAsync(subsequ);
      // The wiring runs first, and MenuItemSetup is reached only after it through the
      // ConstantAsync continuation.
      return AsyncPrimitives.MakeAsync<Unit>(new mainSplit3.BindAsync2(init, bind));
    }
  }

  /// <summary>
  /// Same constant continuation as ConstantAsync, kept as a separate closure type.
  /// </summary>
  [Serializable]
  internal sealed class ConstantAsyncSecond : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation2;

    [DebuggerNonUserCode]
    internal ConstantAsyncSecond(FSharpAsync<Unit> computation2) => this.computation2 = computation2;

    public override FSharpAsync<Unit> Invoke(Unit unitVar0) => this.computation2;
  }

  /// <summary>
  /// Same bind body as BindAsync2: it runs computation1 and then the async returned by part2.
  /// </summary>
  [Serializable]
  internal sealed class BindAsyncSecond : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

    [DebuggerNonUserCode]
    internal BindAsyncSecond(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation1, this.part2);
    }
  }

  [Serializable]
  internal sealed partial class MenuItemState : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public userData uid;
    public ItemsControl ItemsHost;
    public FSharpList<AkaEntry> akas;
    public tabble_menu_kind MenuKind;
    public FSharpOption<wnd_file_panel> FilePanel;
    public FSharpFunc<Unit, Unit> cleanupCode;

    [DebuggerNonUserCode]
    internal MenuItemState(
      userData uid,
      ItemsControl itemsHost,
      FSharpList<AkaEntry> akas,
      tabble_menu_kind menuKind,
      FSharpOption<wnd_file_panel> filePanel,
      FSharpFunc<Unit, Unit> cleanupCode)
    {
      this.uid = uid;
      this.ItemsHost = itemsHost;
      this.akas = akas;
      this.MenuKind = menuKind;
      this.FilePanel = filePanel;
      this.cleanupCode = cleanupCode;
    }
  }

  /// <summary>
  /// Subscribe half of an F# event binding for m_enter.Click: each call adds the given delegate.
  /// </summary>
  [Serializable]
  internal sealed class ClickAddHandler : FSharpFunc<RoutedEventHandler, Unit>
  {
    public MenuItem m_enter;

    [DebuggerNonUserCode]
    internal ClickAddHandler(MenuItem m_enter) => this.m_enter = m_enter;

    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      this.m_enter.Click += eventDelegate;
      // F# unit is represented as null at runtime.
      return (Unit) null;
    }
  }

  /// <summary>
  /// Unsubscribe half that matches ClickAddHandler. The delegate instance passed here must be the
  /// same one that was added for the removal to take effect.
  /// </summary>
  [Serializable]
  internal sealed class ClickRemoveHandler : FSharpFunc<RoutedEventHandler, Unit>
  {
    public MenuItem m_enter;

    [DebuggerNonUserCode]
    internal ClickRemoveHandler(MenuItem m_enter) => this.m_enter = m_enter;

    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      this.m_enter.Click -= eventDelegate;
      return (Unit) null;
    }
  }

  /// <summary>
  /// Adapter that lets a curried F# callback (sender, then args) be called through the two-argument
  /// RoutedEventHandler signature.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class CallbackHandlerWrapper
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

    public CallbackHandlerWrapper(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback) => this.callback = callback;

    internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
    {
      // InvokeFast applies both arguments in one call instead of first building a partial
      // application.
      FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
    }
  }

  /// <summary>
  /// Shared stateless factory, one per process through Instance, that wraps each callback in a
  /// fresh CallbackHandlerWrapper delegate.
  /// </summary>
  [Serializable]
  internal sealed class RoutedHandlerFactory4 : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
  {
    internal static readonly RoutedHandlerFactory4 Instance = new RoutedHandlerFactory4();

    [DebuggerNonUserCode]
    internal RoutedHandlerFactory4()
    {
    }

    public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      return new RoutedEventHandler(new mainSplit3.CallbackHandlerWrapper(callback).Invoke);
    }
  }

  /// <summary>
  /// Click handler that starts mainRec.file_action_clicked for the captured user data every time
  /// the event fires.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class FileActionClickHandler
  {
    public userData uid;

    public FileActionClickHandler(userData uid) => this.uid = uid;

    internal void Invoke(object s, RoutedEventArgs ea)
    {
      FSharpAsync<Unit> a = mainRec.file_action_clicked(this.uid, s, ea);
      // StartImmediate runs the wrapped async on the calling thread until its first asynchronous
      // wait. The null argument is F# None, so the default cancellation token is used.
      FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(a), null);
    }
  }

  /// <summary>
  /// Same Click subscribe closure as ClickAddHandler, used for a second event binding.
  /// </summary>
  [Serializable]
  internal sealed class ClickAddHandlerCopy : FSharpFunc<RoutedEventHandler, Unit>
  {
    public MenuItem m_enter;

    [DebuggerNonUserCode]
    internal ClickAddHandlerCopy(MenuItem m_enter) => this.m_enter = m_enter;

    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      this.m_enter.Click += eventDelegate;
      return (Unit) null;
    }
  }

  /// <summary>
  /// Unsubscribe counterpart of ClickAddHandlerCopy.
  /// </summary>
  [Serializable]
  internal sealed class ClickRemoveHandlerCopy : FSharpFunc<RoutedEventHandler, Unit>
  {
    public MenuItem m_enter;

    [DebuggerNonUserCode]
    internal ClickRemoveHandlerCopy(MenuItem m_enter) => this.m_enter = m_enter;

    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      this.m_enter.Click -= eventDelegate;
      return (Unit) null;
    }
  }

  /// <summary>
  /// Same curried-to-delegate adapter as CallbackHandlerWrapper, used by RoutedHandlerFactoryAlt.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class CallbackHandlerWrapperAlt
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

    public CallbackHandlerWrapperAlt(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback) => this.callback = callback;

    internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
    {
      FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
    }
  }

  /// <summary>
  /// Stateless factory reached through Instance; each call returns a new RoutedEventHandler built
  /// on CallbackHandlerWrapperAlt.
  /// </summary>
  [Serializable]
  internal sealed class RoutedHandlerFactoryAlt : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
  {
    internal static readonly RoutedHandlerFactoryAlt Instance = new RoutedHandlerFactoryAlt();

    [DebuggerNonUserCode]
    internal RoutedHandlerFactoryAlt()
    {
    }

    public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      return new RoutedEventHandler(new mainSplit3.CallbackHandlerWrapperAlt(callback).Invoke);
    }
  }
}
