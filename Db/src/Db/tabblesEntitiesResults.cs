// Result rows of the tabblesEntities procedures that list tabbles, urls and files. No caller reads
// them through these classes (getTabblesInFav and getTabblesInComp run through SqlClient, in
// sqlServerInterop, and are read there), so no column is mapped here.
#pragma warning disable 1591

namespace Db
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	
	public partial class getTabblesChildrenOfTagForUserResult
	{
	}
	
	public partial class getTabblesInCompResult
	{
	}
	
	public partial class getTabblesInFavResult
	{
	}
	
	public partial class getTabblesInWorkspaceResult
	{
	}
	
	public partial class getTabblesVisibleToUserExceptWsResult
	{
	}
	
	public partial class getUrlsOwnedByOrAccessibleToUserResult
	{
	}
	
	public partial class getFilesInDbResult
	{
	}
}
#pragma warning restore 1591
