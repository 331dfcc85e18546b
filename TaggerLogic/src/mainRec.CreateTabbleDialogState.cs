/*
 * Builds and shows the dialog for creating a tabble as an F# async, along with small async helpers
 * used around tabble creation. uiCreateNewTabbleWithDialog delays all window work until the async
 * is started. It wires Escape to close the window, restores the expanded-options state and passes
 * the dialog to CreateTabbleState, which fills and focuses the name box. The remaining helpers do
 * one side effect, if any, and then return an async that has already finished.
 */
using System.Windows;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using TaggerApi;
using static Tabbles_decl;
using TaggerLibCSharp;

public static partial class mainRec{

/// <summary>
/// Because the window is built inside Delay, nothing is created until the returned async runs; cont
/// is handed down the set-up chain to receive the result.
/// </summary>
public static FSharpAsync<Unit> uiCreateNewTabbleWithDialog(bool hideFileNamePattern, FSharpOption<string> prefillName, bool creating_tabble_in_quick_dialog, Window owner, userData uid, FSharpFunc<mainSplit1.resCreateTabble, FSharpAsync<Unit>> cont){
var builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
return builder.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>{
var d = new win_create_tabble();
Misc.setOwnerSafe(d,owner);
d.AddHandler(System.Windows.Input.Keyboard.KeyDownEvent, new System.Windows.Input.KeyEventHandler((o, e) => KeyDownInvoker(d, o, e)));
if (mainSplit1.gNewTabbleOptionsExpanded) {
d.exp.IsExpanded = true;}
// Binding Zero to this delayed step means the state set-up runs only after the key handler and
// expander state are in place.
var computation = builder.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(__ =>
	CreateTabbleState(hideFileNamePattern, prefillName, creating_tabble_in_quick_dialog, uid, cont, d)));
return builder.Bind(builder.Zero(), FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(__ => computation));}));}

/// <summary>
/// Puts the prefilled name, if any, into the name box, then runs the set-up chain of the dialog
/// that ends by showing it.
/// </summary>
internal static FSharpAsync<Unit> CreateTabbleState(bool hideFileNamePattern, FSharpOption<string> prefillName, bool creating_tabble_in_quick_dialog, userData uid, FSharpFunc<mainSplit1.resCreateTabble, FSharpAsync<Unit>> cont, win_create_tabble d){
// F# None is null here, so without a prefill the box stays empty but still gets focus.
if (prefillName != null) {
d.txt_normal_name.Text = prefillName.Value;
d.txt_normal_name.SelectAll();}
d.txt_normal_name.Focus();
return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new ToggleFileNamePatternVisibility(hideFileNamePattern, creating_tabble_in_quick_dialog, uid, cont, d));}

/// <summary>
/// Escape closes the dialog without creating anything.
/// </summary>
internal static void KeyDownInvoker(win_create_tabble d, object sender, System.Windows.Input.KeyEventArgs e){
if (e.Key == System.Windows.Input.Key.Escape) {
e.Handled = true;
d.Close();}}

/// <summary>
/// res is ignored; the async just completes with unit when run.
/// </summary>
internal static FSharpAsync<Unit> DelayUnitAsync<T>(T res){
var builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
return builder.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ => builder.Zero()));}

internal static FSharpAsync<Unit> UiCreateTabbleAsync(wnd_file_panel filePanel, userData uid){
var builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
Window owner = filePanel;
// null is None for the prefilled name, and the ignoring continuation discards the creation result.
var computation = uiCreateNewTabbleWithDialog(false, null, false, owner, uid, IgnoreResultAsyncFunc<mainSplit1.resCreateTabble>());
return builder.Bind(computation, FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ => builder.Return((Unit)null)));}

internal static FSharpAsync<Unit> ClearRulesCacheAsync(FSharpList<logicalRule> rules){
dbFunctionsWithTransactions.clearRulesCache.Invoke((Unit)null);
return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();}

internal static FSharpAsync<Unit> NotifyTagCreatedPlugin(phTag tag, IPlugin plugin){
// Plugins that do not implement IEventListener are skipped.
var listener = plugin as IEventListener;
if (listener != null)
	listener.onTagCreated(dbFunctionsWithTransactions.apiTagOfTag(tag));
return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();}

internal static FSharpAsync<dbFunctionsWithTransactions.createTabbleRes> MakeTabbleResultAsync(dbFunctionsWithTransactions.createTabbleRes res){
return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(res);}
}
