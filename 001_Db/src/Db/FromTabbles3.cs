// What an export of the older database (catalog "tabbles") hands to the import: the rows of its
// tables (Db3) and the records from which the import rebuilds tags, extensions and groups.
#pragma warning disable 1591

namespace Db
{
	using System.Collections.Generic;
	
	public static partial class FromTabbles3
	{
		public class ReturnValueExportDb
		{
			public List<Db3.user> users;
			
			public List<Db3.color> colors;
			
			public List<groupAndUsers> groupsAndUsers;
			
			public List<Db3.tag> tags;
			
			public List<tagWithItsTaggables> tagsWithTaggables;
			
			public List<tabble_is_child_of_tag2> tabble_is_child_of_tag_for_its_owner;
			
			public List<fextension2> fextensions;
			
			public List<Db3.atrule> atrules;
			
			public List<Db3.atrule_tag> atrule_tag;
			
			public List<Db3.atrule_path> atrulePath;
			
			public List<Db3.atrule_pattern> atrulePattern;
		}
		
		public class tagWithItsTaggables
		{
			public int tagId;
			
			public string tagName;
			
			public string tagNote;
			
			public string tagAssociations;
			
			public int tagIdColorOld;
			
			public System.Nullable<int> isComputerForUser;
			
			public System.Nullable<int> isFavoritesForUser;
			
			public System.Nullable<int> isWorkspaceForUser;
		}
		
		public class groupAndUsers
		{
		}
		
		public class tabble_is_child_of_tag2
		{
		}
		
		public class fextension2
		{
			public string ext;
			
			public string ownerEmail;
			
			public int idColor;
		}
	}
}
#pragma warning restore 1591
