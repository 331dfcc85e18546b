using System;
using System.Collections.Generic;
using Db;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Tabbles_decl;

/// <summary>
/// Types of the database module that only the modules after it use (issue 9).
/// </summary>
public static partial class dbFunctionsWithTransactions
{
    /// <summary>
    /// Whether a file was moved to another folder or renamed in place.
    /// </summary>
    public sealed class movedOrRenamed : FsStructural<movedOrRenamed>
    {
        private movedOrRenamed(int tag) : base(tag)
        {
        }

        public static movedOrRenamed MorMoved { get; } = new movedOrRenamed(0);
        public static movedOrRenamed MorRenamed { get; } = new movedOrRenamed(1);
        public bool IsMorMoved => _tag == 0;
        public bool IsMorRenamed => _tag == 1;
    }

    /// <summary>
    /// Outcome of moving a file's record in the database: the old and new entries, or why it was
    /// not moved.
    /// </summary>
    public abstract class moveFileInDbResult : FsStructural<moveFileInDbResult>
    {
        internal moveFileInDbResult(int tag) : base(tag)
        {
        }

        public static moveFileInDbResult NewMvdOk(fileInDbFormat item1, fileInDbFormat item2) => new MvdOk(item1, item2);
        public static moveFileInDbResult MvdErrorFileNotInDb { get; } = new _MvdErrorFileNotInDb();
        public static moveFileInDbResult MvdErrorNewPathTooLong { get; } = new _MvdErrorNewPathTooLong();
        public bool IsMvdOk => _tag == 0;
        public bool IsMvdErrorFileNotInDb => _tag == 1;
        public bool IsMvdErrorNewPathTooLong => _tag == 2;

        public sealed class MvdOk : moveFileInDbResult
        {
            internal readonly fileInDbFormat item1;
            internal readonly fileInDbFormat item2;

            internal MvdOk(fileInDbFormat item1, fileInDbFormat item2) : base(0)
            {
                this.item1 = item1;
                this.item2 = item2;
            }

            public fileInDbFormat Item1 => item1;
            public fileInDbFormat Item2 => item2;
        }

        public sealed class _MvdErrorFileNotInDb : moveFileInDbResult
        {
            internal _MvdErrorFileNotInDb() : base(1)
            {
            }
        }

        public sealed class _MvdErrorNewPathTooLong : moveFileInDbResult
        {
            internal _MvdErrorNewPathTooLong() : base(2)
            {
            }
        }
    }

    public abstract partial class untagFolderResult
    {
        public int Tag => this is _UfRecTaggingStarted ? 1 : 0;
        public static untagFolderResult NewUfNonRec(untagResultSingleFile item) => new UfNonRec(item);
        public static untagFolderResult UfRecTaggingStarted { get; } = new _UfRecTaggingStarted();
        public bool IsUfNonRec => Tag == 0;
        public bool IsUfRecTaggingStarted => Tag == 1;
    }

    /// <summary>
    /// How creating tabbles for other users ended.
    /// </summary>
    public sealed class result_cloneTagsForSubordinateUsers : FsStructural<result_cloneTagsForSubordinateUsers>
    {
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
        if (tagNames.Count == 0)
        {
            return async.Return(result_cloneTagsForSubordinateUsers.RctNoValidTagFoundInInput);
        }
        if (usernames.IsEmpty)
        {
            return async.Return(result_cloneTagsForSubordinateUsers.RctNoValidUserFoundInInput);
        }
        userData ud = Misc.getUid();
        return sqlServerInterop.ccr_toDel(FSharpFunc<tabblesEntities, FSharpAsync<result_cloneTagsForSubordinateUsers>>.FromConverter(dd =>
            async.Bind(bg(), FSharpFunc<Unit, FSharpAsync<result_cloneTagsForSubordinateUsers>>.FromConverter(_ =>
            {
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
                        dd.createTabble(ud.udUserName, ud.udPassword, user, tagName, null, null, null, null, null, null, null, ref r, ref g, ref b, ref error, ref errFshName, ref noAuth);
                        if (noAuth.HasValue && noAuth.Value != 0)
                        {
                            return async.Return(result_cloneTagsForSubordinateUsers.RctYouAreNotSupervisor);
                        }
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
