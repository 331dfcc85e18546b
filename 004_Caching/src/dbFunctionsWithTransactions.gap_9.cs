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
}
