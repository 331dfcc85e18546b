// What an export of the older database (catalog "tabbles") hands to the import: the rows of its
// tables (Db3) and the records from which the import rebuilds tags, extensions and groups.
#pragma warning disable 1591

namespace Db
{
	using System.Collections.Generic;
	
	/// <summary>
	/// The lists that an export of either database holds, by the row and record types of its
	/// version (FromTabbles3, FromTabbles4).
	/// </summary>
	public class exportOfDb<TUser, TColor, TGroup, TTag, TTaggables, TChild, TExt, TRuleTag, TRulePath, TRulePattern>
	{
		public List<TUser> users;
		
		public List<TColor> colors;
		
		public List<TGroup> groupsAndUsers;
		
		public List<TTag> tags;
		
		public List<TTaggables> tagsWithTaggables;
		
		public List<TChild> tabble_is_child_of_tag_for_its_owner;
		
		public List<TExt> fextensions;
		
		public List<TRuleTag> atrule_tag;
		
		public List<TRulePath> atrulePath;
		
		public List<TRulePattern> atrulePattern;
	}
	
	/// <summary>
	/// What both exports tell of a tag: its old colour and the users whose computer, favourites or
	/// workspace tag it is.
	/// </summary>
	public class tagOfExport
	{
		public int tagIdColorOld;
		
		public System.Nullable<int> isComputerForUser;
		
		public System.Nullable<int> isFavoritesForUser;
		
		public System.Nullable<int> isWorkspaceForUser;
	}
	
	public static partial class FromTabbles3
	{
		public class ReturnValueExportDb : exportOfDb<Db3.user, Db3.color, groupAndUsers, Db3.tag, tagWithItsTaggables, tabble_is_child_of_tag2, fextension2, Db3.atrule_tag, Db3.atrule_path, Db3.atrule_pattern>
		{
			public List<Db3.atrule> atrules;
		}
		
		public class tagWithItsTaggables : tagOfExport
		{
			public int tagId;
			
			public string tagName;
			
			public string tagNote;
			
			public string tagAssociations;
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
