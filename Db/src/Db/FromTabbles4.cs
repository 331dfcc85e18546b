// What an export of a current database (catalog "tabbles4") hands to the import: the rows of its
// tables (Db4) and the records from which the import rebuilds tags, tag parents, extensions,
// folder shortcuts and groups. error: 1 when the named super user was not found, another value
// above 0 when that user is not a super user, 0 or below when the export succeeded.
#pragma warning disable 1591

namespace Db
{
	using System.Collections.Generic;
	
	public static partial class FromTabbles4
	{
		public class ReturnValueExportDb : exportOfDb<Db4.user2, Db4.color, groupAndUsers, Db4.tag, tagWithItsTaggables, tabble_is_child_of_tag2, fextension2, Db4.atrule_tag, Db4.atrulePath2, Db4.atrule_pattern>
		{
			public int error;
			
			public List<fshortcut2> fshortcuts;
			
			public List<Db4.atrule> atrules2;
		}
		
		public class tagWithItsTaggables : tagOfExport
		{
		}
		
		public class groupAndUsers
		{
			public string groupName;
			
			public bool isAllUsersSpecialGroup;
		}
		
		public class tabble_is_child_of_tag2
		{
			public string tagParentName;
			
			public int tagParentIdOwner;
			
			public tabble2 tabbleChild;
		}
		
		/// <summary>
		/// A tabble that a tag parent holds: the owner id of its kind is set (tag, extension or folder
		/// shortcut), the others are null.
		/// </summary>
		public class tabble2
		{
			public string TagName;
			
			public System.Nullable<int> TagIdOwner;
			
			public string ExtExt;
			
			public System.Nullable<int> ExtIdOwner;
			
			public string FshPath;
			
			public string FshMachineName;
			
			public string FshReadableName;
			
			public System.Nullable<int> FshIdOwner;
		}
		
		public class fextension2
		{
			public string ext;
			
			public string ownerNameEmail;
			
			public int idColor;
		}
		
		public class fshortcut2
		{
			public string ownerNameEmail;
			
			public string readableName;
			
			public string path;
		}
	}
}
#pragma warning restore 1591
