/*
 * Builds the rows of a window that edits a group's users and records every change the user makes
 * to each row's admin and member checkboxes. ReloadUsersAsync receives the group's users as the
 * database lists them and first runs the async that Tabbles_decl.disp returns. After that,
 * ReloadUserList clears the window's list box and UserRowLoader adds one ucGroupUser row per user.
 * A row's checkboxes start from the shared stateOfUserInGui dictionary when it holds an entry for
 * that user, otherwise from the database flags. Four handler objects then write each later
 * checkbox change back into that dictionary, keyed by user id, as an adminState and memberState
 * pair.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Threading;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using TaggerLibCSharp;

using Microsoft.FSharp.Control;

public static partial class groupsDialog
{
    /// <summary>
    /// Event handler for a row's admin checkbox being cleared; it holds the shared state
    /// dictionary, the user the row shows and the row control, so it can read the row's other
    /// checkbox when it fires.
    /// </summary>
    [Serializable]
    internal sealed class AdminUncheckedStateHandler
    {
        /// <summary>
        /// The same dictionary instance is shared by every handler and loader built for one dialog,
        /// so a change recorded here is what UserRowLoader reads when the list is rebuilt.
        /// </summary>
        public Dictionary<int, Tuple<adminState, memberState>> stateOfUserInGui;
        public userIsInGroup userInGroup;
        public ucGroupUser groupUserControl;

        public AdminUncheckedStateHandler(Dictionary<int, Tuple<adminState, memberState>> stateOfUserInGui, userIsInGroup userInGroup, ucGroupUser groupUserControl)
        {
            this.stateOfUserInGui = stateOfUserInGui;
            this.userInGroup = userInGroup;
            this.groupUserControl = groupUserControl;
        }

        /// <summary>
        /// Admin is recorded as off and membership is copied from the member checkbox, so the
        /// dictionary always holds a full pair, not just the field that changed.
        /// </summary>
        internal void Invoke(object s, RoutedEventArgs ea)
        {
            adminState isAdmin = adminState.IsNotAdmin;
            memberState canWrite;
            // The member checkbox is read at the moment of the event, so the stored pair matches
            // what the row shows after this click, not what it showed when the row was built.
            if (Misc.nullableIsTrue(groupUserControl.chkMember.IsChecked)) canWrite = memberState.IsMember; else canWrite = memberState.IsNotMember;

            // The indexer adds the entry the first time and overwrites it afterwards, so the
            // dictionary holds one pair per user. For example, clearing admin for user 7 while
            // member is ticked stores (IsNotAdmin, IsMember) under key 7.
            stateOfUserInGui[userInGroup.idUser] = new Tuple<adminState, memberState>(isAdmin, canWrite);
        }
    }

    /// <summary>
    /// Event handler for a row's member checkbox being ticked; membership is fixed to on and admin
    /// follows the admin checkbox.
    /// </summary>
    [Serializable]
    internal sealed class MemberCheckedStateHandler
    {
        public Dictionary<int, Tuple<adminState, memberState>> stateOfUserInGui;
        public userIsInGroup userInGroup;
        public ucGroupUser groupUserControl;

        public MemberCheckedStateHandler(Dictionary<int, Tuple<adminState, memberState>> stateOfUserInGui, userIsInGroup userInGroup, ucGroupUser groupUserControl)
        {
            this.stateOfUserInGui = stateOfUserInGui;
            this.userInGroup = userInGroup;
            this.groupUserControl = groupUserControl;
        }

        /// <summary>
        /// Reads the admin checkbox so the recorded admin flag stays as the row shows it; only the
        /// membership half of the pair is forced by this event.
        /// </summary>
        internal void Invoke(object s, RoutedEventArgs ea)
        {
            adminState isAdmin;
            if (Misc.nullableIsTrue(groupUserControl.chkAdmin.IsChecked)) isAdmin = adminState.IsAdmin; else isAdmin = adminState.IsNotAdmin;
            memberState canWrite = memberState.IsMember;

            stateOfUserInGui[userInGroup.idUser] = new Tuple<adminState, memberState>(isAdmin, canWrite);
        }
    }

    /// <summary>
    /// Event handler for a row's member checkbox being cleared; membership is fixed to off and
    /// admin follows the admin checkbox.
    /// </summary>
    [Serializable]
    internal sealed class MemberUncheckedStateHandler
    {
        public Dictionary<int, Tuple<adminState, memberState>> stateOfUserInGui;
        public userIsInGroup userInGroup;
        public ucGroupUser groupUserControl;

        public MemberUncheckedStateHandler(Dictionary<int, Tuple<adminState, memberState>> stateOfUserInGui, userIsInGroup userInGroup, ucGroupUser groupUserControl)
        {
            this.stateOfUserInGui = stateOfUserInGui;
            this.userInGroup = userInGroup;
            this.groupUserControl = groupUserControl;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            adminState isAdmin;
            if (Misc.nullableIsTrue(groupUserControl.chkAdmin.IsChecked)) isAdmin = adminState.IsAdmin; else isAdmin = adminState.IsNotAdmin;
            memberState canWrite = memberState.IsNotMember;

            // For example, clearing member for user 7 while admin is ticked stores (IsAdmin,
            // IsNotMember) under key 7, replacing any earlier pair.
            stateOfUserInGui[userInGroup.idUser] = new Tuple<adminState, memberState>(isAdmin, canWrite);
        }
    }

    /// <summary>
    /// Loop body run once per user when the list is rebuilt; it builds the user's row, sets its
    /// checkboxes, wires the four state handlers and appends the row to the window's list box.
    /// </summary>
    [Serializable]
    internal sealed class UserRowLoader : FSharpFunc<userIsInGroup, FSharpAsync<Unit>>
    {
        public Dictionary<int, Tuple<adminState, memberState>> stateOfUserInGui;
        public wndEditGroupUsers wndEditUsers;
        public CancellationToken cancToken;

        internal UserRowLoader(Dictionary<int, Tuple<adminState, memberState>> stateOfUserInGui, wndEditGroupUsers wndEditUsers, CancellationToken cancToken)
        {
            this.stateOfUserInGui = stateOfUserInGui;
            this.wndEditUsers = wndEditUsers;
            this.cancToken = cancToken;
        }

        /// <summary>
        /// All work happens synchronously inside this call; the returned async does nothing
        /// further.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(userIsInGroup g)
        {
            // Throws OperationCanceledException before the row is built once cancellation is
            // requested; rows added for earlier users stay in the list box.
            cancToken.ThrowIfCancellationRequested();

            ucGroupUser uc = new ucGroupUser();
            uc.idUser = g.idUser;

            // An entry in the dictionary means the checkboxes were changed since the data was
            // loaded, so that recorded state wins over the database flags and survives a reload.
            if (stateOfUserInGui.ContainsKey(g.idUser))
            {
                var state = Misc.itemDic<int, Tuple<adminState, memberState>>(stateOfUserInGui, g.idUser);
                //state
                uc.chkAdmin.IsChecked = state.Item1.Equals(adminState.IsAdmin);
                uc.chkMember.IsChecked = state.Item2.Equals(memberState.IsMember);

            }
            else
            {
                //state in db
                if (g.isAdmin) uc.chkAdmin.IsChecked = true; else { }
                if (g.isVisible) uc.chkMember.IsChecked = true; else { }
            }

            uc.lblUserId.Text = g.username;

            //events
            uc.chkAdmin.Checked += new RoutedEventHandler(new AdminCheckedStateHandler(stateOfUserInGui, g, uc).Invoke);
            uc.chkAdmin.Unchecked += new RoutedEventHandler(new AdminUncheckedStateHandler(stateOfUserInGui, g, uc).Invoke);
            uc.chkMember.Checked += new RoutedEventHandler(new MemberCheckedStateHandler(stateOfUserInGui, g, uc).Invoke);
            uc.chkMember.Unchecked += new RoutedEventHandler(new MemberUncheckedStateHandler(stateOfUserInGui, g, uc).Invoke);

            var idx = wndEditUsers.lbUsers.Items.Add(uc);

            // Zero gives an async that completes at once with unit, as the For loop needs one per
            // element.
            return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Rebuilds the list box from a given list of users, capturing the list with the shared
    /// dictionary, window and cancellation token.
    /// </summary>
    [Serializable]
    internal sealed class ReloadUserList : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Dictionary<int, Tuple<adminState, memberState>> stateOfUserInGui;
        public wndEditGroupUsers wndEditUsers;
        public CancellationToken cancToken;
        public FSharpList<userIsInGroup> groupsInDb;

        internal ReloadUserList(Dictionary<int, Tuple<adminState, memberState>> stateOfUserInGui, wndEditGroupUsers wndEditUsers, CancellationToken cancToken, FSharpList<userIsInGroup> groupsInDb)
        {
            this.stateOfUserInGui = stateOfUserInGui;
            this.wndEditUsers = wndEditUsers;
            this.cancToken = cancToken;
            this.groupsInDb = groupsInDb;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitArg)
        {
            // Clearing first means a reload never leaves duplicate rows; edits are not lost
            // because they live in the dictionary, not in the old rows.
            wndEditUsers.lbUsers.Items.Clear();
            // For runs a UserRowLoader once for each user, in list order; an empty list leaves the
            // list box empty.
            return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder
                .For<userIsInGroup>(groupsInDb, new UserRowLoader(stateOfUserInGui, wndEditUsers, cancToken));
        }
    }

    /// <summary>
    /// Async step that runs one unit-valued computation and then continues with the async the
    /// binder returns.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Bind starts the computation in the given activation and, when it finishes, passes
            // its result to the binder and runs the async the binder returns.
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Entry point for a reload; given the group's users, it returns an async that first runs the
    /// async from Tabbles_decl.disp and then rebuilds the list.
    /// </summary>
    [Serializable]
    internal sealed class ReloadUsersAsync : FSharpFunc<FSharpList<userIsInGroup>, FSharpAsync<Unit>>
    {
        public Dictionary<int, Tuple<adminState, memberState>> stateOfUserInGui;
        public wndEditGroupUsers wndEditUsers;
        public CancellationToken cancToken;

        internal ReloadUsersAsync(Dictionary<int, Tuple<adminState, memberState>> stateOfUserInGui, wndEditGroupUsers wndEditUsers, CancellationToken cancToken)
        {
            this.stateOfUserInGui = stateOfUserInGui;
            this.wndEditUsers = wndEditUsers;
            this.cancToken = cancToken;
        }

        /// <summary>
        /// Nothing runs when this is called; the work is deferred until the returned async is
        /// started.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(FSharpList<userIsInGroup> groupsInDb)
        {
            var wtr = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<Unit>> reload = new ReloadUserList(stateOfUserInGui, wndEditUsers, cancToken, groupsInDb);
            // MakeAsync wraps the bind step as an async, so disp's async completes before the list
            // box is cleared and refilled.
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindStep(wtr, reload));
        }
    }

    /// <summary>
    /// Async step that runs a computation producing a list of users and hands that list to the
    /// binder; the binder's type is the same as ReloadUsersAsync's.
    /// </summary>
    [Serializable]
    internal sealed class BindGroupsStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<FSharpList<userIsInGroup>> computation;
        public FSharpFunc<FSharpList<userIsInGroup>, FSharpAsync<Unit>> binder;

        internal BindGroupsStep(FSharpAsync<FSharpList<userIsInGroup>> computation, FSharpFunc<FSharpList<userIsInGroup>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, FSharpList<userIsInGroup>>(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed partial class UserFilterContinuation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Fields carried by this continuation: the shared state dictionary, the window and token
        /// as in the other steps, plus the group id as an option, two user records and a filter
        /// string.
        /// </summary>
        public Tabbles_decl.userData uid;
        public Dictionary<int, Tuple<adminState, memberState>> stateOfUserInGui;
        public FSharpOption<int> groupId;
        public wndEditGroupUsers wndEditUsers;
        public Tabbles_decl.userData targetUser;
        public string filter;
        public CancellationToken cancToken;
    }

    /// <summary>
    /// Runs when the admin checkbox is checked: admin is always recorded as on and membership
    /// follows the member checkbox.
    /// </summary>
    [Serializable]
    internal sealed class AdminCheckedStateHandler
    {
        public Dictionary<int, Tuple<adminState, memberState>> stateOfUserInGui;
        public userIsInGroup userInGroup;
        public ucGroupUser groupUserControl;

        public AdminCheckedStateHandler(Dictionary<int, Tuple<adminState, memberState>> stateOfUserInGui, userIsInGroup userInGroup, ucGroupUser groupUserControl)
        {
            this.stateOfUserInGui = stateOfUserInGui;
            this.userInGroup = userInGroup;
            this.groupUserControl = groupUserControl;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            adminState isAdmin = adminState.IsAdmin;
            memberState canWrite;
            if (Misc.nullableIsTrue(groupUserControl.chkMember.IsChecked)) canWrite = memberState.IsMember; else canWrite = memberState.IsNotMember;

            stateOfUserInGui[userInGroup.idUser] = new Tuple<adminState, memberState>(isAdmin, canWrite);
        }
    }

    /// <summary>
    /// Whether a user administers a group: IsAdmin (tag 0) or IsNotAdmin (tag 1).
    /// </summary>
    [Serializable]
    public sealed class adminState : IEquatable<adminState>, System.Collections.IStructuralEquatable, IComparable<adminState>, IComparable, System.Collections.IStructuralComparable
    {
        /// <summary>
        /// Tag 0 is IsAdmin and tag 1 is IsNotAdmin; the private constructor means the two static
        /// instances are the only values.
        /// </summary>
        private readonly int _tag;

        private adminState(int tag)
        {
            _tag = tag;
        }

        public static adminState IsAdmin { get; } = new adminState(0);
        public static adminState IsNotAdmin { get; } = new adminState(1);
        public int Tag => _tag;
        public bool IsIsAdmin => _tag == 0;
        public bool IsIsNotAdmin => _tag == 1;

        public override string ToString() => IsIsAdmin ? "IsAdmin" : "IsNotAdmin";
        /// <summary>
        /// Equality compares tags, and null is never equal, so adminState.IsAdmin.Equals(null) is
        /// false.
        /// </summary>
        public bool Equals(adminState obj) => obj != null && obj._tag == _tag;
        public override bool Equals(object obj) => Equals(obj as adminState);
        public bool Equals(object obj, System.Collections.IEqualityComparer comp) => Equals(obj as adminState);
        public override int GetHashCode() => _tag;
        public int GetHashCode(System.Collections.IEqualityComparer comp) => _tag;
        /// <summary>
        /// Any instance sorts after null, and IsAdmin sorts before IsNotAdmin because
        /// 0.CompareTo(1) is -1.
        /// </summary>
        public int CompareTo(adminState obj) => obj == null ? 1 : _tag.CompareTo(obj._tag);
        /// <summary>
        /// A non-null argument of another type makes the cast throw InvalidCastException; a null
        /// argument gives 1.
        /// </summary>
        public int CompareTo(object obj) => CompareTo((adminState)obj);
        public int CompareTo(object obj, System.Collections.IComparer comp) => CompareTo((adminState)obj);
    }

    /// <summary>
    /// Whether a user belongs to a group: IsMember (tag 0) or IsNotMember (tag 1).
    /// </summary>
    [Serializable]
    public sealed class memberState : IEquatable<memberState>, System.Collections.IStructuralEquatable, IComparable<memberState>, IComparable, System.Collections.IStructuralComparable
    {
        /// <summary>
        /// Tag 0 is IsMember and tag 1 is IsNotMember; only the two static instances can exist.
        /// </summary>
        private readonly int _tag;

        private memberState(int tag)
        {
            _tag = tag;
        }

        public static memberState IsMember { get; } = new memberState(0);
        public static memberState IsNotMember { get; } = new memberState(1);
        public int Tag => _tag;
        public bool IsIsMember => _tag == 0;
        public bool IsIsNotMember => _tag == 1;

        public override string ToString() => IsIsMember ? "IsMember" : "IsNotMember";
        public bool Equals(memberState obj) => obj != null && obj._tag == _tag;
        public override bool Equals(object obj) => Equals(obj as memberState);
        public bool Equals(object obj, System.Collections.IEqualityComparer comp) => Equals(obj as memberState);
        public override int GetHashCode() => _tag;
        public int GetHashCode(System.Collections.IEqualityComparer comp) => _tag;
        /// <summary>
        /// Same ordering rule as adminState: null sorts first and IsMember sorts before
        /// IsNotMember.
        /// </summary>
        public int CompareTo(memberState obj) => obj == null ? 1 : _tag.CompareTo(obj._tag);
        public int CompareTo(object obj) => CompareTo((memberState)obj);
        public int CompareTo(object obj, System.Collections.IComparer comp) => CompareTo((memberState)obj);
    }

    /// <summary>
    /// One user as the database lists it for a group: whether the user administers the group and
    /// whether the user is a member of it.
    /// </summary>
    [Serializable]
    public sealed class userIsInGroup : IEquatable<userIsInGroup>, System.Collections.IStructuralEquatable, IComparable<userIsInGroup>, IComparable, System.Collections.IStructuralComparable
    {
        /// <summary>
        /// Set once in the constructor and read through the properties below, so a record does not
        /// change after it is built.
        /// </summary>
        internal int idUser_;
        internal string username_;
        internal bool isAdmin_;
        /// <summary>
        /// Drives the member checkbox when a row is built without a recorded state.
        /// </summary>
        internal bool isVisible_;

        public userIsInGroup(int idUser, string username, bool isAdmin, bool isVisible)
        {
            idUser_ = idUser;
            username_ = username;
            isAdmin_ = isAdmin;
            isVisible_ = isVisible;
        }

        public int idUser => idUser_;
        public string username => username_;
        public bool isAdmin => isAdmin_;
        public bool isVisible => isVisible_;

        /// <summary>
        /// Equality, hashing and ordering all go through StructuralUnion with the F# generic
        /// comparers or the comparer passed in.
        /// </summary>
        public bool Equals(userIsInGroup obj) => StructuralUnion.Equals(this, obj, LanguagePrimitives.GenericEqualityComparer);
        public override bool Equals(object obj) => StructuralUnion.Equals(this, obj as userIsInGroup, LanguagePrimitives.GenericEqualityComparer);
        public bool Equals(object obj, System.Collections.IEqualityComparer comp) => StructuralUnion.Equals(this, obj as userIsInGroup, comp);
        public override int GetHashCode() => StructuralUnion.GetHashCode(this, LanguagePrimitives.GenericEqualityComparer);
        public int GetHashCode(System.Collections.IEqualityComparer comp) => StructuralUnion.GetHashCode(this, comp);
        public int CompareTo(userIsInGroup obj) => StructuralUnion.CompareTo(this, obj, LanguagePrimitives.GenericComparer);
        public int CompareTo(object obj) => StructuralUnion.CompareTo(this, obj, LanguagePrimitives.GenericComparer);
        public int CompareTo(object obj, System.Collections.IComparer comp) => StructuralUnion.CompareTo(this, obj, comp);
    }
}
