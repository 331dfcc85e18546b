/*
 * Backs a users dialog in three groups. Static properties forward to shared state in
 * Caching.UserDialogState, so every caller reads and writes the same cancellation source, set and
 * mutable refs. A group of helpers gives resultActivateUsers cases an ordering, a hash and an
 * equality that agree with one another, each keyed on a case's username and/or serial compared
 * ordinally. The remaining methods wrap workflow objects in F# async values through
 * DefaultAsyncBuilder.Delay, so nothing runs until a caller starts the returned async. A few small
 * readers turn a text box and a check box into option values that those workflows take.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Misc;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.DirectoryServices.AccountManagement;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using TaggerLibCSharp;

[CompilationMapping(SourceConstructFlags.Module)]
public static partial class usersDialog
{
    /// <summary>
    /// Reads and replaces the optional CancellationTokenSource held in the shared dialog state; a
    /// null value here is F# None.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    public static FSharpOption<CancellationTokenSource> gThreadRebuildingUserList
    {
        get
        {
            return Caching.UserDialogState.PendingCancellation;
        }
        // Assignment replaces the stored option and does not cancel or dispose the source it held
        // before.
        set
        {
            Caching.UserDialogState.PendingCancellation = value;
        }
    }

    /// <summary>
    /// Returns the shared HashSet itself, so adding or removing items through this property changes
    /// the dialog state directly.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    public static HashSet<ucGroupUser> groupsAltered
    {
        get
        {
            return Caching.UserDialogState.SelectedUsers;
        }
    }

    /// <summary>
    /// The property has no setter, but callers can still change the value by assigning the ref's
    /// contents, and every reader then sees it.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    public static FSharpRef<FSharpOption<string>> usernameEmailOriginal
    {
        get
        {
            return Caching.UserDialogState.SelectedGroupName;
        }
    }

    /// <summary>
    /// A shared mutable flag; setting its contents through the ref is seen by every other caller of
    /// this property.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    public static FSharpRef<bool> licenseWasChangedAndNotAppliedAndDidntNotify
    {
        get
        {
            return Caching.UserDialogState.IsBusy;
        }
    }

    /// <summary>
    /// Shared ref to an optional string, read and written through its contents like the other refs
    /// above.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    public static FSharpRef<FSharpOption<string>> nameOfLastSelectedUser
    {
        get
        {
            return Caching.UserDialogState.FilterText;
        }
    }

    /// <summary>
    /// Returns the same stored delegate instance each time, so a caller can detach it with -= after
    /// attaching it with +=.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    public static TextChangedEventHandler handlerTextChangedLicenza
    {
        get
        {
            return Caching.UserDialogState.TextChangedHandler;
        }
    }

    /// <summary>
    /// Orders two results that must already share a tag: the obj casts throw InvalidCastException
    /// when the cases differ, which is why CompareActivateResultsByTag checks tags first.
    /// </summary>
    internal static int CompareActivateResultsForSort(resultActivateUsers @this, resultActivateUsers obj, Unit unitVar)
    {
        switch (@this.Tag)
        {
            case 0:
                {
                    resultActivateUsers.RauFailUserNotInYourOrg thisCase = (resultActivateUsers.RauFailUserNotInYourOrg)@this;
                    resultActivateUsers.RauFailUserNotInYourOrg otherCase = (resultActivateUsers.RauFailUserNotInYourOrg)obj;
                    return string.CompareOrdinal(thisCase._username, otherCase._username);
                }
            // RauOk sorts by username and then by serial; the serial comparison decides only when
            // the usernames are ordinally equal.
            case 1:
                {
                    resultActivateUsers.RauOk thisCase = (resultActivateUsers.RauOk)@this;
                    resultActivateUsers.RauOk otherCase = (resultActivateUsers.RauOk)obj;
                    int num = string.CompareOrdinal(thisCase._username, otherCase._username);
                    if (num < 0)
                    {
                        return num;
                    }
                    if (num > 0)
                    {
                        return num;
                    }
                    return string.CompareOrdinal(thisCase._serial, otherCase._serial);
                }
            case 2:
                {
                    resultActivateUsers.RauFailAuthFailureUserSubord thisCase = (resultActivateUsers.RauFailAuthFailureUserSubord)@this;
                    resultActivateUsers.RauFailAuthFailureUserSubord otherCase = (resultActivateUsers.RauFailAuthFailureUserSubord)obj;
                    return string.CompareOrdinal(thisCase._username, otherCase._username);
                }
            case 3:
                {
                    resultActivateUsers.RauFailLicenseUsedByAnotherUser thisCase = (resultActivateUsers.RauFailLicenseUsedByAnotherUser)@this;
                    resultActivateUsers.RauFailLicenseUsedByAnotherUser otherCase = (resultActivateUsers.RauFailLicenseUsedByAnotherUser)obj;
                    return string.CompareOrdinal(thisCase._serial, otherCase._serial);
                }
            case 4:
                {
                    resultActivateUsers.RauFailLicenseInvalid thisCase = (resultActivateUsers.RauFailLicenseInvalid)@this;
                    resultActivateUsers.RauFailLicenseInvalid otherCase = (resultActivateUsers.RauFailLicenseInvalid)obj;
                    return string.CompareOrdinal(thisCase._serial, otherCase._serial);
                }
            // Tags outside 0..4 carry no compared fields, so any two of them rank as equal.
            default:
                return 0;
        }
    }

    /// <summary>
    /// Sorts by case first: for tags 1 and 3 this returns 1 - 3 = -2, and only equal tags fall
    /// through to the field comparison.
    /// </summary>
    internal static int CompareActivateResultsByTag(resultActivateUsers @this, resultActivateUsers objTemp, Unit unitVar)
    {
        int num = @this._tag;
        int num2 = objTemp._tag;
        return (num == num2) ? CompareActivateResultsForSort(@this, objTemp, null) : (num - num2);
    }

    /// <summary>
    /// Folds a string's hash into a running seed; a null string adds 0, and unchecked lets the
    /// shifts and additions wrap instead of throwing.
    /// </summary>
    private static int CombineHash(int seed, string value)
    {
        unchecked
        {
            int valueHash = (value == null) ? 0 : value.GetHashCode();
            // With seed 1 and value hash h, (1<<6)+(1>>2) is 64+0, so the result is -1640531527 +
            // h + 64, wrapped to 32 bits.
            return -1640531527 + (valueHash + ((seed << 6) + (seed >> 2)));
        }
    }

    /// <summary>
    /// Each case starts from its own seed (1 to 5), so RauFailUserNotInYourOrg and
    /// RauFailAuthFailureUserSubord with the same username usually hash differently.
    /// </summary>
    internal static int ComputeActivateResultHash(resultActivateUsers @this, Unit unitVar)
    {
        switch (@this.Tag)
        {
            case 0:
                return CombineHash(1, ((resultActivateUsers.RauFailUserNotInYourOrg)@this)._username);
            // RauOk folds the serial first and the username second, so swapping the two strings
            // yields a different hash.
            case 1:
                {
                    resultActivateUsers.RauOk okCase = (resultActivateUsers.RauOk)@this;
                    int num = CombineHash(2, okCase._serial);
                    return CombineHash(num, okCase._username);
                }
            case 2:
                return CombineHash(3, ((resultActivateUsers.RauFailAuthFailureUserSubord)@this)._username);
            case 3:
                return CombineHash(4, ((resultActivateUsers.RauFailLicenseUsedByAnotherUser)@this)._serial);
            case 4:
                return CombineHash(5, ((resultActivateUsers.RauFailLicenseInvalid)@this)._serial);
            // Cases with no fields hash to their tag, which is consistent with
            // ActivateResultsEqual treating them as equal.
            default:
                return @this._tag;
        }
    }

    /// <summary>
    /// Agrees with ComputeActivateResultHash: results that compare equal here share a tag and the
    /// same strings, so they produce the same hash.
    /// </summary>
    internal static bool ActivateResultsEqual(resultActivateUsers @this, object obj, Unit unitVar)
    {
        resultActivateUsers other = obj as resultActivateUsers;
        // Anything that is not a resultActivateUsers, null included, is unequal.
        if (other == null)
        {
            return false;
        }
        // The tag check has to come before the switch, because the casts on other below would
        // throw for a different case.
        if (@this._tag != other._tag)
        {
            return false;
        }
        switch (@this.Tag)
        {
            case 0:
                return string.Equals(((resultActivateUsers.RauFailUserNotInYourOrg)@this)._username, ((resultActivateUsers.RauFailUserNotInYourOrg)other)._username);
            case 1:
                {
                    resultActivateUsers.RauOk thisCase = (resultActivateUsers.RauOk)@this;
                    resultActivateUsers.RauOk otherCase = (resultActivateUsers.RauOk)other;
                    if (string.Equals(thisCase._username, otherCase._username))
                    {
                        return string.Equals(thisCase._serial, otherCase._serial);
                    }
                    return false;
                }
            case 2:
                return string.Equals(((resultActivateUsers.RauFailAuthFailureUserSubord)@this)._username, ((resultActivateUsers.RauFailAuthFailureUserSubord)other)._username);
            case 3:
                return string.Equals(((resultActivateUsers.RauFailLicenseUsedByAnotherUser)@this)._serial, ((resultActivateUsers.RauFailLicenseUsedByAnotherUser)other)._serial);
            case 4:
                return string.Equals(((resultActivateUsers.RauFailLicenseInvalid)@this)._serial, ((resultActivateUsers.RauFailLicenseInvalid)other)._serial);
            // Unknown tags have no fields to compare, so a matching tag is enough for equality.
            default:
                return true;
        }
    }

    /// <summary>
    /// Only wndUsers reaches the workflow object, and the filtered list is built only when the
    /// returned async is started.
    /// </summary>
    [CompilationArgumentCounts(new int[] { 1, 1, 1, 1, 1, 1, 1, 1 })]
    public static FSharpAsync<Unit> fillUserListWithFilter<a, b, c, d, e, f, g>(a computeOrderedTabblesForQuickFlat, b size_quick_open, c initComboArrangeQuick, d onTextChangedInQuickDialog_RebuildList, e onTextBoxKeyDownQuick, f openTabbleContextMenu2, g ui_create_tabble_on_the_fly, wndUsers wndUsers)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new UserListFilterWorkflow(wndUsers));
    }

    /// <summary>
    /// Delays an ImportUsersFlow built from the import window and the usaEmail flag; the async
    /// yields a list of importUserResult.
    /// </summary>
    internal static FSharpAsync<FSharpList<importUserResult>> ImportActiveDirUsersWorkflow(wndActiveDirImportUsers wImport, bool usaEmail, Unit unit0)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new ImportUsersFlow(wImport, usaEmail));
    }

    /// <summary>
    /// Passes every argument unchanged into an ImportFlowState and delays it, so the import runs
    /// only when the async is started.
    /// </summary>
    internal static FSharpAsync<Unit> ImportActiveDirUsersAsync<a, b, c, d, e, f, g>(wndUsers w2, a computeOrderedTabblesForQuickFlat, b size_quick_open, c initComboArrangeQuick, d onTextChangedInQuickDialog_RebuildList, e onTextBoxKeyDownQuick, f openTabbleContextMenu2, g ui_create_tabble_on_the_fly, wndActiveDirImportUsers wImport, bool usaEmail)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new ImportFlowState<a, b, c, d, e, f, g>(w2, computeOrderedTabblesForQuickFlat, size_quick_open, initComboArrangeQuick, onTextChangedInQuickDialog_RebuildList, onTextBoxKeyDownQuick, openTabbleContextMenu2, ui_create_tabble_on_the_fly, wImport, usaEmail));
    }

    /// <summary>
    /// COMException and PrincipalServerDownException each become an async that first awaits
    /// Tabbles_decl.disp() and then runs the matching handler with the window and the exception.
    /// </summary>
    internal static FSharpAsync<Unit> HandleUserListException(wndUsers w2, Exception error)
    {
        if (error is COMException)
        {
            COMException comException = (COMException)error;
            FSharpAsync<Unit> dispatchAsync = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<Unit>> continuation = new ActiveDirectoryComErrorHandler(w2, comException);
            return AsyncPrimitives.MakeAsync(new AsyncBindFirst(dispatchAsync, continuation));
        }
        if (error is PrincipalServerDownException)
        {
            PrincipalServerDownException serverDownException = (PrincipalServerDownException)error;
            FSharpAsync<Unit> dispatchAsync2 = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<Unit>> continuation2 = new ServerDownHandler(w2, serverDownException);
            return AsyncPrimitives.MakeAsync(new AsyncBindSecond(dispatchAsync2, continuation2));
        }
        // Any other exception is rethrown with its original stack trace kept by
        // ExceptionDispatchInfo.
        ExceptionDispatchInfo.Capture(error).Throw();
        // Reached never, since Throw always throws; it only satisfies the return type.
        return null;
    }

    /// <summary>
    /// Captures the domain, credentials, window and generic arguments in a
    /// ContinueActiveDirImportWorkflow and delays it.
    /// </summary>
    [CompilationArgumentCounts(new int[] { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 })]
    public static FSharpAsync<Unit> continueImportActiveDir<a, b, c, d, e, f, g>(string domainName, string username, string pwd, wndUsers w2, a computeOrderedTabblesForQuickFlat, b size_quick_open, c initComboArrangeQuick, d onTextChangedInQuickDialog_RebuildList, e onTextBoxKeyDownQuick, f openTabbleContextMenu2, g ui_create_tabble_on_the_fly)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new ContinueActiveDirImportWorkflow<a, b, c, d, e, f, g>(domainName, username, pwd, w2, computeOrderedTabblesForQuickFlat, size_quick_open, initComboArrangeQuick, onTextChangedInQuickDialog_RebuildList, onTextBoxKeyDownQuick, openTabbleContextMenu2, ui_create_tabble_on_the_fly));
    }

    /// <summary>
    /// Returns a three-state answer from two list checks: true when the first check holds, else
    /// false when the second holds, else null; an empty uifsUsers list passes ForAll, so it yields
    /// true.
    /// </summary>
    internal static bool? CheckAllSupervisedUsers(sqlServerInterop.usersInfoForSupervisor dat, FSharpFunc<sqlServerInterop.userInfoForSupervisor, bool> field)
    {
        bool flag = ListModule.ForAll(new AllUsersPredicateWorkflow(field), dat.uifsUsers);
        bool flag2 = ListModule.ForAll(new AnyUsersPredicateWorkflow(field), dat.uifsUsers);
        if (flag)
        {
            return true;
        }
        if (flag2)
        {
            return false;
        }
        // Neither check held for every user, so the mixed case is reported as null.
        bool? nullable = default(bool?);
        return nullable;
    }

    /// <summary>
    /// Returns a closure that captures the comparer, the optional date and the object it is paired
    /// with.
    /// </summary>
    internal static FSharpFunc<Tuple<FSharpOption<DateTime>, object>, int> CreateDateOptionComparer(Comparer comparer, FSharpOption<DateTime> dx, object x)
    {
        return new ActivationDateComparer(comparer, dx, x);
    }

    /// <summary>
    /// Wraps the batch state (progress bar, counter, remaining usernames and serials, results
    /// gathered so far) in a delayed async that returns the list of results.
    /// </summary>
    internal static FSharpAsync<FSharpList<resultActivateUsers>> ActivateUsersBatchWorkflow(ProgressBar pb, int i, FSharpList<string> usersTodo, FSharpList<string> serialsTodo, FSharpList<resultActivateUsers> done_)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new ActivateUsersBatchWorkflowState(pb, i, usersTodo, serialsTodo, done_));
    }

    /// <summary>
    /// Returns a curried function: it takes a value of type k, then a ProgressBar, and yields the
    /// async that activates the batch.
    /// </summary>
    internal static FSharpFunc<k, FSharpFunc<ProgressBar, FSharpAsync<Unit>>> CreateActivateUsersBatch<k>(FSharpList<string> usernames, wndActivateUsersBatch w3, FSharpList<string> serials)
    {
        return new ActivateUsersBatchClosure<k>(usernames, w3, serials);
    }

    /// <summary>
    /// Delays a DeleteUsersWorkflowState holding a counter, the users still to delete and the
    /// result so far.
    /// </summary>
    internal static FSharpAsync<resultDeleteUsers> DeleteUsersWorkflow(int i, FSharpList<userDataSource> todo, resultDeleteUsers done_)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new DeleteUsersWorkflowState(i, todo, done_));
    }

    /// <summary>
    /// A new serial applies only to a single user: with two or more usernames it returns None
    /// without reading the box, and zero or one username reads the text.
    /// </summary>
    internal static FSharpOption<string> GetNewSerialFromTextBox(FSharpList<string> usernames, TextBox txt)
    {
        if (usernames.Length > 1)
        {
            return null;
        }
        string strTrim = txt.Text.Trim();
        // Whitespace-only input trims to "" and gives None; "  ABC " gives Some "ABC".
        if (string.Equals(strTrim, ""))
        {
            return null;
        }
        return FSharpOption<string>.Some(strTrim);
    }

    /// <summary>
    /// Maps a WPF check box to an option: checked or unchecked gives Some true or Some false, and
    /// the indeterminate state (null) gives None.
    /// </summary>
    internal static FSharpOption<bool> GetCheckBoxValue(CheckBox ch)
    {
        bool? isChecked = ch.IsChecked;
        if (isChecked.HasValue)
        {
            isChecked = ch.IsChecked;
            return FSharpOption<bool>.Some(isChecked.Value);
        }
        return null;
    }

    /// <summary>
    /// Bundles the UI arguments, the window, the usernames and the optional serial into an
    /// ApplyUserChangesWorkflowState and delays it until started.
    /// </summary>
    internal static FSharpAsync<Unit> ApplyUserChangesWorkflow<c, d, e, f, g, h, i>(c computeOrderedTabblesForQuickFlat, d size_quick_open, e initComboArrangeQuick, f onTextChangedInQuickDialog_RebuildList, g onTextBoxKeyDownQuick, h openTabbleContextMenu2, i ui_create_tabble_on_the_fly, wndUsers w2, FSharpList<string> usernames, FSharpOption<string> maybeNewSerial, Unit unit0)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new ApplyUserChangesWorkflowState<c, d, e, f, g, h, i>(computeOrderedTabblesForQuickFlat, size_quick_open, initComboArrangeQuick, onTextChangedInQuickDialog_RebuildList, onTextBoxKeyDownQuick, openTabbleContextMenu2, ui_create_tabble_on_the_fly, w2, usernames, maybeNewSerial));
    }
}
