using System;
using Microsoft.FSharp.Control;

public static partial class mainSplit1 {
  
  /// <summary>
  /// Bind step of the image load. It runs computation, the async from Tabbles_decl.bg(), then
  /// passes its unit result to binder, which does the icon load.
  /// </summary>
  [Serializable()]
  internal sealed class BindImageLoad : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.FSharpOption<System.Windows.Media.Imaging.BitmapImage>>, Microsoft.FSharp.Control.AsyncReturn> {
    
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync<Microsoft.FSharp.Core.Unit> computation;
    
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.FSharpOption<System.Windows.Media.Imaging.BitmapImage>>> binder;
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal BindImageLoad(FSharpAsync<Microsoft.FSharp.Core.Unit> computation, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.FSharpOption<System.Windows.Media.Imaging.BitmapImage>>> binder) {
      this.computation = computation;
      this.binder = binder;
    }
    
    /// <summary>
    /// AsyncPrimitives.Bind starts binder only after computation succeeds. An exception or
    /// cancellation in computation skips binder and goes to ctxt.
    /// </summary>
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.FSharpOption<System.Windows.Media.Imaging.BitmapImage>> ctxt) {
      return Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
    }
  }
  
  /// <summary>
  /// Completes an image async at once with a fixed result. It serves the path where no load is
  /// attempted.
  /// </summary>
  [Serializable()]
  internal sealed class ImageResult : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.FSharpOption<System.Windows.Media.Imaging.BitmapImage>>, Microsoft.FSharp.Control.AsyncReturn> {
    
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpOption<System.Windows.Media.Imaging.BitmapImage> value;
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal ImageResult(Microsoft.FSharp.Core.FSharpOption<System.Windows.Media.Imaging.BitmapImage> value) {
      this.value = value;
    }
    
    /// <summary>
    /// There is no wait and no thread switch here: the continuation in ctxt gets value
    /// synchronously.
    /// </summary>
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.FSharpOption<System.Windows.Media.Imaging.BitmapImage>> ctxt) {
      return Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.FSharpOption<System.Windows.Media.Imaging.BitmapImage>>.Success(ctxt, this.value);
    }
  }
  
  /// <summary>
  /// Continuation after the existence check that chooses between loading the icon and returning no
  /// image. FileInfoRecord, WaitTicks and Payload reach LoadIconFromFile unchanged.
  /// </summary>
  [Serializable()]
  internal sealed class LoadImageIfExists<TPayload> : Microsoft.FSharp.Core.FSharpFunc<bool, FSharpAsync<Microsoft.FSharp.Core.FSharpOption<System.Windows.Media.Imaging.BitmapImage>>> {
    
    public Tabbles_decl.fileInDbFormat FileInfoRecord;
    
    public int WaitTicks;
    
    public TPayload Payload;
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal LoadImageIfExists(Tabbles_decl.fileInDbFormat fileInfoRecord, int waitTicks, TPayload payload) {
      this.FileInfoRecord = fileInfoRecord;
      this.WaitTicks = waitTicks;
      this.Payload = payload;
    }
    
    /// <summary>
    /// filesi is the result of DriveLogger.fileExists for FileInfoRecord.fiPath.
    /// </summary>
    public override FSharpAsync<Microsoft.FSharp.Core.FSharpOption<System.Windows.Media.Imaging.BitmapImage>> Invoke(bool filesi) {
      if (filesi) {
        // LoadIconFromFile starts only after the Tabbles_decl.bg() async completes. Keep this
        // order when changing the chain.
        FSharpAsync<Microsoft.FSharp.Core.Unit> toBackground = Tabbles_decl.bg();
        Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.FSharpOption<System.Windows.Media.Imaging.BitmapImage>>> loadIcon = new mainSplit1.LoadIconFromFile<TPayload>(this.FileInfoRecord, this.WaitTicks, this.Payload);
        return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.FSharpOption<System.Windows.Media.Imaging.BitmapImage>>(new mainSplit1.BindImageLoad(toBackground, loadIcon));
      }
      else {
        // A null FSharpOption is None, so a missing file gives no image rather than an error.
        Microsoft.FSharp.Core.FSharpOption<System.Windows.Media.Imaging.BitmapImage> noImage = null;
        return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.FSharpOption<System.Windows.Media.Imaging.BitmapImage>>(new mainSplit1.ImageResult(noImage));
      }
    }
  }
  
  /// <summary>
  /// Bind step that joins the existence check to LoadImageIfExists.
  /// </summary>
  [Serializable()]
  internal sealed class BindFileExists2 : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.FSharpOption<System.Windows.Media.Imaging.BitmapImage>>, Microsoft.FSharp.Control.AsyncReturn> {
    
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync<bool> computation;
    
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpFunc<bool, FSharpAsync<Microsoft.FSharp.Core.FSharpOption<System.Windows.Media.Imaging.BitmapImage>>> binder;
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal BindFileExists2(FSharpAsync<bool> computation, Microsoft.FSharp.Core.FSharpFunc<bool, FSharpAsync<Microsoft.FSharp.Core.FSharpOption<System.Windows.Media.Imaging.BitmapImage>>> binder) {
      this.computation = computation;
      this.binder = binder;
    }
    
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.FSharpOption<System.Windows.Media.Imaging.BitmapImage>> ctxt) {
      return Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
    }
  }
  
  /// <summary>
  /// Body of the delayed image load. It checks that the file exists and loads its icon only if it
  /// does.
  /// </summary>
  [Serializable()]
  internal sealed class CheckFileThenLoad<TPayload> : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.FSharpOption<System.Windows.Media.Imaging.BitmapImage>>> {
    
    public Tabbles_decl.fileInDbFormat FileInfoRecord;
    
    public int WaitTicks;
    
    public TPayload Payload;
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal CheckFileThenLoad(Tabbles_decl.fileInDbFormat fileInfoRecord, int waitTicks, TPayload payload) {
      this.FileInfoRecord = fileInfoRecord;
      this.WaitTicks = waitTicks;
      this.Payload = payload;
    }
    
    /// <summary>
    /// This is built each time the delayed async runs, so the existence check sees the disk at run
    /// time, not at construction.
    /// </summary>
    public override FSharpAsync<Microsoft.FSharp.Core.FSharpOption<System.Windows.Media.Imaging.BitmapImage>> Invoke(Microsoft.FSharp.Core.Unit unitVar) {
      FSharpAsync<bool> exists = DriveLogger.fileExists(this.FileInfoRecord.fiPath);
      Microsoft.FSharp.Core.FSharpFunc<bool, FSharpAsync<Microsoft.FSharp.Core.FSharpOption<System.Windows.Media.Imaging.BitmapImage>>> loadIfExists = new mainSplit1.LoadImageIfExists<TPayload>(this.FileInfoRecord, this.WaitTicks, this.Payload);
      return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.FSharpOption<System.Windows.Media.Imaging.BitmapImage>>(new mainSplit1.BindFileExists2(exists, loadIfExists));
    }
  }
  
  [Serializable()]
  internal sealed partial class FallbackImageResult : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.FSharpOption<System.Windows.Media.Imaging.BitmapImage>>, Microsoft.FSharp.Control.AsyncReturn> {
    
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpOption<System.Windows.Media.Imaging.BitmapImage> value;
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal FallbackImageResult(Microsoft.FSharp.Core.FSharpOption<System.Windows.Media.Imaging.BitmapImage> value) {
      this.value = value;
    }
  }
  
  /// <summary>
  /// Exception filter for the image load. It always returns Some, so every exception counts as
  /// handled and is replaced by the async from NoImageOnThumbnailError. None reaches the caller of
  /// the image async.
  /// </summary>
  [Serializable()]
  internal sealed class ExceptionToFallback : Microsoft.FSharp.Core.FSharpFunc<Exception, Microsoft.FSharp.Core.FSharpOption<FSharpAsync<Microsoft.FSharp.Core.FSharpOption<System.Windows.Media.Imaging.BitmapImage>>>> {
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal ExceptionToFallback() {
    }
    
    public override Microsoft.FSharp.Core.FSharpOption<FSharpAsync<Microsoft.FSharp.Core.FSharpOption<System.Windows.Media.Imaging.BitmapImage>>> Invoke(Exception x) {
      return Microsoft.FSharp.Core.FSharpOption<FSharpAsync<Microsoft.FSharp.Core.FSharpOption<System.Windows.Media.Imaging.BitmapImage>>>.Some(mainSplit1.NoImageOnThumbnailError(x));
    }
    
    /// <summary>
    /// The filter holds no state, so one shared instance serves every load.
    /// </summary>
    internal static readonly mainSplit1.ExceptionToFallback Instance = new mainSplit1.ExceptionToFallback();
  }
  
  /// <summary>
  /// Wraps the whole image load in a try/with that uses ExceptionToFallback.
  /// </summary>
  [Serializable()]
  internal sealed class ImageTryWith : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.FSharpOption<System.Windows.Media.Imaging.BitmapImage>>, Microsoft.FSharp.Control.AsyncReturn> {
    
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync<Microsoft.FSharp.Core.FSharpOption<System.Windows.Media.Imaging.BitmapImage>> computation;
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal ImageTryWith(FSharpAsync<Microsoft.FSharp.Core.FSharpOption<System.Windows.Media.Imaging.BitmapImage>> computation) {
      this.computation = computation;
    }
    
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.FSharpOption<System.Windows.Media.Imaging.BitmapImage>> ctxt) {
      return Microsoft.FSharp.Control.AsyncPrimitives.TryWith(ctxt, this.computation, mainSplit1.ExceptionToFallback.Instance);
    }
  }
  
  /// <summary>
  /// Entry point of one file's image load. It combines the existence check, the optional icon load
  /// and the exception fallback into one async that returns an optional BitmapImage.
  /// </summary>
  [Serializable()]
  internal sealed class DelayedImageLoad<TPayload> : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.FSharpOption<System.Windows.Media.Imaging.BitmapImage>>> {
    
    public Tabbles_decl.fileInDbFormat FileInfoRecord;
    
    public int WaitTicks;
    
    public TPayload Payload;
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal DelayedImageLoad(Tabbles_decl.fileInDbFormat fileInfoRecord, int waitTicks, TPayload payload) {
      this.FileInfoRecord = fileInfoRecord;
      this.WaitTicks = waitTicks;
      this.Payload = payload;
    }
    
    public override FSharpAsync<Microsoft.FSharp.Core.FSharpOption<System.Windows.Media.Imaging.BitmapImage>> Invoke(Microsoft.FSharp.Core.Unit unitVar) {
      // Delay is needed here. It moves building the check, including reading fiPath and calling
      // DriveLogger.fileExists, inside the try/with, so a throw there is caught instead of
      // escaping from Invoke.
      FSharpAsync<Microsoft.FSharp.Core.FSharpOption<System.Windows.Media.Imaging.BitmapImage>> delayed = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new mainSplit1.CheckFileThenLoad<TPayload>(this.FileInfoRecord, this.WaitTicks, this.Payload));
      return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.FSharpOption<System.Windows.Media.Imaging.BitmapImage>>(new mainSplit1.ImageTryWith(delayed));
    }
  }
  
  /// <summary>
  /// Saves the grouped-context-menu flag for the current user, then confirms the change.
  /// </summary>
  [Serializable()]
  internal sealed class SaveContextMenuGrouped : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> {
    
    public bool grouped;
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal SaveContextMenuGrouped(bool grouped) {
      this.grouped = grouped;
    }
    
    public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar) {
      // CreateSubKey opens the key if it exists and creates it otherwise, so the first save works
      // on a fresh profile.
      Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\Evretix\\Tabbles\\");
      // A bool written as DWord is stored as 1 for true and 0 for false. Code that reads this
      // setting must use the same value name.
      key.SetValue("context_menu_grouped2", this.grouped, Microsoft.Win32.RegistryValueKind.DWord);
      key.Close();
      // This line runs only if the write above did not throw, so the confirmation popup and the
      // log line never appear for a failed save.
      popup.showPopup(Tabbles_decl.sd(TaggerLibCSharp.Resource1.infoLong), Tabbles_decl.sd(TaggerLibCSharp.Resource1.changesApplied), Microsoft.FSharp.Collections.FSharpList<System.Tuple<string, FSharpAsync<Microsoft.FSharp.Core.Unit>>>.Empty);
      myLog.logPrint("context-menu settings changed.", null, false);
      return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }
  
  /// <summary>
  /// Shows the no-permission-to-write-to-registry message with owner as its owner window, so the
  /// box stays above that window.
  /// </summary>
  [Serializable()]
  internal sealed class ShowRegistryError : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> {
    
    public System.Windows.Window owner;
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal ShowRegistryError(System.Windows.Window owner) {
      this.owner = owner;
    }
    
    public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit _arg2) {
      TaggerLibCSharp.MessageBoxUtils.showWithOwner(this.owner, Tabbles_decl.sd(TaggerLibCSharp.Resource1.noPermissionToWriteToRegistry), Tabbles_decl.sd(TaggerLibCSharp.Resource1.error));
      return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }
  
  [Serializable()]
  internal sealed class BindUnitContinuation : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn> {
    
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync<Microsoft.FSharp.Core.Unit> computation;
    
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> binder;
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal BindUnitContinuation(FSharpAsync<Microsoft.FSharp.Core.Unit> computation, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> binder) {
      this.computation = computation;
      this.binder = binder;
    }
    
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) {
      return Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
    }
  }
  
  /// <summary>
  /// Exception filter for the registry save. It always returns Some, so every exception from the
  /// save goes to HandleRegistryWriteException with the same owner window.
  /// </summary>
  [Serializable()]
  internal sealed class RegistryErrorHandler : Microsoft.FSharp.Core.FSharpFunc<Exception, Microsoft.FSharp.Core.FSharpOption<FSharpAsync<Microsoft.FSharp.Core.Unit>>> {
    
    public System.Windows.Window owner;
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal RegistryErrorHandler(System.Windows.Window owner) {
      this.owner = owner;
    }
    
    public override Microsoft.FSharp.Core.FSharpOption<FSharpAsync<Microsoft.FSharp.Core.Unit>> Invoke(Exception x) {
      return Microsoft.FSharp.Core.FSharpOption<FSharpAsync<Microsoft.FSharp.Core.Unit>>.Some(mainSplit1.HandleRegistryWriteException(this.owner, x));
    }
  }
  
  /// <summary>
  /// Try/with around the registry save that passes owner on to the error handler.
  /// </summary>
  [Serializable()]
  internal sealed class TryWithRegistryError : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn> {
    
    public System.Windows.Window owner;
    
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync<Microsoft.FSharp.Core.Unit> computation;
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal TryWithRegistryError(System.Windows.Window owner, FSharpAsync<Microsoft.FSharp.Core.Unit> computation) {
      this.owner = owner;
      this.computation = computation;
    }
    
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) {
      return Microsoft.FSharp.Control.AsyncPrimitives.TryWith(ctxt, this.computation, new mainSplit1.RegistryErrorHandler(this.owner));
    }
  }
  
  /// <summary>
  /// Async that saves the grouped flag and sends any failure to the error handler bound to owner.
  /// </summary>
  [Serializable()]
  internal sealed class SetGroupedMenuAsync : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> {
    
    public bool grouped;
    
    public System.Windows.Window owner;
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal SetGroupedMenuAsync(bool grouped, System.Windows.Window owner) {
      this.grouped = grouped;
      this.owner = owner;
    }
    
    public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar) {
      // Delay keeps the registry access out of this Invoke. It runs only when the returned async
      // runs, and then inside the try/with.
      FSharpAsync<Microsoft.FSharp.Core.Unit> save = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new mainSplit1.SaveContextMenuGrouped(this.grouped));
      return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new mainSplit1.TryWithRegistryError(this.owner, save));
    }
  }
  
  /// <summary>
  /// Tells the user the hints are back on. It holds no state and is shared through Instance.
  /// </summary>
  [Serializable()]
  internal sealed class ShowReactivatedHints : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> {
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal ShowReactivatedHints() {
    }
    
    public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit _arg1) {
      popup.showPopup(Tabbles_decl.sd(TaggerLibCSharp.Resource1.infoLong), Tabbles_decl.sd(TaggerLibCSharp.Resource1.reactivatedHints), Microsoft.FSharp.Collections.FSharpList<System.Tuple<string, FSharpAsync<Microsoft.FSharp.Core.Unit>>>.Empty);
      return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
    
    internal static readonly mainSplit1.ShowReactivatedHints Instance = new mainSplit1.ShowReactivatedHints();
  }
  
  [Serializable()]
  internal sealed class BindUnitSequence : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn> {
    
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync<Microsoft.FSharp.Core.Unit> computation;
    
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> binder;
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal BindUnitSequence(FSharpAsync<Microsoft.FSharp.Core.Unit> computation, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> binder) {
      this.computation = computation;
      this.binder = binder;
    }
    
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) {
      return Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
    }
  }
  
  /// <summary>
  /// Turns the hints back on and sets the context menu to grouped, then tells the user.
  /// </summary>
  [Serializable()]
  internal sealed class EnableContextMenuAsync : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> {
    
    public System.Windows.Window owner;
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal EnableContextMenuAsync(System.Windows.Window owner) {
      this.owner = owner;
    }
    
    public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar) {
      // These three flags are set when the async is built. That happens before the registry write
      // below, and they stay set whatever its outcome.
      mainSplit1.g_never_clicked_on_folder_tabble = true;
      mainSplit1.g_never_clicked_on_navigator_arrow = true;
      mainSplit1.g_never_clicked_on_tabble = true;
      FSharpAsync<Microsoft.FSharp.Core.Unit> setGrouped = mainSplit1.setContextMenuGrouped(true, this.owner);
      Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> showHints = mainSplit1.ShowReactivatedHints.Instance;
      // The hints popup runs only after setContextMenuGrouped's async completes without an
      // exception reaching this bind.
      return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new mainSplit1.BindUnitSequence(setGrouped, showHints));
    }
  }
  
  /// <summary>
  /// Predicate that is true when the active tabble's CurrentTab equals Target.sa_ak.
  /// </summary>
  [Serializable()]
  internal sealed class MatchesTabble : Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.activeTabbleAndData, bool> {
    
    public TaggerLibCSharp.TabbleSelection Target;
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal MatchesTabble(TaggerLibCSharp.TabbleSelection target) {
      this.Target = target;
    }
    
    public override bool Invoke(Tabbles_decl.activeTabbleAndData at) {
      Tabbles_decl.phTabble left = at.atdAt.CurrentTab;
      Tabbles_decl.phTabble right = this.Target.sa_ak;
      // GenericEqualityComparer gives F# structural equality. Two distinct phTabble instances with
      // equal contents therefore match.
      return left.Equals(right, Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }
  }
  
  /// <summary>
  /// Keeps a selection only when no active tabble in Panel.ats shows it. An empty ats keeps every
  /// selection.
  /// </summary>
  [Serializable()]
  internal sealed class NotInPanelFilter : Microsoft.FSharp.Core.FSharpFunc<TaggerLibCSharp.TabbleSelection, bool> {
    
    public TaggerLibCSharp.wnd_file_panel Panel;
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal NotInPanelFilter(TaggerLibCSharp.wnd_file_panel panel) {
      this.Panel = panel;
    }
    
    public override bool Invoke(TaggerLibCSharp.TabbleSelection selection) {
      // Panel.ats is read on every call, so the result follows the panel's current contents, not a
      // snapshot.
      return !Microsoft.FSharp.Collections.SeqModule.Exists(new mainSplit1.MatchesTabble(selection), this.Panel.ats);
    }
  }
  
  /// <summary>
  /// Makes enumerators over inputSequence.
  /// </summary>
  [Serializable()]
  internal sealed class EnumerateSequence : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, System.Collections.IEnumerator> {
    
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public System.Collections.IEnumerable inputSequence;
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal EnumerateSequence(System.Collections.IEnumerable inputSequence) {
      this.inputSequence = inputSequence;
    }
    
    /// <summary>
    /// Each call gets a new enumerator, so every consumer walks the sequence from the start.
    /// </summary>
    public override System.Collections.IEnumerator Invoke(Microsoft.FSharp.Core.Unit unitVar) {
      return this.inputSequence.GetEnumerator();
    }
  }
}
