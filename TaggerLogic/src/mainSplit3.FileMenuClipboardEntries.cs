/*
 * Wires file context-menu entries to their actions and builds an async that yields a file's
 * display name. Each factory turns a curried F# callback taking sender and event args into a WPF
 * RoutedEventHandler by wrapping it in a new relay object. The add and detach function objects
 * then attach that delegate to a MenuItem's Click event or remove it. Click handler objects
 * capture a user data value, a list of ctInDbFormat or a fileInDbFormat, and on each click start
 * the matching async on the calling thread, wrapped by
 * Misc.catchAsyncExcAndShowCrashExceptCanceled. The file-name async runs Path.GetFileName on the
 * file's path inside a try-with whose handler maps any exception to pathWhenNoFileName's result.
 */
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using static Tabbles_decl;
using System.Threading;

public static partial class mainSplit3
{
  /// <summary>
  /// Function object, taking a handler and returning unit, that removes that handler from Item's
  /// Click event; Item is fixed at construction, so one instance serves one menu item.
  /// </summary>
  [Serializable]
  internal sealed class DetachClickHandler : Microsoft.FSharp.Core.FSharpFunc<RoutedEventHandler, Microsoft.FSharp.Core.Unit>
  {
    public MenuItem Item;

    [System.Diagnostics.DebuggerNonUserCode]
    internal DetachClickHandler(MenuItem item)
    {
      this.Item = item;
    }

    public override Microsoft.FSharp.Core.Unit Invoke(RoutedEventHandler eventDelegate)
    {
      // Delegate removal matches by equality of target object and method, so this only detaches a
      // handler that was added earlier as that same delegate; a delegate freshly built by a
      // factory from the same callback has a new relay target and removes nothing, without any
      // error.
      Item.Click -= eventDelegate;
      // F# represents the unit value as null, so returning null is the function's normal unit
      // result.
      return null;
    }
  }

  /// <summary>
  /// Relay object whose Invoke has the RoutedEventHandler signature, so a curried F# callback can
  /// back a WPF delegate; the callback is stored once and never replaced.
  /// </summary>
  [Serializable]
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
  [System.Runtime.CompilerServices.SpecialName]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class CallbackEventInvoker
  {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Microsoft.FSharp.Core.Unit>> callback;

    public CallbackEventInvoker(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Microsoft.FSharp.Core.Unit>> callback)
    {
      this.callback = callback;
    }

    internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
    {
      // InvokeFast applies both arguments in one call when the callback is an optimized
      // two-argument F# function, and otherwise applies sender first and then the event args to
      // the function it returns.
      FSharpFunc<object, RoutedEventArgs>.InvokeFast<Microsoft.FSharp.Core.Unit>(this.callback, delegateArg0, delegateArg1);
    }
  }

  /// <summary>
  /// Stateless converter from a curried callback to a RoutedEventHandler, for use with the add and
  /// detach function objects around it.
  /// </summary>
  [Serializable]
  internal sealed class CallbackHandlerFactory2 : Microsoft.FSharp.Core.FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Microsoft.FSharp.Core.Unit>>, RoutedEventHandler>
  {
    [System.Diagnostics.DebuggerNonUserCode]
    internal CallbackHandlerFactory2()
    {
    }

    public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Microsoft.FSharp.Core.Unit>> callback)
    {
      // Every call allocates a new relay and so a new delegate; for a later detach to work, the
      // caller must keep this returned delegate and hand the same one to the detach function.
      return new RoutedEventHandler(new mainSplit3.CallbackEventInvoker(callback).Invoke);
    }

    /// <summary>
    /// The factory holds no state, so one shared instance serves every caller.
    /// </summary>
    internal static readonly mainSplit3.CallbackHandlerFactory2 Instance = new mainSplit3.CallbackHandlerFactory2();
  }

  /// <summary>
  /// Click handler that passes the captured uid and the click's sender and args to
  /// mainRec.file_action_clicked and runs the result.
  /// </summary>
  [Serializable]
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
  [System.Runtime.CompilerServices.SpecialName]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class FileActionClickHandler3
  {
    public userData uid;

    public FileActionClickHandler3(userData uid)
    {
      this.uid = uid;
    }

    internal void Invoke(object s, RoutedEventArgs ea)
    {
      // The async is built fresh on each click from this click's sender and args, so successive
      // clicks never share a run.
      FSharpAsync<Microsoft.FSharp.Core.Unit> action = mainRec.file_action_clicked(this.uid, s, ea);
      // StartImmediate runs the async on the current thread, here the UI thread raising Click,
      // until its first asynchronous wait; passing null as the option means no cancellation token,
      // so the default one is used.
      FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(action), (Microsoft.FSharp.Core.FSharpOption<System.Threading.CancellationToken>)null);
    }
  }

  /// <summary>
  /// Function object that adds a handler to Item's Click event; nothing checks for duplicates, so
  /// adding the same delegate twice makes it run twice per click until it is removed twice.
  /// </summary>
  [Serializable]
  internal sealed class AddCutHandler : Microsoft.FSharp.Core.FSharpFunc<RoutedEventHandler, Microsoft.FSharp.Core.Unit>
  {
    public MenuItem Item;

    [System.Diagnostics.DebuggerNonUserCode]
    internal AddCutHandler(MenuItem item)
    {
      this.Item = item;
    }

    public override Microsoft.FSharp.Core.Unit Invoke(RoutedEventHandler eventDelegate)
    {
      Item.Click += eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Removes a handler from Item's Click event; it succeeds only for the exact delegate that was
  /// added, as with the other detach function objects here.
  /// </summary>
  [Serializable]
  internal sealed class DetachItemClickHandler : Microsoft.FSharp.Core.FSharpFunc<RoutedEventHandler, Microsoft.FSharp.Core.Unit>
  {
    public MenuItem Item;

    [System.Diagnostics.DebuggerNonUserCode]
    internal DetachItemClickHandler(MenuItem item)
    {
      this.Item = item;
    }

    public override Microsoft.FSharp.Core.Unit Invoke(RoutedEventHandler eventDelegate)
    {
      Item.Click -= eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Relay with the RoutedEventHandler signature that forwards sender and args to the stored
  /// curried callback.
  /// </summary>
  [Serializable]
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
  [System.Runtime.CompilerServices.SpecialName]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class CallbackEventRelay
  {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Microsoft.FSharp.Core.Unit>> callback;

    public CallbackEventRelay(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Microsoft.FSharp.Core.Unit>> callback)
    {
      this.callback = callback;
    }

    internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
    {
      // Calls the curried callback with both arguments through InvokeFast, taking the two-argument
      // path when the callback supports it.
      FSharpFunc<object, RoutedEventArgs>.InvokeFast<Microsoft.FSharp.Core.Unit>(this.callback, delegateArg0, delegateArg1);
    }
  }

  /// <summary>
  /// Wraps a curried callback in a new CallbackEventRelay and returns its Invoke as a
  /// RoutedEventHandler; keep the result if the handler must be removed later.
  /// </summary>
  [Serializable]
  internal sealed class CutEventFactory : Microsoft.FSharp.Core.FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Microsoft.FSharp.Core.Unit>>, RoutedEventHandler>
  {
    [System.Diagnostics.DebuggerNonUserCode]
    internal CutEventFactory()
    {
    }

    public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Microsoft.FSharp.Core.Unit>> callback)
    {
      return new RoutedEventHandler(new mainSplit3.CallbackEventRelay(callback).Invoke);
    }

    /// <summary>
    /// Shared instance, since the factory carries no state.
    /// </summary>
    internal static readonly mainSplit3.CutEventFactory Instance = new mainSplit3.CutEventFactory();
  }

  /// <summary>
  /// Click handler that copies the captured ctInDbFormat list to the clipboard through
  /// mainSplit2.uiCopyCtsToClipboard with its flag set to true.
  /// </summary>
  [Serializable]
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
  [System.Runtime.CompilerServices.SpecialName]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class CopyCtsEnabledHandler
  {
    /// <summary>
    /// Set once at construction; an F# list is immutable, so every click copies the same items that
    /// were captured.
    /// </summary>
    public FSharpList<ctInDbFormat> Contents;

    public CopyCtsEnabledHandler(FSharpList<ctInDbFormat> contents)
    {
      this.Contents = contents;
    }

    internal void Invoke(object s, RoutedEventArgs ea)
    {
      // This handler and CopyClickInvoker differ only in this flag: true here, false there.
      FSharpAsync<Microsoft.FSharp.Core.Unit> copy = mainSplit2.uiCopyCtsToClipboard(this.Contents, true);
      // Started on the clicking thread with no cancellation token; the wrapper from Misc decides
      // what happens to exceptions thrown by the copy.
      FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(copy), (Microsoft.FSharp.Core.FSharpOption<System.Threading.CancellationToken>)null);
    }
  }

  /// <summary>
  /// Attaches a handler to Item's Click; pair it with the matching detach object and the same
  /// delegate to undo it.
  /// </summary>
  [Serializable]
  internal sealed class AddCopyHandler : Microsoft.FSharp.Core.FSharpFunc<RoutedEventHandler, Microsoft.FSharp.Core.Unit>
  {
    public MenuItem Item;

    [System.Diagnostics.DebuggerNonUserCode]
    internal AddCopyHandler(MenuItem item)
    {
      this.Item = item;
    }

    public override Microsoft.FSharp.Core.Unit Invoke(RoutedEventHandler eventDelegate)
    {
      Item.Click += eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Detaches a handler from Item's Click by delegate equality; an unknown delegate is ignored
  /// without any error.
  /// </summary>
  [Serializable]
  internal sealed class DetachMenuClickHandler : Microsoft.FSharp.Core.FSharpFunc<RoutedEventHandler, Microsoft.FSharp.Core.Unit>
  {
    public MenuItem Item;

    [System.Diagnostics.DebuggerNonUserCode]
    internal DetachMenuClickHandler(MenuItem item)
    {
      this.Item = item;
    }

    public override Microsoft.FSharp.Core.Unit Invoke(RoutedEventHandler eventDelegate)
    {
      Item.Click -= eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Relay that lets the stored curried callback serve as a RoutedEventHandler target.
  /// </summary>
  [Serializable]
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
  [System.Runtime.CompilerServices.SpecialName]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class CallbackEventWrapper
  {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Microsoft.FSharp.Core.Unit>> callback;

    public CallbackEventWrapper(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Microsoft.FSharp.Core.Unit>> callback)
    {
      this.callback = callback;
    }

    internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
    {
      FSharpFunc<object, RoutedEventArgs>.InvokeFast<Microsoft.FSharp.Core.Unit>(this.callback, delegateArg0, delegateArg1);
    }
  }

  /// <summary>
  /// Builds a new relay per call and exposes its Invoke as the event delegate; two calls with one
  /// callback give two delegates that are not equal.
  /// </summary>
  [Serializable]
  internal sealed class CopyEventFactory : Microsoft.FSharp.Core.FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Microsoft.FSharp.Core.Unit>>, RoutedEventHandler>
  {
    [System.Diagnostics.DebuggerNonUserCode]
    internal CopyEventFactory()
    {
    }

    public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Microsoft.FSharp.Core.Unit>> callback)
    {
      return new RoutedEventHandler(new mainSplit3.CallbackEventWrapper(callback).Invoke);
    }

    /// <summary>
    /// Stateless, so one shared instance serves every caller.
    /// </summary>
    internal static readonly mainSplit3.CopyEventFactory Instance = new mainSplit3.CopyEventFactory();
  }

  /// <summary>
  /// Click handler that copies the captured list of ctInDbFormat to the clipboard with the flag set
  /// to false.
  /// </summary>
  [Serializable]
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
  [System.Runtime.CompilerServices.SpecialName]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class CopyClickInvoker
  {
    public FSharpList<ctInDbFormat> Contents;

    public CopyClickInvoker(FSharpList<ctInDbFormat> contents)
    {
      this.Contents = contents;
    }

    internal void Invoke(object s, RoutedEventArgs ea)
    {
      // False is the only difference from CopyCtsEnabledHandler, which passes true for the same
      // list type.
      FSharpAsync<Microsoft.FSharp.Core.Unit> copy = mainSplit2.uiCopyCtsToClipboard(this.Contents, false);
      FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(copy), (Microsoft.FSharp.Core.FSharpOption<System.Threading.CancellationToken>)null);
    }
  }

  /// <summary>
  /// Adds a handler to Item's Click event, with no duplicate check.
  /// </summary>
  [Serializable]
  internal sealed class AddPasteHandler : Microsoft.FSharp.Core.FSharpFunc<RoutedEventHandler, Microsoft.FSharp.Core.Unit>
  {
    public MenuItem Item;

    [System.Diagnostics.DebuggerNonUserCode]
    internal AddPasteHandler(MenuItem item)
    {
      this.Item = item;
    }

    public override Microsoft.FSharp.Core.Unit Invoke(RoutedEventHandler eventDelegate)
    {
      Item.Click += eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Removes a handler from Item's Click event; it needs the same delegate instance that was added.
  /// </summary>
  [Serializable]
  internal sealed class DetachMenuItemClickHandler : Microsoft.FSharp.Core.FSharpFunc<RoutedEventHandler, Microsoft.FSharp.Core.Unit>
  {
    public MenuItem Item;

    [System.Diagnostics.DebuggerNonUserCode]
    internal DetachMenuItemClickHandler(MenuItem item)
    {
      this.Item = item;
    }

    public override Microsoft.FSharp.Core.Unit Invoke(RoutedEventHandler eventDelegate)
    {
      Item.Click -= eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Relay that forwards a click's sender and args to the stored curried callback.
  /// </summary>
  [Serializable]
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
  [System.Runtime.CompilerServices.SpecialName]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class CallbackEventAdapter
  {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Microsoft.FSharp.Core.Unit>> callback;

    public CallbackEventAdapter(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Microsoft.FSharp.Core.Unit>> callback)
    {
      this.callback = callback;
    }

    internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
    {
      FSharpFunc<object, RoutedEventArgs>.InvokeFast<Microsoft.FSharp.Core.Unit>(this.callback, delegateArg0, delegateArg1);
    }
  }

  /// <summary>
  /// Converts a curried callback into a RoutedEventHandler through a new CallbackEventAdapter on
  /// each call.
  /// </summary>
  [Serializable]
  internal sealed class AdapterHandlerFactory : Microsoft.FSharp.Core.FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Microsoft.FSharp.Core.Unit>>, RoutedEventHandler>
  {
    [System.Diagnostics.DebuggerNonUserCode]
    internal AdapterHandlerFactory()
    {
    }

    public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Microsoft.FSharp.Core.Unit>> callback)
    {
      return new RoutedEventHandler(new mainSplit3.CallbackEventAdapter(callback).Invoke);
    }

    internal static readonly mainSplit3.AdapterHandlerFactory Instance = new mainSplit3.AdapterHandlerFactory();
  }

  /// <summary>
  /// Click handler that pastes clipboard files into the directory given by the captured
  /// fileInDbFormat, through mainRec.pasteFilesInClipboardToDir.
  /// </summary>
  [Serializable]
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
  [System.Runtime.CompilerServices.SpecialName]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class FileClipboardPasteHandler
  {
    public fileInDbFormat File;

    public FileClipboardPasteHandler(fileInDbFormat file)
    {
      this.File = file;
    }

    internal void Invoke(object s, RoutedEventArgs ea)
    {
      // The target is the File captured at construction, not anything read from the sender or
      // event args, which this method ignores.
      FSharpAsync<Microsoft.FSharp.Core.Unit> paste = mainRec.pasteFilesInClipboardToDir(this.File);
      // Runs at once on the clicking thread with the default cancellation token, inside the Misc
      // exception wrapper.
      FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(paste), (Microsoft.FSharp.Core.FSharpOption<System.Threading.CancellationToken>)null);
    }
  }

  /// <summary>
  /// Adds a handler to Item's Click event; every added delegate runs on each click.
  /// </summary>
  [Serializable]
  internal sealed class AddShortcutHandler : Microsoft.FSharp.Core.FSharpFunc<RoutedEventHandler, Microsoft.FSharp.Core.Unit>
  {
    public MenuItem Item;

    [System.Diagnostics.DebuggerNonUserCode]
    internal AddShortcutHandler(MenuItem item)
    {
      this.Item = item;
    }

    public override Microsoft.FSharp.Core.Unit Invoke(RoutedEventHandler eventDelegate)
    {
      Item.Click += eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Removes a handler from Item's Click event by delegate equality.
  /// </summary>
  [Serializable]
  internal sealed class DetachPasteClickHandler : Microsoft.FSharp.Core.FSharpFunc<RoutedEventHandler, Microsoft.FSharp.Core.Unit>
  {
    public MenuItem Item;

    [System.Diagnostics.DebuggerNonUserCode]
    internal DetachPasteClickHandler(MenuItem item)
    {
      this.Item = item;
    }

    public override Microsoft.FSharp.Core.Unit Invoke(RoutedEventHandler eventDelegate)
    {
      Item.Click -= eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Relay with the RoutedEventHandler signature around a stored curried callback.
  /// </summary>
  [Serializable]
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
  [System.Runtime.CompilerServices.SpecialName]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class CallbackEventBinder
  {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Microsoft.FSharp.Core.Unit>> callback;

    public CallbackEventBinder(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Microsoft.FSharp.Core.Unit>> callback)
    {
      this.callback = callback;
    }

    internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
    {
      FSharpFunc<object, RoutedEventArgs>.InvokeFast<Microsoft.FSharp.Core.Unit>(this.callback, delegateArg0, delegateArg1);
    }
  }

  /// <summary>
  /// Wraps a curried callback in a new CallbackEventBinder and returns its Invoke as a
  /// RoutedEventHandler.
  /// </summary>
  [Serializable]
  internal sealed class BinderHandlerFactory : Microsoft.FSharp.Core.FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Microsoft.FSharp.Core.Unit>>, RoutedEventHandler>
  {
    [System.Diagnostics.DebuggerNonUserCode]
    internal BinderHandlerFactory()
    {
    }

    public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Microsoft.FSharp.Core.Unit>> callback)
    {
      return new RoutedEventHandler(new mainSplit3.CallbackEventBinder(callback).Invoke);
    }

    internal static readonly mainSplit3.BinderHandlerFactory Instance = new mainSplit3.BinderHandlerFactory();
  }

  /// <summary>
  /// Async body that completes at once with the stored string, acting as an F# async return of a
  /// value fixed at construction.
  /// </summary>
  [Serializable]
  internal sealed class ConstantStringAsync : Microsoft.FSharp.Core.FSharpFunc<AsyncActivation<string>, AsyncReturn>
  {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public string value;

    [System.Diagnostics.DebuggerNonUserCode]
    internal ConstantStringAsync(string value)
    {
      this.value = value;
    }

    public override AsyncReturn Invoke(AsyncActivation<string> ctxt)
    {
      // Success hands the value to the activation's success continuation, so the async ends here
      // with no waiting.
      return AsyncActivation<string>.Success(ctxt, this.value);
    }
  }

  /// <summary>
  /// Delayed step for the file-name async: on invocation it computes the file name and returns an
  /// async that yields it.
  /// </summary>
  [Serializable]
  internal sealed class FileNameAsyncFactory : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<string>>
  {
    public fileInDbFormat File;

    [System.Diagnostics.DebuggerNonUserCode]
    internal FileNameAsyncFactory(fileInDbFormat file)
    {
      this.File = file;
    }

    public override FSharpAsync<string> Invoke(Microsoft.FSharp.Core.Unit unitVar)
    {
      // Runs only when Delay invokes this step, so an exception thrown here surfaces inside the
      // running async; for example a fiPath of C:\docs\report.txt gives report.txt.
      string fileName = System.IO.Path.GetFileName(this.File.fiPath);
      return AsyncPrimitives.MakeAsync<string>(new mainSplit3.ConstantStringAsync(fileName));
    }
  }

  /// <summary>
  /// Async body that completes immediately with the string it was built with, in the same way as
  /// ConstantStringAsync.
  /// </summary>
  [Serializable]
  internal sealed class StringAsyncActivation : Microsoft.FSharp.Core.FSharpFunc<AsyncActivation<string>, AsyncReturn>
  {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public string value;

    [System.Diagnostics.DebuggerNonUserCode]
    internal StringAsyncActivation(string value)
    {
      this.value = value;
    }

    public override AsyncReturn Invoke(AsyncActivation<string> ctxt)
    {
      return AsyncActivation<string>.Success(ctxt, this.value);
    }
  }

  /// <summary>
  /// Exception handler passed to TryWith for the file-name async; it keeps File so the fallback can
  /// be built from the same file whose name lookup failed.
  /// </summary>
  [Serializable]
  internal sealed class FileNameErrorHandler : Microsoft.FSharp.Core.FSharpFunc<Exception, FSharpOption<FSharpAsync<string>>>
  {
    public fileInDbFormat File;

    [System.Diagnostics.DebuggerNonUserCode]
    internal FileNameErrorHandler(fileInDbFormat file)
    {
      this.File = file;
    }

    public override FSharpOption<FSharpAsync<string>> Invoke(Exception x)
    {
      // Every exception is mapped to Some, so the failure never reaches the caller; the string
      // comes from pathWhenNoFileName, given this file and the exception.
      return FSharpOption<FSharpAsync<string>>.Some(mainSplit3.pathWhenNoFileName(this.File, x));
    }
  }

  /// <summary>
  /// Async body that runs computation under a try-with, sending any exception it raises to a
  /// FileNameErrorHandler for the same File.
  /// </summary>
  [Serializable]
  internal sealed class TryWithFileNameAsync : Microsoft.FSharp.Core.FSharpFunc<AsyncActivation<string>, AsyncReturn>
  {
    public fileInDbFormat File;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync<string> computation;

    [System.Diagnostics.DebuggerNonUserCode]
    internal TryWithFileNameAsync(fileInDbFormat file, FSharpAsync<string> computation)
    {
      this.File = file;
      this.computation = computation;
    }

    public override AsyncReturn Invoke(AsyncActivation<string> ctxt)
    {
      // TryWith starts computation with ctxt; on success its string goes on unchanged, and on an
      // exception the handler's Some result is run in its place.
      return AsyncPrimitives.TryWith<string>(ctxt, this.computation, new mainSplit3.FileNameErrorHandler(this.File));
    }
  }

  /// <summary>
  /// Entry point for the file-name async: returns, for the captured file, an async that yields its
  /// name or pathWhenNoFileName's fallback.
  /// </summary>
  [Serializable]
  internal sealed class DelayedFileNameAsync : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<string>>
  {
    public fileInDbFormat File;

    [System.Diagnostics.DebuggerNonUserCode]
    internal DelayedFileNameAsync(fileInDbFormat file)
    {
      this.File = file;
    }

    public override FSharpAsync<string> Invoke(Microsoft.FSharp.Core.Unit unitVar)
    {
      // Delay postpones Path.GetFileName until the async runs, so a throw happens inside the
      // try-with below; called eagerly here, it would throw out of Invoke, past the handler.
      FSharpAsync<string> fsharpAsync = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<string>(new mainSplit3.FileNameAsyncFactory(this.File));
      // The delayed name lookup becomes the protected body of TryWithFileNameAsync, which pairs it
      // with the fallback handler.
      return AsyncPrimitives.MakeAsync<string>(new mainSplit3.TryWithFileNameAsync(this.File, fsharpAsync));
    }
  }

  /// <summary>
  /// Async body that completes at once with unit; it keeps no state, so one shared instance is
  /// enough.
  /// </summary>
  [Serializable]
  internal sealed class UnitAsyncCompletion : Microsoft.FSharp.Core.FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.Unit>, AsyncReturn>
  {
    [System.Diagnostics.DebuggerNonUserCode]
    internal UnitAsyncCompletion()
    {
    }

    public override AsyncReturn Invoke(AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
    {
      // Null is the F# unit value, passed to the success continuation so the async finishes with
      // no work.
      return AsyncActivation<Microsoft.FSharp.Core.Unit>.Success(ctxt, (Microsoft.FSharp.Core.Unit) null);
    }

    internal static readonly mainSplit3.UnitAsyncCompletion Instance = new mainSplit3.UnitAsyncCompletion();
  }

  /// <summary>
  /// Binder-shaped step taking unit and returning an async that finishes at once, for use as the
  /// last step of a unit async chain.
  /// </summary>
  [Serializable]
  internal sealed class CompletionStep : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>
  {
    [System.Diagnostics.DebuggerNonUserCode]
    internal CompletionStep()
    {
    }

    public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar)
    {
      // Returns an async built on the shared UnitAsyncCompletion, so no new body is allocated on
      // each call.
      return AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(mainSplit3.UnitAsyncCompletion.Instance);
    }

    internal static readonly mainSplit3.CompletionStep Instance = new mainSplit3.CompletionStep();
  }

  [Serializable]
  internal sealed partial class AsyncBindStep3 : Microsoft.FSharp.Core.FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.Unit>, AsyncReturn>
  {
    /// <summary>
    /// The unit-returning async run first in this bind-shaped step.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync<Microsoft.FSharp.Core.Unit> computation;
    /// <summary>
    /// Continuation of type unit to async of unit, paired with computation; it is fixed at
    /// construction and neither field is reassigned.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> binder;

    [System.Diagnostics.DebuggerNonUserCode]
    internal AsyncBindStep3(FSharpAsync<Microsoft.FSharp.Core.Unit> computation, FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
  }
}
