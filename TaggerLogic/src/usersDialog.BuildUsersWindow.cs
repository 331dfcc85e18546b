/*
 * Builds the users dialog as an F# function value: each call creates a fresh users window,
 * attaches its event handlers and returns an async workflow that fills the user list and then
 * shows the window. The constructor captures the quick-open helper functions, the owner window and
 * a close callback. Invoke passes these captures on to small handler objects, one per
 * subscription, and each handler object also receives the new window. The returned async is only
 * built here, not started, so every handler is attached before any of its work runs.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using TaggerLibCSharp;
using static Tabbles_decl;

public static partial class usersDialog{

internal sealed partial class UserDialogState<a,b,c,d,e,f,g,h,i,j> : FSharpFunc<Unit,FSharpAsync<Unit>> where j : IEnumerable<phTabble>
{
  /// <summary>
  /// Stores each captured value in a field for Invoke. uiChooseTabblesGeneralPurpose is curried and
  /// takes, in order: a, b, a window type, c, d, the users window, e to i, and a userData value. It
  /// yields an async optional result of type j, which the constraint requires to be an enumerable
  /// of phTabble.
  /// </summary>
  [System.Diagnostics.DebuggerNonUserCode]
  internal UserDialogState(a quickFillTreeBg, b riempi_lista_tabble_recenti_per_dialog_bg, FSharpFunc<a,FSharpFunc<b,FSharpFunc<Misc.uiChooseTabblesGeneralPurposeWindowType,FSharpFunc<c,FSharpFunc<d,FSharpFunc<wndUsers,FSharpFunc<e,FSharpFunc<f,FSharpFunc<g,FSharpFunc<h,FSharpFunc<i,FSharpFunc<userData,FSharpAsync<FSharpOption<j>>>>>>>>>>>>>> uiChooseTabblesGeneralPurpose, c computeOrderedTabblesForQuickFlat, d size_quick_open, e initComboArrangeQuick, f onTextChangedInQuickDialog_RebuildList, g onTextBoxKeyDownQuick, h openTabbleContextMenu2, i ui_create_tabble_on_the_fly, Window owner, FSharpFunc<Unit,Unit> callback)
  {
    // Generic parameters a to j are not constrained apart from j, so these values are passed
    // through unchanged to the handler classes that need them.
    this.quickFillTreeBg = quickFillTreeBg;
    this.riempi_lista_tabble_recenti_per_dialog_bg = riempi_lista_tabble_recenti_per_dialog_bg;
    this.uiChooseTabblesGeneralPurpose = uiChooseTabblesGeneralPurpose;
    this.computeOrderedTabblesForQuickFlat = computeOrderedTabblesForQuickFlat;
    this.size_quick_open = size_quick_open;
    this.initComboArrangeQuick = initComboArrangeQuick;
    this.onTextChangedInQuickDialog_RebuildList = onTextChangedInQuickDialog_RebuildList;
    this.onTextBoxKeyDownQuick = onTextBoxKeyDownQuick;
    this.openTabbleContextMenu2 = openTabbleContextMenu2;
    this.ui_create_tabble_on_the_fly = ui_create_tabble_on_the_fly;
    this.owner = owner;
    this.callback = callback;
  }


  /// <summary>
  /// The unit argument is ignored, so every call opens a separate dialog with its own window and
  /// its own set of handler instances.
  /// </summary>
  public override FSharpAsync<Unit> Invoke(Unit unitVar)
  {
    // A new window per invocation means handler objects below never share a window between
    // dialogs.
    wndUsers wndUsers = new wndUsers();
    // The owner is applied before any handler is attached and before the window is shown.
    Misc.setOwnerSafe(wndUsers, this.owner);
    // CreateEvent joins the attacher and detacher for txtSearch with a factory that turns the
    // handler into the delegate type. AddHandler on the result performs the subscription.
    IDelegateEvent<KeyEventHandler> source = RuntimeHelpers.CreateEvent<KeyEventHandler, KeyEventArgs>(new usersDialog.PreviewKeyDownAttacher(wndUsers.txtSearch), new usersDialog.PreviewKeyDownDetacher(wndUsers.txtSearch), usersDialog.KeyEventHandlerFactory.Instance);
    // This handler receives the seven quick-open helpers c to i and the window. The same set is
    // passed to most of the stateful handlers below.
    KeyEventHandler delegateValue1 = new KeyEventHandler(new usersDialog.KeyDownFilterHandler<c, d, e, f, g, h, i>(this.computeOrderedTabblesForQuickFlat, this.size_quick_open, this.initComboArrangeQuick, this.onTextChangedInQuickDialog_RebuildList, this.onTextBoxKeyDownQuick, this.openTabbleContextMenu2, this.ui_create_tabble_on_the_fly, wndUsers).Invoke);
    source.AddHandler(delegateValue1);
    // txtSearch gets a second subscription, so both the key handler above and this text handler
    // act on the same search box.
    IDelegateEvent<TextChangedEventHandler> textChangedHandlerText = RuntimeHelpers.CreateEvent<TextChangedEventHandler, TextChangedEventArgs>(new usersDialog.TextChangedAttacher(wndUsers.txtSearch), new usersDialog.TextChangedDetacher(wndUsers.txtSearch), usersDialog.TextChangedHandlerFactory.Instance);
    TextChangedEventHandler delegateValue2 = new TextChangedEventHandler(new usersDialog.QuickTextChangedHandler<c, d, e, f, g, h, i>(this.computeOrderedTabblesForQuickFlat, this.size_quick_open, this.initComboArrangeQuick, this.onTextChangedInQuickDialog_RebuildList, this.onTextBoxKeyDownQuick, this.openTabbleContextMenu2, this.ui_create_tabble_on_the_fly, wndUsers).Invoke);
    textChangedHandlerText.AddHandler(delegateValue2);
    // CreatePrivateTagClickHandler is the only handler here that receives all ten captured values,
    // including a, b and the chooser function with result type j.
    IDelegateEvent<RoutedEventHandler> source1 = RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new usersDialog.ButtonClickAdder2(wndUsers.btnCreatePrivateTagStructure), new usersDialog.ButtonClickRemover2(wndUsers.btnCreatePrivateTagStructure), usersDialog.CreatePrivateTagButtonClickFactory.Instance);
    RoutedEventHandler delegateValue3 = new RoutedEventHandler(new usersDialog.CreatePrivateTagClickHandler<a, b, c, d, e, f, g, h, i, j>(this.quickFillTreeBg, this.riempi_lista_tabble_recenti_per_dialog_bg, this.uiChooseTabblesGeneralPurpose, this.computeOrderedTabblesForQuickFlat, this.size_quick_open, this.initComboArrangeQuick, this.onTextChangedInQuickDialog_RebuildList, this.onTextBoxKeyDownQuick, this.openTabbleContextMenu2, this.ui_create_tabble_on_the_fly, wndUsers).Invoke);
    source1.AddHandler(delegateValue3);
    IDelegateEvent<RoutedEventHandler> source2 = RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new usersDialog.AttachClickHandler(wndUsers.btnCreateUser), new usersDialog.CreateUserClickRemover(wndUsers.btnCreateUser), usersDialog.CreateUserClickFactory.Instance);
    RoutedEventHandler delegateValue4 = new RoutedEventHandler(new usersDialog.CreateUserClickHandler2<c, d, e, f, g, h, i>(this.computeOrderedTabblesForQuickFlat, this.size_quick_open, this.initComboArrangeQuick, this.onTextChangedInQuickDialog_RebuildList, this.onTextBoxKeyDownQuick, this.openTabbleContextMenu2, this.ui_create_tabble_on_the_fly, wndUsers).Invoke);
    source2.AddHandler(delegateValue4);
    // The select-all and deselect-all handlers receive only the window, so they act on its
    // controls and not on the quick-open helpers.
    IDelegateEvent<RoutedEventHandler> source3 = RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new usersDialog.AddClickHandler(wndUsers.btnSelectAllUsers), new usersDialog.RemoveClickHandler(wndUsers.btnSelectAllUsers), usersDialog.RoutedHandlerFactory2.Instance);
    RoutedEventHandler delegateValue5 = new RoutedEventHandler(new usersDialog.SelectAllUsersClickHandler(wndUsers).Invoke);
    source3.AddHandler(delegateValue5);
    IDelegateEvent<RoutedEventHandler> source4 = RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new usersDialog.AttachClickListener(wndUsers.btnDeselectAllUsers), new usersDialog.DeselectAllUsersClickRemover(wndUsers.btnDeselectAllUsers), usersDialog.DeselectAllUsersClickFactory.Instance);
    RoutedEventHandler delegateValue6 = new RoutedEventHandler(new usersDialog.ClearSelectedUsers(wndUsers).Invoke);
    source4.AddHandler(delegateValue6);
    IDelegateEvent<TextChangedEventHandler> textChangedActivationKey = RuntimeHelpers.CreateEvent<TextChangedEventHandler, TextChangedEventArgs>(new usersDialog.ActivationKeyTextChangedAdder(wndUsers.txtActivationKey), new usersDialog.ActivationKeyTextChangedRemover(wndUsers.txtActivationKey), usersDialog.ActivationKeyTextChangedFactory.Instance);
    // Unlike the other subscriptions, the activation key box gets a static handler from
    // usersDialog rather than a new instance bound to this window, so every dialog uses that same
    // delegate.
    textChangedActivationKey.AddHandler(usersDialog.handlerTextChangedLicenza);
    // lbUsers is an Xceed toolkit control, so its selection change uses the toolkit's own handler
    // and argument types rather than a WPF routed event.
    IDelegateEvent<Xceed.Wpf.Toolkit.Primitives.ItemSelectionChangedEventHandler> source5 = RuntimeHelpers.CreateEvent<Xceed.Wpf.Toolkit.Primitives.ItemSelectionChangedEventHandler, Xceed.Wpf.Toolkit.Primitives.ItemSelectionChangedEventArgs>(new usersDialog.ItemSelectionAdder(wndUsers.lbUsers), new usersDialog.ItemSelectionRemover(wndUsers.lbUsers), usersDialog.ItemSelectionHandlerFactory.Instance);
    Xceed.Wpf.Toolkit.Primitives.ItemSelectionChangedEventHandler delegateValue7 = new Xceed.Wpf.Toolkit.Primitives.ItemSelectionChangedEventHandler(new usersDialog.SelectionChangedHandler(wndUsers).Invoke);
    source5.AddHandler(delegateValue7);
    // The Active Directory import button gets the quick-open helpers and the window, like the
    // create-user handler above.
    IDelegateEvent<RoutedEventHandler> source6 = RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new usersDialog.ButtonClickAdder3(wndUsers.btnImportUsersFromActiveDir), new usersDialog.ButtonClickRemover3(wndUsers.btnImportUsersFromActiveDir), usersDialog.ImportFromActiveDirClickFactory.Instance);
    RoutedEventHandler delegateValue8 = new RoutedEventHandler(new usersDialog.ActiveDirectoryImportStarter<c, d, e, f, g, h, i>(this.computeOrderedTabblesForQuickFlat, this.size_quick_open, this.initComboArrangeQuick, this.onTextChangedInQuickDialog_RebuildList, this.onTextBoxKeyDownQuick, this.openTabbleContextMenu2, this.ui_create_tabble_on_the_fly, wndUsers).Invoke);
    source6.AddHandler(delegateValue8);
    // Listing users and keys and setting keys in batch both take only the window as their state.
    IDelegateEvent<RoutedEventHandler> source7 = RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new usersDialog.ImportButtonClickAdder(wndUsers.btnlistUsersAndActivationKeys), new usersDialog.ImportButtonClickRemover(wndUsers.btnlistUsersAndActivationKeys), usersDialog.ImportHandlerFactory.Instance);
    RoutedEventHandler delegateValue9 = new RoutedEventHandler(new usersDialog.ListUsersAndKeysClickHandler(wndUsers).Invoke);
    source7.AddHandler(delegateValue9);
    IDelegateEvent<RoutedEventHandler> source8 = RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new usersDialog.ButtonClickSubscribe(wndUsers.btnSetActivationKeysBatch), new usersDialog.ButtonClickUnsubscribe(wndUsers.btnSetActivationKeysBatch), usersDialog.CallbackHandlerFactory.Instance);
    RoutedEventHandler delegateValue10 = new RoutedEventHandler(new usersDialog.SetKeysBatchClickHandler(wndUsers).Invoke);
    source8.AddHandler(delegateValue10);
    // The delete and apply buttons use the same seven helpers plus the window as the search and
    // create-user handlers.
    IDelegateEvent<RoutedEventHandler> source9 = RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new usersDialog.DeleteUserClickAdder(wndUsers.btnDeleteUser), new usersDialog.DeleteUserClickRemover(wndUsers.btnDeleteUser), usersDialog.DeleteUserClickFactory.Instance);
    RoutedEventHandler delegateValue11 = new RoutedEventHandler(new usersDialog.DeleteUserClickHandler<c, d, e, f, g, h, i>(this.computeOrderedTabblesForQuickFlat, this.size_quick_open, this.initComboArrangeQuick, this.onTextChangedInQuickDialog_RebuildList, this.onTextBoxKeyDownQuick, this.openTabbleContextMenu2, this.ui_create_tabble_on_the_fly, wndUsers).Invoke);
    source9.AddHandler(delegateValue11);
    IDelegateEvent<RoutedEventHandler> source10 = RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new usersDialog.ApplyClickAdder(wndUsers.btnApply), new usersDialog.ApplyClickRemover(wndUsers.btnApply), usersDialog.ApplyClickFactory.Instance);
    RoutedEventHandler delegateValue12 = new RoutedEventHandler(new usersDialog.ApplyClickHandler<c, d, e, f, g, h, i>(this.computeOrderedTabblesForQuickFlat, this.size_quick_open, this.initComboArrangeQuick, this.onTextChangedInQuickDialog_RebuildList, this.onTextBoxKeyDownQuick, this.openTabbleContextMenu2, this.ui_create_tabble_on_the_fly, wndUsers).Invoke);
    source10.AddHandler(delegateValue12);
    // The window-level subscription uses CancelEventHandler. Through UnitCallbackEventAdapter,
    // that event runs the callback given to the constructor.
    IDelegateEvent<CancelEventHandler> source11 = RuntimeHelpers.CreateEvent<CancelEventHandler, CancelEventArgs>(new usersDialog.CloseEventSubscriber(wndUsers), new usersDialog.CloseEventUnsubscriber(wndUsers), usersDialog.CancelEventHandlerFactory.Instance);
    CancelEventHandler delegateValue13 = new CancelEventHandler(new usersDialog.UnitCallbackEventAdapter(this.callback).Invoke);
    source11.AddHandler(delegateValue13);
    // fillUserListWithFilter only builds an async value here. Because F# asyncs are cold, nothing
    // is filled until the workflow returned below is started.
    FSharpAsync<Unit> async1 = usersDialog.fillUserListWithFilter<c,d,e,f,g,h,i>(this.computeOrderedTabblesForQuickFlat, this.size_quick_open, this.initComboArrangeQuick, this.onTextChangedInQuickDialog_RebuildList, this.onTextBoxKeyDownQuick, this.openTabbleContextMenu2, this.ui_create_tabble_on_the_fly, wndUsers);
    // ShowWindowAsync is held as a continuation, so showing the window is deferred until
    // AsyncRunner calls it.
    FSharpFunc<Unit,FSharpAsync<Unit>> continuation = new usersDialog.ShowWindowAsync(wndUsers);
    // AsyncRunner joins the fill workflow and the show continuation into the async returned to the
    // caller. All handlers were attached synchronously above, before this workflow can start.
    return AsyncPrimitives.MakeAsync<Unit>(new usersDialog.AsyncRunner(async1, continuation));
  }
}
}
