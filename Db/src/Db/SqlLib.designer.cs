using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;
using System.Linq.Expressions;

namespace Db
{
	public partial class resyncFileResult
	{
		
		private int _idTaggable;
		
		private System.Nullable<int> _idFile;
		
		private string _fiPath;
		
		private System.Nullable<bool> _fiIsDir;
		
		private string _fiMachineName;
		
		private System.Nullable<int> _fiOrg;
		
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
		
		public resyncFileResult()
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fiMachineName", DbType="NVarChar(250)")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fiOrg", DbType="Int")]
		public System.Nullable<int> fiOrg
		{
			get
			{
				return this._fiOrg;
			}
			set
			{
				if ((this._fiOrg != value))
				{
					this._fiOrg = value;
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
	
	public partial class deleteAllFilesMatchingPathInOrgResult
	{
		
		private System.Nullable<int> _idTaggable;
		
		private string _fiPath;
		
		public deleteAllFilesMatchingPathInOrgResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_idTaggable", DbType="Int")]
		public System.Nullable<int> idTaggable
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fiPath", DbType="NVarChar(MAX)")]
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
	}
	
	public partial class createTabbleResult
	{
		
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
		
		public createTabbleResult()
		{
		}
		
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
	
	public partial class getLocationsWhereTaggingIsForbiddenResult
	{
		
		private string _prefixToPrevent;
		
		public getLocationsWhereTaggingIsForbiddenResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_prefixToPrevent", DbType="NVarChar(250) NOT NULL", CanBeNull=false)]
		public string prefixToPrevent
		{
			get
			{
				return this._prefixToPrevent;
			}
			set
			{
				if ((this._prefixToPrevent != value))
				{
					this._prefixToPrevent = value;
				}
			}
		}
	}
	
	public partial class renameTagResult
	{
		
		private int _id;
		
		private string _path;
		
		private bool _isDir;
		
		private string _machineName;
		
		private int _idTaggable;
		
		private int _idOrganization;
		
		private string _comment;
		
		public renameTagResult()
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_isDir", DbType="Bit NOT NULL")]
		public bool isDir
		{
			get
			{
				return this._isDir;
			}
			set
			{
				if ((this._isDir != value))
				{
					this._isDir = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_machineName", DbType="NVarChar(250) NOT NULL", CanBeNull=false)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_idOrganization", DbType="Int NOT NULL")]
		public int idOrganization
		{
			get
			{
				return this._idOrganization;
			}
			set
			{
				if ((this._idOrganization != value))
				{
					this._idOrganization = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_comment", DbType="NText", UpdateCheck=UpdateCheck.Never)]
		public string comment
		{
			get
			{
				return this._comment;
			}
			set
			{
				if ((this._comment != value))
				{
					this._comment = value;
				}
			}
		}
	}
	
	public partial class deleteTabbleAndRelatedRulesResult
	{
		
		private string _filePath;
		
		private string _machineName;
		
		public deleteTabbleAndRelatedRulesResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_filePath", DbType="NVarChar(MAX)")]
		public string filePath
		{
			get
			{
				return this._filePath;
			}
			set
			{
				if ((this._filePath != value))
				{
					this._filePath = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_machineName", DbType="NVarChar(MAX)")]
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
	
	public partial class getGroupsThatUserCanAssignToTabbleResult
	{
		
		private string _name;
		
		private int _id;
		
		private bool _admin;
		
		private System.Nullable<int> _tabbleIsInGroupW;
		
		private System.Nullable<int> _tabbleIsInGroupR;
		
		public getGroupsThatUserCanAssignToTabbleResult()
		{
		}
		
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_admin", DbType="Bit NOT NULL")]
		public bool admin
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_tabbleIsInGroupW", DbType="Int")]
		public System.Nullable<int> tabbleIsInGroupW
		{
			get
			{
				return this._tabbleIsInGroupW;
			}
			set
			{
				if ((this._tabbleIsInGroupW != value))
				{
					this._tabbleIsInGroupW = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_tabbleIsInGroupR", DbType="Int")]
		public System.Nullable<int> tabbleIsInGroupR
		{
			get
			{
				return this._tabbleIsInGroupR;
			}
			set
			{
				if ((this._tabbleIsInGroupR != value))
				{
					this._tabbleIsInGroupR = value;
				}
			}
		}
	}
}
#pragma warning restore 1591
