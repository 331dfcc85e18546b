/*
 * Starts a file-system watcher for one drive as a chain of F# async steps, and separately tears a
 * drive's state down again. DriveStartStep runs the async from Tabbles_decl.bg. Then DriveRootStep
 * takes the root path and its first letter and reads a string list under critSec.
 * StartWatcherForList skips drives already in that list, runs bg again and hands the list to
 * DriveWatchStep, which either marks the drive as having no watcher or starts
 * EnableNetworkDriveWatcher inside a try-with. DriveCleanup runs synchronously and clears the
 * drive's entries in gConnectedDrives and gFileSystemWatchers.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using static DriveLogger;

public static partial class fsWatcher {

internal sealed partial class WatchTryWithHandler : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
/// <summary>
/// Runs the stored computation under AsyncPrimitives.TryWith in the caller's context. The recovery
/// function gets the same drive letter and network flag that the start used.
/// </summary>
public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
return AsyncPrimitives.TryWith<Unit>(ctxt, this.computation, new RecoverWatcherEnableError(this.driveLetter, this.isNetworkDrive));}}

/// <summary>
/// Decides whether to start a watcher for one drive. It uses the list snapshot captured when it was
/// built and does not read the list again.
/// </summary>
internal sealed class DriveWatchStep : FSharpFunc<Unit, FSharpAsync<Unit>> {
public DriveInfo Drive;
public String path;
public String driveLetter;
public FSharpList<String> Watchers;
[DebuggerNonUserCode]
internal DriveWatchStep(DriveInfo dri, String path, String driveLetter, FSharpList<String> fsw){
this.Drive = dri;
this.path = path;
this.driveLetter = driveLetter;
this.Watchers = fsw;}
public override FSharpAsync<Unit> Invoke(Unit _arg3) {
 var isTheRealNetworkDrive = this.Drive.DriveType == DriveType.Network;
 // Network drives only need IsReady. Other drives must also be Fixed or Removable, so a ready
 // CD-ROM drive gives false and takes the no-watcher branch.
 var driReady = this.Drive.DriveType == DriveType.Network ? this.Drive.IsReady : this.Drive.IsReady   && (this.Drive.DriveType == DriveType.Fixed || this.Drive.DriveType == DriveType.Removable ) ;
 // A watcher is refused for paths starting with "A:" and when the list read under the critical
 // section already matches this drive letter by the DriveLetterEquals test.
 var pathDoesntStartWith_A_Colon = !this.path.StartsWith("A:") && !Microsoft.FSharp.Collections.SeqModule.Exists<String>(new DriveLetterEquals(this.driveLetter), this.Watchers);
// The empty then-branch falls through to the watcher start below, and every other case returns
// early from the else.
if(driReady && pathDoesntStartWith_A_Colon) {} 
 else {
myLog.logPrint(("this drive should not have file-system-watcher: " + this.path), null, false);
 // MarkNoWatcher runs under critSec with the letter and the network flag. CompletedAsync2 is bound
 // after it as the last step, so this branch yields only that bookkeeping.
 var cleanup_p = Tabbles_decl.critSec<Unit>(new MarkNoWatcher(this.driveLetter, isTheRealNetworkDrive));
FSharpFunc<Unit, FSharpAsync<Unit>> gen = CompletedAsync2.Instance;
return AsyncPrimitives.MakeAsync<Unit>(new BindUnitAsync(cleanup_p, gen));}
 // The watcher start is delayed, so nothing runs until the async is bound; any exception it raises
 // is then routed to the handler built from RecoverWatcherEnableError.
 var action_p = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new EnableNetworkDriveWatcher(this.path, this.driveLetter, isTheRealNetworkDrive));
// The returned async has not started yet; it runs when the caller binds or starts it.
return AsyncPrimitives.MakeAsync<Unit>(new WatchTryWithHandler(this.driveLetter, isTheRealNetworkDrive, action_p));}}

/// <summary>
/// Binds a unit computation to its continuation. StartWatcherForList uses it to run the bg result
/// before DriveWatchStep.
/// </summary>
internal sealed class BindUnitStep2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
public FSharpAsync<Unit> computation;
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
[DebuggerNonUserCode]
internal BindUnitStep2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder){
this.computation = computation;
this.binder = binder;}
public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);}}

/// <summary>
/// Receives the list that DriveRootStep read under critSec and decides whether a watcher start
/// should follow.
/// </summary>
internal sealed class StartWatcherForList : FSharpFunc<FSharpList<String>, FSharpAsync<Unit>> {
public DriveInfo Drive;
public String path;
public String driveLetter;
[DebuggerNonUserCode]
internal StartWatcherForList(DriveInfo dri, String path, String driveLetter){
this.Drive = dri;
this.path = path;
this.driveLetter = driveLetter;}
public override FSharpAsync<Unit> Invoke(FSharpList<String> fsw) {
// If the drive letter already appears in the list by the DriveLetterMatchIgnoreCase test, the computation does nothing,
// so a second start request for the same drive is a no-op.
if( Microsoft.FSharp.Collections.SeqModule.Exists<String>(new DriveLetterMatchIgnoreCase(this.driveLetter), fsw) ) { return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero(); }
 var new_arg = Tabbles_decl.bg();
// The same list snapshot is passed on, so DriveWatchStep can test it again with DriveLetterEquals.
FSharpFunc<Unit, FSharpAsync<Unit>> gen = new DriveWatchStep(this.Drive, this.path, this.driveLetter, fsw);
return AsyncPrimitives.MakeAsync<Unit>(new BindUnitStep2(new_arg, gen));}}

/// <summary>
/// Binds the list-returning critSec read to StartWatcherForList, which receives the list as its
/// argument.
/// </summary>
internal sealed class BindListStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
public FSharpAsync<FSharpList<String>> computation;
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
public FSharpFunc<FSharpList<String>, FSharpAsync<Unit>> binder;
[DebuggerNonUserCode]
internal BindListStep(FSharpAsync<FSharpList<String>> computation, FSharpFunc<FSharpList<String>, FSharpAsync<Unit>> binder){
this.computation = computation;
this.binder = binder;}
public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
return AsyncPrimitives.Bind<Unit, FSharpList<String>>(ctxt, this.computation, this.binder);}}

internal sealed class DriveRootStep : FSharpFunc<Unit, FSharpAsync<Unit>> {
public DriveInfo Drive;
[DebuggerNonUserCode]
internal DriveRootStep(DriveInfo dri){
this.Drive = dri;}
public override FSharpAsync<Unit> Invoke(Unit _arg1) {
Tabbles_decl.verificaCheLaGuiNonSiaBloccata();
 var path = this.Drive.RootDirectory.FullName;
 // The letter is the first character of the root path. For example, root "D:\" gives path "D:\"
 // and letter "D". The "A:" test later checks the full path.
 var driveLetter = path.Substring(0, 1);
 // PathListProvider runs inside critSec, and the resulting list is what both later letter tests
 // inspect.
 var computation = Tabbles_decl.critSec<FSharpList<String>>(PathListProvider.Instance);
FSharpFunc<FSharpList<String>, FSharpAsync<Unit>> gen = new fsWatcher.StartWatcherForList(this.Drive, path, driveLetter);
return AsyncPrimitives.MakeAsync<Unit>(new BindListStep(computation, gen));}}

/// <summary>
/// Binds the bg result from DriveStartStep to DriveRootStep.
/// </summary>
internal sealed class BindDriveStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
public FSharpAsync<Unit> computation;
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
[DebuggerNonUserCode]
internal BindDriveStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder){
this.computation = computation;
this.binder = binder;}
public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);}}

/// <summary>
/// Entry step of the start chain. Invoke only builds the async, and the drive is not read until
/// that async runs.
/// </summary>
internal sealed class DriveStartStep : FSharpFunc<Unit, FSharpAsync<Unit>> {
public DriveInfo Drive;
[DebuggerNonUserCode]
internal DriveStartStep(DriveInfo dri){
this.Drive = dri;}
public override FSharpAsync<Unit> Invoke(Unit unitVar) {
 var new_arg = Tabbles_decl.bg();
FSharpFunc<Unit, FSharpAsync<Unit>> gen = new DriveRootStep(this.Drive);
return AsyncPrimitives.MakeAsync<Unit>(new BindDriveStep(new_arg, gen));}}

/// <summary>
/// Removes one drive from both global tables and returns null as the F# unit value. Each table is
/// checked on its own, so a letter present in only one table is still removed from it.
/// </summary>
internal sealed class DriveCleanup : FSharpFunc<Unit, Unit> {
public String driveLetter;
[DebuggerNonUserCode]
internal DriveCleanup(String driveLetter){
this.driveLetter = driveLetter;}
public override Unit Invoke(Unit unitVar0) {
if( gConnectedDrives.ContainsKey(this.driveLetter) ) {
 var t2 = gConnectedDrives[this.driveLetter];
 var matchValue_1 = t2.cdiHandle;
// Handles are closed only when handle creation succeeded. For any other handle state the entry is
// removed without closing anything.
if(matchValue_1 is handleCreation.HandleCreationOk) {
 var ok = (handleCreation.HandleCreationOk)matchValue_1;
 var hs = ok.item;
foreach(var h in hs)
{fsWatcher.closeHandleAux(h, FSharpOption<String>.Some(this.driveLetter));}}
 // A false result from Remove is reported through fail2 with its code string.
 var removalStcess = gConnectedDrives.Remove(this.driveLetter);
if(removalStcess) {} 
else {/* failure */Tabbles_decl.fail2<Unit>("fvg9ijeefrr");}}

 else { /* nothing */ }
if(gFileSystemWatchers.ContainsKey(this.driveLetter)) {
 var fsInfos = gFileSystemWatchers[this.driveLetter];
 var matchValue_2 = fsInfos.state;
 var _f1__1 = matchValue_2;
// A watcher whose creation failed last time has nothing to dispose. A WatcherOk watcher is
// disposed through Misc.disposeFswatcherInThread and logged, and any other state skips straight to
// removal.
if(_f1__1 is fswatcherState._FssShouldHaveFsWatcherButCreationFailedLastTime) {} 
else {
if(_f1__1 is fswatcherState.WatcherOk) {
 var okFsw = (fswatcherState.WatcherOk)matchValue_2;
 var fsWatcher = okFsw.item;
Misc.disposeFswatcherInThread(fsWatcher);
myLog.logPrint(("Closed fileSystemWatcher on drive " + this.driveLetter), null, false);}
 else { /* nothing */ }}
 // The entry is removed in every state, including the failed-creation one.
 var removalStcess_1 = gFileSystemWatchers.Remove(this.driveLetter);
if(removalStcess_1) {} 
else {/* failure */Tabbles_decl.fail2<Unit>("gfhgfvg9ijeefrr");}
return null;}
 else { return null; }}}
}
