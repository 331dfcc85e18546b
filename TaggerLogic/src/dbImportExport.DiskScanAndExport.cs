/*
 * Checks whether each path in a previously generated list of (path, is-directory) pairs exists on
 * disk, then shows how many were found and how many were not. Each class is a function object that
 * is one step of an F# async workflow: ExportWorkflow wraps ExistenceScanStep in a try/finally,
 * ExistenceScanStep loops FileEntryChecker over the list and then runs ResultMessageShower, and
 * the Bind wrappers chain each step to the next. Two shared FSharpRef<int> cells are incremented
 * by the counters and read by the message step. The path list sits in a shared cell holding an
 * option, which must hold a value before the scan runs.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;


public static partial class dbImportExport {
    /// <summary>
    /// Unsubscribes the given delegate from the stored button's Click event and returns null, which
    /// stands for F# unit. Delegate removal matches by target and method, so the delegate passed in
    /// must be the instance that was added; a fresh one from RoutedEventHandlerFactory would not
    /// match and nothing would be removed.
    /// </summary>
    [Serializable]
    internal sealed class ClickHandlerRemover : FSharpFunc<RoutedEventHandler, Unit> {
      
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]

      public Button eventTarget;
      [DebuggerNonUserCode]
      internal ClickHandlerRemover (Button eventTarget) {
        this.eventTarget = eventTarget;
        
      }
      
      public override Unit Invoke(RoutedEventHandler eventDelegate) {
        eventTarget.Click -= eventDelegate;
        return null;}
    }
    
    /// <summary>
    /// Turns a curried F# function (sender, then event args) into an instance method with the
    /// two-argument shape that RoutedEventHandler needs.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class CallbackAdapter {
      
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;
      public CallbackAdapter(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback) {
        this.callback = callback;
        
      }
      internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1) {
        
        // The curried function is applied in two steps: the sender yields an intermediate
        // function, which then receives the event args.
        callback.Invoke(delegateArg0).Invoke(delegateArg1);}
    }
    
    /// <summary>
    /// Builds a RoutedEventHandler from a curried callback. It holds no state, so one shared
    /// Instance serves every call. Each call wraps the callback in a new CallbackAdapter, so two
    /// calls with the same callback give delegates that do not compare equal.
    /// </summary>
    [Serializable]
    internal sealed class RoutedEventHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler> {
      internal static readonly RoutedEventHandlerFactory Instance = new RoutedEventHandlerFactory();
      [DebuggerNonUserCode]
      internal RoutedEventHandlerFactory () {
        
      }
      
      public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback) {
        return new RoutedEventHandler(new CallbackAdapter(callback).Invoke);}
    }
    
    /// <summary>
    /// Continuation that runs after a directory-existence check and increments exactly one of the
    /// two shared counters. For example, with three directories of which two exist, the counters
    /// end at existing 2 and non-existing 1.
    /// </summary>
    [Serializable]
    internal sealed class DirectoryExistenceCounter : FSharpFunc<bool, FSharpAsync<Unit>> {
      public FSharpRef<int> howManyExisting;
      public FSharpRef<int> howManyNonExisting;
      [DebuggerNonUserCode]
      internal DirectoryExistenceCounter (FSharpRef<int> howManyExisting, FSharpRef<int> howManyNonExisting) {
        this.howManyExisting = howManyExisting;
        this.howManyNonExisting = howManyNonExisting;
        
      }
      
      /// <summary>
      /// Returns the empty async from Zero after the increment, so this step finishes at once with
      /// unit.
      /// </summary>
      public override FSharpAsync<Unit> Invoke(bool dire) {
        if (dire) {
          howManyExisting.contents = howManyExisting.contents + 1;
          return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
        else {
          howManyNonExisting.contents = howManyNonExisting.contents + 1;
          return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();}
      }
    }
    
    /// <summary>
    /// Async step that, when started with a continuation context, runs the directory check and
    /// passes its bool result to the binder.
    /// </summary>
    [Serializable]
    internal sealed class DirectoryCheckBinding : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
      
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public FSharpAsync<bool> computation;
      
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public FSharpFunc<bool, FSharpAsync<Unit>> binder;
      [DebuggerNonUserCode]
      internal DirectoryCheckBinding(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<Unit>> binder) {
        this.computation = computation;
        this.binder = binder;
        
      }
      
      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
        return AsyncPrimitives.Bind(ctxt, computation, binder);}
    }
    
    /// <summary>
    /// Same behaviour as DirectoryExistenceCounter, but used for file entries. Both counters are
    /// shared, so the final totals mix files and directories together.
    /// </summary>
    [Serializable]
    internal sealed class FileExistenceCounter : FSharpFunc<bool, FSharpAsync<Unit>> {
      public FSharpRef<int> howManyExisting;
      public FSharpRef<int> howManyNonExisting;
      [DebuggerNonUserCode]
      internal FileExistenceCounter (FSharpRef<int> howManyExisting, FSharpRef<int> howManyNonExisting) {
        this.howManyExisting = howManyExisting;
        this.howManyNonExisting = howManyNonExisting;
        
      }
      
      public override FSharpAsync<Unit> Invoke(bool fex) {
        if (fex) {
          howManyExisting.contents = howManyExisting.contents + 1;
          return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
        else {
          howManyNonExisting.contents = howManyNonExisting.contents + 1;
          return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();}
      }
    }
    
    /// <summary>
    /// Async step that runs the file check and passes its bool result to the file counter.
    /// </summary>
    [Serializable]
    internal sealed class FileCheckBinding : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
      
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public FSharpAsync<bool> computation;
      
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public FSharpFunc<bool, FSharpAsync<Unit>> binder;
      [DebuggerNonUserCode]
      internal FileCheckBinding(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<Unit>> binder) {
        this.computation = computation;
        this.binder = binder;
        
      }
      
      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
        return AsyncPrimitives.Bind(ctxt, computation, binder);}
    }
    
    /// <summary>
    /// Returns an async that completes immediately with unit. It holds no state, so a single shared
    /// Instance is reused.
    /// </summary>
    [Serializable]
    internal sealed class UnitAsyncZero : FSharpFunc<Unit, FSharpAsync<Unit>> {
      internal static readonly UnitAsyncZero Instance = new UnitAsyncZero();
      [DebuggerNonUserCode]
      internal UnitAsyncZero () {
        
      }
      
      public override FSharpAsync<Unit> Invoke(Unit unitVar) {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();}
    }
    
    /// <summary>
    /// Continuation that ignores its unit input and returns the async it was built with.
    /// </summary>
    [Serializable]
    internal sealed class ReturnStoredAsync2 : FSharpFunc<Unit, FSharpAsync<Unit>> {
      
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation2;
      [DebuggerNonUserCode]
      internal ReturnStoredAsync2(FSharpAsync<Unit> computation2) {
        this.computation2 = computation2;
        
      }
      
      public override FSharpAsync<Unit> Invoke(Unit unitVar0) {
        return computation2;}
    }
    
    /// <summary>
    /// Runs computation1 (the existence check with its counting) to completion, then hands control
    /// to part2.
    /// </summary>
    [Serializable]
    internal sealed class CheckThenContinue : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
      
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation1;
      
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public FSharpFunc<Unit, FSharpAsync<Unit>> part2;
      [DebuggerNonUserCode]
      internal CheckThenContinue(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2) {
        this.computation1 = computation1;
        this.part2 = part2;
        
      }
      
      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
        return AsyncPrimitives.Bind(ctxt, computation1, part2);}
    }
    
    /// <summary>
    /// Loop body applied to each list entry. It holds the two shared counters and returns an async
    /// that checks the entry and counts the result.
    /// </summary>
    [Serializable]
    internal sealed class FileEntryChecker : FSharpFunc<Tuple<string, bool>, FSharpAsync<Unit>> {
      public FSharpRef<int> howManyExisting;
      public FSharpRef<int> howManyNonExisting;
      [DebuggerNonUserCode]
      internal FileEntryChecker (FSharpRef<int> howManyExisting, FSharpRef<int> howManyNonExisting) {
        this.howManyExisting = howManyExisting;
        this.howManyNonExisting = howManyNonExisting;
        
      }
      
      public override FSharpAsync<Unit> Invoke(Tuple<string, bool> entry) {
        string p = entry.Item1;
        bool isDir = entry.Item2;
        FSharpAsync<Unit> existenceCheck;
        FSharpAsync<bool> computation;
        FSharpFunc<bool, FSharpAsync<Unit>> binder;
        FSharpAsync<Unit> MakeAsync;
        // The flag picks the check: true calls DriveLogger.directoryExists and false calls
        // DriveLogger.fileExists. The bool from either check goes to the matching counter.
        if (isDir) {
          computation = DriveLogger.directoryExists(p);
          binder = new DirectoryExistenceCounter(howManyExisting, howManyNonExisting);
          MakeAsync = AsyncPrimitives.MakeAsync(new DirectoryCheckBinding(computation, binder));
        }
        else {
          computation = DriveLogger.fileExists(p);
          binder = new FileExistenceCounter(howManyExisting, howManyNonExisting);
          MakeAsync = AsyncPrimitives.MakeAsync(new FileCheckBinding(computation, binder));}
        existenceCheck = MakeAsync;
        // A no-op trailing step bound after the check, so the entry's async completes only after
        // the counter has been updated.
        FSharpAsync<Unit> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(UnitAsyncZero.Instance);
        FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new ReturnStoredAsync2(computation2);
        return AsyncPrimitives.MakeAsync(new CheckThenContinue(existenceCheck, part2));}
    }
    
    /// <summary>
    /// Final step of the scan. It reads both counters when it runs, which is after the loop has
    /// finished. For example, with five entries of which three exist, the message is "Files found:
    /// 3; files not found: 2".
    /// </summary>
    [Serializable]
    internal sealed class ResultMessageShower : FSharpFunc<Unit, FSharpAsync<Unit>> {
      public TaggerLibCSharp.wndResolveDiskIdsFromTabbles3 wnd;
      public FSharpRef<int> howManyExisting;
      public FSharpRef<int> howManyNonExisting;
      [DebuggerNonUserCode]
      internal ResultMessageShower (TaggerLibCSharp.wndResolveDiskIdsFromTabbles3 wnd, FSharpRef<int> howManyExisting, FSharpRef<int> howManyNonExisting) {
        this.wnd = wnd;
        this.howManyExisting = howManyExisting;
        this.howManyNonExisting = howManyNonExisting;
        
      }
      
      public override FSharpAsync<Unit> Invoke(Unit unitVar) {
        string message = "Files found: " + howManyExisting.contents.ToString() + "; files not found: " + howManyNonExisting.contents.ToString();
        // The window passed in is given to the message box, and the call returns after the box is
        // dismissed.
        TaggerLibCSharp.MessageBox.Show(message, "Result of disk scan", wnd, MessageBoxButton.OK, false);
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();}
    }
    
    /// <summary>
    /// Continuation that returns the delayed message step once the loop has completed.
    /// </summary>
    [Serializable]
    internal sealed class ReturnStoredAsyncNested : FSharpFunc<Unit, FSharpAsync<Unit>> {
      
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation2;
      [DebuggerNonUserCode]
      internal ReturnStoredAsyncNested(FSharpAsync<Unit> computation2) {
        this.computation2 = computation2;
        
      }
      
      public override FSharpAsync<Unit> Invoke(Unit unitVar0) {
        return computation2;}
    }
    
    /// <summary>
    /// Binds the whole loop (computation1) to the message step (part2), so the message appears only
    /// after every entry has been checked.
    /// </summary>
    [Serializable]
    internal sealed class ProcessThenFinish : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
      
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation1;
      
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public FSharpFunc<Unit, FSharpAsync<Unit>> part2;
      [DebuggerNonUserCode]
      internal ProcessThenFinish(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2) {
        this.computation1 = computation1;
        this.part2 = part2;
        
      }
      
      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
        return AsyncPrimitives.Bind(ctxt, computation1, part2);}
    }
    
    /// <summary>
    /// The body of the scan, run inside ExportWorkflow's try/finally. It disables the button,
    /// checks that a path list exists, and builds the loop-then-report workflow.
    /// </summary>
    [Serializable]
    internal sealed class ExistenceScanStep : FSharpFunc<Unit, FSharpAsync<Unit>> {
      public FSharpRef<FSharpOption<FSharpList<Tuple<string, bool>>>> filePathsGenerated;
      public TaggerLibCSharp.wndResolveDiskIdsFromTabbles3 wnd;
      public TaggerLibCSharp.wndFilesWithGivenDiskId wndPrev;
      [DebuggerNonUserCode]
      internal ExistenceScanStep (FSharpRef<FSharpOption<FSharpList<Tuple<string, bool>>>> filePathsGenerated, TaggerLibCSharp.wndResolveDiskIdsFromTabbles3 wnd, TaggerLibCSharp.wndFilesWithGivenDiskId wndPrev) {
        this.filePathsGenerated = filePathsGenerated;
        this.wnd = wnd;
        this.wndPrev = wndPrev;
        
      }
      
      public override FSharpAsync<Unit> Invoke(Unit unitVar) {
        // The button stays disabled until ButtonReEnabler runs in the finally part. This also
        // covers the early return below, so it is re-enabled there too.
        wndPrev.btnCheckIfFilesExist.IsEnabled = false;
        FSharpOption<FSharpList<Tuple<string, bool>>> generated = filePathsGenerated.contents;
        // An F# None is represented as null. No list has been stored yet, so the user gets an
        // error and the workflow ends with nothing checked.
        if (generated == null) {
          TaggerLibCSharp.MessageBox.Show("You need to press the preview button first.", Tabbles_decl.sd(TaggerLibCSharp.Resource1.error), wnd, MessageBoxButton.OK, false);
          return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
        FSharpList<Tuple<string, bool>> filePaths = generated.Value;
        // New counters are made on each run, so a repeated scan starts from zero rather than
        // adding to earlier totals.
        FSharpRef<int> howManyExisting = new FSharpRef<int>(0);
        FSharpRef<int> howManyNonExisting = new FSharpRef<int>(0);
        // The async builder's For visits entries one after another, so the counter increments
        // never overlap. An empty list finishes at once, and the message then reports 0 and 0.
        FSharpAsync<Unit> forLoopBody = ExtraTopLevelOperators.DefaultAsyncBuilder.For<Tuple<string, bool>>(filePaths, new FileEntryChecker(howManyExisting, howManyNonExisting));
        // Delay defers building the message, so the counters are read only when this step actually
        // runs.
        FSharpAsync<Unit> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ResultMessageShower(wnd, howManyExisting, howManyNonExisting));
        FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new ReturnStoredAsyncNested(computation2);
        return AsyncPrimitives.MakeAsync(new ProcessThenFinish(forLoopBody, part2));}
    }
    
    /// <summary>
    /// Finally action that makes the check button clickable again.
    /// </summary>
    [Serializable]
    internal sealed class ButtonReEnabler : FSharpFunc<Unit, Unit> {
      public TaggerLibCSharp.wndFilesWithGivenDiskId wndPrev;
      [DebuggerNonUserCode]
      internal ButtonReEnabler (TaggerLibCSharp.wndFilesWithGivenDiskId wndPrev) {
        this.wndPrev = wndPrev;
        
      }
      
      public override Unit Invoke(Unit unitVar) {
        wndPrev.btnCheckIfFilesExist.IsEnabled = true;
        return null;}
    }
    
    /// <summary>
    /// Runs the computation, then runs the compensation whether it completes, throws or is
    /// cancelled. An exception still propagates after the compensation runs.
    /// </summary>
    [Serializable]
    internal sealed class TryFinallyAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
      
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation;
      
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public FSharpFunc<Unit, Unit> compensation;
      [DebuggerNonUserCode]
      internal TryFinallyAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, Unit> compensation) {
        this.computation = computation;
        this.compensation = compensation;
        
      }
      
      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
        return AsyncPrimitives.TryFinally(ctxt, computation, compensation);}
    }
    
    /// <summary>
    /// Entry point of the scan workflow. Its result is an async that does nothing until it is
    /// started.
    /// </summary>
    [Serializable]
    internal sealed class ExportWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>> {
      public FSharpRef<FSharpOption<FSharpList<Tuple<string, bool>>>> filePathsGenerated;
      public TaggerLibCSharp.wndResolveDiskIdsFromTabbles3 wnd;
      public TaggerLibCSharp.wndFilesWithGivenDiskId wndPrev;
      [DebuggerNonUserCode]
      internal ExportWorkflow (FSharpRef<FSharpOption<FSharpList<Tuple<string, bool>>>> filePathsGenerated, TaggerLibCSharp.wndResolveDiskIdsFromTabbles3 wnd, TaggerLibCSharp.wndFilesWithGivenDiskId wndPrev) {
        this.filePathsGenerated = filePathsGenerated;
        this.wnd = wnd;
        this.wndPrev = wndPrev;
        
      }
      
      public override FSharpAsync<Unit> Invoke(Unit unitVar) {
        // Delay postpones disabling the button and reading the path list until the async starts,
        // so a list stored after this object is built is still seen.
        FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ExistenceScanStep(filePathsGenerated, wnd, wndPrev));
        FSharpFunc<Unit, Unit> compensation = new ButtonReEnabler(wndPrev);
        // Pairing the scan with ButtonReEnabler keeps the button from staying disabled if the scan
        // fails partway.
        return AsyncPrimitives.MakeAsync(new TryFinallyAsync(computation, compensation));}
    }
    
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed partial class ResolvePathsClickHandler {
      
      /// <summary>
      /// A mutable cell that holds the optional list of (path, is-directory) pairs. ExportWorkflow
      /// and ExistenceScanStep read a cell of this type only when the scan starts.
      /// </summary>
      public FSharpRef<FSharpOption<FSharpList<Tuple<string, bool>>>> filePathsGenerated;
      
      /// <summary>
      /// The window that owns the result and error message boxes.
      /// </summary>
      public TaggerLibCSharp.wndResolveDiskIdsFromTabbles3 Window;
      
      /// <summary>
      /// The window whose btnCheckIfFilesExist button is disabled during a scan and re-enabled
      /// afterwards.
      /// </summary>
      public TaggerLibCSharp.wndFilesWithGivenDiskId wndPrev;
    }
}
