/*
 * Connects the search-option controls of a wndEditRule window to handlers that switch those
 * controls on and off. Three kinds of types work together. Adder and remover pairs attach or
 * detach a RoutedEventHandler on the Checked or Unchecked event of one CheckBox or RadioButton.
 * Factory singletons turn a curried F# callback, taking the sender and then the event args, into a
 * RoutedEventHandler by wrapping it in a forwarder. Updater classes capture the window, and
 * sometimes the sonoTabbles4 flag, and set IsEnabled on groups of its controls. Detaching works
 * only when the remover receives the same delegate instance that was given to the adder, because a
 * delegate built over a new forwarder does not compare equal.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using Microsoft.FSharp.Core;

public static partial class editRule
{
  /// <summary>
  /// Stateless converter from a curried sender-then-args callback to a RoutedEventHandler. Each
  /// call returns a new delegate bound to a new RoutedCallbackInvoker4 that holds the callback.
  /// </summary>
  [Serializable]
  internal sealed class CallbackHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
  {
    [DebuggerNonUserCode]
    internal CallbackHandlerFactory()
    {
    }

    public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      return new RoutedEventHandler(new RoutedCallbackInvoker4(callback).Invoke);
    }

    /// <summary>
    /// One shared instance is enough because the factory keeps no fields, so every caller can reuse
    /// it.
    /// </summary>
    internal static readonly CallbackHandlerFactory Instance = new CallbackHandlerFactory();
  }

  /// <summary>
  /// Enables the positive file-search controls when its Invoke runs as a routed handler. The window
  /// and the flag are fixed when the object is built and cannot change between firings.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  internal sealed class FileSearchControlsUpdater
  {
    /// <summary>
    /// Window whose controls are toggled. Invoke dereferences it with no null check, so it must be
    /// set before any event reaches the handler.
    /// </summary>
    public TaggerLibCSharp.wndEditRule Window;

    /// <summary>
    /// When true, the in-content check box stays disabled while the other four controls are
    /// enabled. When false, all five end up enabled.
    /// </summary>
    public bool sonoTabbles4;

    public FileSearchControlsUpdater(TaggerLibCSharp.wndEditRule window, bool sonoTabbles4)
    {
      this.Window = window;
      this.sonoTabbles4 = sonoTabbles4;
    }

    /// <summary>
    /// Ignores the sender and the event args. The outcome depends only on the captured flag, so
    /// every firing leaves the controls in the same state.
    /// </summary>
    internal void Invoke(object s, RoutedEventArgs ea)
    {
      Window.txtFileNamePattern.IsEnabled = true;
      Window.chkWholeWord.IsEnabled = true;
      // Example: with sonoTabbles4 true this sets IsEnabled to false. The pattern box and the path
      // and name options become usable, but the content option cannot be chosen.
      Window.chkInFileContent.IsEnabled = !sonoTabbles4;
      Window.chkInFilePath.IsEnabled = true;
      Window.chkInFileName.IsEnabled = true;
    }
  }

  /// <summary>
  /// Adds a handler to the Checked event of the captured check box. It is paired with
  /// CheckBoxCheckedRemover, which must receive the same delegate to undo the addition.
  /// </summary>
  [Serializable]
  internal sealed class CheckBoxCheckedAdder : FSharpFunc<RoutedEventHandler, Unit>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public CheckBox eventTarget;

    [DebuggerNonUserCode]
    internal CheckBoxCheckedAdder(CheckBox eventTarget)
    {
      this.eventTarget = eventTarget;
    }

    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      eventTarget.Checked += eventDelegate;
      // F# represents its unit value as null, so null is the normal return for a function typed to
      // return Unit.
      return null;
    }
  }

  /// <summary>
  /// Counterpart of CheckBoxCheckedAdder. Removing a delegate that was never added leaves the
  /// event's handler list unchanged rather than throwing.
  /// </summary>
  [Serializable]
  internal sealed class CheckBoxCheckedRemover : FSharpFunc<RoutedEventHandler, Unit>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public CheckBox eventTarget;

    [DebuggerNonUserCode]
    internal CheckBoxCheckedRemover(CheckBox eventTarget)
    {
      this.eventTarget = eventTarget;
    }

    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      eventTarget.Checked -= eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Adapts an F# curried callback to the two-argument shape RoutedEventHandler expects, and holds
  /// the callback for as long as the handler is referenced.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  internal sealed class CallbackForwarder
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

    public CallbackForwarder(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      this.callback = callback;
    }

    internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
    {
      // InvokeFast applies both arguments in one step, so a callback built to take two arguments
      // at once skips creating the intermediate one-argument function. The Unit result is
      // discarded.
      FSharpFunc<object, RoutedEventArgs>.InvokeFast(callback, delegateArg0, delegateArg1);
    }
  }

  /// <summary>
  /// Performs the same conversion as CallbackHandlerFactory but wraps the callback in a
  /// CallbackForwarder.
  /// </summary>
  [Serializable]
  internal sealed class ForwarderHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
  {
    [DebuggerNonUserCode]
    internal ForwarderHandlerFactory()
    {
    }

    public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      return new RoutedEventHandler(new CallbackForwarder(callback).Invoke);
    }

    internal static readonly ForwarderHandlerFactory Instance = new ForwarderHandlerFactory();
  }

  /// <summary>
  /// Enables the regular-expression text box and its in-content option. It forms the enabling half
  /// of a pair with RegExpControlsDisabler.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  internal sealed class RegExpControlsUpdater
  {
    public TaggerLibCSharp.wndEditRule Window;

    public bool sonoTabbles4;

    public RegExpControlsUpdater(TaggerLibCSharp.wndEditRule window, bool sonoTabbles4)
    {
      this.Window = window;
      this.sonoTabbles4 = sonoTabbles4;
    }

    internal void Invoke(object s, RoutedEventArgs ea)
    {
      Window.txtRegExp.IsEnabled = true;
      // Follows the same flag rule as the file-search updater: a true flag keeps the content
      // option disabled even though the text box is enabled.
      Window.chkRegexpInContent.IsEnabled = !sonoTabbles4;
    }
  }

  /// <summary>
  /// Attaches a handler to the Unchecked event of the captured check box, so a routine can react
  /// both when the box is ticked and when it is cleared.
  /// </summary>
  [Serializable]
  internal sealed class CheckBoxUncheckedAdder : FSharpFunc<RoutedEventHandler, Unit>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public CheckBox eventTarget;

    [DebuggerNonUserCode]
    internal CheckBoxUncheckedAdder(CheckBox eventTarget)
    {
      this.eventTarget = eventTarget;
    }

    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      eventTarget.Unchecked += eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Undoes CheckBoxUncheckedAdder, provided it is given a delegate equal to the one that was
  /// added.
  /// </summary>
  [Serializable]
  internal sealed class CheckBoxUncheckedRemover : FSharpFunc<RoutedEventHandler, Unit>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public CheckBox eventTarget;

    [DebuggerNonUserCode]
    internal CheckBoxUncheckedRemover(CheckBox eventTarget)
    {
      this.eventTarget = eventTarget;
    }

    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      eventTarget.Unchecked -= eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Behaves the same as CallbackForwarder and is created by DelegateForwarderFactory.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  internal sealed class DelegateCallbackForwarder
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

    public DelegateCallbackForwarder(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      this.callback = callback;
    }

    internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
    {
      FSharpFunc<object, RoutedEventArgs>.InvokeFast(callback, delegateArg0, delegateArg1);
    }
  }

  /// <summary>
  /// Stateless factory whose shared Instance builds handlers over DelegateCallbackForwarder.
  /// </summary>
  [Serializable]
  internal sealed class DelegateForwarderFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
  {
    [DebuggerNonUserCode]
    internal DelegateForwarderFactory()
    {
    }

    public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      return new RoutedEventHandler(new DelegateCallbackForwarder(callback).Invoke);
    }

    internal static readonly DelegateForwarderFactory Instance = new DelegateForwarderFactory();
  }

  /// <summary>
  /// Disables both regular-expression controls without consulting any flag. After it runs, neither
  /// control is usable, whatever value a RegExpControlsUpdater holds.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  internal sealed class RegExpControlsDisabler
  {
    public TaggerLibCSharp.wndEditRule Window;

    public RegExpControlsDisabler(TaggerLibCSharp.wndEditRule window)
    {
      this.Window = window;
    }

    internal void Invoke(object s, RoutedEventArgs ea)
    {
      Window.txtRegExp.IsEnabled = false;
      Window.chkRegexpInContent.IsEnabled = false;
    }
  }

  /// <summary>
  /// Another adder for a check box's Checked event, identical in effect to CheckBoxCheckedAdder.
  /// </summary>
  [Serializable]
  internal sealed class CheckedHandlerAttacher : FSharpFunc<RoutedEventHandler, Unit>
  {
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public CheckBox eventTarget;

    [DebuggerNonUserCode]
    internal CheckedHandlerAttacher(CheckBox eventTarget)
    {
      this.eventTarget = eventTarget;
    }

    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      eventTarget.Checked += eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Removes a handler from Checked. Pass the exact delegate that was given to the matching
  /// attacher, or nothing is removed.
  /// </summary>
  [Serializable]
  internal sealed class CheckedHandlerDetacher : FSharpFunc<RoutedEventHandler, Unit>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public CheckBox eventTarget;

    [DebuggerNonUserCode]
    internal CheckedHandlerDetacher(CheckBox eventTarget)
    {
      this.eventTarget = eventTarget;
    }

    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      eventTarget.Checked -= eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Forwarder built by AltForwarderFactory. It behaves the same as the other forwarders in this
  /// class.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  internal sealed class AltCallbackForwarder
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

    public AltCallbackForwarder(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      this.callback = callback;
    }

    internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
    {
      FSharpFunc<object, RoutedEventArgs>.InvokeFast(callback, delegateArg0, delegateArg1);
    }
  }

  [Serializable]
  internal sealed class AltForwarderFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
  {
    [DebuggerNonUserCode]
    internal AltForwarderFactory()
    {
    }

    public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      return new RoutedEventHandler(new AltCallbackForwarder(callback).Invoke);
    }

    internal static readonly AltForwarderFactory Instance = new AltForwarderFactory();
  }

  /// <summary>
  /// Mirrors FileSearchControlsUpdater for the negated pattern controls, whose names end in Neg.
  /// Each updater keeps its own copy of the window reference and the flag.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  internal sealed class NegatedFileSearchControlsUpdater
  {
    public TaggerLibCSharp.wndEditRule Window;
    public bool sonoTabbles4;
    public NegatedFileSearchControlsUpdater(TaggerLibCSharp.wndEditRule window, bool sonoTabbles4)
    {
      this.Window = window;
      this.sonoTabbles4 = sonoTabbles4;
    }

    internal void Invoke(object s, RoutedEventArgs ea)
    {
      Window.txtFileNamePatternNeg.IsEnabled = true;
      Window.chkWholeWordNeg.IsEnabled = true;
      // Applies the same flag rule: a true flag keeps the negated content option disabled while
      // the other four negated controls are enabled.
      Window.chkInFileContentNeg.IsEnabled = !sonoTabbles4;
      Window.chkInFilePathNeg.IsEnabled = true;
      Window.chkInFileNameNeg.IsEnabled = true;
    }
  }

  /// <summary>
  /// Attaches to a radio button's Checked event. In a grouped radio button, checking another member
  /// of the group raises Unchecked on this one, not Checked.
  /// </summary>
  [Serializable]
  internal sealed class RadioButtonCheckedAdder : FSharpFunc<RoutedEventHandler, Unit>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public RadioButton eventTarget;

    [DebuggerNonUserCode]
    internal RadioButtonCheckedAdder(RadioButton eventTarget)
    {
      this.eventTarget = eventTarget;
    }

    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      eventTarget.Checked += eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Detaches a handler from the radio button's Checked event, using the same delegate the adder
  /// received.
  /// </summary>
  [Serializable]
  internal sealed class RadioButtonCheckedRemover : FSharpFunc<RoutedEventHandler, Unit>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public RadioButton eventTarget;

    [DebuggerNonUserCode]
    internal RadioButtonCheckedRemover(RadioButton eventTarget)
    {
      this.eventTarget = eventTarget;
    }

    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      eventTarget.Checked -= eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Forwarder built by CheckedForwarderFactory, with the same two-argument application as the
  /// others.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  internal sealed class CheckedCallbackForwarder
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

    public CheckedCallbackForwarder(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      this.callback = callback;
    }

    internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
    {
      FSharpFunc<object, RoutedEventArgs>.InvokeFast(callback, delegateArg0, delegateArg1);
    }
  }

  [Serializable]
  internal sealed class CheckedForwarderFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
  {
    [DebuggerNonUserCode]
    internal CheckedForwarderFactory()
    {
    }

    public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      return new RoutedEventHandler(new CheckedCallbackForwarder(callback).Invoke);
    }

    internal static readonly CheckedForwarderFactory Instance = new CheckedForwarderFactory();
  }

  /// <summary>
  /// Sets only btnTargetTabble to enabled. BtnTargetDisabler does the reverse, so both must be
  /// attached for the button to switch back and forth.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  internal sealed class BtnTargetEnabler
  {
    public TaggerLibCSharp.wndEditRule Window;

    public BtnTargetEnabler(TaggerLibCSharp.wndEditRule window)
    {
      this.Window = window;
    }

    internal void Invoke(object s, RoutedEventArgs ea)
    {
      // No check of the current state: enabling an already enabled button has no visible effect.
      Window.btnTargetTabble.IsEnabled = true;
    }
  }

  /// <summary>
  /// Attaches a handler to a radio button's Unchecked event, which fires when another button in the
  /// same group becomes checked.
  /// </summary>
  [Serializable]
  internal sealed class RadioButtonUncheckedAdder : FSharpFunc<RoutedEventHandler, Unit>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public RadioButton eventTarget;

    [DebuggerNonUserCode]
    internal RadioButtonUncheckedAdder(RadioButton eventTarget)
    {
      this.eventTarget = eventTarget;
    }

    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      eventTarget.Unchecked += eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Detaches a handler from the radio button's Unchecked event. A delegate that was never added
  /// leaves the list unchanged.
  /// </summary>
  [Serializable]
  internal sealed class RadioButtonUncheckedRemover : FSharpFunc<RoutedEventHandler, Unit>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public RadioButton eventTarget;

    [DebuggerNonUserCode]
    internal RadioButtonUncheckedRemover(RadioButton eventTarget)
    {
      this.eventTarget = eventTarget;
    }

    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      eventTarget.Unchecked -= eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Forwarder built by UncheckedForwarderFactory, applying sender and args to the stored callback
  /// in one call.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  internal sealed class UncheckedCallbackForwarder
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

    public UncheckedCallbackForwarder(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      this.callback = callback;
    }

    internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
    {
      FSharpFunc<object, RoutedEventArgs>.InvokeFast(callback, delegateArg0, delegateArg1);
    }
  }

  /// <summary>
  /// Stateless factory whose single Instance wraps callbacks in UncheckedCallbackForwarder.
  /// </summary>
  [Serializable]
  internal sealed class UncheckedForwarderFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
  {
    [DebuggerNonUserCode]
    internal UncheckedForwarderFactory()
    {
    }

    public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      return new RoutedEventHandler(new UncheckedCallbackForwarder(callback).Invoke);
    }

    internal static readonly UncheckedForwarderFactory Instance = new UncheckedForwarderFactory();
  }

  /// <summary>
  /// Disables btnTargetTabble and touches no other control, so the regular-expression and
  /// file-search options keep their current state.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  internal sealed class BtnTargetDisabler
  {
    public TaggerLibCSharp.wndEditRule Window;

    public BtnTargetDisabler(TaggerLibCSharp.wndEditRule window)
    {
      this.Window = window;
    }

    internal void Invoke(object s, RoutedEventArgs ea)
    {
      Window.btnTargetTabble.IsEnabled = false;
    }
  }

  /// <summary>
  /// Another adder for a check box's Checked event. Its effect matches the other Checked adders in
  /// this class.
  /// </summary>
  [Serializable]
  internal sealed class CheckBoxCheckedHandlerAdder : FSharpFunc<RoutedEventHandler, Unit>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public CheckBox eventTarget;

    [DebuggerNonUserCode]
    internal CheckBoxCheckedHandlerAdder(CheckBox eventTarget)
    {
      this.eventTarget = eventTarget;
    }

    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      eventTarget.Checked += eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Removes a Checked handler from the captured check box. It must receive the delegate that the
  /// matching adder attached.
  /// </summary>
  [Serializable]
  internal sealed class CheckBoxCheckedHandlerRemover : FSharpFunc<RoutedEventHandler, Unit>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public CheckBox eventTarget;

    [DebuggerNonUserCode]
    internal CheckBoxCheckedHandlerRemover(CheckBox eventTarget)
    {
      this.eventTarget = eventTarget;
    }

    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      eventTarget.Checked -= eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Forwarder with the same behavior as the others, storing one curried callback and applying both
  /// event arguments at once.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  internal sealed class GenericCallbackForwarder
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

    public GenericCallbackForwarder(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      this.callback = callback;
    }

    internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
    {
      FSharpFunc<object, RoutedEventArgs>.InvokeFast(callback, delegateArg0, delegateArg1);
    }
  }

  [Serializable]
  internal sealed partial class CallbackHandlerFactory2 : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
  {
    /// <summary>
    /// The constructor stores nothing, so every instance of this factory behaves alike.
    /// </summary>
    [DebuggerNonUserCode]
    internal CallbackHandlerFactory2()
    {
    }
  }
}
