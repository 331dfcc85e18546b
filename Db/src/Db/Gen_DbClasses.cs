/*
 * Each class here holds one row returned by a LINQ to SQL stored procedure or function call. Each
 * class is a plain data holder: private fields, a parameterless constructor, and one property per
 * column. The ColumnAttribute on each property names its backing field through Storage and
 * describes the server column through DbType. When LINQ to SQL builds a row, it writes straight
 * into those fields, so the setters' compare-then-assign logic runs only when application code
 * sets a property. Nothing is shared between classes, and no method has to be called in any order.
 */
namespace Db
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System;

	public partial class getTagsSharedInGroupResult
	{
		/// <summary>
		/// Filled through Storage when a row is read; because NOT NULL maps to a plain int, a row
		/// without an owner value has no way to be represented here.
		/// </summary>
		private int _tagOwner;
		
		private string _tagName;
		
		/// <summary>
		/// Backs a NVarChar(1) NOT NULL column, so a value read from the database is a
		/// single-character string, but the setter itself does not enforce that length.
		/// </summary>
		private string _permission;
		
		/// <summary>
		/// The r, g and b fields are SQL TinyInt NOT NULL mapped to byte, whose 0 to 255 range
		/// matches tinyint exactly, so every stored value fits without conversion loss.
		/// </summary>
		private byte _r;
		
		private byte _g;
		
		private byte _b;
		
		private string _tagOwnerName;
		
		/// <summary>
		/// LINQ to SQL creates each row through this parameterless constructor and then fills the
		/// Storage fields, so every field starts at its default (0, false or null) until the column
		/// value is written.
		/// </summary>
		public getTagsSharedInGroupResult()
		{
		}
		
		/// <summary>
		/// Storage makes LINQ to SQL read and write _tagOwner directly, bypassing the property; the
		/// DbType text only describes the server column and is not checked in C#.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_tagOwner", DbType="Int NOT NULL")]
		public int tagOwner
		{
			get
			{
				return this._tagOwner;
			}
			set
			{
				// The inequality check only skips a redundant write, because no change
				// notification is raised here; assigning 5 over 5 leaves the field untouched, and
				// assigning 6 over 5 stores 6.
				if ((this._tagOwner != value))
				{
					this._tagOwner = value;
				}
			}
		}
		
		/// <summary>
		/// CanBeNull=false tells the mapping that the column is never null, yet the setter still
		/// accepts null from application code; the 150-character limit is likewise not enforced
		/// here.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_tagName", DbType="NVarChar(150) NOT NULL", CanBeNull=false)]
		public string tagName
		{
			get
			{
				return this._tagName;
			}
			set
			{
				// String != compares by value, so setting "a" over an equal "a" string instance
				// skips the assignment, while null over "a" counts as different and is stored.
				if ((this._tagName != value))
				{
					this._tagName = value;
				}
			}
		}
		
		/// <summary>
		/// NVarChar(1) NOT NULL with CanBeNull=false, so rows from the database always carry a
		/// one-character permission string.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_permission", DbType="NVarChar(1) NOT NULL", CanBeNull=false)]
		public string permission
		{
			get
			{
				return this._permission;
			}
			set
			{
				if ((this._permission != value))
				{
					this._permission = value;
				}
			}
		}
		
		/// <summary>
		/// TinyInt maps to byte; a value such as 200 round-trips unchanged, and there is no way to
		/// represent a negative value.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_r", DbType="TinyInt NOT NULL")]
		public byte r
		{
			get
			{
				return this._r;
			}
			set
			{
				if ((this._r != value))
				{
					this._r = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_g", DbType="TinyInt NOT NULL")]
		public byte g
		{
			get
			{
				return this._g;
			}
			set
			{
				if ((this._g != value))
				{
					this._g = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_b", DbType="TinyInt NOT NULL")]
		public byte b
		{
			get
			{
				return this._b;
			}
			set
			{
				if ((this._b != value))
				{
					this._b = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_tagOwnerName", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string tagOwnerName
		{
			get
			{
				return this._tagOwnerName;
			}
			set
			{
				if ((this._tagOwnerName != value))
				{
					this._tagOwnerName = value;
				}
			}
		}
	}
	
	public partial class getUsersOfWhichYouAreSupervisorResult
	{
		/// <summary>
		/// Row with one user's id and name; both columns are NOT NULL, so neither member needs a
		/// null check after materialization.
		/// </summary>
		private int _id;
		
		private string _name;
		
		public getUsersOfWhichYouAreSupervisorResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id", DbType="Int NOT NULL")]
		public int id
		{
			get
			{
				return this._id;
			}
			set
			{
				if ((this._id != value))
				{
					this._id = value;
				}
			}
		}
		
		/// <summary>
		/// Name is limited to 50 characters by the column type only; nothing in C# truncates or
		/// rejects longer strings.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_name", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string name
		{
			get
			{
				return this._name;
			}
			set
			{
				if ((this._name != value))
				{
					this._name = value;
				}
			}
		}
	}
	
	public partial class getAllUserIdsOfGroupNameResult
	{
		/// <summary>
		/// The only column is id_user, so a sequence of these rows amounts to a list of user ids,
		/// one per returned row, with duplicates kept if the query returns them.
		/// </summary>
		private int _id_user;
		
		public getAllUserIdsOfGroupNameResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id_user", DbType="Int NOT NULL")]
		public int id_user
		{
			get
			{
				return this._id_user;
			}
			set
			{
				if ((this._id_user != value))
				{
					this._id_user = value;
				}
			}
		}
	}
	
	public partial class getGroupsOfUserResult
	{
		/// <summary>
		/// Declared as name before id. LINQ to SQL matches result columns to members by name, so
		/// this field order does not need to follow the column order of the result set.
		/// </summary>
		private string _name;
		
		private int _id;
		
		public getGroupsOfUserResult()
		{
		}
		
		/// <summary>
		/// Group names here allow 200 characters, which is wider than the 150 used for names in
		/// getSyncGroupsOfUserResult.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_name", DbType="NVarChar(200) NOT NULL", CanBeNull=false)]
		public string name
		{
			get
			{
				return this._name;
			}
			set
			{
				if ((this._name != value))
				{
					this._name = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id", DbType="Int NOT NULL")]
		public int id
		{
			get
			{
				return this._id;
			}
			set
			{
				if ((this._id != value))
				{
					this._id = value;
				}
			}
		}
	}
	
	public partial class getFoldersToWatchOrExcludeFromAutoTaggingResult
	{
		/// <summary>
		/// Describes one folder entry with its path, machine name, owning user, and an exclude
		/// flag; all five columns are NOT NULL, so no member can hold null after a read.
		/// </summary>
		private int _id;
		
		private string _path;
		
		private string _machineName;
		
		private int _idUser;
		
		private bool _exclude;
		
		public getFoldersToWatchOrExcludeFromAutoTaggingResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id", DbType="Int NOT NULL")]
		public int id
		{
			get
			{
				return this._id;
			}
			set
			{
				if ((this._id != value))
				{
					this._id = value;
				}
			}
		}
		
		/// <summary>
		/// NVarChar(255) bounds the stored path length; longer paths must be handled before they
		/// reach the database, since this class does not check.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_path", DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
		public string path
		{
			get
			{
				return this._path;
			}
			set
			{
				if ((this._path != value))
				{
					this._path = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_machineName", DbType="NVarChar(200) NOT NULL", CanBeNull=false)]
		public string machineName
		{
			get
			{
				return this._machineName;
			}
			set
			{
				if ((this._machineName != value))
				{
					this._machineName = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_idUser", DbType="Int NOT NULL")]
		public int idUser
		{
			get
			{
				return this._idUser;
			}
			set
			{
				if ((this._idUser != value))
				{
					this._idUser = value;
				}
			}
		}
		
		/// <summary>
		/// A Bit NOT NULL column maps to bool, so a database 1 becomes true and 0 becomes false,
		/// with no third state available.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_exclude", DbType="Bit NOT NULL")]
		public bool exclude
		{
			get
			{
				return this._exclude;
			}
			set
			{
				if ((this._exclude != value))
				{
					this._exclude = value;
				}
			}
		}
	}
	
	public partial class moveSingleCtWithTagsResult
	{
		/// <summary>
		/// Only idTaggable is NOT NULL in this result; every other column is nullable, so callers
		/// must test HasValue or check for null on each member before using it.
		/// </summary>
		private int _idTaggable;
		
		private System.Nullable<int> _idFile;
		
		private string _fiPath;
		
		private System.Nullable<bool> _fiIsDir;
		
		private string _fiDiskId;
		
		private System.Nullable<int> _idUrl;
		
		private string _uUrl;
		
		private string _uDesc;
		
		private System.Nullable<int> _uOwner;
		
		private System.Nullable<int> _idGen;
		
		private string _gCmdLine;
		
		private string _gDesc;
		
		private System.Nullable<int> _gOwner;
		
		private string _genDesc;
		
		private System.Nullable<int> _gIcon;
		
		public moveSingleCtWithTagsResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_idTaggable", DbType="Int NOT NULL")]
		public int idTaggable
		{
			get
			{
				return this._idTaggable;
			}
			set
			{
				if ((this._idTaggable != value))
				{
					this._idTaggable = value;
				}
			}
		}
		
		/// <summary>
		/// Nullable&lt;int&gt; uses lifted comparison: null != null is false, so the write is
		/// skipped; null != 7 is true, so 7 is stored; 7 != 7 is false, so it is skipped.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_idFile", DbType="Int")]
		public System.Nullable<int> idFile
		{
			get
			{
				return this._idFile;
			}
			set
			{
				if ((this._idFile != value))
				{
					this._idFile = value;
				}
			}
		}
		
		/// <summary>
		/// Unlike the other string columns in this file that carry CanBeNull=false, this one has no
		/// such setting, so fiPath may be null when the row has no file data.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fiPath", DbType="NVarChar(255)")]
		public string fiPath
		{
			get
			{
				return this._fiPath;
			}
			set
			{
				if ((this._fiPath != value))
				{
					this._fiPath = value;
				}
			}
		}
		
		/// <summary>
		/// Nullable&lt;bool&gt; gives three states here: true, false and null, where null means the
		/// column itself was NULL in that row.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fiIsDir", DbType="Bit")]
		public System.Nullable<bool> fiIsDir
		{
			get
			{
				return this._fiIsDir;
			}
			set
			{
				if ((this._fiIsDir != value))
				{
					this._fiIsDir = value;
				}
			}
		}
		
		/// <summary>
		/// Nullable NVarChar(250); both a null and an empty string are possible values and must be
		/// treated as distinct by callers.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fiDiskId", DbType="NVarChar(250)")]
		public string fiDiskId
		{
			get
			{
				return this._fiDiskId;
			}
			set
			{
				if ((this._fiDiskId != value))
				{
					this._fiDiskId = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_idUrl", DbType="Int")]
		public System.Nullable<int> idUrl
		{
			get
			{
				return this._idUrl;
			}
			set
			{
				if ((this._idUrl != value))
				{
					this._idUrl = value;
				}
			}
		}
		
		/// <summary>
		/// NVarChar(MAX) puts no practical length bound on uUrl, and the column is nullable, so
		/// null is possible.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_uUrl", DbType="NVarChar(MAX)")]
		public string uUrl
		{
			get
			{
				return this._uUrl;
			}
			set
			{
				if ((this._uUrl != value))
				{
					this._uUrl = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_uDesc", DbType="NVarChar(200)")]
		public string uDesc
		{
			get
			{
				return this._uDesc;
			}
			set
			{
				if ((this._uDesc != value))
				{
					this._uDesc = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_uOwner", DbType="Int")]
		public System.Nullable<int> uOwner
		{
			get
			{
				return this._uOwner;
			}
			set
			{
				if ((this._uOwner != value))
				{
					this._uOwner = value;
				}
			}
		}
		
		/// <summary>
		/// idGen is nullable like idFile and idUrl; a row can carry any mix of these three ids as
		/// null or set.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_idGen", DbType="Int")]
		public System.Nullable<int> idGen
		{
			get
			{
				return this._idGen;
			}
			set
			{
				if ((this._idGen != value))
				{
					this._idGen = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_gCmdLine", DbType="NVarChar(250)")]
		public string gCmdLine
		{
			get
			{
				return this._gCmdLine;
			}
			set
			{
				if ((this._gCmdLine != value))
				{
					this._gCmdLine = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_gDesc", DbType="NVarChar(200)")]
		public string gDesc
		{
			get
			{
				return this._gDesc;
			}
			set
			{
				if ((this._gDesc != value))
				{
					this._gDesc = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_gOwner", DbType="Int")]
		public System.Nullable<int> gOwner
		{
			get
			{
				return this._gOwner;
			}
			set
			{
				if ((this._gOwner != value))
				{
					this._gOwner = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_genDesc", DbType="NVarChar(200)")]
		public string genDesc
		{
			get
			{
				return this._genDesc;
			}
			set
			{
				if ((this._genDesc != value))
				{
					this._genDesc = value;
				}
			}
		}
		
		/// <summary>
		/// gIcon is a nullable Int; a null here is not the same as 0 and must be tested with
		/// HasValue.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_gIcon", DbType="Int")]
		public System.Nullable<int> gIcon
		{
			get
			{
				return this._gIcon;
			}
			set
			{
				if ((this._gIcon != value))
				{
					this._gIcon = value;
				}
			}
		}
	}
	
	public partial class getRuleOfIdResult
	{
		/// <summary>
		/// Row for a rule. regexp and pattern_end are nullable NVarChar(MAX) strings, while id, the
		/// owner and the four bit flags are NOT NULL.
		/// </summary>
		private int _id;
		
		private string _regexp;
		
		private string _pattern_end;
		
		private bool _show_popup;
		
		private int _id_user_owner;
		
		private bool _pattern_match_whole_word;
		
		private bool _pattern_match_whole_path;
		
		private bool _pattern_neg_match_whole_word;
		
		private bool _pattern_neg_whole_path;
		
		public getRuleOfIdResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id", DbType="Int NOT NULL")]
		public int id
		{
			get
			{
				return this._id;
			}
			set
			{
				if ((this._id != value))
				{
					this._id = value;
				}
			}
		}
		
		/// <summary>
		/// The stored text is passed through as is; nothing here parses or validates it, so an
		/// empty or null value reaches callers unchanged.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_regexp", DbType="NVarChar(MAX)")]
		public string regexp
		{
			get
			{
				return this._regexp;
			}
			set
			{
				if ((this._regexp != value))
				{
					this._regexp = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_pattern_end", DbType="NVarChar(MAX)")]
		public string pattern_end
		{
			get
			{
				return this._pattern_end;
			}
			set
			{
				if ((this._pattern_end != value))
				{
					this._pattern_end = value;
				}
			}
		}
		
		/// <summary>
		/// This flag and the four pattern flags below are Bit NOT NULL mapped to plain bool, so
		/// each is always true or false after a read.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_show_popup", DbType="Bit NOT NULL")]
		public bool show_popup
		{
			get
			{
				return this._show_popup;
			}
			set
			{
				if ((this._show_popup != value))
				{
					this._show_popup = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id_user_owner", DbType="Int NOT NULL")]
		public int id_user_owner
		{
			get
			{
				return this._id_user_owner;
			}
			set
			{
				if ((this._id_user_owner != value))
				{
					this._id_user_owner = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_pattern_match_whole_word", DbType="Bit NOT NULL")]
		public bool pattern_match_whole_word
		{
			get
			{
				return this._pattern_match_whole_word;
			}
			set
			{
				if ((this._pattern_match_whole_word != value))
				{
					this._pattern_match_whole_word = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_pattern_match_whole_path", DbType="Bit NOT NULL")]
		public bool pattern_match_whole_path
		{
			get
			{
				return this._pattern_match_whole_path;
			}
			set
			{
				if ((this._pattern_match_whole_path != value))
				{
					this._pattern_match_whole_path = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_pattern_neg_match_whole_word", DbType="Bit NOT NULL")]
		public bool pattern_neg_match_whole_word
		{
			get
			{
				return this._pattern_neg_match_whole_word;
			}
			set
			{
				if ((this._pattern_neg_match_whole_word != value))
				{
					this._pattern_neg_match_whole_word = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_pattern_neg_whole_path", DbType="Bit NOT NULL")]
		public bool pattern_neg_whole_path
		{
			get
			{
				return this._pattern_neg_whole_path;
			}
			set
			{
				if ((this._pattern_neg_whole_path != value))
				{
					this._pattern_neg_whole_path = value;
				}
			}
		}
	}
	
	public partial class createDefaultShortcutsIfNeededResult
	{
		/// <summary>
		/// Every column in this result is nullable, including every string, which is NVarChar(MAX)
		/// with no CanBeNull setting, so no member can be assumed non-null.
		/// </summary>
		private string _tagName;
		
		private System.Nullable<int> _tagIdOwner;
		
		private System.Nullable<int> _fshIdOwner;
		
		private string _fshPath;
		
		private string _fshMachineName;
		
		private System.Nullable<int> _extIdOwner;
		
		private string _extExt;
		
		private System.Nullable<int> _isAFolderIdOwner;
		
		private System.Nullable<int> _isTaggedIdOwner;
		
		private System.Nullable<int> _isUrlIdOwner;
		
		private System.Nullable<int> _idTabble;
		
		private System.Nullable<int> _idTag;
		
		private System.Nullable<int> _idExt;
		
		private System.Nullable<int> _idFsh;
		
		private System.Nullable<int> _idOwner;
		
		private string _fshName;
		
		public createDefaultShortcutsIfNeededResult()
		{
		}
		
		/// <summary>
		/// tagName here is NVarChar(MAX) and nullable, unlike the NVarChar(150) NOT NULL tagName in
		/// getTagsSharedInGroupResult.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_tagName", DbType="NVarChar(MAX)")]
		public string tagName
		{
			get
			{
				return this._tagName;
			}
			set
			{
				if ((this._tagName != value))
				{
					this._tagName = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_tagIdOwner", DbType="Int")]
		public System.Nullable<int> tagIdOwner
		{
			get
			{
				return this._tagIdOwner;
			}
			set
			{
				if ((this._tagIdOwner != value))
				{
					this._tagIdOwner = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fshIdOwner", DbType="Int")]
		public System.Nullable<int> fshIdOwner
		{
			get
			{
				return this._fshIdOwner;
			}
			set
			{
				if ((this._fshIdOwner != value))
				{
					this._fshIdOwner = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fshPath", DbType="NVarChar(MAX)")]
		public string fshPath
		{
			get
			{
				return this._fshPath;
			}
			set
			{
				if ((this._fshPath != value))
				{
					this._fshPath = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fshMachineName", DbType="NVarChar(MAX)")]
		public string fshMachineName
		{
			get
			{
				return this._fshMachineName;
			}
			set
			{
				if ((this._fshMachineName != value))
				{
					this._fshMachineName = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_extIdOwner", DbType="Int")]
		public System.Nullable<int> extIdOwner
		{
			get
			{
				return this._extIdOwner;
			}
			set
			{
				if ((this._extIdOwner != value))
				{
					this._extIdOwner = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_extExt", DbType="NVarChar(MAX)")]
		public string extExt
		{
			get
			{
				return this._extExt;
			}
			set
			{
				if ((this._extExt != value))
				{
					this._extExt = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_isAFolderIdOwner", DbType="Int")]
		public System.Nullable<int> isAFolderIdOwner
		{
			get
			{
				return this._isAFolderIdOwner;
			}
			set
			{
				if ((this._isAFolderIdOwner != value))
				{
					this._isAFolderIdOwner = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_isTaggedIdOwner", DbType="Int")]
		public System.Nullable<int> isTaggedIdOwner
		{
			get
			{
				return this._isTaggedIdOwner;
			}
			set
			{
				if ((this._isTaggedIdOwner != value))
				{
					this._isTaggedIdOwner = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_isUrlIdOwner", DbType="Int")]
		public System.Nullable<int> isUrlIdOwner
		{
			get
			{
				return this._isUrlIdOwner;
			}
			set
			{
				if ((this._isUrlIdOwner != value))
				{
					this._isUrlIdOwner = value;
				}
			}
		}
		
		/// <summary>
		/// The member name idTabble follows the column name used in Storage; renaming the field
		/// requires updating the Storage string, or the mapping no longer finds it.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_idTabble", DbType="Int")]
		public System.Nullable<int> idTabble
		{
			get
			{
				return this._idTabble;
			}
			set
			{
				if ((this._idTabble != value))
				{
					this._idTabble = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_idTag", DbType="Int")]
		public System.Nullable<int> idTag
		{
			get
			{
				return this._idTag;
			}
			set
			{
				if ((this._idTag != value))
				{
					this._idTag = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_idExt", DbType="Int")]
		public System.Nullable<int> idExt
		{
			get
			{
				return this._idExt;
			}
			set
			{
				if ((this._idExt != value))
				{
					this._idExt = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_idFsh", DbType="Int")]
		public System.Nullable<int> idFsh
		{
			get
			{
				return this._idFsh;
			}
			set
			{
				if ((this._idFsh != value))
				{
					this._idFsh = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_idOwner", DbType="Int")]
		public System.Nullable<int> idOwner
		{
			get
			{
				return this._idOwner;
			}
			set
			{
				if ((this._idOwner != value))
				{
					this._idOwner = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fshName", DbType="NVarChar(MAX)")]
		public string fshName
		{
			get
			{
				return this._fshName;
			}
			set
			{
				if ((this._fshName != value))
				{
					this._fshName = value;
				}
			}
		}
	}
	
	public partial class getSyncGroupsOfUserResult
	{
		/// <summary>
		/// Sync group row. All three columns are NOT NULL, so name is never null and id and idOrg
		/// are plain ints.
		/// </summary>
		private int _id;
		
		private string _name;
		
		private int _idOrg;
		
		public getSyncGroupsOfUserResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id", DbType="Int NOT NULL")]
		public int id
		{
			get
			{
				return this._id;
			}
			set
			{
				if ((this._id != value))
				{
					this._id = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_name", DbType="NVarChar(150) NOT NULL", CanBeNull=false)]
		public string name
		{
			get
			{
				return this._name;
			}
			set
			{
				if ((this._name != value))
				{
					this._name = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_idOrg", DbType="Int NOT NULL")]
		public int idOrg
		{
			get
			{
				return this._idOrg;
			}
			set
			{
				if ((this._idOrg != value))
				{
					this._idOrg = value;
				}
			}
		}
	}
	
	public partial class getFoldersInSyncGroupResult
	{
		/// <summary>
		/// Folder in a sync group, tied to a rule through idRule. All four columns are NOT NULL.
		/// </summary>
		private int _id;
		
		private int _idRule;
		
		private string _path;
		
		private string _machineName;
		
		public getFoldersInSyncGroupResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id", DbType="Int NOT NULL")]
		public int id
		{
			get
			{
				return this._id;
			}
			set
			{
				if ((this._id != value))
				{
					this._id = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_idRule", DbType="Int NOT NULL")]
		public int idRule
		{
			get
			{
				return this._idRule;
			}
			set
			{
				if ((this._idRule != value))
				{
					this._idRule = value;
				}
			}
		}
		
		/// <summary>
		/// This path is NVarChar(MAX), whereas getFoldersToWatchOrExcludeFromAutoTaggingResult caps
		/// path at 255, so values from this result may be longer.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_path", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string path
		{
			get
			{
				return this._path;
			}
			set
			{
				if ((this._path != value))
				{
					this._path = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_machineName", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string machineName
		{
			get
			{
				return this._machineName;
			}
			set
			{
				if ((this._machineName != value))
				{
					this._machineName = value;
				}
			}
		}
	}
	
	public partial class getUsersOfGroupResult
	{
		/// <summary>
		/// User row for a group. The admin and member columns are nullable Int rather than Bit, so
		/// they carry integer values, and null is a separate case from 0.
		/// </summary>
		private string _userName;
		
		private int _idUser;
		
		private System.Nullable<int> _admin;
		
		private System.Nullable<int> _member;
		
		public getUsersOfGroupResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_userName", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string userName
		{
			get
			{
				return this._userName;
			}
			set
			{
				if ((this._userName != value))
				{
					this._userName = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_idUser", DbType="Int NOT NULL")]
		public int idUser
		{
			get
			{
				return this._idUser;
			}
			set
			{
				if ((this._idUser != value))
				{
					this._idUser = value;
				}
			}
		}
		
		/// <summary>
		/// Comparisons on a null admin are lifted: admin == 1 is false and admin != 1 is true when
		/// admin is null, so a plain inequality test treats null as "not 1".
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_admin", DbType="Int")]
		public System.Nullable<int> admin
		{
			get
			{
				return this._admin;
			}
			set
			{
				if ((this._admin != value))
				{
					this._admin = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_member", DbType="Int")]
		public System.Nullable<int> member
		{
			get
			{
				return this._member;
			}
			set
			{
				if ((this._member != value))
				{
					this._member = value;
				}
			}
		}
	}
	
	public partial class getUsersInYourOrganizationResult
	{
		/// <summary>
		/// Row with a user name and id; both columns are NOT NULL, with the name bounded at 50
		/// characters by the column type.
		/// </summary>
		private string _name;
		
		private int _id;
		
		public getUsersInYourOrganizationResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_name", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string name
		{
			get
			{
				return this._name;
			}
			set
			{
				if ((this._name != value))
				{
					this._name = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id", DbType="Int NOT NULL")]
		public int id
		{
			get
			{
				return this._id;
			}
			set
			{
				if ((this._id != value))
				{
					this._id = value;
				}
			}
		}
	}
	
	public partial class resyncGroupNowResult
	{
		/// <summary>
		/// All four columns of this result are NOT NULL, so fiIsDir is a plain bool here, unlike
		/// the Nullable&lt;bool&gt; fiIsDir in moveSingleCtWithTagsResult.
		/// </summary>
		private string _fiPath;
		
		private bool _fiIsDir;
		
		private int _fiIdOrg;
		
		private string _fiMachineName;
		
		public resyncGroupNowResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fiPath", DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
		public string fiPath
		{
			get
			{
				return this._fiPath;
			}
			set
			{
				if ((this._fiPath != value))
				{
					this._fiPath = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fiIsDir", DbType="Bit NOT NULL")]
		public bool fiIsDir
		{
			get
			{
				return this._fiIsDir;
			}
			set
			{
				if ((this._fiIsDir != value))
				{
					this._fiIsDir = value;
				}
			}
		}
		
		/// <summary>
		/// The fiIdOrg value is a non-nullable Int, so every returned row carries an organization
		/// id.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fiIdOrg", DbType="Int NOT NULL")]
		public int fiIdOrg
		{
			get
			{
				return this._fiIdOrg;
			}
			set
			{
				if ((this._fiIdOrg != value))
				{
					this._fiIdOrg = value;
				}
			}
		}
		
		/// <summary>
		/// fiMachineName is bounded at 250 characters and declared CanBeNull=false, so rows read
		/// from the database always carry a machine name string.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fiMachineName", DbType="NVarChar(250) NOT NULL", CanBeNull=false)]
		public string fiMachineName
		{
			get
			{
				return this._fiMachineName;
			}
			set
			{
				if ((this._fiMachineName != value))
				{
					this._fiMachineName = value;
				}
			}
		}
	}
}
#pragma warning restore 1591
