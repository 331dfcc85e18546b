/*
 * Wires the click behaviour of a set of WPF menu items: opening a forum page, a bug-report mail
 * address or a homepage, starting quick open, opening global search, adding a bookmark and opening
 * the rules dialog. Each action comes as a group of closures: a subscriber and an unsubscriber
 * that add or remove a RoutedEventHandler on one MenuItem's Click event, a factory that turns a
 * curried F# callback (sender, then args) into a RoutedEventHandler, and a handler whose Invoke
 * does the work. Async actions are wrapped by Misc.catchAsyncExcAndShowCrashExceptCanceled and
 * started on the clicking thread with FSharpAsync.StartImmediate. Removing a handler only works
 * when the exact delegate instance that was added is passed back.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class mainRec
{
  /// <summary>
  /// Turns a curried callback into a RoutedEventHandler by wrapping it in a CallbackEventForwarderF
  /// and binding that object's Invoke method.
  /// </summary>
  [Serializable]
  internal sealed class RoutedHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
  {
    internal RoutedHandlerFactory()
    {
    }
    public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      // Every call allocates a new wrapper, so two calls with the same callback give delegates
      // that do not compare equal; keep the returned delegate if it must be removed later.
      return new RoutedEventHandler(new mainRec.CallbackEventForwarderF(callback).Invoke);
    }
    /// <summary>
    /// The factory has no fields, so one shared instance can serve every menu item without mixing
    /// state.
    /// </summary>
    internal static readonly mainRec.RoutedHandlerFactory Instance = new mainRec.RoutedHandlerFactory();
  }

  /// <summary>
  /// Ignores its sender and args; the address depends only on the global flag read at click time,
  /// so changing the flag affects later clicks without rewiring.
  /// </summary>
  [Serializable]
  internal static class ForumLinkOpener
  {
    internal static void Invoke(object s, RoutedEventArgs ea)
    {
      string url;
      if (Tabbles_decl.gIsConfid)
      {
        url = "http://alt-vendor.example/forum";
      }
      else
      {
        url = "http://www.vendor.example/forum/index.php";
      }
      // The chosen string is handed on as is; nothing here checks or escapes it.
      Tabbles_decl.openUrlInBrowserSafe(url);
    }
  }

  [Serializable]
  internal sealed class ClickSubscriber2 : FSharpFunc<RoutedEventHandler, Unit>
  {
    /// <summary>
    /// Set once by the constructor; if it is null, Invoke throws NullReferenceException on the
    /// event access.
    /// </summary>
    public MenuItem Target;
    internal ClickSubscriber2(MenuItem target)
    {
      this.Target = target;
    }
    /// <summary>
    /// Event += does not deduplicate, so adding the same delegate twice makes it run twice per
    /// click.
    /// </summary>
    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      Target.Click += eventDelegate;
      // F# represents the unit value as null, so this return only signals completion.
      return null;
    }
  }

  [Serializable]
  internal sealed class ClickUnsubscriber2 : FSharpFunc<RoutedEventHandler, Unit>
  {
    public MenuItem Target;
    internal ClickUnsubscriber2(MenuItem target)
    {
      this.Target = target;
    }
    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      // Removes one occurrence of the delegate; a delegate that was never added, or one wrapping a
      // different callback object, leaves the event unchanged.
      Target.Click -= eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Adapts a curried F# function to the (sender, args) shape of RoutedEventHandler; as the
  /// delegate's target, this object keeps the callback alive while the handler stays subscribed.
  /// </summary>
  [Serializable]
  internal sealed class CallbackRoutedHandler
  {
    public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;
    public CallbackRoutedHandler(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      this.callback = callback;
    }
    internal void Invoke(object sender, RoutedEventArgs args)
    {
      // InvokeFast passes both arguments in one call when the callback is compiled as a
      // two-argument closure, and otherwise applies sender first and args to the returned
      // function; the Unit result is dropped.
      FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, sender, args);
    }
  }

  /// <summary>
  /// Same shape as RoutedHandlerFactory, but wraps callbacks in CallbackRoutedHandler.
  /// </summary>
  [Serializable]
  internal sealed class CallbackRoutedHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
  {
    internal CallbackRoutedHandlerFactory()
    {
    }
    public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      return new RoutedEventHandler(new mainRec.CallbackRoutedHandler(callback).Invoke);
    }
    internal static readonly mainRec.CallbackRoutedHandlerFactory Instance = new mainRec.CallbackRoutedHandlerFactory();
  }

  /// <summary>
  /// Passes a mailto: address, not a web address, to the same helper that the forum and homepage
  /// handlers use.
  /// </summary>
  [Serializable]
  internal static class BugMailOpener
  {
    internal static void Invoke(object s, RoutedEventArgs ea)
    {
      string url;
      if (Tabbles_decl.gIsConfid)
      {
        url = "mailto:bugs@alt-vendor.example";
      }
      else
      {
        url = "mailto:bugs@vendor.example";
      }
      Tabbles_decl.openUrlInBrowserSafe(url);
    }
  }

  /// <summary>
  /// Second subscriber with the same behaviour as ClickSubscriber2; only the class differs.
  /// </summary>
  [Serializable]
  internal sealed class ClickSubscriber22 : FSharpFunc<RoutedEventHandler, Unit>
  {
    public MenuItem Target;
    internal ClickSubscriber22(MenuItem target)
    {
      this.Target = target;
    }
    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      Target.Click += eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Removal counterpart of ClickSubscriber22; it needs the same delegate instance that was added.
  /// </summary>
  [Serializable]
  internal sealed class ClickUnsubscriber22 : FSharpFunc<RoutedEventHandler, Unit>
  {
    public MenuItem Target;
    internal ClickUnsubscriber22(MenuItem target)
    {
      this.Target = target;
    }
    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      Target.Click -= eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Identical forwarding logic to CallbackRoutedHandler, kept as a separate class for this
  /// action's factory.
  /// </summary>
  [Serializable]
  internal sealed class CallbackRoutedHandler2
  {
    public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;
    public CallbackRoutedHandler2(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      this.callback = callback;
    }
    internal void Invoke(object sender, RoutedEventArgs args)
    {
      FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, sender, args);
    }
  }

  /// <summary>
  /// Builds a fresh CallbackRoutedHandler2 per call; the singleton below carries no state.
  /// </summary>
  [Serializable]
  internal sealed class CallbackRoutedHandlerFactory2 : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
  {
    internal CallbackRoutedHandlerFactory2()
    {
    }
    public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      return new RoutedEventHandler(new mainRec.CallbackRoutedHandler2(callback).Invoke);
    }
    internal static readonly mainRec.CallbackRoutedHandlerFactory2 Instance = new mainRec.CallbackRoutedHandlerFactory2();
  }

  /// <summary>
  /// Like the forum and mail handlers, picks one of two fixed addresses from gIsConfid at click
  /// time.
  /// </summary>
  [Serializable]
  internal static class HomepageOpener
  {
    internal static void Invoke(object s, RoutedEventArgs ea)
    {
      string url;
      if (Tabbles_decl.gIsConfid)
      {
        url = "http://www.alt-vendor.example";
      }
      else
      {
        url = "http://vendor.example";
      }
      Tabbles_decl.openUrlInBrowserSafe(url);
    }
  }

  /// <summary>
  /// Adds the delegate to this item's Click; pair it with ClickUnsubscriber3 on the same MenuItem.
  /// </summary>
  [Serializable]
  internal sealed class ClickSubscriber3 : FSharpFunc<RoutedEventHandler, Unit>
  {
    public MenuItem Target;
    internal ClickSubscriber3(MenuItem target)
    {
      this.Target = target;
    }
    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      Target.Click += eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Removes the delegate from Click; removing before adding is a no-op, not an error.
  /// </summary>
  [Serializable]
  internal sealed class ClickUnsubscriber3 : FSharpFunc<RoutedEventHandler, Unit>
  {
    public MenuItem Target;
    internal ClickUnsubscriber3(MenuItem target)
    {
      this.Target = target;
    }
    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      Target.Click -= eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Carries the callback for the third action group; sender and args are forwarded unchanged.
  /// </summary>
  [Serializable]
  internal sealed class CallbackRoutedHandler3
  {
    public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;
    public CallbackRoutedHandler3(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      this.callback = callback;
    }
    internal void Invoke(object sender, RoutedEventArgs args)
    {
      FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, sender, args);
    }
  }

  /// <summary>
  /// Each call wraps the callback in a new CallbackRoutedHandler3.
  /// </summary>
  [Serializable]
  internal sealed class CallbackRoutedHandlerFactory3 : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
  {
    internal CallbackRoutedHandlerFactory3()
    {
    }
    public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      return new RoutedEventHandler(new mainRec.CallbackRoutedHandler3(callback).Invoke);
    }
    internal static readonly mainRec.CallbackRoutedHandlerFactory3 Instance = new mainRec.CallbackRoutedHandlerFactory3();
  }

  /// <summary>
  /// Four-argument closure handed to uiQuickOpenTabbles as the step to run after the quick dialog;
  /// deriving from OptimizedClosures lets callers supply all four arguments at once instead of
  /// through curried calls.
  /// </summary>
  [Serializable]
  internal sealed class QuickOpenContinuation : OptimizedClosures.FSharpFunc<FSharpRef<Misc.quick_dialog_result>, TaggerLibCSharp.wnd_quick_combine, FSharpOption<TaggerLibCSharp.wnd_file_panel>, Tabbles_decl.userData, FSharpAsync<Unit>>
  {
    internal QuickOpenContinuation()
    {
    }
    public override FSharpAsync<Unit> Invoke(FSharpRef<Misc.quick_dialog_result> result, TaggerLibCSharp.wnd_quick_combine wnd, FSharpOption<TaggerLibCSharp.wnd_file_panel> mfp, Tabbles_decl.userData uid)
    {
      // Fixes the generic parameter of continueAfterQuickOpen to wnd_file_panel so it matches the
      // option type of mfp.
      return mainRec.continueAfterQuickOpen<TaggerLibCSharp.wnd_file_panel>(result, wnd, mfp, uid);
    }
    /// <summary>
    /// Stateless, so the one instance is reused by every quick-open click.
    /// </summary>
    internal static readonly mainRec.QuickOpenContinuation Instance = new mainRec.QuickOpenContinuation();
  }

  /// <summary>
  /// Captures the file panel and user data when the handler is created; each click reads the fields
  /// as they are at that moment.
  /// </summary>
  [Serializable]
  internal sealed class QuickOpenClickHandler
  {
    public TaggerLibCSharp.wnd_file_panel FilePanel;
    public Tabbles_decl.userData uid;
    public QuickOpenClickHandler(TaggerLibCSharp.wnd_file_panel filePanel, Tabbles_decl.userData uid)
    {
      this.FilePanel = filePanel;
      this.uid = uid;
    }
    internal void Invoke(object s, RoutedEventArgs ea)
    {
      // The same panel is passed twice, once as a Window option and once as a wnd_file_panel
      // option; the first argument is null and the dropdown menu is enabled through
      // Qod_enableDropdownMenu.
      FSharpAsync<Unit> work = mainRec.uiQuickOpenTabbles(null, FSharpOption<Window>.Some(FilePanel), FSharpOption<TaggerLibCSharp.wnd_file_panel>.Some(FilePanel), mainRec.QuickOpenContinuation.Instance, Misc.QuickOpenDisableDropDownMenu.Qod_enableDropdownMenu, uid);
      // StartImmediate runs the wrapped workflow on the clicking UI thread until its first
      // asynchronous wait; the null token argument is the F# None option, so the default
      // cancellation token applies.
      FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(work), null);
    }
  }

  /// <summary>
  /// Subscriber for the fourth group, same add-only behaviour as the others.
  /// </summary>
  [Serializable]
  internal sealed class ClickSubscriber4 : FSharpFunc<RoutedEventHandler, Unit>
  {
    public MenuItem Target;
    internal ClickSubscriber4(MenuItem target)
    {
      this.Target = target;
    }
    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      Target.Click += eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Unsubscriber for the fourth group.
  /// </summary>
  [Serializable]
  internal sealed class ClickUnsubscriber4 : FSharpFunc<RoutedEventHandler, Unit>
  {
    public MenuItem Target;
    internal ClickUnsubscriber4(MenuItem target)
    {
      this.Target = target;
    }
    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      Target.Click -= eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Forwarding target for delegates built by CallbackRoutedHandlerFactory4.
  /// </summary>
  [Serializable]
  internal sealed class CallbackRoutedHandler4
  {
    public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;
    public CallbackRoutedHandler4(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      this.callback = callback;
    }
    internal void Invoke(object sender, RoutedEventArgs args)
    {
      FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, sender, args);
    }
  }

  /// <summary>
  /// Each call wraps the callback in a new CallbackRoutedHandler4.
  /// </summary>
  [Serializable]
  internal sealed class CallbackRoutedHandlerFactory4 : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
  {
    internal CallbackRoutedHandlerFactory4()
    {
    }
    public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      return new RoutedEventHandler(new mainRec.CallbackRoutedHandler4(callback).Invoke);
    }
    internal static readonly mainRec.CallbackRoutedHandlerFactory4 Instance = new mainRec.CallbackRoutedHandlerFactory4();
  }

  /// <summary>
  /// Static because openGlobalSearch takes no arguments, unlike the quick-open and bookmark
  /// handlers that capture a panel.
  /// </summary>
  [Serializable]
  internal static class GlobalSearchClickHandler
  {
    internal static void Invoke(object s, RoutedEventArgs ea)
    {
      // The workflow is only built here; it runs once StartImmediate is called on the next line.
      FSharpAsync<Unit> work = wndInvisible.openGlobalSearch();
      FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(work), null);
    }
  }

  /// <summary>
  /// Subscriber for the fifth group.
  /// </summary>
  [Serializable]
  internal sealed class ClickSubscriber5 : FSharpFunc<RoutedEventHandler, Unit>
  {
    public MenuItem Target;
    internal ClickSubscriber5(MenuItem target)
    {
      this.Target = target;
    }
    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      Target.Click += eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Unsubscriber for the fifth group.
  /// </summary>
  [Serializable]
  internal sealed class ClickUnsubscriber5 : FSharpFunc<RoutedEventHandler, Unit>
  {
    public MenuItem Target;
    internal ClickUnsubscriber5(MenuItem target)
    {
      this.Target = target;
    }
    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      Target.Click -= eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Forwarding target for delegates built by CallbackRoutedHandlerFactory5.
  /// </summary>
  [Serializable]
  internal sealed class CallbackRoutedHandler5
  {
    public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;
    public CallbackRoutedHandler5(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      this.callback = callback;
    }
    internal void Invoke(object sender, RoutedEventArgs args)
    {
      FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, sender, args);
    }
  }

  /// <summary>
  /// Each call wraps the callback in a new CallbackRoutedHandler5.
  /// </summary>
  [Serializable]
  internal sealed class CallbackRoutedHandlerFactory5 : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
  {
    internal CallbackRoutedHandlerFactory5()
    {
    }
    public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      return new RoutedEventHandler(new mainRec.CallbackRoutedHandler5(callback).Invoke);
    }
    internal static readonly mainRec.CallbackRoutedHandlerFactory5 Instance = new mainRec.CallbackRoutedHandlerFactory5();
  }

  /// <summary>
  /// Holds the panel that becomes the owner Window for the bookmark workflow.
  /// </summary>
  [Serializable]
  internal sealed class AddBookmarkClickHandler
  {
    public TaggerLibCSharp.wnd_file_panel FilePanel;
    public AddBookmarkClickHandler(TaggerLibCSharp.wnd_file_panel filePanel)
    {
      this.FilePanel = filePanel;
    }
    internal void Invoke(object s, RoutedEventArgs ea)
    {
      // The panel is wrapped as Some Window; the second argument is passed as null.
      FSharpAsync<Unit> work = mainRec.ui_add_bookmark_with_quick_link(FSharpOption<Window>.Some(FilePanel), null);
      FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(work), null);
    }
  }

  /// <summary>
  /// Subscriber for the sixth group.
  /// </summary>
  [Serializable]
  internal sealed class ClickSubscriber6 : FSharpFunc<RoutedEventHandler, Unit>
  {
    public MenuItem Target;
    internal ClickSubscriber6(MenuItem target)
    {
      this.Target = target;
    }
    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      Target.Click += eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Unsubscriber for the sixth group.
  /// </summary>
  [Serializable]
  internal sealed class ClickUnsubscriber6 : FSharpFunc<RoutedEventHandler, Unit>
  {
    public MenuItem Target;
    internal ClickUnsubscriber6(MenuItem target)
    {
      this.Target = target;
    }
    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      Target.Click -= eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Forwarding target for delegates built by CallbackRoutedHandlerFactory6.
  /// </summary>
  [Serializable]
  internal sealed class CallbackRoutedHandler6
  {
    public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;
    public CallbackRoutedHandler6(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      this.callback = callback;
    }
    internal void Invoke(object sender, RoutedEventArgs args)
    {
      FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, sender, args);
    }
  }

  /// <summary>
  /// Each call wraps the callback in a new CallbackRoutedHandler6.
  /// </summary>
  [Serializable]
  internal sealed class CallbackRoutedHandlerFactory6 : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
  {
    internal CallbackRoutedHandlerFactory6()
    {
    }
    public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      return new RoutedEventHandler(new mainRec.CallbackRoutedHandler6(callback).Invoke);
    }
    internal static readonly mainRec.CallbackRoutedHandlerFactory6 Instance = new mainRec.CallbackRoutedHandlerFactory6();
  }

  /// <summary>
  /// Only the user data is captured; no window is kept.
  /// </summary>
  [Serializable]
  internal sealed class RulesDialogClickHandler
  {
    public Tabbles_decl.userData uid;
    public RulesDialogClickHandler(Tabbles_decl.userData uid)
    {
      this.uid = uid;
    }
    internal void Invoke(object s, RoutedEventArgs ea)
    {
      // The first argument to uiOpenRulesDialog is passed as null and uid as captured.
      FSharpAsync<Unit> work = mainRec.uiOpenRulesDialog(null, uid);
      FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(work), null);
    }
  }

  [Serializable]
  internal sealed partial class MenuItemClickAdder : FSharpFunc<RoutedEventHandler, Unit>
  {
    /// <summary>
    /// Menu item this closure works on; like the other Target fields here, it is public and can be
    /// reassigned.
    /// </summary>
    public MenuItem Target;
  }
}
