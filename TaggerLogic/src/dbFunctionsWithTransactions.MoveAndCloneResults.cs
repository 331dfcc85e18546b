/*
 * Defines the results of moving a file record, of untagging a folder and of creating tabbles for
 * other users, and cloneTagsForSubordinateUsers, which turns a set of tabbles and user names into
 * one createTabble call per user and tag. Each result case is either a shared instance with no
 * data or a small nested class with data. Callers tell the cases apart by reference or by type.
 * The cloning collects the tag names first, refuses empty input before any database work, and
 * stops at the first refusal the database gives.
 */
using System;
using System.Collections.Generic;
using Db;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Tabbles_decl;

/// <summary>
/// Types of the database module that only the modules after it use.
/// </summary>
public static partial class dbFunctionsWithTransactions
{
    /// <summary>
    /// Whether a file was moved to another folder or renamed in place.
    /// </summary>
    public sealed class movedOrRenamed
    {
        /// <summary>
        /// Both cases are shared instances with no data, so IsMorMoved compares references, and
        /// only the MorMoved instance answers true.
        /// </summary>
        public static movedOrRenamed MorMoved { get; } = new movedOrRenamed();
        public static movedOrRenamed MorRenamed { get; } = new movedOrRenamed();
        public bool IsMorMoved => this == MorMoved;
    }

    /// <summary>
    /// Outcome of moving a file's record in the database: the old and new entries, or why it was
    /// not moved.
    /// </summary>
    public abstract class moveFileInDbResult
    {
        /// <summary>
        /// Only MvdOk carries data, the two file entries. The two errors are single shared
        /// instances, so they can be compared by reference.
        /// </summary>
        public static moveFileInDbResult NewMvdOk(fileInDbFormat item1, fileInDbFormat item2) => new MvdOk(item1, item2);
        public static moveFileInDbResult MvdErrorFileNotInDb { get; } = new _MvdErrorFileNotInDb();
        public static moveFileInDbResult MvdErrorNewPathTooLong { get; } = new _MvdErrorNewPathTooLong();

        public sealed class MvdOk : moveFileInDbResult
        {
            internal readonly fileInDbFormat item1;
            internal readonly fileInDbFormat item2;

            internal MvdOk(fileInDbFormat item1, fileInDbFormat item2)
            {
                this.item1 = item1;
                this.item2 = item2;
            }
        }

        public sealed class _MvdErrorFileNotInDb : moveFileInDbResult
        {
        }

        public sealed class _MvdErrorNewPathTooLong : moveFileInDbResult
        {
        }
    }

    public abstract partial class untagFolderResult
    {
        /// <summary>
        /// UfNonRec wraps the result of untagging the folder's own entry. UfRecTaggingStarted is a
        /// shared instance without data, and IsUfRecTaggingStarted tests its type.
        /// </summary>
        public static untagFolderResult NewUfNonRec(untagResultSingleFile item) => new UfNonRec(item);
        public static untagFolderResult UfRecTaggingStarted { get; } = new _UfRecTaggingStarted();
        public bool IsUfRecTaggingStarted => this is _UfRecTaggingStarted;
    }

    /// <summary>
    /// How creating tabbles for other users ended.
    /// </summary>
    public sealed class result_cloneTagsForSubordinateUsers : FsStructural<result_cloneTagsForSubordinateUsers>
    {
        /// <summary>
        /// The private constructor limits the cases to the five instances below, numbered 0 to 4.
        /// FsStructural receives that number.
        /// </summary>
        private result_cloneTagsForSubordinateUsers(int tag) : base(tag)
        {
        }

        public static result_cloneTagsForSubordinateUsers RctYouAreNotSupervisor { get; } = new result_cloneTagsForSubordinateUsers(0);
        public static result_cloneTagsForSubordinateUsers RctSomeUserIsNotInYourOrganization { get; } = new result_cloneTagsForSubordinateUsers(1);
        public static result_cloneTagsForSubordinateUsers RctOk { get; } = new result_cloneTagsForSubordinateUsers(2);
        public static result_cloneTagsForSubordinateUsers RctNoValidTagFoundInInput { get; } = new result_cloneTagsForSubordinateUsers(3);
        public static result_cloneTagsForSubordinateUsers RctNoValidUserFoundInInput { get; } = new result_cloneTagsForSubordinateUsers(4);
    }

    /// <summary>
    /// Creates each of the tags among the tabbles for each of the users, with the database's own
    /// procedure that creates a tabble for another user.
    /// </summary>
    public static FSharpAsync<result_cloneTagsForSubordinateUsers> cloneTagsForSubordinateUsers(IEnumerable<phTabble> tabbles, FSharpList<string> usernames)
    {
        // Only the names of tag tabbles are kept, so folder, extension and filter tabbles fall
        // away. The owner of each tag is not passed on, and createTabble receives the bare name.
        List<string> tagNames = new List<string>();
        foreach (phTabble ak in tabbles)
        {
            phTabble.PhysicalSetCase pts = ak as phTabble.PhysicalSetCase;
            if (pts != null && pts.Item is physicalTabbleSet.PtsTag)
            {
                tagNames.Add(((physicalTabbleSet.PtsTag)pts.Item).Item.pgName);
            }
        }
        FSharpAsyncBuilder async = ExtraTopLevelOperators.DefaultAsyncBuilder;
        // Both empty-input checks answer before the database is touched. The tag check runs first,
        // so input with no tag gives RctNoValidTagFoundInInput even when usernames is empty too.
        if (tagNames.Count == 0)
        {
            return async.Return(result_cloneTagsForSubordinateUsers.RctNoValidTagFoundInInput);
        }
        if (usernames.IsEmpty)
        {
            return async.Return(result_cloneTagsForSubordinateUsers.RctNoValidUserFoundInInput);
        }
        // The credentials are read once, outside the database step, and every createTabble call
        // below runs as this user.
        userData ud = Misc.getUid();
        return sqlServerInterop.ccr_toDel(FSharpFunc<tabblesEntities, FSharpAsync<result_cloneTagsForSubordinateUsers>>.FromConverter(dd =>
            async.Bind(bg(), FSharpFunc<Unit, FSharpAsync<result_cloneTagsForSubordinateUsers>>.FromConverter(_ =>
            {
                // One call per pair, with users in the outer loop: two users and three tag names
                // make up to six calls.
                foreach (string user in usernames)
                {
                    foreach (string tagName in tagNames)
                    {
                        byte? r = null;
                        byte? g = null;
                        byte? b = null;
                        int? error = null;
                        string errFshName = null;
                        int? noAuth = null;
                        // The seven nulls leave out the folder name, path, machine, extension,
                        // confidentiality level, colour and parent flag, in the order
                        // CreateTabbleWorkflow fills them.
                        dd.createTabble(ud.udUserName, ud.udPassword, user, tagName, null, null, null, null, null, null, null, ref r, ref g, ref b, ref error, ref errFshName, ref noAuth);
                        // noAuth is checked before error. The first refusal of either kind ends
                        // both loops, so the later pairs are never sent.
                        if (noAuth.HasValue && noAuth.Value != 0)
                        {
                            return async.Return(result_cloneTagsForSubordinateUsers.RctYouAreNotSupervisor);
                        }
                        // Any nonzero error code gives RctSomeUserIsNotInYourOrganization,
                        // whichever code it is.
                        if (error.HasValue && error.Value != 0)
                        {
                            return async.Return(result_cloneTagsForSubordinateUsers.RctSomeUserIsNotInYourOrganization);
                        }
                    }
                }
                return async.Return(result_cloneTagsForSubordinateUsers.RctOk);
            }))));
    }
}
