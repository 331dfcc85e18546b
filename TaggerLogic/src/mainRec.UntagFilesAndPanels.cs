/*
 * Untags items in the database and then runs the follow-up steps as a chain of F# async pieces, in
 * this order: the database untag with metadata queueing, error popups for any refusals, the
 * post-untag refresh when the result allows it, and finally the global file panels. Each class is
 * an FSharpFunc whose Invoke builds the next async piece. The Bind and sequence classes join a
 * first computation to a continuation, so each stage starts only after the one before it has
 * completed. The tag list, the folder lists and the database result are not shared globally; each
 * step receives them through its constructor and passes them on. UntagFilesAndQueue is the entry
 * point, and its input tuple type matches the binder field of AsyncBindFileLoad.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using TaggerLibCSharp;
using static Tabbles_decl;
using static dbFunctionsWithTransactions;

public static partial class mainRec {

  internal sealed partial class ProcessPanelsAsync : Microsoft.FSharp.Core.FSharpFunc<FSharpList<wnd_file_panel>, FSharpAsync<Microsoft.FSharp.Core.Unit>>{
      /// <summary>
      /// Receives the same three values that LockedPanelsAsync holds, so the last panel step gets
      /// the tag list, the folder list and the database result exactly as they left the database
      /// stage.
      /// </summary>
      [DebuggerNonUserCode]
      internal ProcessPanelsAsync(Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.phTag> akStrL, Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.ctInDbFormat> foldersThatDecreasedTabbles, dbFunctionsWithTransactions.untagResultSingleFile resFile):base(){
          this.akStrL = akStrL;
          this.foldersThatDecreasedTabbles = foldersThatDecreasedTabbles;
          this.resFile = resFile;
      }
      /// <summary>
      /// Sends every panel in fps through the shared panel handler, and starts UntagPanelsBody only
      /// after that loop has finished. If fps is empty the loop completes at once and the body
      /// still runs.
      /// </summary>
      public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Collections.FSharpList<TaggerLibCSharp.wnd_file_panel> fps){
          // The async For applies the single shared handler instance to the panels in list order.
          // Each panel's async completes before the next panel is handled.
          Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> k = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.For<TaggerLibCSharp.wnd_file_panel>(fps, mainRec.FilePanelEmptyClickHandler.FilePanelClickHandlerShared);
          // Delay holds back the construction of UntagPanelsBody's work until Bind actually
          // reaches it, which is after the loop has finished.
          Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(new mainRec.UntagPanelsBody(akStrL, foldersThatDecreasedTabbles, resFile));
          Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> part2 = new mainRec.ReturnUntagStep(computation);
          // MakeAsync turns the sequencing function into an FSharpAsync. Nothing runs until the
          // caller starts the returned computation.
          return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new mainRec.SequenceUnitAsync2(k, part2));
      }
  }

  /// <summary>
  /// Joins the fetch of the panel list to ProcessPanelsAsync. When invoked with a continuation
  /// context, it runs computation, passes the resulting list to binder, and lets the binder's async
  /// complete that context.
  /// </summary>
  [Serializable]
  internal sealed class BindPanelsAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
      /// <summary>
      /// Yields the current list of file panels. LockedPanelsAsync builds it by passing
      /// GetGlobalFilePanels.Instance to critSec.
      /// </summary>
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public FSharpAsync<FSharpList<wnd_file_panel>> computation;

      /// <summary>
      /// Consumes the panel list; ProcessPanelsAsync supplies it.
      /// </summary>
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public FSharpFunc<FSharpList<wnd_file_panel>, FSharpAsync<Unit>> binder;

      [DebuggerNonUserCode]
      internal BindPanelsAsync(FSharpAsync<FSharpList<wnd_file_panel>> computation, FSharpFunc<FSharpList<wnd_file_panel>, FSharpAsync<Unit>> binder)
          : base()
      {
          this.computation = computation;
          this.binder = binder;
      }
      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
      {
          // Bind starts binder only if computation succeeds. An exception or cancellation goes to
          // ctxt and the binder is skipped.
          return AsyncPrimitives.Bind<Unit,FSharpList<wnd_file_panel>>(ctxt, this.computation, this.binder);
      }
  }

  /// <summary>
  /// The panel stage. The list of panels is read only when this step is invoked, not when it is
  /// constructed, so it reflects the panels open after the refresh stage has run.
  /// </summary>
  [Serializable]
  internal sealed class LockedPanelsAsync : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>{
      /// <summary>
      /// The tags being removed. It is carried unchanged through every step down to
      /// UntagPanelsBody.
      /// </summary>
      public Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.phTag> akStrL;
      /// <summary>
      /// Taken from Item4 of the tuple that UntagFilesAndQueue receives.
      /// </summary>
      public Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.ctInDbFormat> foldersThatDecreasedTabbles;
      /// <summary>
      /// The database result. UntagResultStep has already used it to choose the refresh branch, and
      /// it is passed on to the panel body as well.
      /// </summary>
      public dbFunctionsWithTransactions.untagResultSingleFile resFile;

      [DebuggerNonUserCode]
      internal LockedPanelsAsync(Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.phTag> akStrL, Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.ctInDbFormat> foldersThatDecreasedTabbles, dbFunctionsWithTransactions.untagResultSingleFile resFile):base(){
          this.akStrL = akStrL;
          this.foldersThatDecreasedTabbles = foldersThatDecreasedTabbles;
          this.resFile = resFile;
      }
      public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar){
          // The panel list is obtained through critSec with the GetGlobalFilePanels instance,
          // rather than by reading the list directly.
          Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Collections.FSharpList<TaggerLibCSharp.wnd_file_panel>> computation = Tabbles_decl.critSec<Microsoft.FSharp.Collections.FSharpList<TaggerLibCSharp.wnd_file_panel>>(mainRec.GetGlobalFilePanels.Instance);
          Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<TaggerLibCSharp.wnd_file_panel>, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder = new mainRec.ProcessPanelsAsync(akStrL,foldersThatDecreasedTabbles,resFile);
          // Builds a single async that first fetches the panels and then handles them, and returns
          // it to the Delay in UntagResultStep.
          return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new mainRec.BindPanelsAsync(computation, binder));
      }
  }

  /// <summary>
  /// A continuation that ignores the unit result of the preceding step and returns the stored
  /// async. Because of this, Bind starts that async only after the first computation has completed.
  /// </summary>
  [Serializable]
  internal sealed class ReturnUntagStep : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>{
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation2;
      [DebuggerNonUserCode]
      internal ReturnUntagStep(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation2):base(){
          this.computation2 = computation2;
      }
      public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar0){
          // Returns the same instance on every call. In the shown uses it is a Delay, so its body
          // is rebuilt each time it is run.
          return this.computation2;
      }
  }

  /// <summary>
  /// Sequences two unit-returning asyncs. computation1 runs first, and part2 supplies the second
  /// computation once it has finished. A failure in computation1 ends the chain without calling
  /// part2.
  /// </summary>
  [Serializable]
  internal sealed class SequenceUnitAsync2 : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>{
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation1;
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> part2;
      [DebuggerNonUserCode]
      internal SequenceUnitAsync2(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation1, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> part2):base(){
          this.computation1 = computation1;
          this.part2 = part2;
      }
      public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt){
          return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Core.Unit>(ctxt, this.computation1, this.part2);
      }
  }

  /// <summary>
  /// The refresh stage. It decides from resFile whether to run the post-untag refresh, and then
  /// always moves on to the panel stage.
  /// </summary>
  [Serializable]
  internal sealed class UntagResultStep : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>{
      public Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.phTag> akStrL;
      public Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.ctInDbFormat> foldersThatDecreasedTabbles;
      public dbFunctionsWithTransactions.untagResultSingleFile resFile;

      [DebuggerNonUserCode]
      internal UntagResultStep(Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.phTag> akStrL, Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.ctInDbFormat> foldersThatDecreasedTabbles, dbFunctionsWithTransactions.untagResultSingleFile resFile):base(){
          this.akStrL = akStrL;
          this.foldersThatDecreasedTabbles = foldersThatDecreasedTabbles;
          this.resFile = resFile;
      }
      public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar){
          Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> value2;
          // The refresh is skipped only for the two refusal cases, UrNoPermission and
          // _UrNoPermissionToUntagInGeneral. UrOk and every other case go through it. A general
          // refusal listed only in the tuple (see PermissionPopupHandler) does not prevent the
          // refresh if resFile is UrOk.
          if (!(resFile is dbFunctionsWithTransactions.untagResultSingleFile.UrNoPermission) && !(resFile is dbFunctionsWithTransactions.untagResultSingleFile._UrNoPermissionToUntagInGeneral)) {
              // The refresh receives DoNotUpdateAks together with akStrL, and AfterUntagBody then
              // pairs it with the shared no-op function.
              Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> afterUntagTaggables = MiscAfterDb.afterUntagTaggables(Misc.recalculateSuggestedAndUpdateAks.DoNotUpdateAks, akStrL);
              value2 = Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new mainRec.AfterUntagBody(afterUntagTaggables, mainRec.NoOpUnitFunction.NoOpInstance));
          }
          else {
              // Zero completes immediately, so in the refused cases the chain goes straight on to
              // the panels.
              value2 = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
          }
          // This step is built in both branches, so the panel stage runs whether or not the
          // refresh ran.
          Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(new mainRec.LockedPanelsAsync(akStrL,foldersThatDecreasedTabbles,resFile));
          Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> part2 = new mainRec.ReturnUntagStep(computation);
          return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new mainRec.SequenceUnitAsync2(value2, part2));
      }
    }

  /// <summary>
  /// Plays the same role as ReturnUntagStep for the permission stage: it hands the delayed refresh
  /// stage to Bind once the popup stage has completed.
  /// </summary>
  [Serializable]
  internal sealed class ReturnPermissionStep : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>{
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation2;
      [DebuggerNonUserCode]
      internal ReturnPermissionStep(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation2):base(){
          this.computation2 = computation2;
      }
      public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar0){
          return this.computation2;
      }
  }

  /// <summary>
  /// Places the popup stage (computation1) ahead of the refresh stage that part2 returns.
  /// </summary>
  [Serializable]
  internal sealed class SequencePermissionAsync : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>{
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation1;
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> part2;
      [DebuggerNonUserCode]
      internal SequencePermissionAsync(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation1, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> part2):base(){
          this.computation1 = computation1;
          this.part2 = part2;
      }
      public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt){
          return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Core.Unit>(ctxt, this.computation1, this.part2);
      }
  }

  /// <summary>
  /// Binder applied to the database result. It shows at most one error popup, synchronously when
  /// Invoke runs after the database call completes. It then returns an async that continues with
  /// the refresh stage.
  /// </summary>
  [Serializable]
  internal sealed class PermissionPopupHandler : Microsoft.FSharp.Core.FSharpFunc<dbFunctionsWithTransactions.untagResultSingleFile, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>{
      public Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.phTag> akStrL;
      public Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.ctInDbFormat> foldersThatDecreasedTabbles;
      /// <summary>
      /// Names of folders refused for lack of permission, taken from Item2. They are appended after
      /// the tag named in resFile.
      /// </summary>
      public Microsoft.FSharp.Collections.FSharpList<string> foldersNotUntaggedNoPermission;
      /// <summary>
      /// Taken from Item5. If this list is non-empty, the general no-permission message is shown
      /// instead of a per-name message.
      /// </summary>
      public Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.fileInDbFormat> foldersNotUntaggedNoPermInGeneral;

      [DebuggerNonUserCode]
      internal PermissionPopupHandler(Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.phTag> akStrL, Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.ctInDbFormat> foldersThatDecreasedTabbles, Microsoft.FSharp.Collections.FSharpList<string> foldersNotUntaggedNoPermission, Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.fileInDbFormat> foldersNotUntaggedNoPermInGeneral):base(){
          this.akStrL = akStrL;
          this.foldersThatDecreasedTabbles = foldersThatDecreasedTabbles;
          this.foldersNotUntaggedNoPermission = foldersNotUntaggedNoPermission;
          this.foldersNotUntaggedNoPermInGeneral = foldersNotUntaggedNoPermInGeneral;
      }
      public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(dbFunctionsWithTransactions.untagResultSingleFile resFile){
          Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation;
          // On an F# list, TailOrNull is null only for the empty list, so this test means "at
          // least one item refused in general".
          if (foldersNotUntaggedNoPermInGeneral.TailOrNull != null) {
              popup.showPopupNoLists(Tabbles_decl.sd(TaggerLibCSharp.Resource1.infoLong), Tabbles_decl.sd(TaggerLibCSharp.Resource1.untaggingNotDoneYouDontHavePermissionToUntagFiles), Tabbles_decl.popupKind.PkNormal, Misc.popupColor.PopupColorError);
              computation = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
          }
          else if (!(resFile is dbFunctionsWithTransactions.untagResultSingleFile.UrNoPermission) && !(resFile is dbFunctionsWithTransactions.untagResultSingleFile.UrOk)) {
              // Reached when the general list is empty but resFile is neither UrNoPermission nor
              // UrOk, for example _UrNoPermissionToUntagInGeneral. The same general message is
              // shown.
              popup.showPopupNoLists(Tabbles_decl.sd(TaggerLibCSharp.Resource1.infoLong), Tabbles_decl.sd(TaggerLibCSharp.Resource1.untaggingNotDoneYouDontHavePermissionToUntagFiles), Tabbles_decl.popupKind.PkNormal, Misc.popupColor.PopupColorError);
              computation = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
          }
          else {
              Microsoft.FSharp.Collections.FSharpList<string> ll;
              // Only UrNoPermission or UrOk can reach this point, because every other case took
              // one of the branches above.
              if (resFile is dbFunctionsWithTransactions.untagResultSingleFile.UrNoPermission)
              {
                  var noPermission = (dbFunctionsWithTransactions.untagResultSingleFile.UrNoPermission)resFile;
                  // Puts the single tag the database refused at the front, so it is the name shown
                  // in the popup.
                  ll = Microsoft.FSharp.Collections.FSharpList<string>.Cons(noPermission.tagForWhichYouDontHavePermission, Microsoft.FSharp.Collections.FSharpList<string>.Empty);
              }
              else if (resFile is dbFunctionsWithTransactions.untagResultSingleFile._UrNoPermissionToUntagInGeneral)
              {
                  // The general-refusal case has already been taken by the branch above, so this
                  // arm is not expected to run.
                  ll = Tabbles_decl.fail2<Microsoft.FSharp.Collections.FSharpList<string>>("managed above 8r48rj48rj4ssdsds");
              }
              else
                  ll = Microsoft.FSharp.Collections.FSharpList<string>.Empty;

              // For example, UrNoPermission with tag "A" and folders ["B","C"] gives
              // ["A","B","C"]. UrOk with an empty folder list gives [], and no popup is shown.
              var refusedNames = Microsoft.FSharp.Core.Operators.op_Append<string>(ll, foldersNotUntaggedNoPermission);
              // An empty list means nothing was refused, so no popup appears and the chain moves
              // straight on.
              if (refusedNames.TailOrNull == null) {
                  computation = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
              }
              else {
                  // The list is non-empty here, so this is the first refused name. Any further
                  // names are not shown.
                  string x = refusedNames.HeadOrDefault;
                  // Replaces the {T} placeholder in the localized message with that first name.
                  popup.showPopupNoLists(Tabbles_decl.sd(TaggerLibCSharp.Resource1.infoLong), Tabbles_decl.sd(TaggerLibCSharp.Resource1.untaggingNotDoneInsufficientPermissions2).Replace("{T}", x), Tabbles_decl.popupKind.PkNormal, Misc.popupColor.PopupColorError);
                  // The popup has already been shown, so this stage contributes only an
                  // immediately completing async.
                  computation = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
              }
          }
          // The refresh stage is chained after every branch. Whether the refresh itself runs is
          // decided inside UntagResultStep from the same resFile.
          Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation2 = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(new mainRec.UntagResultStep(akStrL,foldersThatDecreasedTabbles,resFile));
          Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> part2 = new mainRec.ReturnPermissionStep(computation2);
          return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new mainRec.SequencePermissionAsync(computation, part2));
      }
  }

  /// <summary>
  /// Joins the database untag to PermissionPopupHandler. The handler receives the
  /// untagResultSingleFile only after the database async has completed successfully.
  /// </summary>
  [Serializable]
  internal sealed class BindUntagResult : FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.Unit>, AsyncReturn>
  {
      /// <summary>
      /// The database untag that UntagFilesAndQueue starts.
      /// </summary>
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public FSharpAsync<untagResultSingleFile> computation;

      /// <summary>
      /// The PermissionPopupHandler built with the folder lists from the tuple.
      /// </summary>
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public FSharpFunc<untagResultSingleFile, FSharpAsync<Unit>> binder;

      [DebuggerNonUserCode]
      internal BindUntagResult(FSharpAsync<dbFunctionsWithTransactions.untagResultSingleFile> computation, FSharpFunc<dbFunctionsWithTransactions.untagResultSingleFile, FSharpAsync<Unit>> binder)
          : base()
      {
          this.computation = computation;
          this.binder = binder;
      }

      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
      {
          return AsyncPrimitives.Bind<Unit,dbFunctionsWithTransactions.untagResultSingleFile>(ctxt, this.computation, this.binder);
      }
  }

  /// <summary>
  /// Entry point of the chain. It is applied to a 5-tuple of lists, untags the items it was
  /// constructed with, and hands the result on to the popup stage.
  /// </summary>
  [Serializable]
  internal sealed class UntagFilesAndQueue : Microsoft.FSharp.Core.FSharpFunc<System.Tuple<Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.fileInDbFormat>, Microsoft.FSharp.Collections.FSharpList<string>, Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.fileInDbFormat>, Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.ctInDbFormat>, Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.fileInDbFormat>>, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>{
      public Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.phTag> akStrL;
      /// <summary>
      /// Passed together with akStrL to the database untag call.
      /// </summary>
      public Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.ctInDbFormat> ctsFileSingoliCheHaCercatoDiStaggare;

      [DebuggerNonUserCode]
      internal UntagFilesAndQueue(Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.phTag> akStrL, Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.ctInDbFormat> ctsFileSingoliCheHaCercatoDiStaggare):base(){
          this.akStrL = akStrL;
          this.ctsFileSingoliCheHaCercatoDiStaggare = ctsFileSingoliCheHaCercatoDiStaggare;
      }
      /// <summary>
      /// Reads Item4, Item2 and Item5 of the tuple and passes them to the popup stage.
      /// </summary>
      public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(System.Tuple<Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.fileInDbFormat>, Microsoft.FSharp.Collections.FSharpList<string>, Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.fileInDbFormat>, Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.ctInDbFormat>, Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.fileInDbFormat>> _arg299){
          Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.ctInDbFormat> foldersThatDecreasedTabbles = _arg299.Item4;
          Microsoft.FSharp.Collections.FSharpList<string> foldersNotUntaggedNoPermission = _arg299.Item2;
          Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.fileInDbFormat> foldersNotUntaggedNoPermInGeneral = _arg299.Item5;
          // Runs the database untag for the captured items and tags and queues metadata removal.
          // It yields one untagResultSingleFile that every later step checks.
          Microsoft.FSharp.Control.FSharpAsync<dbFunctionsWithTransactions.untagResultSingleFile> computation = dbFunctionsWithTransactions.untagCtsInDbAndQueueForRemovingMetadata(akStrL,ctsFileSingoliCheHaCercatoDiStaggare);
          Microsoft.FSharp.Core.FSharpFunc<dbFunctionsWithTransactions.untagResultSingleFile, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder = new mainRec.PermissionPopupHandler(akStrL,foldersThatDecreasedTabbles,foldersNotUntaggedNoPermission,foldersNotUntaggedNoPermInGeneral);
          // The database call starts only when the returned async is run, and the popup stage
          // follows it.
          return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new mainRec.BindUntagResult(computation, binder));
      }
  }

  [Serializable]
  internal sealed partial class AsyncBindFileLoad : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
      /// <summary>
      /// A five-list tuple in the same shape that UntagFilesAndQueue.Invoke takes.
      /// </summary>
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public FSharpAsync<Tuple<FSharpList<fileInDbFormat>, FSharpList<string>, FSharpList<fileInDbFormat>, FSharpList<ctInDbFormat>, FSharpList<fileInDbFormat>>> computation;

      /// <summary>
      /// Continuation for that tuple; its type matches UntagFilesAndQueue.
      /// </summary>
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public FSharpFunc<Tuple<FSharpList<fileInDbFormat>, FSharpList<string>, FSharpList<fileInDbFormat>, FSharpList<ctInDbFormat>, FSharpList<fileInDbFormat>>, FSharpAsync<Unit>> binder;
  }
}
