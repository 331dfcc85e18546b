using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Db;
using TaggerLibCSharp;
using static Tabbles_decl;
using static Misc;
using static MiscBeforeDb;
using static dbFunctionsWithTransactions;

[CompilationMapping(SourceConstructFlags.Module)]
public static partial class mainAfterRec
{
  /// <summary>
  /// Folds several membership answers into one. It returns CiaNo when any element has a nonzero tag
  /// and CiaYes otherwise, including for an empty sequence, because Exists finds nothing there.
  /// Example: tags [0, 0, 1] give CiaNo; tags [0, 0] or [] give CiaYes. A single nonzero answer
  /// from any tabble therefore outweighs all the others.
  /// </summary>
  internal static AsyncPayload CombineCtuIsInAk(IEnumerable<AsyncPayload> li)
  {
    // NonCiaYesPredicate is true for a nonzero tag, so Exists stops at the first such answer.
    if (SeqModule.Exists<AsyncPayload>(NonCiaYesPredicate.NonCiaYesInstance, li))
      return AsyncPayload.CiaNo;
    else
      return AsyncPayload.CiaYes;
  }
  /// <summary>
  /// Builds, without running, the async that checks ctu against a list of open tabbles. Only why,
  /// openAks, ctu and uid are captured; fileFilterUntrimmed, fp and dp are accepted but not read
  /// here. The work begins when the returned async is started, inside
  /// CtuIsInAkFpPartitionComputation.
  /// </summary>
  [CompilationArgumentCounts(new int[] { 1, 1, 1, 1, 1, 1, 1 })]
  public static FSharpAsync<AsyncPayload> calcCtuShouldBeInThisFpPart2_canAccessDb<TDp, TUid>(whyIsTheCtBeingUpdated why, FSharpList<phTabble> openAks, string fileFilterUntrimmed, ctUnknown ctu, wnd_file_panel fp, TDp dp, TUid uid) =>
    ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<AsyncPayload>(new CtuIsInAkFpPartitionComputation<TUid>(why, openAks, ctu, uid));
  /// <summary>
  /// Async entry point for deciding whether ctu belongs in file panel fp. The deferred
  /// CtuIsInAkFileCheckComputation answers CiaNo at once for a file recorded on another machine.
  /// Otherwise it reads the panel's active tabbles after Tabbles_decl.disp and hands them, with
  /// every captured value, to CtuIsInAkFpCapture after Tabbles_decl.bg. Nothing is evaluated until
  /// the async is started.
  /// </summary>
  [CompilationArgumentCounts(new int[] { 1, 1, 1, 1, 1, 1, 1 })]
  public static FSharpAsync<AsyncPayload> calcCtuShouldBeInThisFp_canAccessDb<TDp>(bool isInFp, whyIsTheCtBeingUpdated whyIsTheCtBeingUpdated, string fileFilterUntrimmed, ctUnknown ctu, wnd_file_panel fp, TDp dp, userData uid) =>
    ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<AsyncPayload>(new CtuIsInAkFileCheckComputation<TDp>(isInFp, whyIsTheCtBeingUpdated, fileFilterUntrimmed, ctu, fp, dp, uid));
  public static void breakIfUrl(ctUnknown ctu)
  {
    if (ctu is ctUnknown.CtuUrl)
      return;
  }
  /// <summary>
  /// Entry point run after a ctu changes in the database. The deferred OnCtModifiedLogComputation
  /// logs the event, continues after Tabbles_decl.bg, takes a snapshot of Misc.g_fps under
  /// Tabbles_decl.critSec and then visits each panel in turn. Misc0.tryFinallyDisp wraps the whole
  /// chain. debugInfoCaller may be None, in which case an empty string is logged and passed on.
  /// </summary>
  [CompilationArgumentCounts(new int[] { 1, 1, 1, 1 })]
  public static FSharpAsync<Unit> onCtModifiedInDbUpdateFpsAndDesktop(FSharpOption<string> debugInfoCaller, ctUnknown ctu, whyIsTheCtBeingUpdated whyIsTheCtBeingUpdated, userData uid) =>
    Misc0.tryFinallyDisp<Unit>(ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new OnCtModifiedLogComputation(debugInfoCaller, ctu, whyIsTheCtBeingUpdated, uid)));
  /// <summary>
  /// Starts the database side of moving a folder. The deferred StartMoveFolderComputation queries
  /// the files stored under folderPathOld and hands them, with both paths, to
  /// MoveFolderAfterQueryCapture. No query runs until the returned async is started.
  /// </summary>
  [CompilationArgumentCounts(new int[] { 1, 1 })]
  public static FSharpAsync<Unit> startTaskMoveFolderAndChildrenInDb(string folderPathOld, string folderPathNew) =>
    ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new StartMoveFolderComputation(folderPathOld, folderPathNew));
  /// <summary>
  /// Partition predicate for CtuIsInAkFpPartitionComputation. Tabbles for which it returns true are
  /// checked one by one on the client; those returning false are sent together to the server check.
  /// True covers name-contains, extension-is, extension-is-not and is-not-an-URL conditions, folder
  /// and is-URL sets, and tag sets whose tag equals the user's workspace, computer or favorites
  /// tag. Does-not-have-tag conditions, other tags and any further case return false.
  /// </summary>
  [Serializable]
  internal sealed class SpecialFolderTabblePredicate : FSharpFunc<phTabble, bool>
  {
    /// <summary>
    /// User data whose three special tags decide which tag tabbles stay on the client side.
    /// </summary>
    public userData ud;
    [DebuggerNonUserCode]
    internal SpecialFolderTabblePredicate(userData ud) { this.ud = ud; }
    public override bool Invoke(phTabble ak)
    {
      // A tabble is taken to be either a PhysicalWhereCase or a PhysicalSetCase; the else branch
      // treats every tabble that is not a where-case as the set case.
      if (ak is phTabble.PhysicalWhereCase)
      {
        var ptw = (phTabble.PhysicalWhereCase)ak;

        switch (ptw.Item.Tag)
        {
          case physicalTabbleWhere.Tags.PtwTaggableNameContains:
            return true;

          case physicalTabbleWhere.Tags.PtwExtensionIs:
            return true;

          case physicalTabbleWhere.Tags.PtwExtensionIsNot:
            return true;

          // Does-not-have-tag conditions go to the server list.
          case physicalTabbleWhere.Tags.PtwDoesNotHaveTag:
            return false;

          case physicalTabbleWhere.Tags.PtwIsNotAnUrl:
            return true;

          // The where-case with tag 5 and any unlisted tag also go to the server list.
          case 5:
            return false;

          default:
            return false;
        };
      }
      else
      {
        // Set cases are classified by the tag of the inner physicalTabbleSet.
        var pts = (phTabble.PhysicalSetCase)ak;

        switch (pts.Item.Tag)
        {
          case physicalTabbleSet.Tags.PtsTag:
            {
              phTag tag = ((physicalTabbleSet.PtsTag)pts.Item).Item;
              // A tag set stays on the client only when its tag equals one of ud's special tags.
              // The tags are compared with F# generic equality in the order workspace, computer,
              // favorites, and the first match returns true; any other tag goes to the server.
              phTag special = ud.udWorkspaceTag;

              if (tag.Equals(special, LanguagePrimitives.GenericEqualityComparer))
                return true;
              else
              {
                special = ud.udComputerTag;

                if (tag.Equals(special, LanguagePrimitives.GenericEqualityComparer))
                  return true;
                else
                {
                  special = ud.udFavoritesTag;

                  if (tag.Equals(special, LanguagePrimitives.GenericEqualityComparer))
                    return true;
                  else
                    return false;
                }
              }
            }

          // Folder sets and is-URL sets are answered on the client.
          case physicalTabbleSet.Tags.PtsFolder:
            return true;

          case physicalTabbleSet.Tags.PtsIsUrl:
            return true;

          // The set case with tag 3 and unlisted tags go to the server list.
          case 3:
            return false;

          default:
            return false;
        };
      }
    }
  }
  /// <summary>
  /// Deferred body for the check of one tabble. When run, it asks ctuIsInAkDirectlyClient whether
  /// ctu belongs to ak for user uid.
  /// </summary>
  [Serializable]
  internal sealed class DirectCtuIsInAkComputation<TUid> : FSharpFunc<Unit, FSharpAsync<AsyncPayload>>
  {
    public ctUnknown ctu;
    public TUid uid;
    public phTabble ak;
    [DebuggerNonUserCode]
    internal DirectCtuIsInAkComputation(ctUnknown ctu, TUid uid, phTabble ak)
    {
      this.ctu = ctu;
      this.uid = uid;
      this.ak = ak;
    }
    /// <summary>
    /// uid is passed through with its generic type unchanged.
    /// </summary>
    public override FSharpAsync<AsyncPayload> Invoke(Unit unitVar) => dbFunctionsWithTransactions.ctuIsInAkDirectlyClient<TUid>(ctu, ak, uid);
  }
  /// <summary>
  /// Maps each client-side tabble to its own deferred check. The list made by ListModule.Map
  /// therefore holds unstarted asyncs that Misc.execTasks later runs.
  /// </summary>
  [Serializable]
  internal sealed class TabbleToCtuIsInAkMapper<TUid> : FSharpFunc<phTabble, FSharpAsync<AsyncPayload>>
  {
    public ctUnknown ctu;
    public TUid uid;
    [DebuggerNonUserCode]
    internal TabbleToCtuIsInAkMapper(ctUnknown ctu, TUid uid) { this.ctu = ctu; this.uid = uid; }
    /// <summary>
    /// Delay keeps the check from starting while the list is being built.
    /// </summary>
    public override FSharpAsync<AsyncPayload> Invoke(phTabble ak) => ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<AsyncPayload>(new DirectCtuIsInAkComputation<TUid>(ctu, uid, ak));
  }
  /// <summary>
  /// Exists predicate used by CombineCtuIsInAk: true for any answer whose tag is not 0.
  /// </summary>
  [Serializable]
  internal sealed class NonCiaYesPredicate :
    FSharpFunc<AsyncPayload, bool>
  {
    [DebuggerNonUserCode]
    internal NonCiaYesPredicate() { }
    public override bool Invoke(AsyncPayload res)
    {
      // Tag 0 is the only value that does not count against membership.
      if (res.Tag == 0)
      {
        return false;
      }
      else
      {
        return true;
      }
    }
    /// <summary>
    /// Shared stateless instance, so no predicate object is allocated for each combine.
    /// </summary>
    internal static readonly NonCiaYesPredicate NonCiaYesInstance = new NonCiaYesPredicate();
  }
  /// <summary>
  /// Completes the async with the fixed CiaNo answer held in value. It is used when a client-side
  /// check has already ruled the ctu out.
  /// </summary>
  [Serializable]
  internal sealed class ReturnCiaNoActivation :
    FSharpFunc<AsyncActivation<AsyncPayload>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public AsyncPayload value;
    [DebuggerNonUserCode]
    internal ReturnCiaNoActivation(AsyncPayload value) { this.value = value; }
    public override AsyncReturn Invoke(AsyncActivation<AsyncPayload> ctxt) => AsyncActivation<AsyncPayload>.Success(ctxt, value);
  }
  /// <summary>
  /// Completes the async with the combined client-and-server answer.
  /// </summary>
  [Serializable]
  internal sealed class ReturnCombinedCtuIsInAk :
    FSharpFunc<AsyncActivation<AsyncPayload>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public AsyncPayload value;
    [DebuggerNonUserCode]
    internal ReturnCombinedCtuIsInAk(AsyncPayload value) { this.value = value; }
    public override AsyncReturn Invoke(AsyncActivation<AsyncPayload> ctxt) => AsyncActivation<AsyncPayload>.Success(ctxt, value);
  }
  /// <summary>
  /// Runs after the single server check. It puts the server answer in front of the client answers
  /// and combines them. Example: client answers [tag 0, tag 0] and a server answer with tag 1 make
  /// [1, 0, 0], which CombineCtuIsInAk turns into CiaNo; a server tag of 0 gives CiaYes.
  /// </summary>
  [Serializable]
  internal sealed class CombineWithClientResultsContinuation :
    FSharpFunc<AsyncPayload, FSharpAsync<AsyncPayload>>
  {
    public FSharpList<AsyncPayload> ctuIsInAkClientL;
    [DebuggerNonUserCode]
    internal CombineWithClientResultsContinuation(FSharpList<AsyncPayload> ctuIsInAkClientL) { this.ctuIsInAkClientL = ctuIsInAkClientL; }
    public override FSharpAsync<AsyncPayload> Invoke(AsyncPayload ctuIsInAkServerRes)
    {
      // Consing keeps the client list intact and adds the server answer at its head; order does
      // not affect the combine.
      FSharpList<AsyncPayload> ctuIsInAkL = FSharpList<AsyncPayload>.Cons(ctuIsInAkServerRes, ctuIsInAkClientL);
      AsyncPayload res = mainAfterRec.CombineCtuIsInAk(ctuIsInAkL);
      return AsyncPrimitives.MakeAsync<AsyncPayload>(new ReturnCombinedCtuIsInAk(res));
    }
  }
  /// <summary>
  /// Binds the server check to its continuation, so the combine step runs only once the server
  /// answer has arrived.
  /// </summary>
  [Serializable]
  internal sealed class BindServerCheckContinuation :
    FSharpFunc<AsyncActivation<AsyncPayload>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<AsyncPayload> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<AsyncPayload, FSharpAsync<AsyncPayload>> binder;
    [DebuggerNonUserCode]
    internal BindServerCheckContinuation(FSharpAsync<AsyncPayload> computation, FSharpFunc<AsyncPayload, FSharpAsync<AsyncPayload>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<AsyncPayload> ctxt) => AsyncPrimitives.Bind<AsyncPayload, AsyncPayload>(ctxt, computation, binder);
  }
  /// <summary>
  /// Completes with the client-only result when no tabble needs the server.
  /// </summary>
  [Serializable]
  internal sealed class ReturnCtuIsInAkActivation :
    FSharpFunc<AsyncActivation<AsyncPayload>, AsyncReturn>
  {
    public AsyncPayload res;
    [DebuggerNonUserCode]
    internal ReturnCtuIsInAkActivation(AsyncPayload res) { this.res = res; }
    public override AsyncReturn Invoke(AsyncActivation<AsyncPayload> ctxt) => AsyncActivation<AsyncPayload>.Success(ctxt, res);
  }
  /// <summary>
  /// Receives the answers of all client-side checks and decides whether the server must be asked as
  /// well.
  /// </summary>
  [Serializable]
  internal sealed class ClientResultsContinuation :
    FSharpFunc<FSharpList<AsyncPayload>, FSharpAsync<AsyncPayload>>
  {
    public whyIsTheCtBeingUpdated why;
    public ctUnknown ctu;
    /// <summary>
    /// Tabbles that SpecialFolderTabblePredicate rejected; they are sent together in one server
    /// call.
    /// </summary>
    public FSharpList<phTabble> aksServer;
    [DebuggerNonUserCode]
    internal ClientResultsContinuation(whyIsTheCtBeingUpdated why, ctUnknown ctu, FSharpList<phTabble> aksServer)
    {
      this.why = why;
      this.ctu = ctu;
      this.aksServer = aksServer;
    }
    public override FSharpAsync<AsyncPayload> Invoke(FSharpList<AsyncPayload> ctuIsInAkClientL)
    {
      // Combines the client answers first, so a negative client answer can end the check early.
      AsyncPayload s = mainAfterRec.CombineCtuIsInAk(ctuIsInAkClientL);

      // Short cut: if the combined client result has a nonzero tag, the answer is CiaNo and the
      // server is not queried at all.
      if (s.Tag != 0)
      {
        AsyncPayload no = AsyncPayload.CiaNo;
        return AsyncPrimitives.MakeAsync<AsyncPayload>(new ReturnCiaNoActivation(no));
      }
      else
      {
        // A null TailOrNull marks the empty F# list, meaning no tabble needs the server.
        var tail = aksServer.TailOrNull;

        if (tail == null)
        {
          // s has tag 0 here and is returned unchanged. An empty openAks list also ends here, with
          // an empty client list that CombineCtuIsInAk has turned into CiaYes.
          AsyncPayload res = s;
          return AsyncPrimitives.MakeAsync<AsyncPayload>(new ReturnCtuIsInAkActivation(res));
        }
        else
        {
          // One server query covers every remaining tabble. Its answer joins the client answers in
          // CombineWithClientResultsContinuation.
          FSharpAsync<AsyncPayload> computation = dbFunctionsWithTransactions.ctuIsInAksIndirectlyServer(why, ctu, aksServer);
          FSharpFunc<AsyncPayload, FSharpAsync<AsyncPayload>> binder = new CombineWithClientResultsContinuation(ctuIsInAkClientL);
          return AsyncPrimitives.MakeAsync<AsyncPayload>(new BindServerCheckContinuation(computation, binder));
        }
      }
    }
  }
  /// <summary>
  /// Binds the list of client answers to ClientResultsContinuation.
  /// </summary>
  [Serializable]
  internal sealed class BindClientListContinuation :
    FSharpFunc<AsyncActivation<AsyncPayload>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<FSharpList<AsyncPayload>> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<FSharpList<AsyncPayload>, FSharpAsync<AsyncPayload>> binder;
    [DebuggerNonUserCode]
    internal BindClientListContinuation(FSharpAsync<FSharpList<AsyncPayload>> computation, FSharpFunc<FSharpList<AsyncPayload>, FSharpAsync<AsyncPayload>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<AsyncPayload> ctxt) => AsyncPrimitives.Bind<AsyncPayload, FSharpList<AsyncPayload>>(ctxt, computation, binder);
  }
  /// <summary>
  /// Deferred body of calcCtuShouldBeInThisFpPart2_canAccessDb. It splits the open tabbles, runs
  /// the client checks, and runs the server check only when it is still needed.
  /// </summary>
  [Serializable]
  internal sealed class CtuIsInAkFpPartitionComputation<TUid> :
    FSharpFunc<Unit, FSharpAsync<AsyncPayload>>
  {
    public whyIsTheCtBeingUpdated why;
    public FSharpList<phTabble> openAks;
    public ctUnknown ctu;
    public TUid uid;
    [DebuggerNonUserCode]
    internal CtuIsInAkFpPartitionComputation(whyIsTheCtBeingUpdated why, FSharpList<phTabble> openAks, ctUnknown ctu, TUid uid)
    {
      this.why = why;
      this.openAks = openAks;
      this.ctu = ctu;
      this.uid = uid;
    }
    public override FSharpAsync<AsyncPayload> Invoke(Unit unitVar)
    {
      // The partition uses the user data returned by Misc.getUid at run time, while the per-tabble
      // client checks use the captured uid.
      userData ud = Misc.getUid();
      // ListModule.Partition returns the matching tabbles first and the rest second. Example:
      // openAks = [folder F, user tag T, extension-is E] yields aksClient = [F, E] and aksServer =
      // [T].
      Tuple<FSharpList<phTabble>, FSharpList<phTabble>> patternInput = ListModule.Partition<phTabble>(new SpecialFolderTabblePredicate(ud), openAks);
      FSharpList<phTabble> aksServer = patternInput.Item2;
      FSharpList<phTabble> aksClient = patternInput.Item1;
      // One deferred check per client tabble, in the same order as aksClient.
      FSharpList<FSharpAsync<AsyncPayload>> computationsClient = ListModule.Map<phTabble, FSharpAsync<AsyncPayload>>(new TabbleToCtuIsInAkMapper<TUid>(ctu, uid), aksClient);
      // Misc.execTasks turns the list of asyncs into one async that yields their answers as a
      // list.
      FSharpAsync<FSharpList<AsyncPayload>> computation = Misc.execTasks<AsyncPayload>(computationsClient);
      // The continuation captures why and ctu as well, because it may still need them for the
      // server query.
      FSharpFunc<FSharpList<AsyncPayload>, FSharpAsync<AsyncPayload>> binder = new ClientResultsContinuation(why, ctu, aksServer);
      return AsyncPrimitives.MakeAsync<AsyncPayload>(new BindClientListContinuation(computation, binder));
    }
  }
  /// <summary>
  /// Completes with the CiaNo answer given to a file that is recorded on another machine.
  /// </summary>
  [Serializable]
  internal sealed class ReturnCtuIsInAkNotInFp :
    FSharpFunc<AsyncActivation<AsyncPayload>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public AsyncPayload value;
    [DebuggerNonUserCode]
    internal ReturnCtuIsInAkNotInFp(AsyncPayload value) { this.value = value; }
    public override AsyncReturn Invoke(AsyncActivation<AsyncPayload> ctxt) => AsyncActivation<AsyncPayload>.Success(ctxt, value);
  }
  /// <summary>
  /// Extracts the current tabble of an active-tabble entry; it is used to turn fp.ats into the list
  /// of open tabbles.
  /// </summary>
  [Serializable]
  internal sealed class TabbleOfActiveTabbleGetter :
    FSharpFunc<activeTabbleAndData, phTabble>
  {
    [DebuggerNonUserCode]
    internal TabbleOfActiveTabbleGetter() { }
    public override phTabble Invoke(activeTabbleAndData at) => at.atdAt.CurrentTab;
    internal static readonly TabbleOfActiveTabbleGetter TabbleGetterInstance = new TabbleOfActiveTabbleGetter();
  }
  /// <summary>
  /// Predicate that asks Misc.folderTabbleIsParentOfTabble whether the captured folder shortcut fo
  /// is a parent of the tested tabble.
  /// </summary>
  [Serializable]
  internal sealed class FolderParentTabblePredicate :
    FSharpFunc<phTabble, bool>
  {
    public logicalFolderShortcut fo;
    [DebuggerNonUserCode]
    internal FolderParentTabblePredicate(logicalFolderShortcut fo) { this.fo = fo; }
    public override bool Invoke(phTabble ak2) => Misc.folderTabbleIsParentOfTabble(fo, ak2);
  }
  /// <summary>
  /// Completes with the held doesNotChangeState value. Classes B, C and D below do the same with
  /// their own field.
  /// </summary>
  [Serializable]
  internal sealed class ReturnUnchangedCtuIsInAkA : FSharpFunc<AsyncActivation<AsyncPayload>, AsyncReturn>
  {
    public AsyncPayload doesNotChangeState;
    [DebuggerNonUserCode]
    internal ReturnUnchangedCtuIsInAkA(AsyncPayload doesNotChangeState) { this.doesNotChangeState = doesNotChangeState; }
    public override AsyncReturn Invoke(AsyncActivation<AsyncPayload> ctxt) => AsyncActivation<AsyncPayload>.Success(ctxt, doesNotChangeState);
  }
  /// <summary>
  /// True only for a PhysicalSetCase tabble whose set is PtsFolder; every where-case gives false.
  /// </summary>
  [Serializable]
  internal sealed class FolderTabblePredicate :
    FSharpFunc<phTabble, bool>
  {
    [DebuggerNonUserCode]
    internal FolderTabblePredicate() { }
    public override bool Invoke(phTabble ak)
    {
      if (ak is phTabble.PhysicalSetCase)
      {
        var pts = (phTabble.PhysicalSetCase)ak;

        if (pts.Item.Tag == physicalTabbleSet.Tags.PtsFolder)
          return true;
        else
          return false;
      }
      else
        return false;
    }
    internal static readonly FolderTabblePredicate FolderTabblePredicateInstance = new FolderTabblePredicate();
  }
  [Serializable]
  internal sealed class ReturnUnchangedCtuIsInAkB :
    FSharpFunc<AsyncActivation<AsyncPayload>, AsyncReturn>
  {
    public AsyncPayload doesNotChangeState;
    [DebuggerNonUserCode]
    internal ReturnUnchangedCtuIsInAkB(AsyncPayload doesNotChangeState) { this.doesNotChangeState = doesNotChangeState; }
    public override AsyncReturn Invoke(AsyncActivation<AsyncPayload> ctxt) => AsyncActivation<AsyncPayload>.Success(ctxt, doesNotChangeState);
  }
  /// <summary>
  /// True for name-contains, extension-is, extension-is-not and is-not-an-URL conditions, for
  /// folder and is-URL sets and for any unlisted tag. False for does-not-have-tag, for tag sets,
  /// and for the where-case with tag 5 and the set case with tag 3.
  /// </summary>
  [Serializable]
  internal sealed class NonPtsTagCheckPredicate :
    FSharpFunc<phTabble, bool>
  {
    [DebuggerNonUserCode]
    internal NonPtsTagCheckPredicate() { }
    public override bool Invoke(phTabble ak)
    {
      if (ak is phTabble.PhysicalWhereCase)
      {
        var ptw = (phTabble.PhysicalWhereCase)ak;

        switch (ptw.Item.Tag)
        {
          case physicalTabbleWhere.Tags.PtwTaggableNameContains:
            return true;

          case physicalTabbleWhere.Tags.PtwExtensionIs:
            return true;

          case physicalTabbleWhere.Tags.PtwExtensionIsNot:
            return true;

          case physicalTabbleWhere.Tags.PtwDoesNotHaveTag:
            return false;

          case physicalTabbleWhere.Tags.PtwIsNotAnUrl:
            return true;

          case 5:
            return false;

          default:
            return true;
        };
      }
      else
      {
        var pts = (phTabble.PhysicalSetCase)ak;

        switch (pts.Item.Tag)
        {
          case physicalTabbleSet.Tags.PtsTag:
            return false;

          case physicalTabbleSet.Tags.PtsFolder:
            return true;

          case physicalTabbleSet.Tags.PtsIsUrl:
            return true;

          case 3:
            return false;

          default:
            return true;
        };
      }
    }
    internal static readonly NonPtsTagCheckPredicate NonPtsTagCheckInstance = new NonPtsTagCheckPredicate();
  }
  [Serializable]
  internal sealed class ReturnUnchangedCtuIsInAkC :
    FSharpFunc<AsyncActivation<AsyncPayload>, AsyncReturn>
  {
    public AsyncPayload doesNotChangeState;
    [DebuggerNonUserCode]
    internal ReturnUnchangedCtuIsInAkC(AsyncPayload doesNotChangeState) { this.doesNotChangeState = doesNotChangeState; }
    public override AsyncReturn Invoke(AsyncActivation<AsyncPayload> ctxt) => AsyncActivation<AsyncPayload>.Success(ctxt, doesNotChangeState);
  }
  /// <summary>
  /// True for name-contains and does-not-have-tag conditions, the where-case with tag 5, tag sets
  /// and the set case with tag 3. False for extension-is, extension-is-not and is-not-an-URL
  /// conditions, folder and is-URL sets and unlisted tags.
  /// </summary>
  [Serializable]
  internal sealed class NoTagMatchPredicate :
    FSharpFunc<phTabble, bool>
  {
    [DebuggerNonUserCode]
    internal NoTagMatchPredicate() { }
    public override bool Invoke(phTabble ak)
    {
      if (ak is phTabble.PhysicalWhereCase)
      {
        var ptw = (phTabble.PhysicalWhereCase)ak;

        switch (ptw.Item.Tag)
        {
          case physicalTabbleWhere.Tags.PtwTaggableNameContains:
            return true;

          case physicalTabbleWhere.Tags.PtwExtensionIs:
            return false;

          case physicalTabbleWhere.Tags.PtwExtensionIsNot:
            return false;

          case physicalTabbleWhere.Tags.PtwDoesNotHaveTag:
            return true;

          case physicalTabbleWhere.Tags.PtwIsNotAnUrl:
            return false;

          case 5:
            return true;

          default:
            return false;
        };
      }
      else
      {
        var pts = (phTabble.PhysicalSetCase)ak;

        switch (pts.Item.Tag)
        {
          case physicalTabbleSet.Tags.PtsTag:
            return true;

          case physicalTabbleSet.Tags.PtsFolder:
            return false;

          case physicalTabbleSet.Tags.PtsIsUrl:
            return false;

          case 3:
            return true;

          default:
            return false;
        };
      }
    }
    internal static readonly NoTagMatchPredicate NoTagMatchInstance = new NoTagMatchPredicate();
  }
  [Serializable]
  internal sealed class ReturnUnchangedCtuIsInAkD :
    FSharpFunc<AsyncActivation<AsyncPayload>, AsyncReturn>
  {
    public AsyncPayload doesNotChangeState;
    [DebuggerNonUserCode]
    internal ReturnUnchangedCtuIsInAkD(AsyncPayload doesNotChangeState) { this.doesNotChangeState = doesNotChangeState; }
    public override AsyncReturn Invoke(AsyncActivation<AsyncPayload> ctxt) => AsyncActivation<AsyncPayload>.Success(ctxt, doesNotChangeState);
  }
  /// <summary>
  /// Completes the async with the held membership answer.
  /// </summary>
  [Serializable]
  internal sealed class ReturnCtuIsInAkValue :
    FSharpFunc<AsyncActivation<AsyncPayload>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public AsyncPayload value;
    [DebuggerNonUserCode]
    internal ReturnCtuIsInAkValue(AsyncPayload value) { this.value = value; }
    public override AsyncReturn Invoke(AsyncActivation<AsyncPayload> ctxt) => AsyncActivation<AsyncPayload>.Success(ctxt, value);
  }
  [Serializable]
  internal sealed partial class CtuIsInAkFpCapture<TDp> :
    FSharpFunc<Unit, FSharpAsync<AsyncPayload>>
  {
    /// <summary>
    /// Values carried into the step that follows the read of the panel's active tabbles; each is
    /// set once in the constructor.
    /// </summary>
    public bool isInFp;
    public whyIsTheCtBeingUpdated whyIsTheCtBeingUpdated;
    public string fileFilterUntrimmed;
    public ctUnknown ctu;
    public wnd_file_panel fp;
    public TDp dp;
    public userData uid;
    /// <summary>
    /// Current tabbles of the panel, read from fp.ats before Tabbles_decl.bg runs.
    /// </summary>
    public FSharpList<phTabble> openAks;
    [DebuggerNonUserCode]
    internal CtuIsInAkFpCapture(bool isInFp, whyIsTheCtBeingUpdated whyIsTheCtBeingUpdated, string fileFilterUntrimmed, ctUnknown ctu, wnd_file_panel fp, TDp dp, userData uid, FSharpList<phTabble> openAks)
    {
      this.isInFp = isInFp;
      this.whyIsTheCtBeingUpdated = whyIsTheCtBeingUpdated;
      this.fileFilterUntrimmed = fileFilterUntrimmed;
      this.ctu = ctu;
      this.fp = fp;
      this.dp = dp;
      this.uid = uid;
      this.openAks = openAks;
    }
  }
  /// <summary>
  /// Binds Tabbles_decl.bg to CtuIsInAkFpCapture, so that step runs after bg has completed.
  /// </summary>
  [Serializable]
  internal sealed class BindUnitCheckComputation :
    FSharpFunc<AsyncActivation<AsyncPayload>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<AsyncPayload>> binder;
    [DebuggerNonUserCode]
    internal BindUnitCheckComputation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<AsyncPayload>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<AsyncPayload> ctxt) => AsyncPrimitives.Bind<AsyncPayload, Unit>(ctxt, computation, binder);
  }
  /// <summary>
  /// Second stage of the membership check: it reads the panel's active tabbles, then awaits
  /// Tabbles_decl.bg and continues in CtuIsInAkFpCapture.
  /// </summary>
  [Serializable]
  internal sealed class CtuIsInAkActiveTabblesComputation<TDp> :
    FSharpFunc<Unit, FSharpAsync<AsyncPayload>>
  {
    public bool isInFp;
    public whyIsTheCtBeingUpdated whyIsTheCtBeingUpdated;
    public string fileFilterUntrimmed;
    public ctUnknown ctu;
    public wnd_file_panel fp;
    public TDp dp;
    public userData uid;
    [DebuggerNonUserCode]
    internal CtuIsInAkActiveTabblesComputation(bool isInFp, whyIsTheCtBeingUpdated whyIsTheCtBeingUpdated, string fileFilterUntrimmed, ctUnknown ctu, wnd_file_panel fp, TDp dp, userData uid)
    {
      this.isInFp = isInFp;
      this.whyIsTheCtBeingUpdated = whyIsTheCtBeingUpdated;
      this.fileFilterUntrimmed = fileFilterUntrimmed;
      this.ctu = ctu;
      this.fp = fp;
      this.dp = dp;
      this.uid = uid;
    }
    public override FSharpAsync<AsyncPayload> Invoke(Unit unitVar)
    {
      // fp.ats is read here, after Tabbles_decl.disp has completed in the previous stage, and
      // mapped into a new list of current tabbles.
      FSharpList<phTabble> openAks = ListModule.Map<activeTabbleAndData, phTabble>(TabbleOfActiveTabbleGetter.TabbleGetterInstance, fp.ats);
      // The tabble list is built before this await, so the following step sees it as it was at
      // that moment.
      FSharpAsync<Unit> computation = Tabbles_decl.bg();
      // Map produced a new immutable list, so later reassignment of fp.ats does not change the
      // tabbles this check uses.
      FSharpFunc<Unit, FSharpAsync<AsyncPayload>> binder = new CtuIsInAkFpCapture<TDp>(isInFp, whyIsTheCtBeingUpdated, fileFilterUntrimmed, ctu, fp, dp, uid, openAks);
      return AsyncPrimitives.MakeAsync<AsyncPayload>(new BindUnitCheckComputation(computation, binder));
    }
  }
  /// <summary>
  /// Binds Tabbles_decl.disp to CtuIsInAkActiveTabblesComputation.
  /// </summary>
  [Serializable]
  internal sealed class BindUnitComputationB :
    FSharpFunc<AsyncActivation<AsyncPayload>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<AsyncPayload>> binder;
    [DebuggerNonUserCode]
    internal BindUnitComputationB(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<AsyncPayload>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<AsyncPayload> ctxt) => AsyncPrimitives.Bind<AsyncPayload, Unit>(ctxt, computation, binder);
  }
  /// <summary>
  /// First stage of calcCtuShouldBeInThisFp_canAccessDb. It rejects files recorded for other
  /// machines, then continues after Tabbles_decl.disp.
  /// </summary>
  [Serializable]
  internal sealed class CtuIsInAkFileCheckComputation<TDp> :
    FSharpFunc<Unit, FSharpAsync<AsyncPayload>>
  {
    public bool isInFp;
    public whyIsTheCtBeingUpdated whyIsTheCtBeingUpdated;
    public string fileFilterUntrimmed;
    public ctUnknown ctu;
    public wnd_file_panel fp;
    public TDp dp;
    public userData uid;
    [DebuggerNonUserCode]
    internal CtuIsInAkFileCheckComputation(bool isInFp, whyIsTheCtBeingUpdated whyIsTheCtBeingUpdated, string fileFilterUntrimmed, ctUnknown ctu, wnd_file_panel fp, TDp dp, userData uid)
    {
      this.isInFp = isInFp;
      this.whyIsTheCtBeingUpdated = whyIsTheCtBeingUpdated;
      this.fileFilterUntrimmed = fileFilterUntrimmed;
      this.ctu = ctu;
      this.fp = fp;
      this.dp = dp;
      this.uid = uid;
    }
    public override FSharpAsync<AsyncPayload> Invoke(Unit unitVar)
    {
      // Only file items carry a machine name; generic items and URLs skip this test.
      if (ctu is ctUnknown.CtuFile)
      {
        var file = (ctUnknown.CtuFile)ctu;
        fileKeyUnknown fileUnk = file.item;

        // The static string.Equals is ordinal and case-sensitive. A file recorded for machine
        // "PC1" is therefore rejected on a machine named "pc1" as well as on "PC2", and the answer
        // is CiaNo without reading the panel.
        if (!string.Equals(fileUnk.File.MachineName, Environment.MachineName))
        {
          AsyncPayload res = AsyncPayload.CiaNo;
          return AsyncPrimitives.MakeAsync<AsyncPayload>(new ReturnCtuIsInAkNotInFp(res));
        }
      }
      // For local files, generic items and URLs the check continues after Tabbles_decl.disp in the
      // next stage.
      FSharpAsync<Unit> computation = Tabbles_decl.disp();
      FSharpFunc<Unit, FSharpAsync<AsyncPayload>> binder = new CtuIsInAkActiveTabblesComputation<TDp>(isInFp, whyIsTheCtBeingUpdated, fileFilterUntrimmed, ctu, fp, dp, uid);
      return AsyncPrimitives.MakeAsync<AsyncPayload>(new BindUnitComputationB(computation, binder));
    }
  }
  /// <summary>
  /// Reads the shared Misc.g_fps list. It is passed to Tabbles_decl.critSec so that the read
  /// happens inside it.
  /// </summary>
  [Serializable]
  internal sealed class GetFpListFunction :
    FSharpFunc<Unit, FSharpList<wnd_file_panel>>
  {
    [DebuggerNonUserCode]
    internal GetFpListFunction() { }
    public override FSharpList<wnd_file_panel> Invoke(Unit unitVar0) => Misc.g_fps;
    internal static readonly GetFpListFunction GetFpListInstance = new GetFpListFunction();
  }
  /// <summary>
  /// True when an active tabble's current tab is a folder set. ActivePtsTabblePredicateB and
  /// ActivePtsFolderPredicate apply the same test.
  /// </summary>
  [Serializable]
  internal sealed class ActivePtsTabblePredicate :
    FSharpFunc<activeTabbleAndData, bool>
  {
    [DebuggerNonUserCode]
    internal ActivePtsTabblePredicate() { }
    public override bool Invoke(activeTabbleAndData at)
    {
      phTabble _ak = at.atdAt.CurrentTab;

      if (_ak is phTabble.PhysicalSetCase)
      {
        var pts = (phTabble.PhysicalSetCase)_ak;

        if (pts.Item.Tag == physicalTabbleSet.Tags.PtsFolder)
          return true;
        else
          return false;
      }
      else
        return false;
    }
    internal static readonly ActivePtsTabblePredicate ActivePtsTabblePredicateInstance = new ActivePtsTabblePredicate();
  }
  [Serializable]
  internal sealed class ActivePtsTabblePredicateB :
    FSharpFunc<activeTabbleAndData, bool>
  {
    [DebuggerNonUserCode]
    internal ActivePtsTabblePredicateB() { }
    public override bool Invoke(activeTabbleAndData at)
    {
      phTabble _ak = at.atdAt.CurrentTab;

      if (_ak is phTabble.PhysicalSetCase)
      {
        var pts = (phTabble.PhysicalSetCase)_ak;

        if (pts.Item.Tag == physicalTabbleSet.Tags.PtsFolder)
          return true;
        else
          return false;
      }
      else
        return false;
    }
    internal static readonly ActivePtsTabblePredicateB ActivePtsTabblePredicateBInstance = new ActivePtsTabblePredicateB();
  }
  /// <summary>
  /// Completes an async with a fixed ctInfo value.
  /// </summary>
  [Serializable]
  internal sealed class ReturnCtInfo :
    FSharpFunc<AsyncActivation<ctInfo>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public ctInfo value;
    [DebuggerNonUserCode]
    internal ReturnCtInfo(ctInfo value) { this.value = value; }
    public override AsyncReturn Invoke(AsyncActivation<ctInfo> ctxt) => AsyncActivation<ctInfo>.Success(ctxt, value);
  }
  [Serializable]
  internal sealed partial class CtInfoDelayedComputation :
    FSharpFunc<Unit, FSharpAsync<ctInfo>>
  {
    /// <summary>
    /// Inputs for the deferred ctInfo fetch of TabblesOfCtLowerComputation.
    /// </summary>
    public userData uid;
    public string debugInfoCaller;
    public ctInDbFormat ctToPutBack;
    /// <summary>
    /// Taken from the panel at the moment TabblesOfCtLowerComputation runs.
    /// </summary>
    public bool thereIsAFolderInAtb;
    [DebuggerNonUserCode]
    internal CtInfoDelayedComputation(userData uid, string debugInfoCaller, ctInDbFormat ctToPutBack, bool thereIsAFolderInAtb)
    {
      this.uid = uid;
      this.debugInfoCaller = debugInfoCaller;
      this.ctToPutBack = ctToPutBack;
      this.thereIsAFolderInAtb = thereIsAFolderInAtb;
    }
  }
  /// <summary>
  /// Completes with the dictionary built by CtDictionaryBuilder.
  /// </summary>
  [Serializable]
  internal sealed class ReturnCtDictionary :
    FSharpFunc<AsyncActivation<Dictionary<ctInDbFormat, ctInfo>>, AsyncReturn>
  {
    public Dictionary<ctInDbFormat, ctInfo> dicTabblesOfCtLower;
    [DebuggerNonUserCode]
    internal ReturnCtDictionary(Dictionary<ctInDbFormat, ctInfo> dicTabblesOfCtLower) { this.dicTabblesOfCtLower = dicTabblesOfCtLower; }
    public override AsyncReturn Invoke(AsyncActivation<Dictionary<ctInDbFormat, ctInfo>> ctxt) => AsyncActivation<Dictionary<ctInDbFormat, ctInfo>>.Success(ctxt, dicTabblesOfCtLower);
  }
  /// <summary>
  /// Turns the fetched ctInfo into a one-entry dictionary keyed by the lowercase form of the item,
  /// the shape that addOneCtToFilePanelBg2 receives.
  /// </summary>
  [Serializable]
  internal sealed class CtDictionaryBuilder :
    FSharpFunc<ctInfo, FSharpAsync<Dictionary<ctInDbFormat, ctInfo>>>
  {
    public ctInDbFormat ctToPutBack;
    [DebuggerNonUserCode]
    internal CtDictionaryBuilder(ctInDbFormat ctToPutBack) { this.ctToPutBack = ctToPutBack; }
    public override FSharpAsync<Dictionary<ctInDbFormat, ctInfo>> Invoke(ctInfo tabbles)
    {
      // A fresh dictionary is made on each call, so no entry is shared between panels or calls.
      Dictionary<ctInDbFormat, ctInfo> dicTabblesOfCtLower = new Dictionary<ctInDbFormat, ctInfo>();
      // The key is sqlServerInterop.ctLowercaseOfCt(ctToPutBack), not ctToPutBack itself, so
      // lookups must use the same lowercase form.
      dicTabblesOfCtLower[sqlServerInterop.ctLowercaseOfCt(ctToPutBack)] = tabbles;
      return AsyncPrimitives.MakeAsync<Dictionary<ctInDbFormat, ctInfo>>(new ReturnCtDictionary(dicTabblesOfCtLower));
    }
  }
  /// <summary>
  /// Binds the ctInfo fetch to CtDictionaryBuilder.
  /// </summary>
  [Serializable]
  internal sealed class BindCtInfoToDictionary :
    FSharpFunc<AsyncActivation<Dictionary<ctInDbFormat, ctInfo>>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<ctInfo> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<ctInfo, FSharpAsync<Dictionary<ctInDbFormat, ctInfo>>> binder;
    [DebuggerNonUserCode]
    internal BindCtInfoToDictionary(FSharpAsync<ctInfo> computation, FSharpFunc<ctInfo, FSharpAsync<Dictionary<ctInDbFormat, ctInfo>>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<Dictionary<ctInDbFormat, ctInfo>> ctxt) => AsyncPrimitives.Bind<Dictionary<ctInDbFormat, ctInfo>, ctInfo>(ctxt, computation, binder);
  }
  /// <summary>
  /// Builds the tabble data needed to add an item that is not yet shown in the panel: it fetches
  /// ctInfo for ctToPutBack and wraps it in a dictionary.
  /// </summary>
  [Serializable]
  internal sealed class TabblesOfCtLowerComputation :
    FSharpFunc<Unit, FSharpAsync<Dictionary<ctInDbFormat, ctInfo>>>
  {
    public userData uid;
    public string debugInfoCaller;
    public wnd_file_panel fp;
    public ctInDbFormat ctToPutBack;
    [DebuggerNonUserCode]
    internal TabblesOfCtLowerComputation(userData uid, string debugInfoCaller, wnd_file_panel fp, ctInDbFormat ctToPutBack)
    {
      this.uid = uid;
      this.debugInfoCaller = debugInfoCaller;
      this.fp = fp;
      this.ctToPutBack = ctToPutBack;
    }
    public override FSharpAsync<Dictionary<ctInDbFormat, ctInfo>> Invoke(Unit unitVar)
    {
      // Recomputed here from fp.ats: true when any active tabble is a folder set. An empty ats
      // list gives false.
      bool thereIsAFolderInAtb = SeqModule.Exists<activeTabbleAndData>(ActivePtsTabblePredicateB.ActivePtsTabblePredicateBInstance, fp.ats);
      // The fetch runs only when this async is started, inside Delay.
      FSharpAsync<ctInfo> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<ctInfo>(new CtInfoDelayedComputation(uid, debugInfoCaller, ctToPutBack, thereIsAFolderInAtb));
      // The binder holds the same ctToPutBack, so the dictionary key matches the item that was
      // fetched.
      FSharpFunc<ctInfo, FSharpAsync<Dictionary<ctInDbFormat, ctInfo>>> binder = new CtDictionaryBuilder(ctToPutBack);
      return AsyncPrimitives.MakeAsync<Dictionary<ctInDbFormat, ctInfo>>(new BindCtInfoToDictionary(computation, binder));
    }
  }
  /// <summary>
  /// Shared function object handed to addOneCtToFilePanelBg2; it delegates to
  /// Misc.annotateCtWithName.
  /// </summary>
  [Serializable]
  internal sealed class AnnotateCtWithNameFunction :
    FSharpFunc<ctInDbFormat, Tuple<ctInDbFormat, string>>
  {
    [DebuggerNonUserCode]
    internal AnnotateCtWithNameFunction() { }
    public override Tuple<ctInDbFormat, string> Invoke(ctInDbFormat ct) => Misc.annotateCtWithName(ct);
    internal static readonly AnnotateCtWithNameFunction AnnotateCtWithNameInstance = new AnnotateCtWithNameFunction();
  }
  /// <summary>
  /// Adds ctToPutBack to panel fp as a new item, using the fetched dictionary. posInsert comes from
  /// IfiUpdateComputation.
  /// </summary>
  [Serializable]
  internal sealed class AddCtToFilePanelComputation :
    FSharpFunc<Dictionary<ctInDbFormat, ctInfo>, FSharpAsync<i_file_item>>
  {
    public userData uid;
    public wnd_file_panel fp;
    public bool thereIsAFolderInAtb;
    public string filter;
    public ctInDbFormat ctToPutBack;
    public whereToInsertFile posInsert;
    [DebuggerNonUserCode]
    internal AddCtToFilePanelComputation(userData uid, wnd_file_panel fp, bool thereIsAFolderInAtb, string filter, ctInDbFormat ctToPutBack, whereToInsertFile posInsert)
    {
      this.uid = uid;
      this.fp = fp;
      this.thereIsAFolderInAtb = thereIsAFolderInAtb;
      this.filter = filter;
      this.ctToPutBack = ctToPutBack;
      this.posInsert = posInsert;
    }
    /// <summary>
    /// The first and third arguments are passed as null, the dictionary as Some, and the fifth
    /// argument as false. The priority is DispatcherPriority.Normal; the result is the new panel
    /// item.
    /// </summary>
    public override FSharpAsync<i_file_item> Invoke(Dictionary<ctInDbFormat, ctInfo> dicTabblesOfCtLower) => mainSplit2b.addOneCtToFilePanelBg2<Dictionary<ctInDbFormat, ctInfo>, DispatcherPriority>(null, FSharpOption<Dictionary<ctInDbFormat, ctInfo>>.Some(dicTabblesOfCtLower), null, thereIsAFolderInAtb, false, filter, ctToPutBack, fp, posInsert, DispatcherPriority.Normal, uid, AnnotateCtWithNameFunction.AnnotateCtWithNameInstance);
  }
  /// <summary>
  /// Binds the dictionary fetch to AddCtToFilePanelComputation.
  /// </summary>
  [Serializable]
  internal sealed class BindFileItemComputation :
    FSharpFunc<AsyncActivation<i_file_item>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Dictionary<ctInDbFormat, ctInfo>> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Dictionary<ctInDbFormat, ctInfo>, FSharpAsync<i_file_item>> binder;
    [DebuggerNonUserCode]
    internal BindFileItemComputation(FSharpAsync<Dictionary<ctInDbFormat, ctInfo>> computation, FSharpFunc<Dictionary<ctInDbFormat, ctInfo>, FSharpAsync<i_file_item>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<i_file_item> ctxt) => AsyncPrimitives.Bind<i_file_item, Dictionary<ctInDbFormat, ctInfo>>(ctxt, computation, binder);
  }
  /// <summary>
  /// ReturnTocA to ReturnTocG and ReturnTocLeaveAsIs each complete an async with one held
  /// tabblesOfCt value. TocComputationByWhy and the NewTocFromCtInfo converters each use their own.
  /// </summary>
  [Serializable]
  internal sealed class ReturnTocA :
    FSharpFunc<AsyncActivation<tabblesOfCt>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public tabblesOfCt value;
    [DebuggerNonUserCode]
    internal ReturnTocA(tabblesOfCt value) { this.value = value; }
    public override AsyncReturn Invoke(AsyncActivation<tabblesOfCt> ctxt) => AsyncActivation<tabblesOfCt>.Success(ctxt, value);
  }
  [Serializable]
  internal sealed class ReturnTocB :
    FSharpFunc<AsyncActivation<tabblesOfCt>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public tabblesOfCt value;
    [DebuggerNonUserCode]
    internal ReturnTocB(tabblesOfCt value) { this.value = value; }
    public override AsyncReturn Invoke(AsyncActivation<tabblesOfCt> ctxt) => AsyncActivation<tabblesOfCt>.Success(ctxt, value);
  }
  [Serializable]
  internal sealed class ReturnTocC :
    FSharpFunc<AsyncActivation<tabblesOfCt>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public tabblesOfCt value;
    [DebuggerNonUserCode]
    internal ReturnTocC(tabblesOfCt value) { this.value = value; }
    public override AsyncReturn Invoke(AsyncActivation<tabblesOfCt> ctxt) => AsyncActivation<tabblesOfCt>.Success(ctxt, value);
  }
  [Serializable]
  internal sealed class ReturnTocD :
    FSharpFunc<AsyncActivation<tabblesOfCt>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public tabblesOfCt value;
    [DebuggerNonUserCode]
    internal ReturnTocD(tabblesOfCt value) { this.value = value; }
    public override AsyncReturn Invoke(AsyncActivation<tabblesOfCt> ctxt) => AsyncActivation<tabblesOfCt>.Success(ctxt, value);
  }
  /// <summary>
  /// Wraps fetched ctInfo as NewTocUseTheseTabbles. NewTocFromCtInfoB and NewTocFromCtInfoC below
  /// do the same.
  /// </summary>
  [Serializable]
  internal sealed class NewTocFromCtInfo :
    FSharpFunc<ctInfo, FSharpAsync<tabblesOfCt>>
  {
    [DebuggerNonUserCode]
    internal NewTocFromCtInfo() { }
    public override FSharpAsync<tabblesOfCt> Invoke(ctInfo tabbles)
    {
      // The wrapper keeps the fetched tabbles as they are; no filtering happens here.
      tabblesOfCt newTocUseTheseTabbles = MiscBeforeDb.tabblesOfCt.NewTocUseTheseTabbles(tabbles);
      return AsyncPrimitives.MakeAsync<tabblesOfCt>(new ReturnTocD(newTocUseTheseTabbles));
    }
    /// <summary>
    /// Shared stateless instance reused by every refetch in the tag-1 branch.
    /// </summary>
    internal static readonly NewTocFromCtInfo NewTocFromCtInfoInstance = new NewTocFromCtInfo();
  }
  /// <summary>
  /// Binds a tabble fetch to NewTocFromCtInfo. BindCtInfoToTocB and BindCtInfoToTocC do the same
  /// for their own converters.
  /// </summary>
  [Serializable]
  internal sealed class BindCtInfoToToc :
    FSharpFunc<AsyncActivation<tabblesOfCt>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<ctInfo> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<ctInfo, FSharpAsync<tabblesOfCt>> binder;
    [DebuggerNonUserCode]
    internal BindCtInfoToToc(FSharpAsync<ctInfo> computation, FSharpFunc<ctInfo, FSharpAsync<tabblesOfCt>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<tabblesOfCt> ctxt) => AsyncPrimitives.Bind<tabblesOfCt, ctInfo>(ctxt, computation, binder);
  }
  [Serializable]
  internal sealed class ReturnTocLeaveAsIs :
    FSharpFunc<AsyncActivation<tabblesOfCt>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public tabblesOfCt value;
    [DebuggerNonUserCode]
    internal ReturnTocLeaveAsIs(tabblesOfCt value) { this.value = value; }
    public override AsyncReturn Invoke(AsyncActivation<tabblesOfCt> ctxt) => AsyncActivation<tabblesOfCt>.Success(ctxt, value);
  }
  /// <summary>
  /// Same folder-set test as ActivePtsTabblePredicate, used by the tag-0 branch of
  /// TocComputationByWhy.
  /// </summary>
  [Serializable]
  internal sealed class ActivePtsFolderPredicate :
    FSharpFunc<activeTabbleAndData, bool>
  {
    [DebuggerNonUserCode]
    internal ActivePtsFolderPredicate() { }
    public override bool Invoke(activeTabbleAndData at)
    {
      phTabble _ak = at.atdAt.CurrentTab;

      if (_ak is phTabble.PhysicalSetCase)
      {
        var pts = (phTabble.PhysicalSetCase)_ak;

        if (pts.Item.Tag == physicalTabbleSet.Tags.PtsFolder)
          return true;
        else
          return false;
      }
      else
        return false;
    }
    internal static readonly ActivePtsFolderPredicate ActivePtsFolderPredicateInstance = new ActivePtsFolderPredicate();
  }
  [Serializable]
  internal sealed class ReturnTocE :
    FSharpFunc<AsyncActivation<tabblesOfCt>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public tabblesOfCt value;
    [DebuggerNonUserCode]
    internal ReturnTocE(tabblesOfCt value) { this.value = value; }
    public override AsyncReturn Invoke(AsyncActivation<tabblesOfCt> ctxt) => AsyncActivation<tabblesOfCt>.Success(ctxt, value);
  }
  [Serializable]
  internal sealed class NewTocFromCtInfoB :
    FSharpFunc<ctInfo, FSharpAsync<tabblesOfCt>>
  {
    [DebuggerNonUserCode]
    internal NewTocFromCtInfoB() { }
    public override FSharpAsync<tabblesOfCt> Invoke(ctInfo tabbles)
    {
      tabblesOfCt newTocUseTheseTabbles = MiscBeforeDb.tabblesOfCt.NewTocUseTheseTabbles(tabbles);
      return AsyncPrimitives.MakeAsync<tabblesOfCt>(new ReturnTocE(newTocUseTheseTabbles));
    }
    internal static readonly NewTocFromCtInfoB NewTocFromCtInfoBInstance = new NewTocFromCtInfoB();
  }
  [Serializable]
  internal sealed class BindCtInfoToTocB :
    FSharpFunc<AsyncActivation<tabblesOfCt>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<ctInfo> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<ctInfo, FSharpAsync<tabblesOfCt>> binder;
    [DebuggerNonUserCode]
    internal BindCtInfoToTocB(FSharpAsync<ctInfo> computation, FSharpFunc<ctInfo, FSharpAsync<tabblesOfCt>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<tabblesOfCt> ctxt) => AsyncPrimitives.Bind<tabblesOfCt, ctInfo>(ctxt, computation, binder);
  }
  [Serializable]
  internal sealed class ReturnTocF :
    FSharpFunc<AsyncActivation<tabblesOfCt>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public tabblesOfCt value;
    [DebuggerNonUserCode]
    internal ReturnTocF(tabblesOfCt value) { this.value = value; }
    public override AsyncReturn Invoke(AsyncActivation<tabblesOfCt> ctxt) => AsyncActivation<tabblesOfCt>.Success(ctxt, value);
  }
  [Serializable]
  internal sealed class ReturnTocG :
    FSharpFunc<AsyncActivation<tabblesOfCt>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public tabblesOfCt value;
    [DebuggerNonUserCode]
    internal ReturnTocG(tabblesOfCt value) { this.value = value; }
    public override AsyncReturn Invoke(AsyncActivation<tabblesOfCt> ctxt) => AsyncActivation<tabblesOfCt>.Success(ctxt, value);
  }
  [Serializable]
  internal sealed class NewTocFromCtInfoC :
    FSharpFunc<ctInfo, FSharpAsync<tabblesOfCt>>
  {
    [DebuggerNonUserCode]
    internal NewTocFromCtInfoC() { }
    public override FSharpAsync<tabblesOfCt> Invoke(ctInfo tabbles)
    {
      tabblesOfCt newTocUseTheseTabbles = MiscBeforeDb.tabblesOfCt.NewTocUseTheseTabbles(tabbles);
      return AsyncPrimitives.MakeAsync<tabblesOfCt>(new ReturnTocG(newTocUseTheseTabbles));
    }
    internal static readonly NewTocFromCtInfoC NewTocFromCtInfoCInstance = new NewTocFromCtInfoC();
  }
  [Serializable]
  internal sealed class BindCtInfoToTocC :
    FSharpFunc<AsyncActivation<tabblesOfCt>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<ctInfo> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<ctInfo, FSharpAsync<tabblesOfCt>> binder;
    [DebuggerNonUserCode]
    internal BindCtInfoToTocC(FSharpAsync<ctInfo> computation, FSharpFunc<ctInfo, FSharpAsync<tabblesOfCt>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<tabblesOfCt> ctxt) => AsyncPrimitives.Bind<tabblesOfCt, ctInfo>(ctxt, computation, binder);
  }
  /// <summary>
  /// For an item already in the panel, decides from the tag of whyIsTheCtBeingUpdated whether its
  /// tabbles must be fetched again or left as they are.
  /// </summary>
  [Serializable]
  internal sealed class TocComputationByWhy :
    FSharpFunc<Unit, FSharpAsync<tabblesOfCt>>
  {
    public ctUnknown ctu;
    public whyIsTheCtBeingUpdated whyIsTheCtBeingUpdated;
    public userData uid;
    public string debugInfoCaller;
    public wnd_file_panel fp;
    public ctInDbFormat ctToPutBack;
    [DebuggerNonUserCode]
    internal TocComputationByWhy(ctUnknown ctu, whyIsTheCtBeingUpdated whyIsTheCtBeingUpdated, userData uid, string debugInfoCaller, wnd_file_panel fp, ctInDbFormat ctToPutBack)
    {
      this.ctu = ctu;
      this.whyIsTheCtBeingUpdated = whyIsTheCtBeingUpdated;
      this.uid = uid;
      this.debugInfoCaller = debugInfoCaller;
      this.fp = fp;
      this.ctToPutBack = ctToPutBack;
    }
    public override FSharpAsync<tabblesOfCt> Invoke(Unit unitVar)
    {
      switch (whyIsTheCtBeingUpdated.Tag)
      {
        // Tag 0: refetch only when some active tabble of the panel is a folder set; otherwise keep
        // the tabbles shown.
        case 0:
          {
            if (SeqModule.Exists<activeTabbleAndData>(ActivePtsFolderPredicate.ActivePtsFolderPredicateInstance, fp.ats))
            {
              // The caller's debug text is passed unchanged in this branch.
              FSharpAsync<ctInfo> computation = dbFunctionsWithTransactions.getTabblesOfCtIncludingFextensionWithData2(debugInfoCaller, ctToPutBack, uid);
              FSharpFunc<ctInfo, FSharpAsync<tabblesOfCt>> binder = NewTocFromCtInfoB.NewTocFromCtInfoBInstance;
              return AsyncPrimitives.MakeAsync<tabblesOfCt>(new BindCtInfoToTocB(computation, binder));
            }
            else
            {
              tabblesOfCt res = MiscBeforeDb.tabblesOfCt.TocLeaveAsIs;
              return AsyncPrimitives.MakeAsync<tabblesOfCt>(new ReturnTocF(res));
            }
          }
        // Tag 1: refetch only when a file's extension differs between its two paths.
        case 1:
          {
            ctUnknown ctuSwitch = ctu;

            // URLs and generic items keep their tabbles.
            if (ctuSwitch is ctUnknown.CtuUrl || !(ctuSwitch is ctUnknown.CtuFile))
            {
              tabblesOfCt res = MiscBeforeDb.tabblesOfCt.TocLeaveAsIs;
              return AsyncPrimitives.MakeAsync<tabblesOfCt>(new ReturnTocC(res));
            }
            else
            {
              var file = (ctUnknown.CtuFile)ctuSwitch;
              fileKeyUnknown fileKeyUnk = file.item;
              // GetExtension keeps the dot and the letter case, so "a.txt" gives ".txt" and
              // "a.TXT" gives ".TXT".
              string extFileDb = System.IO.Path.GetExtension(fileKeyUnk.File.FilePath);

              FSharpOption<pathAndMachineName> altPath = fileKeyUnk.OtherPath;
              string extFileDbAlt;

              // This branch requires OtherPath; without it fail2 is called with an error message
              // in place of an extension.
              if (altPath == null)
                extFileDbAlt = Tabbles_decl.fail2<string>("impossible: files renamed must have an alternate path f84jr84j84");
              else
              {
                pathAndMachineName alt = altPath.Value;
                extFileDbAlt = System.IO.Path.GetExtension(alt.FilePath);
              }

              // Ordinal comparison: renaming "x.jpg" to "x.JPG" counts as a change and triggers a
              // refetch, while "a.txt" to "b.txt" leaves the tabbles as they are.
              if (!string.Equals(extFileDb, extFileDbAlt))
              {
                FSharpAsync<ctInfo> computation = dbFunctionsWithTransactions.getTabblesOfCtIncludingFextensionWithData2(debugInfoCaller, ctToPutBack, uid);
                FSharpFunc<ctInfo, FSharpAsync<tabblesOfCt>> binder = NewTocFromCtInfo.NewTocFromCtInfoInstance;
                return AsyncPrimitives.MakeAsync<tabblesOfCt>(new BindCtInfoToToc(computation, binder));
              }
              else
              {
                tabblesOfCt res = MiscBeforeDb.tabblesOfCt.TocLeaveAsIs;
                return AsyncPrimitives.MakeAsync<tabblesOfCt>(new ReturnTocLeaveAsIs(res));
              }
            }
          }
        // Tag 3 keeps the tabbles shown.
        case 3:
          {
            tabblesOfCt res = MiscBeforeDb.tabblesOfCt.TocLeaveAsIs;
            return AsyncPrimitives.MakeAsync<tabblesOfCt>(new ReturnTocB(res));
          }
        // Tag 4 always refetches, whatever the panel or item type.
        case 4:
          {
            // The prefix is added to the caller's debug text and passed to the fetch.
            string debugInfoCaller2 = "why = because-it-changed-tabbles --- " + debugInfoCaller;
            FSharpAsync<ctInfo> computation = dbFunctionsWithTransactions.getTabblesOfCtIncludingFextensionWithData2(debugInfoCaller2, ctToPutBack, uid);
            FSharpFunc<ctInfo, FSharpAsync<tabblesOfCt>> binder = NewTocFromCtInfoC.NewTocFromCtInfoCInstance;
            return AsyncPrimitives.MakeAsync<tabblesOfCt>(new BindCtInfoToTocC(computation, binder));
          }
        // Tag 2 and any unlisted tag go to fail2 with an error message.
        case 2:
        default:
          {
            tabblesOfCt res = Tabbles_decl.fail2<tabblesOfCt>("then why must the ct be in the file panel? 8j8j48j84");
            return AsyncPrimitives.MakeAsync<tabblesOfCt>(new ReturnTocA(res));
          }
      };
    }
  }
  /// <summary>
  /// Four-argument function object given to updateOrInitIfiBg; it delegates to
  /// mainSplit2b.createTextTabbles.
  /// </summary>
  [Serializable]
  internal sealed class CreateTextTabblesFunction :
    OptimizedClosures.FSharpFunc<FSharpList<logicalTabbleWithInitDataAndWhoAssignedIt>, wnd_file_panel, ctInDbFormat, userData, FSharpList<ISelectableTabble>>
  {
    [DebuggerNonUserCode]
    internal CreateTextTabblesFunction() { }
    public override FSharpList<ISelectableTabble> Invoke(FSharpList<logicalTabbleWithInitDataAndWhoAssignedIt> aksDaMet, wnd_file_panel fp, ctInDbFormat ct0, userData uid) => mainSplit2b.createTextTabbles(aksDaMet, fp, ct0, uid);
    internal static readonly CreateTextTabblesFunction CreateTextTabblesInstance = new CreateTextTabblesFunction();
  }
  /// <summary>
  /// Completes with the existing panel item, so an update yields the same object it started with.
  /// </summary>
  [Serializable]
  internal sealed class ReturnIfiExisting :
    FSharpFunc<AsyncActivation<i_file_item>, AsyncReturn>
  {
    public i_file_item ifiExisting;
    [DebuggerNonUserCode]
    internal ReturnIfiExisting(i_file_item ifiExisting) { this.ifiExisting = ifiExisting; }
    public override AsyncReturn Invoke(AsyncActivation<i_file_item> ctxt) => AsyncActivation<i_file_item>.Success(ctxt, ifiExisting);
  }
  /// <summary>
  /// Continuation after updateOrInitIfiBg finishes; it returns ifiExisting.
  /// </summary>
  [Serializable]
  internal sealed class IfiExistingComputation :
    FSharpFunc<Unit, FSharpAsync<i_file_item>>
  {
    public i_file_item ifiExisting;
    [DebuggerNonUserCode]
    internal IfiExistingComputation(i_file_item ifiExisting) { this.ifiExisting = ifiExisting; }
    public override FSharpAsync<i_file_item> Invoke(Unit unitVar) => AsyncPrimitives.MakeAsync<i_file_item>(new ReturnIfiExisting(ifiExisting));
  }
  /// <summary>
  /// Binds the update async to IfiExistingComputation.
  /// </summary>
  [Serializable]
  internal sealed class BindUnitToIfi :
    FSharpFunc<AsyncActivation<i_file_item>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<i_file_item>> binder;
    [DebuggerNonUserCode]
    internal BindUnitToIfi(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<i_file_item>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<i_file_item> ctxt) => AsyncPrimitives.Bind<i_file_item, Unit>(ctxt, computation, binder);
  }
  /// <summary>
  /// Applies the tabblesOfCt decision to an item that is already shown in the panel.
  /// </summary>
  [Serializable]
  internal sealed class UpdateOrInitIfiAfterToc :
    FSharpFunc<tabblesOfCt, FSharpAsync<i_file_item>>
  {
    public userData uid;
    public wnd_file_panel fp;
    public bool thereIsAFolderInAtb;
    public string filter;
    public ctInDbFormat ctToPutBack;
    public i_file_item ifiExisting;
    [DebuggerNonUserCode]
    internal UpdateOrInitIfiAfterToc(userData uid, wnd_file_panel fp, bool thereIsAFolderInAtb, string filter, ctInDbFormat ctToPutBack, i_file_item ifiExisting)
    {
      this.uid = uid;
      this.fp = fp;
      this.thereIsAFolderInAtb = thereIsAFolderInAtb;
      this.filter = filter;
      this.ctToPutBack = ctToPutBack;
      this.ifiExisting = ifiExisting;
    }
    public override FSharpAsync<i_file_item> Invoke(tabblesOfCt tabblesOfCt)
    {
      // updateOrInitIfiBg receives the decision, which may be TocLeaveAsIs, together with the
      // folder flag, filter, item, panel, priority and text-tabble factory.
      FSharpAsync<Unit> computation = MiscBeforeDb.updateOrInitIfiBg<DispatcherPriority>(tabblesOfCt, thereIsAFolderInAtb, filter, ifiExisting, ctToPutBack, fp, DispatcherPriority.Normal, uid, CreateTextTabblesFunction.CreateTextTabblesInstance);
      // The update yields unit, so the existing item is returned explicitly afterwards.
      FSharpFunc<Unit, FSharpAsync<i_file_item>> binder = new IfiExistingComputation(ifiExisting);
      return AsyncPrimitives.MakeAsync<i_file_item>(new BindUnitToIfi(computation, binder));
    }
  }
  /// <summary>
  /// Binds the result of TocComputationByWhy to UpdateOrInitIfiAfterToc.
  /// </summary>
  [Serializable]
  internal sealed class BindTocToIfi :
    FSharpFunc<AsyncActivation<i_file_item>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<tabblesOfCt> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<tabblesOfCt, FSharpAsync<i_file_item>> binder;
    [DebuggerNonUserCode]
    internal BindTocToIfi(FSharpAsync<tabblesOfCt> computation, FSharpFunc<tabblesOfCt, FSharpAsync<i_file_item>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<i_file_item> ctxt) => AsyncPrimitives.Bind<i_file_item, tabblesOfCt>(ctxt, computation, binder);
  }
  /// <summary>
  /// Chooses between adding a new item and updating the existing one, and yields the panel item in
  /// both cases.
  /// </summary>
  [Serializable]
  internal sealed class IfiUpdateComputation :
    FSharpFunc<Unit, FSharpAsync<i_file_item>>
  {
    public ctUnknown ctu;
    public whyIsTheCtBeingUpdated whyIsTheCtBeingUpdated;
    public userData uid;
    public string debugInfoCaller;
    public wnd_file_panel fp;
    public bool thereIsAFolderInAtb;
    public string filter;
    /// <summary>
    /// None when the item is not currently in the panel; otherwise the item shown there.
    /// </summary>
    public FSharpOption<i_file_item> isInFpWithIfi;
    public ctInDbFormat ctToPutBack;
    [DebuggerNonUserCode]
    internal IfiUpdateComputation(ctUnknown ctu, whyIsTheCtBeingUpdated whyIsTheCtBeingUpdated, userData uid, string debugInfoCaller, wnd_file_panel fp, bool thereIsAFolderInAtb, string filter, FSharpOption<i_file_item> isInFpWithIfi, ctInDbFormat ctToPutBack)
    {
      this.ctu = ctu;
      this.whyIsTheCtBeingUpdated = whyIsTheCtBeingUpdated;
      this.uid = uid;
      this.debugInfoCaller = debugInfoCaller;
      this.fp = fp;
      this.thereIsAFolderInAtb = thereIsAFolderInAtb;
      this.filter = filter;
      this.isInFpWithIfi = isInFpWithIfi;
      this.ctToPutBack = ctToPutBack;
    }
    public override FSharpAsync<i_file_item> Invoke(Unit unitVar)
    {
      whereToInsertFile posInsert;

      if (isInFpWithIfi == null)
      {
        // New items get WtaCalc as their insert position.
        posInsert = whereToInsertFile.WtaCalc;
        // New item: fetch its tabbles first, then add it.
        FSharpAsync<Dictionary<ctInDbFormat, ctInfo>> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Dictionary<ctInDbFormat, ctInfo>>(new TabblesOfCtLowerComputation(uid, debugInfoCaller, fp, ctToPutBack));
        FSharpFunc<Dictionary<ctInDbFormat, ctInfo>, FSharpAsync<i_file_item>> binder = new AddCtToFilePanelComputation(uid, fp, thereIsAFolderInAtb, filter, ctToPutBack, posInsert);
        return AsyncPrimitives.MakeAsync<i_file_item>(new BindFileItemComputation(computation, binder));
      }
      else
      {
        // Existing item: the same object is updated and later returned.
        i_file_item ifiExisting = isInFpWithIfi.Value;
        // Decide by reason whether to refetch tabbles, then update the item in place.
        FSharpAsync<tabblesOfCt> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<tabblesOfCt>(new TocComputationByWhy(ctu, whyIsTheCtBeingUpdated, uid, debugInfoCaller, fp, ctToPutBack));
        FSharpFunc<tabblesOfCt, FSharpAsync<i_file_item>> binder = new UpdateOrInitIfiAfterToc(uid, fp, thereIsAFolderInAtb, filter, ctToPutBack, ifiExisting);
        return AsyncPrimitives.MakeAsync<i_file_item>(new BindTocToIfi(computation, binder));
      }
    }
  }
  /// <summary>
  /// Plays a pulse animation on the item's tabble ball, only when whyIsTheCtBeingUpdated has tag 4
  /// and the item has a ball.
  /// </summary>
  [Serializable]
  internal sealed class ShowIfiAnimationComputation :
    FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public whyIsTheCtBeingUpdated whyIsTheCtBeingUpdated;
    public i_file_item ifi;
    [DebuggerNonUserCode]
    internal ShowIfiAnimationComputation(whyIsTheCtBeingUpdated whyIsTheCtBeingUpdated, i_file_item ifi)
    {
      this.whyIsTheCtBeingUpdated = whyIsTheCtBeingUpdated;
      this.ifi = ifi;
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      FSharpOption<ucTabbleBall> ballOpt = ifi.ifiTabbleBall;

      // Items without a ball end here with no effect.
      if (ballOpt == null)
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      else
      {
        ucTabbleBall ball = ballOpt.Value;

        // Only tag 4 animates; the same tag forces a tabble refetch in TocComputationByWhy.
        if (whyIsTheCtBeingUpdated.Tag == 4)
        {
          // Timing: each forward run lasts 0.25 s, AutoReverse makes one cycle 0.5 s, and a
          // RepeatBehavior of 2.0 plays the cycle twice, 1 s in all.
          Duration fortNano = new Duration(TimeSpan.FromSeconds(1.0 / 4.0));
          DoubleAnimation da1 = new DoubleAnimation();
          da1.Duration = fortNano;
          // To is 2.5 with no From, so the scale grows from its current value to 2.5 and back.
          da1.To = new double?(5.0 / 2.0);
          da1.RepeatBehavior = new RepeatBehavior(2.0);
          da1.AutoReverse = true;
          // The same animation object drives both axes, so the ball scales evenly in width and
          // height.
          ball.scaleTransf.BeginAnimation(ScaleTransform.ScaleXProperty, da1);
          ball.scaleTransf.BeginAnimation(ScaleTransform.ScaleYProperty, da1);
          return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
        else
          return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
    }
  }
  /// <summary>
  /// Runs Tabbles_decl.disp, then ShowIfiAnimationComputation.
  /// </summary>
  [Serializable]
  internal sealed class BindUnitDisp :
    FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    [DebuggerNonUserCode]
    internal BindUnitDisp(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
  }
  /// <summary>
  /// Final step for each added or updated item: after Tabbles_decl.disp it runs
  /// ShowIfiAnimationComputation.
  /// </summary>
  [Serializable]
  internal sealed class IfiCheckFunction :
    FSharpFunc<i_file_item, FSharpAsync<Unit>>
  {
    public whyIsTheCtBeingUpdated whyIsTheCtBeingUpdated;
    [DebuggerNonUserCode]
    internal IfiCheckFunction(whyIsTheCtBeingUpdated whyIsTheCtBeingUpdated) { this.whyIsTheCtBeingUpdated = whyIsTheCtBeingUpdated; }
    public override FSharpAsync<Unit> Invoke(i_file_item ifi)
    {
      FSharpAsync<Unit> computation = Tabbles_decl.disp();
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = new ShowIfiAnimationComputation(whyIsTheCtBeingUpdated, ifi);
      return AsyncPrimitives.MakeAsync<Unit>(new BindUnitDisp(computation, binder));
    }
  }
  /// <summary>
  /// Binds the add-or-update async to IfiCheckFunction, so the animation acts on the resulting
  /// item.
  /// </summary>
  [Serializable]
  internal sealed class BindIfiToUnit :
    FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<i_file_item> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<i_file_item, FSharpAsync<Unit>> binder;
    [DebuggerNonUserCode]
    internal BindIfiToUnit(FSharpAsync<i_file_item> computation, FSharpFunc<i_file_item, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, i_file_item>(ctxt, computation, binder);
  }
  /// <summary>
  /// Holds uid for the Any call in NoFilesHereTextUpdater.
  /// </summary>
  [Serializable]
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class NonWorkspaceTagChecker
  {
    public userData uid;
    public NonWorkspaceTagChecker(userData uid) { this.uid = uid; }
    /// <summary>
    /// True only for a tag set whose tag is none of the user's workspace, computer and favorites
    /// tags. Folders, URLs, where-cases and other sets give false.
    /// </summary>
    internal bool Invoke(phTabble ak)
    {
      if (ak is phTabble.PhysicalSetCase)
      {
        var pts = (phTabble.PhysicalSetCase)ak;

        switch (pts.Item.Tag)
        {
          case physicalTabbleSet.Tags.PtsTag:
            {
              phTag tag = ((physicalTabbleSet.PtsTag)pts.Item).Item;
              phTag special = uid.udWorkspaceTag;

              if (!tag.Equals(special, LanguagePrimitives.GenericEqualityComparer))
              {
                special = uid.udComputerTag;

                if (!tag.Equals(special, LanguagePrimitives.GenericEqualityComparer))
                {
                  special = uid.udFavoritesTag;

                  if (!tag.Equals(special, LanguagePrimitives.GenericEqualityComparer))
                    return true;
                  else
                    return false;
                }
                else
                  return false;
              }
              else
                return false;
            }

          default:
            return false;
        };
      }
      else
        return false;
    }
  }
  /// <summary>
  /// Refreshes the panel's no-files-here text after an item update.
  /// </summary>
  [Serializable]
  internal sealed class NoFilesHereTextUpdater :
    FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public userData uid;
    public wnd_file_panel fp;
    public string filter;
    [DebuggerNonUserCode]
    internal NoFilesHereTextUpdater(userData uid, wnd_file_panel fp, string filter)
    {
      this.uid = uid;
      this.fp = fp;
      this.filter = filter;
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // While the panel body is being redrawn, the text is left untouched.
      if (fp.filePanelBodyIsBeingRedrawn_DoNotUpdateNoFilesHereText)
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      else
      {
        bool doIt;

        // With no suggested tabbles computed, doIt is true.
        if (fp.SuggestedTabbles == null)
          doIt = true;
        else
        {
          suggestedTabblesComputationResult sct = fp.SuggestedTabbles.Value;
          // Otherwise doIt is true when at least one suggested node is an ordinary tag. Example:
          // nodes [workspace tag, folder] give false; adding a user tag gives true. An empty node
          // list gives false.
          doIt = sct.stcrAllSuggestedNodes2.Any(new NonWorkspaceTagChecker(uid).Invoke);
        }

        // The third argument is passed as null.
        Misc.updateNoFilesHereText<object>(doIt, fp, null, filter, uid);
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
    }
  }
  /// <summary>
  /// Sequences Tabbles_decl.disp before NoFilesHereTextUpdater.
  /// </summary>
  [Serializable]
  internal sealed class BindUnitToUnitB :
    FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    [DebuggerNonUserCode]
    internal BindUnitToUnitB(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
  }
  /// <summary>
  /// Runs NoFilesHereTextUpdater after Tabbles_decl.disp.
  /// </summary>
  [Serializable]
  internal sealed class NoFilesHereComputation :
    FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public userData uid;
    public wnd_file_panel fp;
    public string filter;
    [DebuggerNonUserCode]
    internal NoFilesHereComputation(userData uid, wnd_file_panel fp, string filter)
    {
      this.uid = uid;
      this.fp = fp;
      this.filter = filter;
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      FSharpAsync<Unit> computation = Tabbles_decl.disp();
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = new NoFilesHereTextUpdater(uid, fp, filter);
      return AsyncPrimitives.MakeAsync<Unit>(new BindUnitToUnitB(computation, binder));
    }
  }
  /// <summary>
  /// Ignores the unit result and returns the held computation2, letting Bind run two unit asyncs
  /// one after the other.
  /// </summary>
  [Serializable]
  internal sealed class ContinueWithComputation :
    FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation2;
    [DebuggerNonUserCode]
    internal ContinueWithComputation(FSharpAsync<Unit> computation2) { this.computation2 = computation2; }
    public override FSharpAsync<Unit> Invoke(Unit unitVar0) => computation2;
  }
  /// <summary>
  /// Runs computation1, then part2, which starts computation2.
  /// </summary>
  [Serializable]
  internal sealed class SequenceUnitComputation :
    FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;
    [DebuggerNonUserCode]
    internal SequenceUnitComputation(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
  }
  /// <summary>
  /// Adds or updates the item when it belongs in the panel, then refreshes the no-files text in
  /// every case.
  /// </summary>
  [Serializable]
  internal sealed class ShouldBeInFpComputation :
    FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public ctUnknown ctu;
    public whyIsTheCtBeingUpdated whyIsTheCtBeingUpdated;
    public userData uid;
    public string debugInfoCaller;
    public wnd_file_panel fp;
    public bool thereIsAFolderInAtb;
    public string filter;
    public FSharpOption<i_file_item> isInFpWithIfi;
    /// <summary>
    /// The membership answer; tag 0 leads to the add or update.
    /// </summary>
    public dbFunctionsWithTransactions.AsyncPayload shouldBeInFp;
    [DebuggerNonUserCode]
    internal ShouldBeInFpComputation(ctUnknown ctu, whyIsTheCtBeingUpdated whyIsTheCtBeingUpdated, userData uid, string debugInfoCaller, wnd_file_panel fp, bool thereIsAFolderInAtb, string filter, FSharpOption<i_file_item> isInFpWithIfi, dbFunctionsWithTransactions.AsyncPayload shouldBeInFp)
    {
      this.ctu = ctu;
      this.whyIsTheCtBeingUpdated = whyIsTheCtBeingUpdated;
      this.uid = uid;
      this.debugInfoCaller = debugInfoCaller;
      this.fp = fp;
      this.thereIsAFolderInAtb = thereIsAFolderInAtb;
      this.filter = filter;
      this.isInFpWithIfi = isInFpWithIfi;
      this.shouldBeInFp = shouldBeInFp;
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      FSharpAsync<Unit> first;

      ctInDbFormat ctToPutBack;

      if (shouldBeInFp.Tag == 0)
      {
        // ctu is turned into the database form ctToPutBack: generic items by their generic value,
        // files by path, machine, organization and directory flag, URLs by their address.
        if (ctu is ctUnknown.CtuGen)
        {
          var gen = (ctUnknown.CtuGen)ctu;
          genUnknown genUnk = gen.item;
          ctToPutBack = ctInDbFormat.NewCtGen(genUnk.Generic);
        }
        else if (ctu is ctUnknown.CtuFile)
        {
          var file = (ctUnknown.CtuFile)ctu;
          fileKeyUnknown fileUnk = file.item;
          ctToPutBack = ctInDbFormat.NewCtFile(new fileInDbFormat(fileUnk.File.FilePath, fileUnk.File.MachineName, fileUnk.File.Organization, fileUnk.IsDir));
        }
        else
        {
          // Any case other than generic and file is read as a URL.
          var url = (ctUnknown.CtuUrl)ctu;
          urlUnknown urlUnk = url.item;
          ctToPutBack = ctInDbFormat.NewCtUrl(urlUnk.Url);
        }

        ctInDbFormat ct0 = ctToPutBack;
        // IfiUpdateComputation adds or updates the item; IfiCheckFunction may then animate it.
        FSharpAsync<i_file_item> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<i_file_item>(new IfiUpdateComputation(ctu, whyIsTheCtBeingUpdated, uid, debugInfoCaller, fp, thereIsAFolderInAtb, filter, isInFpWithIfi, ct0));
        FSharpFunc<i_file_item, FSharpAsync<Unit>> binder = new IfiCheckFunction(whyIsTheCtBeingUpdated);
        first = AsyncPrimitives.MakeAsync<Unit>(new BindIfiToUnit(computation, binder));
      }
      else
        first = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();

      // With a nonzero tag, first is an empty async, so only the text refresh happens.
      FSharpAsync<Unit> computation1 = first;
      // The refresh is deferred and sequenced after first, so it runs after the item has been
      // added or updated.
      FSharpAsync<Unit> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new NoFilesHereComputation(uid, fp, filter));
      FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new ContinueWithComputation(computation2);
      return AsyncPrimitives.MakeAsync<Unit>(new SequenceUnitComputation(computation1, part2));
    }
  }
  /// <summary>
  /// Sequences Tabbles_decl.bg before ShouldBeInFpComputation.
  /// </summary>
  [Serializable]
  internal sealed class BindUnitToUnitC :
    FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    [DebuggerNonUserCode]
    internal BindUnitToUnitC(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
  }
  /// <summary>
  /// Moves on to ShouldBeInFpComputation after Tabbles_decl.bg.
  /// </summary>
  [Serializable]
  internal sealed class ShouldBeInFpRemainder :
    FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public ctUnknown ctu;
    public whyIsTheCtBeingUpdated whyIsTheCtBeingUpdated;
    public userData uid;
    public string debugInfoCaller;
    public wnd_file_panel fp;
    public bool thereIsAFolderInAtb;
    public string filter;
    public FSharpOption<i_file_item> isInFpWithIfi;
    public dbFunctionsWithTransactions.AsyncPayload shouldBeInFp;
    [DebuggerNonUserCode]
    internal ShouldBeInFpRemainder(ctUnknown ctu, whyIsTheCtBeingUpdated whyIsTheCtBeingUpdated, userData uid, string debugInfoCaller, wnd_file_panel fp, bool thereIsAFolderInAtb, string filter, FSharpOption<i_file_item> isInFpWithIfi, dbFunctionsWithTransactions.AsyncPayload shouldBeInFp)
    {
      this.ctu = ctu;
      this.whyIsTheCtBeingUpdated = whyIsTheCtBeingUpdated;
      this.uid = uid;
      this.debugInfoCaller = debugInfoCaller;
      this.fp = fp;
      this.thereIsAFolderInAtb = thereIsAFolderInAtb;
      this.filter = filter;
      this.isInFpWithIfi = isInFpWithIfi;
      this.shouldBeInFp = shouldBeInFp;
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // The add-or-update work starts only after this await.
      FSharpAsync<Unit> computation1 = Tabbles_decl.bg();
      FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new ShouldBeInFpComputation(ctu, whyIsTheCtBeingUpdated, uid, debugInfoCaller, fp, thereIsAFolderInAtb, filter, isInFpWithIfi, shouldBeInFp);
      return AsyncPrimitives.MakeAsync<Unit>(new BindUnitToUnitC(computation1, part2));
    }
  }
  /// <summary>
  /// Same sequencing as ContinueWithComputation and SequenceUnitComputation, used by
  /// RemoveIfiFromPanelComputation.
  /// </summary>
  [Serializable]
  internal sealed class ContinueWithComputationB :
    FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation2;
    [DebuggerNonUserCode]
    internal ContinueWithComputationB(FSharpAsync<Unit> computation2) { this.computation2 = computation2; }
    public override FSharpAsync<Unit> Invoke(Unit unitVar0) => computation2;
  }
  [Serializable]
  internal sealed class SequenceUnitComputationB :
    FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;
    [DebuggerNonUserCode]
    internal SequenceUnitComputationB(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
  }
  /// <summary>
  /// Removes an item that is shown but no longer belongs, then continues with the add-or-update
  /// path.
  /// </summary>
  [Serializable]
  internal sealed class RemoveIfiFromPanelComputation :
    FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public ctUnknown ctu;
    public whyIsTheCtBeingUpdated whyIsTheCtBeingUpdated;
    public userData uid;
    public string debugInfoCaller;
    public wnd_file_panel fp;
    public bool thereIsAFolderInAtb;
    public string filter;
    public FSharpOption<i_file_item> isInFpWithIfi;
    public dbFunctionsWithTransactions.AsyncPayload shouldBeInFp;
    [DebuggerNonUserCode]
    internal RemoveIfiFromPanelComputation(ctUnknown ctu, whyIsTheCtBeingUpdated whyIsTheCtBeingUpdated, userData uid, string debugInfoCaller, wnd_file_panel fp, bool thereIsAFolderInAtb, string filter, FSharpOption<i_file_item> isInFpWithIfi, dbFunctionsWithTransactions.AsyncPayload shouldBeInFp)
    {
      this.ctu = ctu;
      this.whyIsTheCtBeingUpdated = whyIsTheCtBeingUpdated;
      this.uid = uid;
      this.debugInfoCaller = debugInfoCaller;
      this.fp = fp;
      this.thereIsAFolderInAtb = thereIsAFolderInAtb;
      this.filter = filter;
      this.isInFpWithIfi = isInFpWithIfi;
      this.shouldBeInFp = shouldBeInFp;
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      FSharpAsync<Unit> first;

      // Nothing to remove when the item is not in the panel.
      if (isInFpWithIfi == null)
        first = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      else
      {
        i_file_item ifi = isInFpWithIfi.Value;

        // A nonzero tag means the item should not be shown, so its element ifi_fwel is taken out
        // of the panel.
        if (shouldBeInFp.Tag != 0)
        {
          // The element is removed from the container returned by Misc.getActivePanel for this
          // panel.
          Panel panel = Misc.getActivePanel(fp);
          panel.Children.Remove(ifi.ifi_fwel);
          first = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
        else
          first = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }

      FSharpAsync<Unit> computation1 = first;
      // ShouldBeInFpRemainder follows in every case with the same answer; for a nonzero tag it
      // only refreshes the text.
      FSharpAsync<Unit> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ShouldBeInFpRemainder(ctu, whyIsTheCtBeingUpdated, uid, debugInfoCaller, fp, thereIsAFolderInAtb, filter, isInFpWithIfi, shouldBeInFp));
      FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new ContinueWithComputationB(computation2);
      return AsyncPrimitives.MakeAsync<Unit>(new SequenceUnitComputationB(computation1, part2));
    }
  }
  /// <summary>
  /// Sequences Tabbles_decl.disp before RemoveIfiFromPanelComputation.
  /// </summary>
  [Serializable]
  internal sealed class BindUnitToUnitD :
    FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    [DebuggerNonUserCode]
    internal BindUnitToUnitD(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
  }
  /// <summary>
  /// Receives the membership answer and continues after Tabbles_decl.disp with the removal step.
  /// </summary>
  [Serializable]
  internal sealed class ShouldBeInFpHandler :
    FSharpFunc<dbFunctionsWithTransactions.AsyncPayload, FSharpAsync<Unit>>
  {
    public ctUnknown ctu;
    public whyIsTheCtBeingUpdated whyIsTheCtBeingUpdated;
    public userData uid;
    public string debugInfoCaller;
    public wnd_file_panel fp;
    public bool thereIsAFolderInAtb;
    public string filter;
    public FSharpOption<i_file_item> isInFpWithIfi;
    [DebuggerNonUserCode]
    internal ShouldBeInFpHandler(ctUnknown ctu, whyIsTheCtBeingUpdated whyIsTheCtBeingUpdated, userData uid, string debugInfoCaller, wnd_file_panel fp, bool thereIsAFolderInAtb, string filter, FSharpOption<i_file_item> isInFpWithIfi)
    {
      this.ctu = ctu;
      this.whyIsTheCtBeingUpdated = whyIsTheCtBeingUpdated;
      this.uid = uid;
      this.debugInfoCaller = debugInfoCaller;
      this.fp = fp;
      this.thereIsAFolderInAtb = thereIsAFolderInAtb;
      this.filter = filter;
      this.isInFpWithIfi = isInFpWithIfi;
    }
    public override FSharpAsync<Unit> Invoke(AsyncPayload shouldBeInFp)
    {
      FSharpAsync<Unit> computation1 = Tabbles_decl.disp();
      FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new RemoveIfiFromPanelComputation(ctu, whyIsTheCtBeingUpdated, uid, debugInfoCaller, fp, thereIsAFolderInAtb, filter, isInFpWithIfi, shouldBeInFp);
      return AsyncPrimitives.MakeAsync<Unit>(new BindUnitToUnitD(computation1, part2));
    }
  }
  /// <summary>
  /// Binds the membership check to ShouldBeInFpHandler.
  /// </summary>
  [Serializable]
  internal sealed class BindCtuIsInAkToUnit :
    FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<dbFunctionsWithTransactions.AsyncPayload> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<dbFunctionsWithTransactions.AsyncPayload, FSharpAsync<Unit>> binder;
    [DebuggerNonUserCode]
    internal BindCtuIsInAkToUnit(FSharpAsync<dbFunctionsWithTransactions.AsyncPayload> computation, FSharpFunc<dbFunctionsWithTransactions.AsyncPayload, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, dbFunctionsWithTransactions.AsyncPayload>(ctxt, computation, binder);
  }
  /// <summary>
  /// Start of the per-panel update chain. The order is: membership check, disp, removal, bg, add or
  /// update, disp, animation, disp, text refresh.
  /// </summary>
  [Serializable]
  internal sealed class CalcCtuShouldBeInFpComputation :
    FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public ctUnknown ctu;
    public whyIsTheCtBeingUpdated whyIsTheCtBeingUpdated;
    public userData uid;
    public string debugInfoCaller;
    public wnd_file_panel fp;
    public bool thereIsAFolderInAtb;
    public string filter;
    public FSharpOption<i_file_item> isInFpWithIfi;
    /// <summary>
    /// Passed to calcCtuShouldBeInThisFp_canAccessDb as its isInFp argument.
    /// </summary>
    public bool isInFpBool;
    [DebuggerNonUserCode]
    internal CalcCtuShouldBeInFpComputation(ctUnknown ctu, whyIsTheCtBeingUpdated whyIsTheCtBeingUpdated, userData uid, string debugInfoCaller, wnd_file_panel fp, bool thereIsAFolderInAtb, string filter, FSharpOption<i_file_item> isInFpWithIfi, bool isInFpBool)
    {
      this.ctu = ctu;
      this.whyIsTheCtBeingUpdated = whyIsTheCtBeingUpdated;
      this.uid = uid;
      this.debugInfoCaller = debugInfoCaller;
      this.fp = fp;
      this.thereIsAFolderInAtb = thereIsAFolderInAtb;
      this.filter = filter;
      this.isInFpWithIfi = isInFpWithIfi;
      this.isInFpBool = isInFpBool;
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // filter is passed as fileFilterUntrimmed and DispatcherPriority.Normal as dp.
      FSharpAsync<dbFunctionsWithTransactions.AsyncPayload> computation = mainAfterRec.calcCtuShouldBeInThisFp_canAccessDb<DispatcherPriority>(isInFpBool, whyIsTheCtBeingUpdated, filter, ctu, fp, DispatcherPriority.Normal, uid);
      // The handler receives the same captured values, so later steps act on the same panel and
      // item.
      FSharpFunc<dbFunctionsWithTransactions.AsyncPayload, FSharpAsync<Unit>> binder = new ShouldBeInFpHandler(ctu, whyIsTheCtBeingUpdated, uid, debugInfoCaller, fp, thereIsAFolderInAtb, filter, isInFpWithIfi);
      return AsyncPrimitives.MakeAsync<Unit>(new BindCtuIsInAkToUnit(computation, binder));
    }
  }
  /// <summary>
  /// Unit-to-unit bind: runs computation, then binder.
  /// </summary>
  [Serializable]
  internal sealed class BindUnitToUnitE :
    FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    [DebuggerNonUserCode]
    internal BindUnitToUnitE(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
  }
  [Serializable]
  internal sealed partial class OnCtModifiedCaptureComputation :
    FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Values captured for the per-panel step that runs after Tabbles_decl.disp; fp is the panel
    /// being visited.
    /// </summary>
    public ctUnknown ctu;
    public whyIsTheCtBeingUpdated whyIsTheCtBeingUpdated;
    public userData uid;
    public string debugInfoCaller;
    public wnd_file_panel fp;
    [DebuggerNonUserCode]
    internal OnCtModifiedCaptureComputation(ctUnknown ctu, whyIsTheCtBeingUpdated whyIsTheCtBeingUpdated, userData uid, string debugInfoCaller, wnd_file_panel fp)
    {
      this.ctu = ctu;
      this.whyIsTheCtBeingUpdated = whyIsTheCtBeingUpdated;
      this.uid = uid;
      this.debugInfoCaller = debugInfoCaller;
      this.fp = fp;
    }
  }
  /// <summary>
  /// Sequences Tabbles_decl.disp before OnCtModifiedCaptureComputation.
  /// </summary>
  [Serializable]
  internal sealed class BindUnitToUnitF :
    FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    [DebuggerNonUserCode]
    internal BindUnitToUnitF(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
  }
  /// <summary>
  /// Body of the per-panel loop: it awaits Tabbles_decl.disp, then continues in
  /// OnCtModifiedCaptureComputation for that panel.
  /// </summary>
  [Serializable]
  internal sealed class OnFpCtModifiedHandler :
    FSharpFunc<wnd_file_panel, FSharpAsync<Unit>>
  {
    public ctUnknown ctu;
    public whyIsTheCtBeingUpdated whyIsTheCtBeingUpdated;
    public userData uid;
    public string debugInfoCaller;
    [DebuggerNonUserCode]
    internal OnFpCtModifiedHandler(ctUnknown ctu, whyIsTheCtBeingUpdated whyIsTheCtBeingUpdated, userData uid, string debugInfoCaller)
    {
      this.ctu = ctu;
      this.whyIsTheCtBeingUpdated = whyIsTheCtBeingUpdated;
      this.uid = uid;
      this.debugInfoCaller = debugInfoCaller;
    }
    public override FSharpAsync<Unit> Invoke(wnd_file_panel fp)
    {
      FSharpAsync<Unit> computation = Tabbles_decl.disp();
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = new OnCtModifiedCaptureComputation(ctu, whyIsTheCtBeingUpdated, uid, debugInfoCaller, fp);
      return AsyncPrimitives.MakeAsync<Unit>(new BindUnitToUnitF(computation, binder));
    }
  }
  /// <summary>
  /// Visits the panels of the snapshot one at a time; the async For starts the next panel after the
  /// previous panel's async completes.
  /// </summary>
  [Serializable]
  internal sealed class ForEachFpComputation :
    FSharpFunc<FSharpList<wnd_file_panel>, FSharpAsync<Unit>>
  {
    public ctUnknown ctu;
    public whyIsTheCtBeingUpdated whyIsTheCtBeingUpdated;
    public userData uid;
    public string debugInfoCaller;
    [DebuggerNonUserCode]
    internal ForEachFpComputation(ctUnknown ctu, whyIsTheCtBeingUpdated whyIsTheCtBeingUpdated, userData uid, string debugInfoCaller)
    {
      this.ctu = ctu;
      this.whyIsTheCtBeingUpdated = whyIsTheCtBeingUpdated;
      this.uid = uid;
      this.debugInfoCaller = debugInfoCaller;
    }
    /// <summary>
    /// An empty panel list finishes at once.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(FSharpList<wnd_file_panel> fps) => ExtraTopLevelOperators.DefaultAsyncBuilder.For<wnd_file_panel>(fps, new OnFpCtModifiedHandler(ctu, whyIsTheCtBeingUpdated, uid, debugInfoCaller));
  }
  /// <summary>
  /// Binds the critSec read of the panel list to the per-panel loop.
  /// </summary>
  [Serializable]
  internal sealed class BindFpListToUnit :
    FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<FSharpList<wnd_file_panel>> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<FSharpList<wnd_file_panel>, FSharpAsync<Unit>> binder;
    [DebuggerNonUserCode]
    internal BindFpListToUnit(FSharpAsync<FSharpList<wnd_file_panel>> computation, FSharpFunc<FSharpList<wnd_file_panel>, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, FSharpList<wnd_file_panel>>(ctxt, computation, binder);
  }
  /// <summary>
  /// Takes the panel list inside Tabbles_decl.critSec and then loops over that snapshot.
  /// </summary>
  [Serializable]
  internal sealed class CritSecFpsComputation :
    FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public ctUnknown ctu;
    public whyIsTheCtBeingUpdated whyIsTheCtBeingUpdated;
    public userData uid;
    public string debugInfoCaller;
    [DebuggerNonUserCode]
    internal CritSecFpsComputation(ctUnknown ctu, whyIsTheCtBeingUpdated whyIsTheCtBeingUpdated, userData uid, string debugInfoCaller)
    {
      this.ctu = ctu;
      this.whyIsTheCtBeingUpdated = whyIsTheCtBeingUpdated;
      this.uid = uid;
      this.debugInfoCaller = debugInfoCaller;
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // The loop runs outside the critical section, over the list as it was when it was read.
      FSharpAsync<FSharpList<wnd_file_panel>> computation = Tabbles_decl.critSec<FSharpList<wnd_file_panel>>(GetFpListFunction.GetFpListInstance);
      FSharpFunc<FSharpList<wnd_file_panel>, FSharpAsync<Unit>> binder = new ForEachFpComputation(ctu, whyIsTheCtBeingUpdated, uid, debugInfoCaller);
      return AsyncPrimitives.MakeAsync<Unit>(new BindFpListToUnit(computation, binder));
    }
  }
  /// <summary>
  /// Sequences Tabbles_decl.bg before CritSecFpsComputation.
  /// </summary>
  [Serializable]
  internal sealed class BindUnitToUnitG :
    FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    [DebuggerNonUserCode]
    internal BindUnitToUnitG(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
  }
  /// <summary>
  /// Deferred body of onCtModifiedInDbUpdateFpsAndDesktop.
  /// </summary>
  [Serializable]
  internal sealed class OnCtModifiedLogComputation :
    FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public FSharpOption<string> debugInfoCaller;
    public ctUnknown ctu;
    public whyIsTheCtBeingUpdated whyIsTheCtBeingUpdated;
    public userData uid;
    [DebuggerNonUserCode]
    internal OnCtModifiedLogComputation(FSharpOption<string> debugInfoCaller, ctUnknown ctu, whyIsTheCtBeingUpdated whyIsTheCtBeingUpdated, userData uid)
    {
      this.debugInfoCaller = debugInfoCaller;
      this.ctu = ctu;
      this.whyIsTheCtBeingUpdated = whyIsTheCtBeingUpdated;
      this.uid = uid;
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      string callerInfo;

      // None becomes an empty string, so the log line and later steps always receive text.
      if (debugInfoCaller == null)
        callerInfo = "";
      else
        callerInfo = debugInfoCaller.Value;

      string debugInfoCaller2 = callerInfo;
      // The log line reads: onCtModified: why = <reason> , ct = <item> --- <caller>.
      myLog.logPrint("onCtModified: why = " + Misc.stringOfWhyIsTheCtBeingUpdated(whyIsTheCtBeingUpdated) + " , ct = " + Misc.stringOfCtuForDebug(ctu) + " --- " + debugInfoCaller2, null, false);
      // Continues after Tabbles_decl.bg with the panel loop.
      FSharpAsync<Unit> computation = Tabbles_decl.bg();
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = new CritSecFpsComputation(ctu, whyIsTheCtBeingUpdated, uid, debugInfoCaller2);
      return AsyncPrimitives.MakeAsync<Unit>(new BindUnitToUnitG(computation, binder));
    }
  }
  /// <summary>
  /// Completes with a fixed (auth result, files) tuple.
  /// </summary>
  [Serializable]
  internal sealed class ReturnFilesToMoveResult :
    FSharpFunc<AsyncActivation<Tuple<Nullable<int>, FSharpList<getFilesToMoveResult>>>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Tuple<Nullable<int>, FSharpList<getFilesToMoveResult>> value;
    [DebuggerNonUserCode]
    internal ReturnFilesToMoveResult(Tuple<Nullable<int>, FSharpList<getFilesToMoveResult>> value) { this.value = value; }
    public override AsyncReturn Invoke(AsyncActivation<Tuple<Nullable<int>, FSharpList<getFilesToMoveResult>>> ctxt) => AsyncActivation<Tuple<Nullable<int>, FSharpList<getFilesToMoveResult>>>.Success(ctxt, value);
  }
  [Serializable]
  internal sealed partial class GetFilesToMoveQueryCapture :
    FSharpFunc<Unit, FSharpAsync<Tuple<Nullable<int>, FSharpList<getFilesToMoveResult>>>>
  {
    /// <summary>
    /// Values for the query of the files under folderPathOld.
    /// </summary>
    public string folderPathOld;
    public userData ud;
    /// <summary>
    /// Database context handed in through sqlServerInterop.ccr_toDel.
    /// </summary>
    public tabblesEntities dd;
    [DebuggerNonUserCode]
    internal GetFilesToMoveQueryCapture(string folderPathOld, userData ud, tabblesEntities dd)
    {
      this.folderPathOld = folderPathOld;
      this.ud = ud;
      this.dd = dd;
    }
  }
  /// <summary>
  /// Binds Tabbles_decl.bg to GetFilesToMoveQueryCapture.
  /// </summary>
  [Serializable]
  internal sealed class BindFilesToMoveToUnit :
    FSharpFunc<AsyncActivation<Tuple<Nullable<int>, FSharpList<getFilesToMoveResult>>>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Tuple<Nullable<int>, FSharpList<getFilesToMoveResult>>>> binder;
    [DebuggerNonUserCode]
    internal BindFilesToMoveToUnit(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Tuple<Nullable<int>, FSharpList<getFilesToMoveResult>>>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<Tuple<Nullable<int>, FSharpList<getFilesToMoveResult>>> ctxt) => AsyncPrimitives.Bind<Tuple<Nullable<int>, FSharpList<getFilesToMoveResult>>, Unit>(ctxt, computation, binder);
  }
  /// <summary>
  /// Awaits Tabbles_decl.bg before the query step runs.
  /// </summary>
  [Serializable]
  internal sealed class GetFilesToMoveComputation :
    FSharpFunc<Unit, FSharpAsync<Tuple<Nullable<int>, FSharpList<getFilesToMoveResult>>>>
  {
    public string folderPathOld;
    public userData ud;
    public tabblesEntities dd;
    [DebuggerNonUserCode]
    internal GetFilesToMoveComputation(string folderPathOld, userData ud, tabblesEntities dd)
    {
      this.folderPathOld = folderPathOld;
      this.ud = ud;
      this.dd = dd;
    }
    public override FSharpAsync<Tuple<Nullable<int>, FSharpList<getFilesToMoveResult>>> Invoke(Unit unitVar)
    {
      FSharpAsync<Unit> computation = Tabbles_decl.bg();
      FSharpFunc<Unit, FSharpAsync<Tuple<Nullable<int>, FSharpList<getFilesToMoveResult>>>> binder = new GetFilesToMoveQueryCapture(folderPathOld, ud, dd);
      return AsyncPrimitives.MakeAsync<Tuple<Nullable<int>, FSharpList<getFilesToMoveResult>>>(new BindFilesToMoveToUnit(computation, binder));
    }
  }
  /// <summary>
  /// Deferred wrapper, so wrapStoredProcToPrintDurationAsync receives a function that produces the
  /// query async.
  /// </summary>
  [Serializable]
  internal sealed class GetFilesToMoveDelayed :
    FSharpFunc<Unit, FSharpAsync<Tuple<Nullable<int>, FSharpList<getFilesToMoveResult>>>>
  {
    public string folderPathOld;
    public userData ud;
    public tabblesEntities dd;
    [DebuggerNonUserCode]
    internal GetFilesToMoveDelayed(string folderPathOld, userData ud, tabblesEntities dd)
    {
      this.folderPathOld = folderPathOld;
      this.ud = ud;
      this.dd = dd;
    }
    public override FSharpAsync<Tuple<Nullable<int>, FSharpList<getFilesToMoveResult>>> Invoke(Unit unitVar0) => ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Tuple<Nullable<int>, FSharpList<getFilesToMoveResult>>>(new GetFilesToMoveComputation(folderPathOld, ud, dd));
  }
  /// <summary>
  /// Completes with the list of files to move.
  /// </summary>
  [Serializable]
  internal sealed class ReturnFilesToMoveList :
    FSharpFunc<AsyncActivation<FSharpList<getFilesToMoveResult>>, AsyncReturn>
  {
    public FSharpList<getFilesToMoveResult> filesToMove;
    [DebuggerNonUserCode]
    internal ReturnFilesToMoveList(FSharpList<getFilesToMoveResult> filesToMove) { this.filesToMove = filesToMove; }
    public override AsyncReturn Invoke(AsyncActivation<FSharpList<getFilesToMoveResult>> ctxt) => AsyncActivation<FSharpList<getFilesToMoveResult>>.Success(ctxt, filesToMove);
  }
  /// <summary>
  /// Splits the query result: the nullable int goes to Misc.failIfNoAuth and the list is returned.
  /// </summary>
  [Serializable]
  internal sealed class FilesToMoveTupleUnwrapper :
    FSharpFunc<Tuple<Nullable<int>, FSharpList<getFilesToMoveResult>>, FSharpAsync<FSharpList<getFilesToMoveResult>>>
  {
    [DebuggerNonUserCode]
    internal FilesToMoveTupleUnwrapper() { }
    public override FSharpAsync<FSharpList<getFilesToMoveResult>> Invoke(Tuple<Nullable<int>, FSharpList<getFilesToMoveResult>> result)
    {
      Nullable<int> authResult = result.Item1;
      FSharpList<getFilesToMoveResult> filesToMove = result.Item2;
      // Misc.failIfNoAuth inspects the auth result before the list is passed on.
      Misc.failIfNoAuth(authResult);
      return AsyncPrimitives.MakeAsync<FSharpList<getFilesToMoveResult>>(new ReturnFilesToMoveList(filesToMove));
    }
    internal static readonly FilesToMoveTupleUnwrapper FilesToMoveTupleUnwrapperInstance = new FilesToMoveTupleUnwrapper();
  }
  /// <summary>
  /// Binds the timed query to FilesToMoveTupleUnwrapper.
  /// </summary>
  [Serializable]
  internal sealed class BindFilesToMoveTuple :
    FSharpFunc<AsyncActivation<FSharpList<getFilesToMoveResult>>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Tuple<Nullable<int>, FSharpList<getFilesToMoveResult>>> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Tuple<Nullable<int>, FSharpList<getFilesToMoveResult>>, FSharpAsync<FSharpList<getFilesToMoveResult>>> binder;
    [DebuggerNonUserCode]
    internal BindFilesToMoveTuple(FSharpAsync<Tuple<Nullable<int>, FSharpList<getFilesToMoveResult>>> computation, FSharpFunc<Tuple<Nullable<int>, FSharpList<getFilesToMoveResult>>, FSharpAsync<FSharpList<getFilesToMoveResult>>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<FSharpList<getFilesToMoveResult>> ctxt) => AsyncPrimitives.Bind<FSharpList<getFilesToMoveResult>, Tuple<Nullable<int>, FSharpList<getFilesToMoveResult>>>(ctxt, computation, binder);
  }
  /// <summary>
  /// Runs the query under the name "getFilesToMove" through wrapStoredProcToPrintDurationAsync,
  /// then unwraps the tuple.
  /// </summary>
  [Serializable]
  internal sealed class GetFilesToMoveWrapped :
    FSharpFunc<Unit, FSharpAsync<FSharpList<getFilesToMoveResult>>>
  {
    public string folderPathOld;
    public userData ud;
    public tabblesEntities dd;
    [DebuggerNonUserCode]
    internal GetFilesToMoveWrapped(string folderPathOld, userData ud, tabblesEntities dd)
    {
      this.folderPathOld = folderPathOld;
      this.ud = ud;
      this.dd = dd;
    }
    public override FSharpAsync<FSharpList<getFilesToMoveResult>> Invoke(Unit unitVar)
    {
      FSharpAsync<Tuple<Nullable<int>, FSharpList<getFilesToMoveResult>>> computation = MiscBeforeDb.wrapStoredProcToPrintDurationAsync<Tuple<Nullable<int>, FSharpList<getFilesToMoveResult>>>("getFilesToMove", new GetFilesToMoveDelayed(folderPathOld, ud, dd));
      FSharpFunc<Tuple<Nullable<int>, FSharpList<getFilesToMoveResult>>, FSharpAsync<FSharpList<getFilesToMoveResult>>> binder = FilesToMoveTupleUnwrapper.FilesToMoveTupleUnwrapperInstance;
      return AsyncPrimitives.MakeAsync<FSharpList<getFilesToMoveResult>>(new BindFilesToMoveTuple(computation, binder));
    }
  }
  /// <summary>
  /// Function of the database context given to sqlServerInterop.ccr_toDel; it builds the deferred
  /// query with that context.
  /// </summary>
  [Serializable]
  internal sealed class GetFilesToMoveByFolderCapture :
    FSharpFunc<tabblesEntities, FSharpAsync<FSharpList<getFilesToMoveResult>>>
  {
    public string folderPathOld;
    public userData ud;
    [DebuggerNonUserCode]
    internal GetFilesToMoveByFolderCapture(string folderPathOld, userData ud)
    {
      this.folderPathOld = folderPathOld;
      this.ud = ud;
    }
    public override FSharpAsync<FSharpList<getFilesToMoveResult>> Invoke(tabblesEntities dd) => ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpList<getFilesToMoveResult>>(new GetFilesToMoveWrapped(folderPathOld, ud, dd));
  }
  /// <summary>
  /// Adds newTask to the end of the shared task queue and signals gAwakeThreadCategorizationTasks;
  /// it runs inside Tabbles_decl.critSec.
  /// </summary>
  [Serializable]
  internal sealed class EnqueueCategorizationTask :
    FSharpFunc<Unit, Unit>
  {
    public Tabbles_decl.task newTask;
    [DebuggerNonUserCode]
    internal EnqueueCategorizationTask(Tabbles_decl.task newTask) { this.newTask = newTask; }
    public override Unit Invoke(Unit unitVar0)
    {
      // Append keeps first-in first-out order: a queue [t1, t2] plus t3 gives [t1, t2, t3]. A new
      // list is assigned and the old one is not changed.
      Misc.gFolderCategorizationTasks = ListModule.Append<Tabbles_decl.task>(Misc.gFolderCategorizationTasks, FSharpList<Tabbles_decl.task>.Cons(newTask, FSharpList<Tabbles_decl.task>.Empty));
      // Set signals the event; its boolean result is not used.
      bool num = Misc.gAwakeThreadCategorizationTasks.Set();
      return null;
    }
  }
  [Serializable]
  internal sealed partial class FilesInDbDisplayCapture :
    FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// List of database files under the moved folder.
    /// </summary>
    public FSharpList<fileInDbFormat> filesInDbStartingWithThatFolder;
    [DebuggerNonUserCode]
    internal FilesInDbDisplayCapture(FSharpList<fileInDbFormat> filesInDbStartingWithThatFolder) { this.filesInDbStartingWithThatFolder = filesInDbStartingWithThatFolder; }
  }
  /// <summary>
  /// Runs the enqueue step, then FilesInDbDisplayCapture.
  /// </summary>
  [Serializable]
  internal sealed class BindUnitToUnitH :
    FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    [DebuggerNonUserCode]
    internal BindUnitToUnitH(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
  }
  /// <summary>
  /// Creates the move task and its task-list entry, then queues the task.
  /// </summary>
  [Serializable]
  internal sealed class MoveFolderTaskCreator :
    FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public string folderPathOld;
    public string folderPathNew;
    public FSharpList<fileInDbFormat> filesInDbStartingWithThatFolder;
    [DebuggerNonUserCode]
    internal MoveFolderTaskCreator(string folderPathOld, string folderPathNew, FSharpList<fileInDbFormat> filesInDbStartingWithThatFolder)
    {
      this.folderPathOld = folderPathOld;
      this.folderPathNew = folderPathNew;
      this.filesInDbStartingWithThatFolder = filesInDbStartingWithThatFolder;
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // The entry's progress bar is passed into the task, so progress reported through that bar
      // appears in this entry.
      ucTaskListItem newLi = new ucTaskListItem();
      // The task holds the file list, both paths, the progress bar and a false flag.
      Tabbles_decl.task newTask = Tabbles_decl.task.NewTaMoveFolderAndChildren(new taskMoveFolderAndChildren2(filesInDbStartingWithThatFolder, folderPathOld, folderPathNew, newLi.progress, false));
      newLi.Task = newTask;
      newLi.Text = Misc.stringOfTask(newTask);
      // The progress bar starts out indeterminate.
      newLi.progress.IsIndeterminate = true;
      // The entry is added to Misc.gWndTasks before the task is queued; the returned index is not
      // used.
      int addedIndex = Misc.gWndTasks.lb.Items.Add(newLi);
      // Queueing happens inside Tabbles_decl.critSec.
      FSharpAsync<Unit> computation = Tabbles_decl.critSec<Unit>(new EnqueueCategorizationTask(newTask));
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = new FilesInDbDisplayCapture(filesInDbStartingWithThatFolder);
      return AsyncPrimitives.MakeAsync<Unit>(new BindUnitToUnitH(computation, binder));
    }
  }
  /// <summary>
  /// Unit-to-unit bind: runs computation, then binder.
  /// </summary>
  [Serializable]
  internal sealed class BindUnitToUnitI :
    FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    [DebuggerNonUserCode]
    internal BindUnitToUnitI(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
  }
  [Serializable]
  internal sealed partial class MoveFolderAfterQueryCapture :
    FSharpFunc<FSharpList<getFilesToMoveResult>, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Paths and user data for the step after the file query; this step receives the list of files
    /// to move.
    /// </summary>
    public string folderPathOld;
    public string folderPathNew;
    public userData ud;
    [DebuggerNonUserCode]
    internal MoveFolderAfterQueryCapture(string folderPathOld, string folderPathNew, userData ud)
    {
      this.folderPathOld = folderPathOld;
      this.folderPathNew = folderPathNew;
      this.ud = ud;
    }
  }
  /// <summary>
  /// Binds the query result to MoveFolderAfterQueryCapture.
  /// </summary>
  [Serializable]
  internal sealed class BindFilesToMoveToUnitB :
    FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<FSharpList<getFilesToMoveResult>> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<FSharpList<getFilesToMoveResult>, FSharpAsync<Unit>> binder;
    [DebuggerNonUserCode]
    internal BindFilesToMoveToUnitB(FSharpAsync<FSharpList<getFilesToMoveResult>> computation, FSharpFunc<FSharpList<getFilesToMoveResult>, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, FSharpList<getFilesToMoveResult>>(ctxt, computation, binder);
  }
  /// <summary>
  /// Deferred body of startTaskMoveFolderAndChildrenInDb.
  /// </summary>
  [Serializable]
  internal sealed class StartMoveFolderComputation :
    FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public string folderPathOld;
    public string folderPathNew;
    [DebuggerNonUserCode]
    internal StartMoveFolderComputation(string folderPathOld, string folderPathNew)
    {
      this.folderPathOld = folderPathOld;
      this.folderPathNew = folderPathNew;
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // User data is read when the async runs, not when it is built.
      userData ud = Misc.getUid();
      // sqlServerInterop.ccr_toDel supplies the database context to the query function.
      FSharpAsync<FSharpList<getFilesToMoveResult>> computation = sqlServerInterop.ccr_toDel<FSharpList<getFilesToMoveResult>>(new GetFilesToMoveByFolderCapture(folderPathOld, ud));
      // The same ud that drove the query goes on to the move step.
      FSharpFunc<FSharpList<getFilesToMoveResult>, FSharpAsync<Unit>> binder = new MoveFolderAfterQueryCapture(folderPathOld, folderPathNew, ud);
      return AsyncPrimitives.MakeAsync<Unit>(new BindFilesToMoveToUnitB(computation, binder));
    }
  }
}
