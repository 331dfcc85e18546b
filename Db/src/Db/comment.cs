// The table of the comments on taggables. The program adds, reads, edits and deletes comments through
// the procedures of tabblesEntities (addCommentToTaggable, getCommentsOfTaggable, ...), so no column is
// mapped here.
#pragma warning disable 1591

namespace Db
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.comment")]
	public partial class comment
	{
	}
}
#pragma warning restore 1591
