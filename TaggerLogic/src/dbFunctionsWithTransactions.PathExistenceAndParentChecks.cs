using System;


using System.Linq;




using System.Diagnostics;

public static partial class dbFunctionsWithTransactions
{
  /// <summary>
  /// Body of an async that first runs computation and then feeds its bool result to binder.
  /// AsyncPrimitives.Bind keeps the caller's continuations, so if computation throws or is
  /// cancelled, binder is never called.
  /// </summary>
  [Serializable]
  internal sealed class BindComputationStep : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<AsyncPayload>, Microsoft.FSharp.Control.AsyncReturn>
  {
    /// <summary>
    /// Hidden from debugger variable views. Both fields are set once in the constructor and are
    /// read only by Invoke.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Control.FSharpAsync<bool> computation;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Control.FSharpAsync<AsyncPayload>> binder;
    
    /// <summary>
    /// Stores both parts without running anything. Work starts only when the FSharpAsync that wraps
    /// this object is started.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode]
    internal BindComputationStep(Microsoft.FSharp.Control.FSharpAsync<bool> computation, Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Control.FSharpAsync<AsyncPayload>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    
    /// <summary>
    /// Called by the async machinery. ctxt carries the success, exception and cancellation
    /// continuations that Bind hands on to computation and then to binder.
    /// </summary>
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<AsyncPayload> ctxt)
    {
      return Microsoft.FSharp.Control.AsyncPrimitives.Bind<AsyncPayload, bool>(ctxt, computation, binder);
    }
    
  }

  /// <summary>
  /// Second link of the file branch. It receives the result of the primary-path file test and
  /// chains a check on the alternate path after it.
  /// </summary>
  [Serializable]
  internal sealed class PathAltFallbackStep : Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Control.FSharpAsync<AsyncPayload>>
  {
    /// <summary>
    /// The alternate path as an F# option. It is passed unchanged to FileExistsCheck, so any None
    /// case is dealt with there and not here.
    /// </summary>
    public Microsoft.FSharp.Core.FSharpOption<string> mfkuPathAlt;
    
    [System.Diagnostics.DebuggerNonUserCode]
    internal PathAltFallbackStep(Microsoft.FSharp.Core.FSharpOption<string> mfkuPathAlt)
    {
      this.mfkuPathAlt = mfkuPathAlt;
    }
    
    /// <summary>
    /// cond1 is the primary-path result. It is captured in CombinedFlagCheck so that it is still
    /// available when the alternate check completes, and both values reach the binder together.
    /// </summary>
    public override Microsoft.FSharp.Control.FSharpAsync<AsyncPayload> Invoke(bool cond1)
    {
      Microsoft.FSharp.Control.FSharpAsync<bool> computation;
      // Delay defers building the alternate check until the returned async runs, so calling Invoke
      // only assembles the chain.
      computation = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>(new FileExistsCheck(mfkuPathAlt));
      Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Control.FSharpAsync<AsyncPayload>> binder;
      binder = new CombinedFlagCheck(cond1);
      // Wraps the bind in an FSharpAsync. The result of the whole file branch is whatever
      // CombinedFlagCheck yields from the two flags.
      return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<AsyncPayload>(new BindComputationStep(computation, binder));
    }
    
  }

  /// <summary>
  /// The same bind as BindComputationStep. PathExistenceCheck uses it on the file branch to run the
  /// primary-path test before PathAltFallbackStep.
  /// </summary>
  [Serializable]
  internal sealed class BindBoolStep : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<AsyncPayload>, Microsoft.FSharp.Control.AsyncReturn>
  {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Control.FSharpAsync<bool> computation;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Control.FSharpAsync<AsyncPayload>> binder;
    
    /// <summary>
    /// Only stores the computation and binder. Nothing runs until the async built from this object
    /// is started.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode]
    internal BindBoolStep(Microsoft.FSharp.Control.FSharpAsync<bool> computation, Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Control.FSharpAsync<AsyncPayload>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    
    /// <summary>
    /// Runs the primary-path test and passes its bool to PathAltFallbackStep through the
    /// continuations in ctxt.
    /// </summary>
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<AsyncPayload> ctxt)
    {
      return Microsoft.FSharp.Control.AsyncPrimitives.Bind<AsyncPayload, bool>(ctxt, computation, binder);
    }
    
  }

  /// <summary>
  /// Entry closure that takes unit. Its three fields are captured at construction and read only in
  /// Invoke, and each call builds a fresh async chain from them.
  /// </summary>
  [Serializable]
  internal sealed class PathExistenceCheck : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<AsyncPayload>>
  {
    /// <summary>
    /// Only IsDir is read here, to pick the branch. The path that gets tested comes from fkuPath,
    /// not from fku.
    /// </summary>
    public Misc.fileKeyUnknown fku;
    public Misc.pathAndMachineName fkuPath;
    /// <summary>
    /// Not used directly. It is handed to whichever follow-up step the chosen branch builds.
    /// </summary>
    public Microsoft.FSharp.Core.FSharpOption<string> mfkuPathAlt;
    
    [System.Diagnostics.DebuggerNonUserCode]
    internal PathExistenceCheck(Misc.fileKeyUnknown fku, Misc.pathAndMachineName fkuPath, Microsoft.FSharp.Core.FSharpOption<string> mfkuPathAlt)
    {
      this.fku = fku;
      this.fkuPath = fkuPath;
      this.mfkuPathAlt = mfkuPathAlt;
    }
    
    /// <summary>
    /// The unit argument is the F# delay argument. Nothing is tested until the returned async is
    /// started.
    /// </summary>
    public override Microsoft.FSharp.Control.FSharpAsync<AsyncPayload> Invoke(Microsoft.FSharp.Core.Unit unitVar)
    {
      // When fku.IsDir is set, fkuPath.FilePath is tested as a directory; otherwise it is tested as a
      // file. The two branches use different continuations, so the alternate-path handling differs
      // between them.
      if (fku.IsDir)
      {
        Microsoft.FSharp.Control.FSharpAsync<bool> computation;
        // Only the directory test is set up here. This branch binds through BindYesNoStep and
        // DirectoryCheckWorkflow instead of the BindBoolStep/PathAltFallbackStep pair used for
        // files.
        computation = DriveLogger.directoryExists(fkuPath.FilePath);
        Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Control.FSharpAsync<AsyncPayload>> binder;
        binder = new DirectoryCheckWorkflow(mfkuPathAlt);
        return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<AsyncPayload>(new BindYesNoStep(computation, binder));
      }
      else
      {
        Microsoft.FSharp.Control.FSharpAsync<bool> computation;
        // A false primary result does not end the chain. It still flows into PathAltFallbackStep,
        // which goes on to the alternate-path check.
        computation = DriveLogger.fileExists(fkuPath.FilePath);
        Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Control.FSharpAsync<AsyncPayload>> binder;
        binder = new PathAltFallbackStep(mfkuPathAlt);
        return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<AsyncPayload>(new BindBoolStep(computation, binder));
      }
    }
    
  }

  /// <summary>
  /// Completes the activation with the stored payload and runs no check. ParentFolderCheck uses it
  /// to return CiaNo.
  /// </summary>
  [Serializable]
  internal sealed class ReturnCiaValue : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<AsyncPayload>, Microsoft.FSharp.Control.AsyncReturn>
  {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public AsyncPayload value;
    
    [System.Diagnostics.DebuggerNonUserCode]
    internal ReturnCiaValue(AsyncPayload value)
    {
      this.value = value;
    }
    
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<AsyncPayload> ctxt)
    {
      return Microsoft.FSharp.Control.AsyncActivation<AsyncPayload>.Success(ctxt, value);
    }
    
  }

  /// <summary>
  /// Passes through the payload that ParentFolderCheck received, so a folder match leaves the
  /// earlier result exactly as it was.
  /// </summary>
  [Serializable]
  internal sealed class ReturnExistsOnDisk : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<AsyncPayload>, Microsoft.FSharp.Control.AsyncReturn>
  {
    /// <summary>
    /// The payload computed before ParentFolderCheck ran, stored so it can be returned unchanged.
    /// </summary>
    public AsyncPayload ctExistsOnDisk;
    
    [System.Diagnostics.DebuggerNonUserCode]
    internal ReturnExistsOnDisk(AsyncPayload ctExistsOnDisk)
    {
      this.ctExistsOnDisk = ctExistsOnDisk;
    }
    
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<AsyncPayload> ctxt)
    {
      return Microsoft.FSharp.Control.AsyncActivation<AsyncPayload>.Success(ctxt, ctExistsOnDisk);
    }
    
  }

  /// <summary>
  /// Binder that runs after a payload has been computed. It replaces that payload with CiaNo when
  /// the item's parent folder does not equal the logical folder path.
  /// </summary>
  [Serializable]
  internal sealed class ParentFolderCheck : Microsoft.FSharp.Core.FSharpFunc<AsyncPayload, Microsoft.FSharp.Control.FSharpAsync<AsyncPayload>>
  {
    /// <summary>
    /// Only lfPath is read, as the expected parent folder.
    /// </summary>
    public Tabbles_decl.logicalFolderShortcut foldPath;
    /// <summary>
    /// Here only File.FilePath is read: the full path whose parent folder is compared.
    /// </summary>
    public Misc.fileKeyUnknown fku;
    
    [System.Diagnostics.DebuggerNonUserCode]
    internal ParentFolderCheck(Tabbles_decl.logicalFolderShortcut foldPath, Misc.fileKeyUnknown fku)
    {
      this.foldPath = foldPath;
      this.fku = fku;
    }
    
    /// <summary>
    /// Example: if GetDirectoryNameSafe yields C:\Docs for C:\Docs\a.txt, then checking against
    /// lfPath C:\Docs matches and ctExistsOnDisk is returned as is. Checking against lfPath
    /// C:\Other gives CiaNo.
    /// </summary>
    public override Microsoft.FSharp.Control.FSharpAsync<AsyncPayload> Invoke(AsyncPayload ctExistsOnDisk)
    {
      Microsoft.FSharp.Core.FSharpOption<string> pathRes;
      // The parent folder is taken from fku.File.FilePath. If GetDirectoryNameSafe returns None (null
      // for an F# option), cond1 stays false and the item is reported as CiaNo whatever the disk
      // check found.
      pathRes = Tabbles_decl.GetDirectoryNameSafe(fku.File.FilePath);
      bool cond1;
      if (pathRes != null)
      {
        Microsoft.FSharp.Core.FSharpOption<string> dParent;
        dParent = pathRes;
        bool eqFolds;
        // string.Equals on two strings is ordinal and case-sensitive, so C:\Docs and c:\docs do
        // not match. Both sides go through Misc.removeTrailingSlash before the comparison.
        eqFolds = string.Equals(Misc.removeTrailingSlash(dParent.Value), Misc.removeTrailingSlash(foldPath.lfPath));
        bool cond0;
        cond0 = eqFolds;
        cond1 = cond0;
      }
      else
        cond1 = false;
      // On a mismatch the incoming payload is discarded, so CiaNo is returned whatever
      // ctExistsOnDisk holds.
      if (!cond1)
      {
        ///folder of file is different from logical folder where it should also be placed (on logical level)
        AsyncPayload ctInconsistent;
        ctInconsistent = AsyncPayload.CiaNo;
        return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<AsyncPayload>(new ReturnCiaValue(ctInconsistent));
      }
      else
        return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<AsyncPayload>(new ReturnExistsOnDisk(ctExistsOnDisk));
    }
    
  }

  /// <summary>
  /// Payload-to-payload bind. It runs computation and passes its AsyncPayload to binder, which is
  /// the signature ParentFolderCheck has.
  /// </summary>
  [Serializable]
  internal sealed class BindCiaStep : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<AsyncPayload>, Microsoft.FSharp.Control.AsyncReturn>
  {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Control.FSharpAsync<AsyncPayload> computation;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpFunc<AsyncPayload, Microsoft.FSharp.Control.FSharpAsync<AsyncPayload>> binder;
    
    /// <summary>
    /// Stores the payload computation and its binder. Nothing runs until the wrapping async is
    /// started.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode]
    internal BindCiaStep(Microsoft.FSharp.Control.FSharpAsync<AsyncPayload> computation, Microsoft.FSharp.Core.FSharpFunc<AsyncPayload, Microsoft.FSharp.Control.FSharpAsync<AsyncPayload>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    
    /// <summary>
    /// Runs computation and then binder. An exception in either goes to the exception continuation
    /// in ctxt rather than producing a payload.
    /// </summary>
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<AsyncPayload> ctxt)
    {
      return Microsoft.FSharp.Control.AsyncPrimitives.Bind<AsyncPayload, AsyncPayload>(ctxt, computation, binder);
    }
    
  }

  /// <summary>
  /// Completes the activation with the payload captured at construction. It performs no check of
  /// its own.
  /// </summary>
  [Serializable]
  internal sealed class ResultStepOne : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<AsyncPayload>, Microsoft.FSharp.Control.AsyncReturn>
  {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public AsyncPayload value;
    
    [System.Diagnostics.DebuggerNonUserCode]
    internal ResultStepOne(AsyncPayload value)
    {
      this.value = value;
    }
    
    /// <summary>
    /// Success hands value straight to the success continuation in ctxt, so the async finishes with
    /// that payload.
    /// </summary>
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<AsyncPayload> ctxt)
    {
      return Microsoft.FSharp.Control.AsyncActivation<AsyncPayload>.Success(ctxt, value);
    }
    
  }

  /// <summary>
  /// Same shape as ResultStepOne: a one-step async whose result is fixed when the object is built.
  /// </summary>
  [Serializable]
  internal sealed class ResultStepTwo : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<AsyncPayload>, Microsoft.FSharp.Control.AsyncReturn>
  {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public AsyncPayload value;
    
    [System.Diagnostics.DebuggerNonUserCode]
    internal ResultStepTwo(AsyncPayload value)
    {
      this.value = value;
    }
    
    /// <summary>
    /// Returns the same stored value every time it is invoked, since value is not changed after
    /// construction.
    /// </summary>
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<AsyncPayload> ctxt)
    {
      return Microsoft.FSharp.Control.AsyncActivation<AsyncPayload>.Success(ctxt, value);
    }
    
  }

  /// <summary>
  /// Another constant-result step. The payload is whatever the caller passed to the constructor.
  /// </summary>
  [Serializable]
  internal sealed class ResultStepThree : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<AsyncPayload>, Microsoft.FSharp.Control.AsyncReturn>
  {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public AsyncPayload value;
    
    [System.Diagnostics.DebuggerNonUserCode]
    internal ResultStepThree(AsyncPayload value)
    {
      this.value = value;
    }
    
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<AsyncPayload> ctxt)
    {
      return Microsoft.FSharp.Control.AsyncActivation<AsyncPayload>.Success(ctxt, value);
    }
    
  }

  /// <summary>
  /// Constant-result step like the others. It has no branching, so its outcome depends only on the
  /// stored value.
  /// </summary>
  [Serializable]
  internal sealed class ResultStepFour : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<AsyncPayload>, Microsoft.FSharp.Control.AsyncReturn>
  {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public AsyncPayload value;
    
    [System.Diagnostics.DebuggerNonUserCode]
    internal ResultStepFour(AsyncPayload value)
    {
      this.value = value;
    }
    
    /// <summary>
    /// Forwards value to the success continuation without inspecting it.
    /// </summary>
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<AsyncPayload> ctxt)
    {
      return Microsoft.FSharp.Control.AsyncActivation<AsyncPayload>.Success(ctxt, value);
    }
    
  }

  /// <summary>
  /// Fixed-payload step. Building it performs no work, and the payload is delivered only when the
  /// wrapping async runs.
  /// </summary>
  [Serializable]
  internal sealed class ResultStepFive : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<AsyncPayload>, Microsoft.FSharp.Control.AsyncReturn>
  {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public AsyncPayload value;
    
    [System.Diagnostics.DebuggerNonUserCode]
    internal ResultStepFive(AsyncPayload value)
    {
      this.value = value;
    }
    
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<AsyncPayload> ctxt)
    {
      return Microsoft.FSharp.Control.AsyncActivation<AsyncPayload>.Success(ctxt, value);
    }
    
  }

  /// <summary>
  /// Completes with its stored payload. This is the same contract as ResultStepOne.
  /// </summary>
  [Serializable]
  internal sealed class ResultStepSix : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<AsyncPayload>, Microsoft.FSharp.Control.AsyncReturn>
  {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public AsyncPayload value;
    
    [System.Diagnostics.DebuggerNonUserCode]
    internal ResultStepSix(AsyncPayload value)
    {
      this.value = value;
    }
    
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<AsyncPayload> ctxt)
    {
      return Microsoft.FSharp.Control.AsyncActivation<AsyncPayload>.Success(ctxt, value);
    }
    
  }

  /// <summary>
  /// Constant-result step. Its value field is hidden from debugger views like those of its
  /// siblings.
  /// </summary>
  [Serializable]
  internal sealed class ResultStepSeven : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<AsyncPayload>, Microsoft.FSharp.Control.AsyncReturn>
  {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public AsyncPayload value;
    
    [System.Diagnostics.DebuggerNonUserCode]
    internal ResultStepSeven(AsyncPayload value)
    {
      this.value = value;
    }
    
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<AsyncPayload> ctxt)
    {
      return Microsoft.FSharp.Control.AsyncActivation<AsyncPayload>.Success(ctxt, value);
    }
    
  }

  /// <summary>
  /// Returns the payload captured at construction, with no check and no side effect.
  /// </summary>
  [Serializable]
  internal sealed class ResultStepEight : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<AsyncPayload>, Microsoft.FSharp.Control.AsyncReturn>
  {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public AsyncPayload value;
    
    [System.Diagnostics.DebuggerNonUserCode]
    internal ResultStepEight(AsyncPayload value)
    {
      this.value = value;
    }
    
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<AsyncPayload> ctxt)
    {
      return Microsoft.FSharp.Control.AsyncActivation<AsyncPayload>.Success(ctxt, value);
    }
    
  }

  /// <summary>
  /// Fixed-payload step. Invoke only signals success with value.
  /// </summary>
  [Serializable]
  internal sealed class ResultStepNine : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<AsyncPayload>, Microsoft.FSharp.Control.AsyncReturn>
  {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public AsyncPayload value;
    
    [System.Diagnostics.DebuggerNonUserCode]
    internal ResultStepNine(AsyncPayload value)
    {
      this.value = value;
    }
    
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<AsyncPayload> ctxt)
    {
      return Microsoft.FSharp.Control.AsyncActivation<AsyncPayload>.Success(ctxt, value);
    }
    
  }

  /// <summary>
  /// Constant-result step. The result is chosen by the code that constructs it, not by anything
  /// here.
  /// </summary>
  [Serializable]
  internal sealed class ResultStepTen : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<AsyncPayload>, Microsoft.FSharp.Control.AsyncReturn>
  {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public AsyncPayload value;
    
    [System.Diagnostics.DebuggerNonUserCode]
    internal ResultStepTen(AsyncPayload value)
    {
      this.value = value;
    }
    
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<AsyncPayload> ctxt)
    {
      return Microsoft.FSharp.Control.AsyncActivation<AsyncPayload>.Success(ctxt, value);
    }
    
  }

  /// <summary>
  /// Completes the activation with the stored payload.
  /// </summary>
  [Serializable]
  internal sealed class ResultStepEleven : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<AsyncPayload>, Microsoft.FSharp.Control.AsyncReturn>
  {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public AsyncPayload value;
    
    [System.Diagnostics.DebuggerNonUserCode]
    internal ResultStepEleven(AsyncPayload value)
    {
      this.value = value;
    }
    
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<AsyncPayload> ctxt)
    {
      return Microsoft.FSharp.Control.AsyncActivation<AsyncPayload>.Success(ctxt, value);
    }
    
  }

  /// <summary>
  /// Fixed-payload step, identical in behaviour to ResultStepOne.
  /// </summary>
  [Serializable]
  internal sealed class ResultStepTwelve : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<AsyncPayload>, Microsoft.FSharp.Control.AsyncReturn>
  {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public AsyncPayload value;
    
    [System.Diagnostics.DebuggerNonUserCode]
    internal ResultStepTwelve(AsyncPayload value)
    {
      this.value = value;
    }
    
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<AsyncPayload> ctxt)
    {
      return Microsoft.FSharp.Control.AsyncActivation<AsyncPayload>.Success(ctxt, value);
    }
    
  }

  /// <summary>
  /// Constant-result step. The value is stored once and delivered on every invocation.
  /// </summary>
  [Serializable]
  internal sealed class ResultStepThirteen : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<AsyncPayload>, Microsoft.FSharp.Control.AsyncReturn>
  {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public AsyncPayload value;
    
    [System.Diagnostics.DebuggerNonUserCode]
    internal ResultStepThirteen(AsyncPayload value)
    {
      this.value = value;
    }
    
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<AsyncPayload> ctxt)
    {
      return Microsoft.FSharp.Control.AsyncActivation<AsyncPayload>.Success(ctxt, value);
    }
    
  }

  /// <summary>
  /// Returns its captured payload through the success continuation.
  /// </summary>
  [Serializable]
  internal sealed class ResultStepFourteen : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<AsyncPayload>, Microsoft.FSharp.Control.AsyncReturn>
  {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public AsyncPayload value;
    
    [System.Diagnostics.DebuggerNonUserCode]
    internal ResultStepFourteen(AsyncPayload value)
    {
      this.value = value;
    }
    
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<AsyncPayload> ctxt)
    {
      return Microsoft.FSharp.Control.AsyncActivation<AsyncPayload>.Success(ctxt, value);
    }
    
  }

  /// <summary>
  /// Fixed-payload step. Like the others, it completes immediately with the value given to its
  /// constructor.
  /// </summary>
  [Serializable]
  internal sealed class ResultStepFifteen : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<AsyncPayload>, Microsoft.FSharp.Control.AsyncReturn>
  {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public AsyncPayload value;
    
    [System.Diagnostics.DebuggerNonUserCode]
    internal ResultStepFifteen(AsyncPayload value)
    {
      this.value = value;
    }
    
    /// <summary>
    /// Hands value to the success continuation in ctxt, which ends this async with that payload.
    /// </summary>
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<AsyncPayload> ctxt)
    {
      return Microsoft.FSharp.Control.AsyncActivation<AsyncPayload>.Success(ctxt, value);
    }
    
  }

}
