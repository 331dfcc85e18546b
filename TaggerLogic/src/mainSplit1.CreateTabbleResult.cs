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
    public class resCreateTabble
    {
        internal resCreateTabble(int tag)
        {
            Tag = tag;
        }

        public int Tag { get; }

        public static resCreateTabble RctAborted { get; } = new resCreateTabble(0);
        public static resCreateTabble NewRctCreatedNormalTabbleWithName(Tuple<Tabbles_decl.phTag, Tabbles_decl.color> item) => new RctCreatedNormalTabbleWithName(item);
        public static resCreateTabble RctCreatedFolderTabble { get; } = new resCreateTabble(2);
        public static resCreateTabble RctCreatedExtTabble { get; } = new resCreateTabble(3);

        public sealed class RctCreatedNormalTabbleWithName : resCreateTabble
        {
            internal RctCreatedNormalTabbleWithName(Tuple<Tabbles_decl.phTag, Tabbles_decl.color> item) : base(1)
            {
                Item = item;
            }

            public Tuple<Tabbles_decl.phTag, Tabbles_decl.color> Item { get; }
        }
    }
}
