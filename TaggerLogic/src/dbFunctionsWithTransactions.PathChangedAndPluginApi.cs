using System;
using System.Linq;
using Db;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Tabbles_decl;

/// <summary>
/// Members of the database module that mainRec uses and no file held, written from their callers.
/// </summary>
public static partial class dbFunctionsWithTransactions
{
    /// <summary>
    /// A file whose path changes when a folder is moved: its old path and its new one.
    /// </summary>
    public sealed class pathChanged
    {
        public pathChanged(string oldPath, string newPath)
        {
            this.oldPath = oldPath;
            this.newPath = newPath;
        }

        /// <summary>The old path.</summary>
        public string oldPath { get; }

        /// <summary>The new path.</summary>
        public string newPath { get; }
    }

    /// <summary>
    /// Every file, web link and command that carries a tag the user can see.
    /// </summary>
    public static FSharpAsync<FSharpList<ctInDbFormat>> getAllTaggablesAccessibleToUser()
    {
        return withEntities((dd, uid) =>
        {
            int? noAuth = null;
            getAllCtsTaggedVisibleToUserResult[] rows = dd.getAllCtsTaggedVisibleToUser(uid.udUserName, uid.udPassword, ref noAuth).ToArray();
            Misc.failIfNoAuth(noAuth);
            return ListModule.OfSeq(rows.Select(r =>
                r.fiPath != null ? ctInDbFormat.NewCtFile(new fileInDbFormat(r.fiPath, r.fiDiskId, uid.udOrganization, r.fiIsDir ?? false))
                : r.uUrl != null ? ctInDbFormat.NewCtUrl(new logicalUrl(r.uUrl, r.uOwner ?? uid.udUid, r.uDesc))
                : ctInDbFormat.NewCtGen(new logicalGeneric(r.gCmdLine, r.gOwner ?? uid.udUid, r.gDesc))));
        });
    }

    /// <summary>
    /// A tag as the plug-ins see it.
    /// </summary>
    public static TaggerApi.Tag apiTagOfTag(phTag tag) => new TaggerApi.Tag(tag.pgName, tag.pgIdOwner);
}

namespace TaggerApi
{
    /// <summary>
    /// A plug-in that wants to hear of what happens to the tags.
    /// </summary>
    public interface IEventListener : IPlugin
    {
        void onTagCreated(Tag tag);

        /// <summary>
        /// The tags were taken off the items (a file's or folder's path, a link's address, another
        /// item's command line).
        /// </summary>
        void onTagsRemoved(System.Collections.Generic.IList<Tag> tags, System.Collections.Generic.IList<string> items);
    }

    /// <summary>
    /// A tag handed to the plug-ins: its name and the id of the user who owns it.
    /// </summary>
    public sealed class Tag
    {
        public Tag(string name, int idOwner)
        {
            Name = name;
            IdOwner = idOwner;
        }

        public string Name { get; }

        public int IdOwner { get; }
    }
}
