using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.ServiceModel;
using System.Resources;
using System.Net.Http;
using System.Windows;
using Newtonsoft.Json;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using sys = System;
using ssq = System.Data.SqlClient;
using threading = System.Threading;
using diag = System.Diagnostics;
using na_drop = System.Windows.DragEventArgs;
using d = System.Collections.Generic.Dictionary<string, string>;
using l = System.Collections.Generic.List<string>;
using li = System.Collections.Generic.List<int>;
using static Tabbles_decl;
using static MiscAfterDb;

public static partial class mainSplit1
{
    /// <summary>
    /// Bind step that joins the directory-existence check to its continuation.
    /// </summary>
    [global::System.Serializable]
    internal sealed class BindDirectoryExists : FSharpFunc<AsyncActivation<FSharpOption<fileInDbFormat>>, AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<bool> computation;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<bool, FSharpAsync<FSharpOption<fileInDbFormat>>> binder;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal BindDirectoryExists(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<FSharpOption<fileInDbFormat>>> binder)
      {
        this.computation = computation;
        this.binder = binder;
      }
      public override AsyncReturn Invoke(AsyncActivation<FSharpOption<fileInDbFormat>> ctxt)
      {
        return AsyncPrimitives.Bind<FSharpOption<fileInDbFormat>, bool>(ctxt, computation, binder);
      }
    }

    /// <summary>
    /// Completes at once with a fixed entry. FileExistenceToOption uses it to report an entry that
    /// is absent on disk.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ReturnSomeFileEntry : FSharpFunc<AsyncActivation<FSharpOption<fileInDbFormat>>, AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<fileInDbFormat> value;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ReturnSomeFileEntry(FSharpOption<fileInDbFormat> value)
      {
        this.value = value;
      }
      public override AsyncReturn Invoke(AsyncActivation<FSharpOption<fileInDbFormat>> ctxt)
      {
        return AsyncActivation<FSharpOption<fileInDbFormat>>.Success(ctxt, value);
      }
    }

    /// <summary>
    /// Completes at once with value. It is only built with null, which is None and means the entry
    /// exists.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ReturnNoneFileEntry : FSharpFunc<AsyncActivation<FSharpOption<fileInDbFormat>>, AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<fileInDbFormat> value;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ReturnNoneFileEntry(FSharpOption<fileInDbFormat> value)
      {
        this.value = value;
      }
      public override AsyncReturn Invoke(AsyncActivation<FSharpOption<fileInDbFormat>> ctxt)
      {
        return AsyncActivation<FSharpOption<fileInDbFormat>>.Success(ctxt, value);
      }
    }

    /// <summary>
    /// Maps the file-existence result to an option with the polarity reversed. A missing file gives
    /// Some(FileEntry) and an existing one gives None, so collecting the results yields the missing
    /// entries.
    /// </summary>
    [global::System.Serializable]
    internal sealed class FileExistenceToOption : FSharpFunc<bool, FSharpAsync<FSharpOption<fileInDbFormat>>>
    {
      public fileInDbFormat FileEntry;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal FileExistenceToOption(fileInDbFormat fi)
      {
        this.FileEntry = fi;
      }
      public override FSharpAsync<FSharpOption<fileInDbFormat>> Invoke(bool filesi)
      {
        // filesi is the result of DriveLogger.fileExists for FileEntry.fiPath.
        if (!filesi)
          {
            return AsyncPrimitives.MakeAsync(new ReturnSomeFileEntry(FSharpOption<fileInDbFormat>.Some(FileEntry)));
          }
        return AsyncPrimitives.MakeAsync(new ReturnNoneFileEntry(null));
      }
    }

    [global::System.Serializable]
    internal sealed class BindFileExists : FSharpFunc<AsyncActivation<FSharpOption<fileInDbFormat>>, AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<bool> computation;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<bool, FSharpAsync<FSharpOption<fileInDbFormat>>> binder;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal BindFileExists(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<FSharpOption<fileInDbFormat>>> binder)
      {
        this.computation = computation;
        this.binder = binder;
      }
      public override AsyncReturn Invoke(AsyncActivation<FSharpOption<fileInDbFormat>> ctxt)
      {
        return AsyncPrimitives.Bind<FSharpOption<fileInDbFormat>, bool>(ctxt, computation, binder);
      }
    }

    /// <summary>
    /// Probes one database entry on disk and yields Some(entry) only when the entry is not found.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ProbeFileEntry : FSharpFunc<Unit, FSharpAsync<FSharpOption<fileInDbFormat>>>
    {
      public fileInDbFormat FileEntry;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ProbeFileEntry(fileInDbFormat fi)
      {
        this.FileEntry = fi;
      }
      public override FSharpAsync<FSharpOption<fileInDbFormat>> Invoke(Unit unitVar)
      {
        var path = FileEntry.fiPath;
        FSharpAsync<bool> computation;
        FSharpFunc<bool, FSharpAsync<FSharpOption<fileInDbFormat>>> binder;

        // fiIsDir chooses the check. Directories use directoryExists with FileIfNotDirectory as
        // the continuation; files use fileExists with FileExistenceToOption.
        if (FileEntry.fiIsDir)
          {
            computation = DriveLogger.directoryExists(path);
            binder = new FileIfNotDirectory(FileEntry);
            return AsyncPrimitives.MakeAsync(new BindDirectoryExists(computation, binder));
          }
        computation = DriveLogger.fileExists(path);
        binder = new FileExistenceToOption(FileEntry);
        return AsyncPrimitives.MakeAsync(new BindFileExists(computation, binder));
      }
    }

    /// <summary>
    /// Completes a unit async at once. It holds no state, so one instance is shared.
    /// </summary>
    [global::System.Serializable]
    internal sealed class UnitSuccessActivation2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal UnitSuccessActivation2()
      {
      }
      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
      {
        return AsyncActivation<Unit>.Success(ctxt, null);
      }

      internal static readonly UnitSuccessActivation2 UnitSuccessInstance = new UnitSuccessActivation2();
    }

    /// <summary>
    /// Returns a no-op unit async that ends the chain after code_to_execute.
    /// </summary>
    [global::System.Serializable]
    internal sealed class UnitAsyncProvider : FSharpFunc<Unit, FSharpAsync<Unit>>
    {

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal UnitAsyncProvider()
      {
      }
      public override FSharpAsync<Unit> Invoke(Unit _arg4)
      {
        return AsyncPrimitives.MakeAsync(UnitSuccessActivation2.UnitSuccessInstance);
      }

      internal static readonly UnitAsyncProvider Instance = new UnitAsyncProvider();
    }

    /// <summary>
    /// Bind step that runs code_to_execute, then the no-op continuation.
    /// </summary>
    [global::System.Serializable]
    internal sealed class UnitBindFirst : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal UnitBindFirst(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
      {
        this.computation = computation;
        this.binder = binder;
      }
      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
      {
        return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
      }
    }

    [global::System.Serializable]
    internal sealed class UnitSuccessActivationTwo : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal UnitSuccessActivationTwo()
      {
      }
      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
      {
        return AsyncActivation<Unit>.Success(ctxt, null);
      }

      internal static readonly UnitSuccessActivationTwo Instance = new UnitSuccessActivationTwo();
    }

    /// <summary>
    /// The same no-op continuation, used on the dialog path.
    /// </summary>
    [global::System.Serializable]
    internal sealed class UnitAsyncProviderTwo : FSharpFunc<Unit, FSharpAsync<Unit>>
    {

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal UnitAsyncProviderTwo()
      {
      }
      public override FSharpAsync<Unit> Invoke(Unit _arg5)
      {
        return AsyncPrimitives.MakeAsync(UnitSuccessActivationTwo.Instance);
      }

      internal static readonly UnitAsyncProviderTwo Instance = new UnitAsyncProviderTwo();
    }

    [global::System.Serializable]
    internal sealed class UnitBindSecond : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal UnitBindSecond(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Chooses what to run from the list of entries found missing on disk (the shadow files).
    /// </summary>
    [global::System.Serializable]
    internal sealed class ShadowFilesGate : FSharpFunc<FSharpList<fileInDbFormat>, FSharpAsync<Unit>>
    {
      public FSharpList<fileInDbFormat> files;
      public FSharpFunc<FSharpList<fileInDbFormat>, FSharpAsync<Unit>> code_to_execute;
      public FSharpFunc<FSharpList<fileInDbFormat>, FSharpAsync<Unit>> showDialogWhichDisplaysAndSolvesShadowFiles;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ShadowFilesGate(FSharpList<fileInDbFormat> files, FSharpFunc<FSharpList<fileInDbFormat>, FSharpAsync<Unit>> code_to_execute, FSharpFunc<FSharpList<fileInDbFormat>, FSharpAsync<Unit>> showDialogWhichDisplaysAndSolvesShadowFiles)
      {
        this.files = files;
        this.code_to_execute = code_to_execute;
        this.showDialogWhichDisplaysAndSolvesShadowFiles = showDialogWhichDisplaysAndSolvesShadowFiles;
      }
      public override FSharpAsync<Unit> Invoke(FSharpList<fileInDbFormat> shadowFiles)
      {
        FSharpAsync<Unit> computation;
        FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        // TailOrNull is null only for the empty F# list, so this branch means there are no shadow
        // files. Then code_to_execute runs on the full files list.
        if (shadowFiles.TailOrNull == null)
          {
            computation = code_to_execute.Invoke(files);
            binder = UnitAsyncProvider.Instance;
            return AsyncPrimitives.MakeAsync(new UnitBindFirst(computation, binder));
          }
        // With at least one shadow file, only the dialog runs here and code_to_execute is not
        // called. The dialog gets the shadow files, not files.
        computation = showDialogWhichDisplaysAndSolvesShadowFiles.Invoke(shadowFiles);
        binder = UnitAsyncProviderTwo.Instance;
        return AsyncPrimitives.MakeAsync(new UnitBindSecond(computation, binder));
      }
    }

    /// <summary>
    /// Bind step that feeds the computed shadow-file list into ShadowFilesGate.
    /// </summary>
    [global::System.Serializable]
    internal sealed class BindShadowFileList : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<FSharpList<fileInDbFormat>> computation;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<FSharpList<fileInDbFormat>, FSharpAsync<Unit>> binder;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal BindShadowFileList(FSharpAsync<FSharpList<fileInDbFormat>> computation, FSharpFunc<FSharpList<fileInDbFormat>, FSharpAsync<Unit>> binder)
      {
        this.computation = computation;
        this.binder = binder;
      }
      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
      {
        return AsyncPrimitives.Bind<Unit, FSharpList<fileInDbFormat>>(ctxt, computation, binder);
      }
    }

    [global::System.Serializable]
    internal sealed partial class ShadowFilesDeferred : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      /// <summary>
      /// These are the same three values ShadowFilesGate uses, held until the shadow-file list has
      /// been computed.
      /// </summary>
      public FSharpList<fileInDbFormat> files;
      public FSharpFunc<FSharpList<fileInDbFormat>, FSharpAsync<Unit>> code_to_execute;
      public FSharpFunc<FSharpList<fileInDbFormat>, FSharpAsync<Unit>> showDialogWhichDisplaysAndSolvesShadowFiles;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ShadowFilesDeferred(FSharpList<fileInDbFormat> files, FSharpFunc<FSharpList<fileInDbFormat>, FSharpAsync<Unit>> code_to_execute, FSharpFunc<FSharpList<fileInDbFormat>, FSharpAsync<Unit>> showDialogWhichDisplaysAndSolvesShadowFiles)
      {
        this.files = files;
        this.code_to_execute = code_to_execute;
        this.showDialogWhichDisplaysAndSolvesShadowFiles = showDialogWhichDisplaysAndSolvesShadowFiles;
      }
    }

    /// <summary>
    /// Records that a version check happened. The stamp comes from DateTime.Now, so it is local
    /// time, not UTC.
    /// </summary>
    [global::System.Serializable]
    internal sealed class SetLastVersionCheck : FSharpFunc<Unit, Unit>
    {

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal SetLastVersionCheck()
      {
      }
      public override Unit Invoke(Unit unitVar0)
      {
        MiscAfterDb2.g_last_check_for_new_version = FSharpOption<DateTime>.Some(sys.DateTime.Now);
        return null;
      }

      internal static readonly SetLastVersionCheck Instance = new SetLastVersionCheck();
    }

    [global::System.Serializable]
    internal sealed class ReturnNewVersionData : FSharpFunc<AsyncActivation<TaggerLibCSharp.TabblesUpdateWebServ.Tabbles5OrConfidNewVersionData>, AsyncReturn>
    {
      public TaggerLibCSharp.TabblesUpdateWebServ.Tabbles5OrConfidNewVersionData Data;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ReturnNewVersionData(TaggerLibCSharp.TabblesUpdateWebServ.Tabbles5OrConfidNewVersionData dat)
      {
        this.Data = dat;
      }
      public override AsyncReturn Invoke(AsyncActivation<TaggerLibCSharp.TabblesUpdateWebServ.Tabbles5OrConfidNewVersionData> ctxt)
      {
        return AsyncActivation<TaggerLibCSharp.TabblesUpdateWebServ.Tabbles5OrConfidNewVersionData>.Success(ctxt, Data);
      }
    }

    /// <summary>
    /// Asks the update web service for new-version data.
    /// </summary>
    [global::System.Serializable]
    internal sealed class FetchNewVersionInfo : FSharpFunc<Unit, FSharpAsync<TaggerLibCSharp.TabblesUpdateWebServ.Tabbles5OrConfidNewVersionData>>
    {

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal FetchNewVersionInfo()
      {
      }
      public override FSharpAsync<TaggerLibCSharp.TabblesUpdateWebServ.Tabbles5OrConfidNewVersionData> Invoke(Unit _arg2)
      {
        var binding = new BasicHttpBinding();
        // With the system's default proxy settings, the request works behind the same proxy as the
        // rest of the machine.
        binding.UseDefaultWebProxy = true;
        var endpoint = new EndpointAddress("http://update-service.example/ws-update-e-cloud/TabblesServ.svc");
        var client = new TaggerLibCSharp.TabblesUpdateWebServ.TabblesServiceClient(binding, endpoint);
        // The service call is made synchronously inside Invoke, on whatever thread runs it. The
        // returned async only hands over data already fetched, and any exception from the call is
        // thrown from Invoke itself.
        var dat = client.GetNewVersionInfoForTabbles5OrConfid(buildInputGetNewVersion());

        return AsyncPrimitives.MakeAsync(new ReturnNewVersionData(dat));
      }

      /// <summary>
      /// The function holds no state, so one shared instance is enough.
      /// </summary>
      internal static readonly FetchNewVersionInfo Instance = new FetchNewVersionInfo();
    }

    [global::System.Serializable]
    internal sealed partial class AsyncBindStep2 : FSharpFunc<AsyncActivation<TaggerLibCSharp.TabblesUpdateWebServ.Tabbles5OrConfidNewVersionData>, AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<Unit, FSharpAsync<TaggerLibCSharp.TabblesUpdateWebServ.Tabbles5OrConfidNewVersionData>> binder;
    }
}
