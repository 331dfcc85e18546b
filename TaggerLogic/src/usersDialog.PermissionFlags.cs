/*
 * Adapts WPF and Xceed toolkit events, non-generic lists and user permission records to FSharpFunc
 * values for use elsewhere in usersDialog. Each event source has three pieces: an attach function
 * and a detach function, each bound to one control, and a factory that turns a curried callback
 * into the platform delegate those two accept. A caller must pass the detach function the very
 * same delegate it gave the attach function. The enumerator helpers split walking an IList into
 * get, advance and read steps. The remaining functions test a userInfoForSupervisor, either by one
 * permission flag or by its admin status or plain membership in a fixed group, using the
 * uifsUserGroup pairs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Controls;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Xceed.Wpf.Toolkit;
using Xceed.Wpf.Toolkit.Primitives;

public static partial class usersDialog
{
    /// <summary>
    /// Attach function for a TextBox: invoking it adds the given handler to TextChanged on the box
    /// captured at construction. The box is fixed for the life of the object, so one instance
    /// serves one control.
    /// </summary>
    [Serializable]
    internal sealed class ActivationKeyTextChangedAdder : FSharpFunc<TextChangedEventHandler, Unit>
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public TextBox eventTarget;
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ActivationKeyTextChangedAdder(TextBox eventTarget)
        {
            this.eventTarget = eventTarget;
        }
        /// <summary>
        /// Returns null, which is how the F# unit value is represented at run time; the real work
        /// is the subscription. Adding the same delegate twice subscribes it twice, and the handler
        /// then runs twice for each change.
        /// </summary>
        public override Unit Invoke(TextChangedEventHandler eventDelegate)
        {
            eventTarget.TextChanged += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Detach partner of ActivationKeyTextChangedAdder, bound in the same way to one TextBox.
    /// </summary>
    [Serializable]
    internal sealed class ActivationKeyTextChangedRemover : FSharpFunc<TextChangedEventHandler, Unit>
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public TextBox eventTarget;
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ActivationKeyTextChangedRemover(TextBox eventTarget)
        {
            this.eventTarget = eventTarget;
        }
        /// <summary>
        /// Removal matches by delegate equality, so it only takes effect for the delegate that was
        /// added. A delegate from a fresh factory call does not match, and the call then does
        /// nothing and raises no error.
        /// </summary>
        public override Unit Invoke(TextChangedEventHandler eventDelegate)
        {
            eventTarget.TextChanged -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Holds a curried F# callback and offers Invoke with the two-argument shape of
    /// TextChangedEventHandler, so the callback can be wrapped as a WPF delegate.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    internal sealed class TextChangedArgsForwarder
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<TextChangedEventArgs, Unit>> callback;
        public TextChangedArgsForwarder(FSharpFunc<object, FSharpFunc<TextChangedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }
        internal void Invoke(object delegateArg0, TextChangedEventArgs delegateArg1)
        {
            // InvokeFast passes sender and args in one step. If the callback supports a direct
            // two-argument call, that call is used. Otherwise the callback is applied to the
            // sender, and the function it returns is applied to the args. The Unit result is
            // discarded.
            FSharpFunc<object, TextChangedEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
        }
    }

    [Serializable]
    internal sealed class ActivationKeyTextChangedFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<TextChangedEventArgs, Unit>>, TextChangedEventHandler>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ActivationKeyTextChangedFactory()
        {
        }
        /// <summary>
        /// Each call allocates a new forwarder and a new delegate bound to it, so two calls with
        /// the same callback give delegates that are not equal. Keep the returned delegate and pass
        /// that same object to both the adder and the remover.
        /// </summary>
        public override TextChangedEventHandler Invoke(FSharpFunc<object, FSharpFunc<TextChangedEventArgs, Unit>> callback)
        {
            return new TextChangedEventHandler(new usersDialog.TextChangedArgsForwarder(callback).Invoke);
        }

        /// <summary>
        /// Shared instance; the factory has no fields, so one object can serve every caller.
        /// </summary>
        internal static readonly ActivationKeyTextChangedFactory Instance = new ActivationKeyTextChangedFactory();
    }

    /// <summary>
    /// Attach function for the Xceed CheckListBox: adds the handler to ItemSelectionChanged on the
    /// list captured at construction.
    /// </summary>
    [Serializable]
    internal sealed class ItemSelectionAdder : FSharpFunc<ItemSelectionChangedEventHandler, Unit>
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public CheckListBox eventTarget;
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ItemSelectionAdder(CheckListBox eventTarget)
        {
            this.eventTarget = eventTarget;
        }
        public override Unit Invoke(ItemSelectionChangedEventHandler eventDelegate)
        {
            eventTarget.ItemSelectionChanged += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Detach partner of ItemSelectionAdder. Only the delegate instance that was added is removed;
    /// any other delegate is ignored without error.
    /// </summary>
    [Serializable]
    internal sealed class ItemSelectionRemover : FSharpFunc<ItemSelectionChangedEventHandler, Unit>
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public CheckListBox eventTarget;
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ItemSelectionRemover(CheckListBox eventTarget)
        {
            this.eventTarget = eventTarget;
        }
        public override Unit Invoke(ItemSelectionChangedEventHandler eventDelegate)
        {
            eventTarget.ItemSelectionChanged -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Same forwarding role as TextChangedArgsForwarder, here for ItemSelectionChangedEventArgs
    /// from the CheckListBox.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    internal sealed class ItemSelectionArgsForwarder
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<ItemSelectionChangedEventArgs, Unit>> callback;
        public ItemSelectionArgsForwarder(FSharpFunc<object, FSharpFunc<ItemSelectionChangedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }
        internal void Invoke(object delegateArg0, ItemSelectionChangedEventArgs delegateArg1)
        {
            FSharpFunc<object, ItemSelectionChangedEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Builds an ItemSelectionChangedEventHandler from a curried callback. Each call gives a
    /// distinct delegate, so keep the one returned if it must be removed later.
    /// </summary>
    [Serializable]
    internal sealed class ItemSelectionHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<ItemSelectionChangedEventArgs, Unit>>, ItemSelectionChangedEventHandler>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ItemSelectionHandlerFactory()
        {
        }
        public override ItemSelectionChangedEventHandler Invoke(FSharpFunc<object, FSharpFunc<ItemSelectionChangedEventArgs, Unit>> callback)
        {
            return new ItemSelectionChangedEventHandler(new usersDialog.ItemSelectionArgsForwarder(callback).Invoke);
        }

        /// <summary>
        /// Shared instance of a factory with no fields.
        /// </summary>
        internal static readonly ItemSelectionHandlerFactory Instance = new ItemSelectionHandlerFactory();
    }

    /// <summary>
    /// Wraps an IList so its enumerator can be requested through a Unit-taking function. Each
    /// Invoke asks the list for a new enumerator, so separate walks each start from the beginning
    /// and share no position.
    /// </summary>
    [Serializable]
    internal sealed class EnumeratorGetter : FSharpFunc<Unit, IEnumerator>
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public IList inputSequence;
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal EnumeratorGetter(IList inputSequence)
        {
            this.inputSequence = inputSequence;
        }
        public override IEnumerator Invoke(Unit unitVar)
        {
            return inputSequence.GetEnumerator();
        }
    }

    /// <summary>
    /// Advance step for a non-generic enumerator. It must be called, and must return true, before
    /// EnumeratorCurrentFunc2 reads an item; on an empty list the first call returns false and no
    /// item should be read.
    /// </summary>
    [Serializable]
    internal sealed class EnumeratorMoveNextFunc2 : FSharpFunc<IEnumerator, bool>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal EnumeratorMoveNextFunc2()
        {
        }
        public override bool Invoke(IEnumerator enumerator)
        {
            return enumerator.MoveNext();
        }

        /// <summary>
        /// Shared instance; the function holds no state.
        /// </summary>
        internal static readonly EnumeratorMoveNextFunc2 Instance = new EnumeratorMoveNextFunc2();
    }

    /// <summary>
    /// Read step: returns the item the enumerator is on, typed as object, so callers cast it to the
    /// element type they expect. The value stays the same until the next MoveNext.
    /// </summary>
    [Serializable]
    internal sealed class EnumeratorCurrentFunc2 : FSharpFunc<IEnumerator, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal EnumeratorCurrentFunc2()
        {
        }
        public override object Invoke(IEnumerator enumerator)
        {
            return enumerator.Current;
        }

        /// <summary>
        /// Shared instance; the function holds no state.
        /// </summary>
        internal static readonly EnumeratorCurrentFunc2 Instance = new EnumeratorCurrentFunc2();
    }

    /// <summary>
    /// Calls the stored predicate and returns its answer unchanged, giving a new FSharpFunc object
    /// around an existing test on a user.
    /// </summary>
    [Serializable]
    internal sealed class AllUsersPredicateWorkflow : FSharpFunc<sqlServerInterop.userInfoForSupervisor, bool>
    {
        public FSharpFunc<sqlServerInterop.userInfoForSupervisor, bool> @field;
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal AllUsersPredicateWorkflow(FSharpFunc<sqlServerInterop.userInfoForSupervisor, bool> @field)
        {
            this.@field = @field;
        }
        public override bool Invoke(sqlServerInterop.userInfoForSupervisor u)
        {
            return @field.Invoke(u);
        }
    }

    /// <summary>
    /// Returns the opposite of the stored predicate. With SupervisorFlag stored, a user whose
    /// IsSupervisor is true yields false, and a user whose flag is false yields true. Inside an
    /// Exists over users, it therefore finds a user for whom the stored test fails.
    /// </summary>
    [Serializable]
    internal sealed class AnyUsersPredicateWorkflow : FSharpFunc<sqlServerInterop.userInfoForSupervisor, bool>
    {
        public FSharpFunc<sqlServerInterop.userInfoForSupervisor, bool> @field;
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal AnyUsersPredicateWorkflow(FSharpFunc<sqlServerInterop.userInfoForSupervisor, bool> @field)
        {
            this.@field = @field;
        }
        public override bool Invoke(sqlServerInterop.userInfoForSupervisor u)
        {
            return !@field.Invoke(u);
        }
    }

    /// <summary>
    /// First of eight single-flag readers. Each takes a userInfoForSupervisor and returns one
    /// boolean permission unchanged. Each keeps one shared Instance because it holds no state. Any
    /// of them fits the field slot of the two wrappers above, or any other place that needs a
    /// per-user test.
    /// </summary>
    [Serializable]
    internal sealed class SupervisorFlag : FSharpFunc<sqlServerInterop.userInfoForSupervisor, bool>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal SupervisorFlag()
        {
        }
        public override bool Invoke(sqlServerInterop.userInfoForSupervisor x)
        {
            // Reads the IsSupervisor flag of the user record.
            return x.IsSupervisor;
        }

        internal static readonly SupervisorFlag Instance = new SupervisorFlag();
    }

    [Serializable]
    internal sealed class CreateTabblesFlag : FSharpFunc<sqlServerInterop.userInfoForSupervisor, bool>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal CreateTabblesFlag()
        {
        }
        public override bool Invoke(sqlServerInterop.userInfoForSupervisor x)
        {
            // Reads the can-create-tags flag.
            return x.canCreateTags;
        }

        internal static readonly CreateTabblesFlag Instance = new CreateTabblesFlag();
    }

    [Serializable]
    internal sealed class DeleteTabblesFlag : FSharpFunc<sqlServerInterop.userInfoForSupervisor, bool>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal DeleteTabblesFlag()
        {
        }
        public override bool Invoke(sqlServerInterop.userInfoForSupervisor x)
        {
            // Reads the CanDeleteTags flag.
            return x.CanDeleteTags;
        }

        internal static readonly DeleteTabblesFlag Instance = new DeleteTabblesFlag();
    }

    [Serializable]
    internal sealed class RenameTabblesFlag : FSharpFunc<sqlServerInterop.userInfoForSupervisor, bool>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal RenameTabblesFlag()
        {
        }
        public override bool Invoke(sqlServerInterop.userInfoForSupervisor x)
        {
            // Reads the canRenameTags flag.
            return x.canRenameTags;
        }

        internal static readonly RenameTabblesFlag Instance = new RenameTabblesFlag();
    }

    [Serializable]
    internal sealed class ShareTabblesFlag : FSharpFunc<sqlServerInterop.userInfoForSupervisor, bool>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ShareTabblesFlag()
        {
        }
        public override bool Invoke(sqlServerInterop.userInfoForSupervisor x)
        {
            // Reads the CanShareTags flag.
            return x.CanShareTags;
        }

        internal static readonly ShareTabblesFlag Instance = new ShareTabblesFlag();
    }

    [Serializable]
    internal sealed class TagFilesFlag : FSharpFunc<sqlServerInterop.userInfoForSupervisor, bool>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal TagFilesFlag()
        {
        }
        public override bool Invoke(sqlServerInterop.userInfoForSupervisor x)
        {
            // Reads the CanTagFiles flag.
            return x.CanTagFiles;
        }

        internal static readonly TagFilesFlag Instance = new TagFilesFlag();
    }

    [Serializable]
    internal sealed class UntagFilesFlag : FSharpFunc<sqlServerInterop.userInfoForSupervisor, bool>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal UntagFilesFlag()
        {
        }
        public override bool Invoke(sqlServerInterop.userInfoForSupervisor x)
        {
            // Reads the CanUntagFiles flag.
            return x.CanUntagFiles;
        }

        internal static readonly UntagFilesFlag Instance = new UntagFilesFlag();
    }

    [Serializable]
    internal sealed class MoveSharedTagsFlag : FSharpFunc<sqlServerInterop.userInfoForSupervisor, bool>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal MoveSharedTagsFlag()
        {
        }
        public override bool Invoke(sqlServerInterop.userInfoForSupervisor x)
        {
            // Reads the uifCanMoveSharedTags flag.
            return x.uifCanMoveSharedTags;
        }

        internal static readonly MoveSharedTagsFlag Instance = new MoveSharedTagsFlag();
    }

    /// <summary>
    /// Attach function: invoking it adds the given handler to TextChanged on the captured TextBox.
    /// The detach function for the same kind of box is LicenseKeyRemoveEventFactory.
    /// </summary>
    [Serializable]
    internal sealed class LicenseKeyRemoveHandlerFactory : FSharpFunc<TextChangedEventHandler, Unit>
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public TextBox eventTarget;
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal LicenseKeyRemoveHandlerFactory(TextBox eventTarget)
        {
            this.eventTarget = eventTarget;
        }
        public override Unit Invoke(TextChangedEventHandler eventDelegate)
        {
            eventTarget.TextChanged += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Detach function: invoking it removes the handler from TextChanged on the captured TextBox.
    /// This only takes effect for the delegate object that was added.
    /// </summary>
    [Serializable]
    internal sealed class LicenseKeyRemoveEventFactory : FSharpFunc<TextChangedEventHandler, Unit>
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public TextBox eventTarget;
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal LicenseKeyRemoveEventFactory(TextBox eventTarget)
        {
            this.eventTarget = eventTarget;
        }
        public override Unit Invoke(TextChangedEventHandler eventDelegate)
        {
            eventTarget.TextChanged -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Forwards sender and args to the curried callback in one InvokeFast call, as
    /// TextChangedArgsForwarder does; it is the target of the delegates made by
    /// LicenseKeyRemoveConverter.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    internal sealed class SecondTextChangedArgsForwarder
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<TextChangedEventArgs, Unit>> callback;
        public SecondTextChangedArgsForwarder(FSharpFunc<object, FSharpFunc<TextChangedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }
        internal void Invoke(object delegateArg0, TextChangedEventArgs delegateArg1)
        {
            FSharpFunc<object, TextChangedEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Turns a curried callback into a TextChangedEventHandler through
    /// SecondTextChangedArgsForwarder. Each call makes a new delegate, so keep the one returned and
    /// pass it to both the attach and detach functions.
    /// </summary>
    [Serializable]
    internal sealed class LicenseKeyRemoveConverter : FSharpFunc<FSharpFunc<object, FSharpFunc<TextChangedEventArgs, Unit>>, TextChangedEventHandler>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal LicenseKeyRemoveConverter()
        {
        }
        public override TextChangedEventHandler Invoke(FSharpFunc<object, FSharpFunc<TextChangedEventArgs, Unit>> callback)
        {
            return new TextChangedEventHandler(new usersDialog.SecondTextChangedArgsForwarder(callback).Invoke);
        }

        internal static readonly LicenseKeyRemoveConverter Instance = new LicenseKeyRemoveConverter();
    }

    /// <summary>
    /// Attach function: adds the handler to TextChanged on the captured TextBox;
    /// LicenseKeyAddEventFactory is the matching detach function.
    /// </summary>
    [Serializable]
    internal sealed class LicenseKeyAddHandlerFactory : FSharpFunc<TextChangedEventHandler, Unit>
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public TextBox eventTarget;
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal LicenseKeyAddHandlerFactory(TextBox eventTarget)
        {
            this.eventTarget = eventTarget;
        }
        public override Unit Invoke(TextChangedEventHandler eventDelegate)
        {
            eventTarget.TextChanged += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Detach function: removes the handler from TextChanged on the captured TextBox; an unmatched
    /// delegate leaves the subscriptions as they were.
    /// </summary>
    [Serializable]
    internal sealed class LicenseKeyAddEventFactory : FSharpFunc<TextChangedEventHandler, Unit>
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public TextBox eventTarget;
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal LicenseKeyAddEventFactory(TextBox eventTarget)
        {
            this.eventTarget = eventTarget;
        }
        public override Unit Invoke(TextChangedEventHandler eventDelegate)
        {
            eventTarget.TextChanged -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Same forwarding as the two forwarders above; here it is the target of delegates made by
    /// LicenseKeyAddConverter.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    internal sealed class ThirdTextChangedArgsForwarder
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<TextChangedEventArgs, Unit>> callback;
        public ThirdTextChangedArgsForwarder(FSharpFunc<object, FSharpFunc<TextChangedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }
        internal void Invoke(object delegateArg0, TextChangedEventArgs delegateArg1)
        {
            FSharpFunc<object, TextChangedEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Converter for the same delegate type, built on ThirdTextChangedArgsForwarder; it returns a
    /// distinct delegate on each call.
    /// </summary>
    [Serializable]
    internal sealed class LicenseKeyAddConverter : FSharpFunc<FSharpFunc<object, FSharpFunc<TextChangedEventArgs, Unit>>, TextChangedEventHandler>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal LicenseKeyAddConverter()
        {
        }
        public override TextChangedEventHandler Invoke(FSharpFunc<object, FSharpFunc<TextChangedEventArgs, Unit>> callback)
        {
            return new TextChangedEventHandler(new usersDialog.ThirdTextChangedArgsForwarder(callback).Invoke);
        }

        internal static readonly LicenseKeyAddConverter Instance = new LicenseKeyAddConverter();
    }

    /// <summary>
    /// Tests one userGroupPair against the group and user captured at construction.
    /// </summary>
    [Serializable]
    internal sealed class UserGroupPairMatcher : FSharpFunc<sqlServerInterop.userGroupPair, bool>
    {
        public sqlServerInterop.groupInfoForSupervisor Group;
        public sqlServerInterop.userInfoForSupervisor User;
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal UserGroupPairMatcher(sqlServerInterop.groupInfoForSupervisor group, sqlServerInterop.userInfoForSupervisor user)
        {
            this.Group = group;
            this.User = user;
        }
        public override bool Invoke(sqlServerInterop.userGroupPair x)
        {
            bool result;
            // The group id is compared only after the user id matches. For User.userId 7 and
            // Group.Id 3, pair (7, 3, admin true) gives true, pair (7, 4, true) fails on the
            // group, and pair (8, 3, true) fails on the user.
            if (x.ugpUid == User.userId)
                result = x.GroupId == Group.Id;
            else
                result = false;
            // A matching pair counts only if its ugpIsAdmin flag is set. A pair for the right user and
            // group with ugpIsAdmin false gives false, as does a pair for any other user or group.
            if (!result)
                return false;
            else
                return x.ugpIsAdmin;
        }
    }

    /// <summary>
    /// Per-user test against a fixed group: it asks whether UsersInfo.uifsUserGroup records this
    /// user as an admin of Group. UsersInfo and Group stay fixed while the user varies, so one
    /// object can be applied to each user in a list.
    /// </summary>
    [Serializable]
    internal sealed class AllAdminPredicate : FSharpFunc<sqlServerInterop.userInfoForSupervisor, bool>
    {
        public sqlServerInterop.usersInfoForSupervisor UsersInfo;
        public sqlServerInterop.groupInfoForSupervisor Group;
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal AllAdminPredicate(sqlServerInterop.usersInfoForSupervisor usersInfo, sqlServerInterop.groupInfoForSupervisor group)
        {
            this.UsersInfo = usersInfo;
            this.Group = group;
        }
        /// <summary>
        /// A new matcher is built for each user, and the pair list is scanned up to the first hit.
        /// The cost per user therefore grows with the number of pairs.
        /// </summary>
        public override bool Invoke(sqlServerInterop.userInfoForSupervisor u)
        {
            // True if at least one pair in uifsUserGroup has this user, this group and ugpIsAdmin set. An empty
            // uifsUserGroup gives false for every user.
            return SeqModule.Exists<sqlServerInterop.userGroupPair>(new usersDialog.UserGroupPairMatcher(Group, u), UsersInfo.uifsUserGroup);
        }
    }

    /// <summary>
    /// Pair test with the same captured fields and the same result as UserGroupPairMatcher;
    /// AnyNonAdminPredicate uses this one.
    /// </summary>
    [Serializable]
    internal sealed class SecondUserGroupPairMatcher : FSharpFunc<sqlServerInterop.userGroupPair, bool>
    {
        public sqlServerInterop.groupInfoForSupervisor Group;
        public sqlServerInterop.userInfoForSupervisor User;
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal SecondUserGroupPairMatcher(sqlServerInterop.groupInfoForSupervisor group, sqlServerInterop.userInfoForSupervisor user)
        {
            this.Group = group;
            this.User = user;
        }
        public override bool Invoke(sqlServerInterop.userGroupPair x)
        {
            bool result;
            // Same test as UserGroupPairMatcher: user id, then group id, then the ugpIsAdmin flag. Both
            // classes must stay in step, because AllAdminPredicate and AnyNonAdminPredicate each
            // build their own copy.
            if (x.ugpUid == User.userId)
                result = x.GroupId == Group.Id;
            else
                result = false;
            // Reached with result true only when both ids match, and then the flag decides. For
            // user 7 and group 3, pair (7, 3, admin false) gives false here.
            if (!result)
                return false;
            else
                return x.ugpIsAdmin;
        }
    }

    /// <summary>
    /// Per-user test over the same UsersInfo and Group fields as AllAdminPredicate. For the same
    /// inputs it returns what AllAdminPredicate returns: true only for users with an admin pair for
    /// Group.
    /// </summary>
    [Serializable]
    internal sealed class AnyNonAdminPredicate : FSharpFunc<sqlServerInterop.userInfoForSupervisor, bool>
    {
        public sqlServerInterop.usersInfoForSupervisor UsersInfo;
        public sqlServerInterop.groupInfoForSupervisor Group;
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal AnyNonAdminPredicate(sqlServerInterop.usersInfoForSupervisor usersInfo, sqlServerInterop.groupInfoForSupervisor group)
        {
            this.UsersInfo = usersInfo;
            this.Group = group;
        }
        public override bool Invoke(sqlServerInterop.userInfoForSupervisor u)
        {
            // Same test as AllAdminPredicate, built on SecondUserGroupPairMatcher. An empty uifsUserGroup
            // gives false.
            return SeqModule.Exists<sqlServerInterop.userGroupPair>(new usersDialog.SecondUserGroupPairMatcher(Group, u), UsersInfo.uifsUserGroup);
        }
    }

    /// <summary>
    /// Membership test: the pair's user and group must match. The ugpIsAdmin flag is ignored.
    /// </summary>
    [Serializable]
    internal sealed class UserGroupMembershipMatcher : FSharpFunc<sqlServerInterop.userGroupPair, bool>
    {
        public sqlServerInterop.groupInfoForSupervisor Group;
        public sqlServerInterop.userInfoForSupervisor User;
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal UserGroupMembershipMatcher(sqlServerInterop.groupInfoForSupervisor group, sqlServerInterop.userInfoForSupervisor user)
        {
            this.Group = group;
            this.User = user;
        }
        public override bool Invoke(sqlServerInterop.userGroupPair x)
        {
            bool result1;
            // Unlike the two matchers above, ugpIsAdmin is not read here. Any pair with this user and
            // this group counts, whatever its flag says.
            if (x.ugpUid == User.userId)
                result1 = x.GroupId == Group.Id;
            else
                result1 = false;
            // result1 is returned as it is. For User.userId 7 and Group.Id 3, pair (7, 3, admin
            // false) gives true here, where the two admin matchers give false.
            if (!result1)
                return false;
            else
                return true;
        }
    }

    /// <summary>
    /// Per-user membership test against a fixed group, built on UserGroupMembershipMatcher. A user
    /// whose only pair for Group has ugpIsAdmin false counts here but not in AllAdminPredicate. So
    /// every user AllAdminPredicate accepts is also accepted here.
    /// </summary>
    [Serializable]
    internal sealed class AllMemberPredicate : FSharpFunc<sqlServerInterop.userInfoForSupervisor, bool>
    {
        public sqlServerInterop.usersInfoForSupervisor UsersInfo;
        public sqlServerInterop.groupInfoForSupervisor Group;
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal AllMemberPredicate(sqlServerInterop.usersInfoForSupervisor usersInfo, sqlServerInterop.groupInfoForSupervisor group)
        {
            this.UsersInfo = usersInfo;
            this.Group = group;
        }
        public override bool Invoke(sqlServerInterop.userInfoForSupervisor u)
        {
            // True if any pair in uifsUserGroup links this user to this group, whatever its ugpIsAdmin flag.
            // Duplicate pairs change nothing, since Exists stops at the first hit.
            return SeqModule.Exists<sqlServerInterop.userGroupPair>(new usersDialog.UserGroupMembershipMatcher(Group, u), UsersInfo.uifsUserGroup);
        }
    }

    [Serializable]
    internal sealed partial class GroupMembershipPredicate : FSharpFunc<sqlServerInterop.userGroupPair, bool>
    {
        /// <summary>
        /// Group and User are set once by the constructor and stay fixed, so each instance tests
        /// pairs against exactly one user and one group.
        /// </summary>
        public sqlServerInterop.groupInfoForSupervisor Group;
        public sqlServerInterop.userInfoForSupervisor User;
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal GroupMembershipPredicate(sqlServerInterop.groupInfoForSupervisor group, sqlServerInterop.userInfoForSupervisor user)
        {
            this.Group = group;
            this.User = user;
        }
    }
}
