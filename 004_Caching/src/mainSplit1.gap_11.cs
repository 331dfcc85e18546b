using System;

/// <summary>
/// Members of mainSplit1 that only the main modules (mainRec, mainSplit3, mainSplit4) use and no
/// file held.
/// </summary>
public static partial class mainSplit1
{
    /// <summary>
    /// How the create-tag dialog ended: cancelled, or which kind of tag it created (a named tag
    /// with its colour, a folder tag, an extension tag).
    /// </summary>
    public abstract class resCreateTabble : FsStructural<resCreateTabble>
    {
        internal resCreateTabble(int tag) : base(tag)
        {
        }

        public static resCreateTabble RctAborted { get; } = new _RctAborted();
        public static resCreateTabble NewRctCreatedNormalTabbleWithName(Tuple<Tabbles_decl.phTag, Tabbles_decl.color> item) => new RctCreatedNormalTabbleWithName(item);
        public static resCreateTabble RctCreatedFolderTabble { get; } = new _RctCreatedFolderTabble();
        public static resCreateTabble RctCreatedExtTabble { get; } = new _RctCreatedExtTabble();

        internal sealed class _RctAborted : resCreateTabble
        {
            internal _RctAborted() : base(0)
            {
            }
        }

        public sealed class RctCreatedNormalTabbleWithName : resCreateTabble
        {
            public readonly Tuple<Tabbles_decl.phTag, Tabbles_decl.color> item;

            internal RctCreatedNormalTabbleWithName(Tuple<Tabbles_decl.phTag, Tabbles_decl.color> item) : base(1)
            {
                this.item = item;
            }

            public Tuple<Tabbles_decl.phTag, Tabbles_decl.color> Item => item;
        }

        internal sealed class _RctCreatedFolderTabble : resCreateTabble
        {
            internal _RctCreatedFolderTabble() : base(2)
            {
            }
        }

        internal sealed class _RctCreatedExtTabble : resCreateTabble
        {
            internal _RctCreatedExtTabble() : base(3)
            {
            }
        }
    }
}
