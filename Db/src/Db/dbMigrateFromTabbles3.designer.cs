#pragma warning disable 1591

namespace Db
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System;
	using Db3;

	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="tabbles")]
	public partial class dbMigrateFromTabbles3DataContext : System.Data.Linq.DataContext
	{
		
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();
		
    #region Extensibility Method Definitions
    partial void OnCreated();
    #endregion
		public dbMigrateFromTabbles3DataContext() :
				base(global::Db.Properties.Settings.Default.tabblesConnectionString5, mappingSource)
		{
			OnCreated();
		}
		
		public dbMigrateFromTabbles3DataContext(string connection) :
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		public dbMigrateFromTabbles3DataContext(System.Data.IDbConnection connection) :
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		public dbMigrateFromTabbles3DataContext(string connection, System.Data.Linq.Mapping.MappingSource mappingSource) :
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		public dbMigrateFromTabbles3DataContext(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) :
				base(connection, mappingSource)
		{
			OnCreated();
		}


		public System.Data.Linq.Table<atrule> atrules
		{
			get
			{
					return this.GetTable<atrule>();
			}
		}
		
		public System.Data.Linq.Table<user_created_default_shortcuts_on_machine> user_created_default_shortcuts_on_machines
		{
			get
			{
					return this.GetTable<user_created_default_shortcuts_on_machine>();
			}
		}

		public System.Data.Linq.Table<atrule_deleted_by_owner> atrule_deleted_by_owners
		{
			get
			{
					return this.GetTable<atrule_deleted_by_owner>();
			}
		}

		public System.Data.Linq.Table<atrule_path> atrule_paths
		{
			get
			{
					return this.GetTable<atrule_path>();
			}
		}

		public System.Data.Linq.Table<atrule_pattern> atrule_patterns
		{
			get
			{
					return this.GetTable<atrule_pattern>();
			}
		}

		public System.Data.Linq.Table<atrule_tag> atrule_tags
		{
			get
			{
					return this.GetTable<atrule_tag>();
			}
		}
		
		public System.Data.Linq.Table<atruleFolderToExcludeOrInclude> atruleFolderToExcludeOrIncludes
		{
			get
			{
					return this.GetTable<atruleFolderToExcludeOrInclude>();
			}
		}
		
		public System.Data.Linq.Table<color> colors
		{
			get
			{
					return this.GetTable<color>();
			}
		}
		
		public System.Data.Linq.Table<color_is_in_palette_of_user> color_is_in_palette_of_users
		{
			get
			{
					return this.GetTable<color_is_in_palette_of_user>();
			}
		}
		
		public System.Data.Linq.Table<combo> combos
		{
			get
			{
					return this.GetTable<combo>();
			}
		}
		
		public System.Data.Linq.Table<combo_elem_fext> combo_elem_fexts
		{
			get
			{
					return this.GetTable<combo_elem_fext>();
			}
		}
		
		public System.Data.Linq.Table<combo_elem_fext_neg> combo_elem_fext_negs
		{
			get
			{
					return this.GetTable<combo_elem_fext_neg>();
			}
		}
		
		public System.Data.Linq.Table<combo_elem_isfolder> combo_elem_isfolders
		{
			get
			{
					return this.GetTable<combo_elem_isfolder>();
			}
		}
		
		public System.Data.Linq.Table<combo_elem_isfolder_neg> combo_elem_isfolder_negs
		{
			get
			{
					return this.GetTable<combo_elem_isfolder_neg>();
			}
		}

		public System.Data.Linq.Table<combo_elem_isurl> combo_elem_isurls
		{
			get
			{
					return this.GetTable<combo_elem_isurl>();
			}
		}
		
		public System.Data.Linq.Table<combo_elem_isurl_neg> combo_elem_isurl_negs
		{
			get
			{
					return this.GetTable<combo_elem_isurl_neg>();
			}
		}
		
		public System.Data.Linq.Table<combo_elem_tag> combo_elem_tags
		{
			get
			{
					return this.GetTable<combo_elem_tag>();
			}
		}

		public System.Data.Linq.Table<combo_elem_tag_neg> combo_elem_tag_negs
		{
			get
			{
					return this.GetTable<combo_elem_tag_neg>();
			}
		}
		
		public System.Data.Linq.Table<combo_opened_by_user_at_time> combo_opened_by_user_at_times
		{
			get
			{
					return this.GetTable<combo_opened_by_user_at_time>();
			}
		}
		
		public System.Data.Linq.Table<computer> computers
		{
			get
			{
					return this.GetTable<computer>();
			}
		}

		public System.Data.Linq.Table<fextension> fextensions
		{
			get
			{
					return this.GetTable<fextension>();
			}
		}
		
		public System.Data.Linq.Table<file> files
		{
			get
			{
					return this.GetTable<file>();
			}
		}
		
		public System.Data.Linq.Table<frontierServerTabble> frontierServerTabbles
		{
			get
			{
					return this.GetTable<frontierServerTabble>();
			}
		}
		
		public System.Data.Linq.Table<fshortcut> fshortcuts
		{
			get
			{
					return this.GetTable<fshortcut>();
			}
		}
		
		public System.Data.Linq.Table<generic> generics
		{
			get
			{
					return this.GetTable<generic>();
			}
		}

		public System.Data.Linq.Table<input_ct_logical> input_ct_logicals
		{
			get
			{
					return this.GetTable<input_ct_logical>();
			}
		}
		
		public System.Data.Linq.Table<inputTabbleLogical> inputTabbleLogicals
		{
			get
			{
					return this.GetTable<inputTabbleLogical>();
			}
		}
		
		public System.Data.Linq.Table<isafolder> isafolders
		{
			get
			{
					return this.GetTable<isafolder>();
			}
		}
		
		public System.Data.Linq.Table<istagged> istaggeds
		{
			get
			{
					return this.GetTable<istagged>();
			}
		}
		
		public System.Data.Linq.Table<isurl> isurls
		{
			get
			{
					return this.GetTable<isurl>();
			}
		}

		public System.Data.Linq.Table<misc> miscs
		{
			get
			{
					return this.GetTable<misc>();
			}
		}
		
		public System.Data.Linq.Table<name_of_diskid> name_of_diskids
		{
			get
			{
					return this.GetTable<name_of_diskid>();
			}
		}
		
		public System.Data.Linq.Table<organization> organizations
		{
			get
			{
					return this.GetTable<organization>();
			}
		}
		
		public System.Data.Linq.Table<spid_id> spid_ids
		{
			get
			{
					return this.GetTable<spid_id>();
			}
		}
		
		public System.Data.Linq.Table<spid_initDataOfTabble> spid_initDataOfTabbles
		{
			get
			{
					return this.GetTable<spid_initDataOfTabble>();
			}
		}
		
		public System.Data.Linq.Table<spid_phCt> spid_phCts
		{
			get
			{
					return this.GetTable<spid_phCt>();
			}
		}

		public System.Data.Linq.Table<spid_phTabble> spid_phTabbles
		{
			get
			{
					return this.GetTable<spid_phTabble>();
			}
		}

		public System.Data.Linq.Table<sync_folder_group> sync_folder_groups
		{
			get
			{
					return this.GetTable<sync_folder_group>();
			}
		}

		public System.Data.Linq.Table<synced_folder> synced_folders
		{
			get
			{
					return this.GetTable<synced_folder>();
			}
		}
		
		public System.Data.Linq.Table<tabble> tabbles
		{
			get
			{
					return this.GetTable<tabble>();
			}
		}
		
		public System.Data.Linq.Table<tabble_is_child_of_tag_for_user> tabble_is_child_of_tag_for_users
		{
			get
			{
					return this.GetTable<tabble_is_child_of_tag_for_user>();
			}
		}
		
		public System.Data.Linq.Table<tabble_last_opened_by_user> tabble_last_opened_by_users
		{
			get
			{
					return this.GetTable<tabble_last_opened_by_user>();
			}
		}

		public System.Data.Linq.Table<tag> tags
		{
			get
			{
					return this.GetTable<tag>();
			}
		}
		
		public System.Data.Linq.Table<tag_last_added_to_some_taggable_by_user> tag_last_added_to_some_taggable_by_users
		{
			get
			{
					return this.GetTable<tag_last_added_to_some_taggable_by_user>();
			}
		}

		public System.Data.Linq.Table<tag_shared_with_group> tag_shared_with_groups
		{
			get
			{
					return this.GetTable<tag_shared_with_group>();
			}
		}

		public System.Data.Linq.Table<taggable> taggables
		{
			get
			{
					return this.GetTable<taggable>();
			}
		}

		public System.Data.Linq.Table<taggable_has_tag> taggable_has_tags
		{
			get
			{
					return this.GetTable<taggable_has_tag>();
			}
		}
		
		public System.Data.Linq.Table<taggableLastOpenedByUser> taggableLastOpenedByUsers
		{
			get
			{
					return this.GetTable<taggableLastOpenedByUser>();
			}
		}
		
		public System.Data.Linq.Table<taggableLastTaggedByUser> taggableLastTaggedByUsers
		{
			get
			{
					return this.GetTable<taggableLastTaggedByUser>();
			}
		}
		
		public System.Data.Linq.Table<timestamp> timestamps
		{
			get
			{
					return this.GetTable<timestamp>();
			}
		}

		public System.Data.Linq.Table<ugroup> ugroups
		{
			get
			{
					return this.GetTable<ugroup>();
			}
		}
		
		public System.Data.Linq.Table<url> urls
		{
			get
			{
					return this.GetTable<url>();
			}
		}
		
		public System.Data.Linq.Table<user> users
		{
			get
			{
					return this.GetTable<user>();
			}
		}
		
		public System.Data.Linq.Table<user_belongs_to_group> user_belongs_to_groups
		{
			get
			{
					return this.GetTable<user_belongs_to_group>();
			}
		}
	}

	public class getFixedUserDataResult
	{
		private System.Nullable<int> _dbVersion;
		
		private int _uid;
		
		private int _wsTagId;
		
		private int _wsTabbleId;
		
		private string _wsTagName;
		
		private int _favTagId;
		
		private int _favTabbleId;
		
		private string _favTagName;
		
		private int _compTagId;
		
		private int _compTabbleId;
		
		private string _compTagName;
		
		private byte _colGenR;
		
		private byte _colGenG;
		
		private byte _colGenB;
		
		private int _colGenId;
		
		private byte _colCompR;
		
		private byte _colCompG;
		
		private byte _colCompB;
		
		private int _colGenId1;
		
		private int _colCompId;
		
		private string _activation_key;
		
		private string _windows_username;
		
		private System.Nullable<bool> _special_overlay_is_enabled;
		
		private int _organization;
		
		private bool _is_super_user;
		
		private System.Nullable<bool> _thumbnailCacheActive;
		
		private string _thumbnailCacheFolder;
		
		private string _nameTagConfid0;
		
		private string _nameTagConfid1;
		
		private string _nameTagConfid2;
		
		private string _nameTagConfid3;
		
		private System.Nullable<int> _idOwnerTagConfid0;
		
		private System.Nullable<int> _idOwnerTagConfid1;
		
		private System.Nullable<int> _idOwnerTagConfid2;
		
		private System.Nullable<int> _idOwnerTagConfid3;
		
		private string _sharedFileDataFolder;
		
		public getFixedUserDataResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dbVersion", DbType="Int")]
		public System.Nullable<int> dbVersion
		{
			get
			{
				return this._dbVersion;
			}
			set
			{
				if ((this._dbVersion != value))
				{
					this._dbVersion = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_uid", DbType="Int NOT NULL")]
		public int uid
		{
			get
			{
				return this._uid;
			}
			set
			{
				if ((this._uid != value))
				{
					this._uid = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_wsTagId", DbType="Int NOT NULL")]
		public int wsTagId
		{
			get
			{
				return this._wsTagId;
			}
			set
			{
				if ((this._wsTagId != value))
				{
					this._wsTagId = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_wsTabbleId", DbType="Int NOT NULL")]
		public int wsTabbleId
		{
			get
			{
				return this._wsTabbleId;
			}
			set
			{
				if ((this._wsTabbleId != value))
				{
					this._wsTabbleId = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_wsTagName", DbType="NVarChar(150) NOT NULL", CanBeNull=false)]
		public string wsTagName
		{
			get
			{
				return this._wsTagName;
			}
			set
			{
				if ((this._wsTagName != value))
				{
					this._wsTagName = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_favTagId", DbType="Int NOT NULL")]
		public int favTagId
		{
			get
			{
				return this._favTagId;
			}
			set
			{
				if ((this._favTagId != value))
				{
					this._favTagId = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_favTabbleId", DbType="Int NOT NULL")]
		public int favTabbleId
		{
			get
			{
				return this._favTabbleId;
			}
			set
			{
				if ((this._favTabbleId != value))
				{
					this._favTabbleId = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_favTagName", DbType="NVarChar(150) NOT NULL", CanBeNull=false)]
		public string favTagName
		{
			get
			{
				return this._favTagName;
			}
			set
			{
				if ((this._favTagName != value))
				{
					this._favTagName = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_compTagId", DbType="Int NOT NULL")]
		public int compTagId
		{
			get
			{
				return this._compTagId;
			}
			set
			{
				if ((this._compTagId != value))
				{
					this._compTagId = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_compTabbleId", DbType="Int NOT NULL")]
		public int compTabbleId
		{
			get
			{
				return this._compTabbleId;
			}
			set
			{
				if ((this._compTabbleId != value))
				{
					this._compTabbleId = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_compTagName", DbType="NVarChar(150) NOT NULL", CanBeNull=false)]
		public string compTagName
		{
			get
			{
				return this._compTagName;
			}
			set
			{
				if ((this._compTagName != value))
				{
					this._compTagName = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_colGenR", DbType="TinyInt NOT NULL")]
		public byte colGenR
		{
			get
			{
				return this._colGenR;
			}
			set
			{
				if ((this._colGenR != value))
				{
					this._colGenR = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_colGenG", DbType="TinyInt NOT NULL")]
		public byte colGenG
		{
			get
			{
				return this._colGenG;
			}
			set
			{
				if ((this._colGenG != value))
				{
					this._colGenG = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_colGenB", DbType="TinyInt NOT NULL")]
		public byte colGenB
		{
			get
			{
				return this._colGenB;
			}
			set
			{
				if ((this._colGenB != value))
				{
					this._colGenB = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_colGenId", DbType="Int NOT NULL")]
		public int colGenId
		{
			get
			{
				return this._colGenId;
			}
			set
			{
				if ((this._colGenId != value))
				{
					this._colGenId = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_colCompR", DbType="TinyInt NOT NULL")]
		public byte colCompR
		{
			get
			{
				return this._colCompR;
			}
			set
			{
				if ((this._colCompR != value))
				{
					this._colCompR = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_colCompG", DbType="TinyInt NOT NULL")]
		public byte colCompG
		{
			get
			{
				return this._colCompG;
			}
			set
			{
				if ((this._colCompG != value))
				{
					this._colCompG = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_colCompB", DbType="TinyInt NOT NULL")]
		public byte colCompB
		{
			get
			{
				return this._colCompB;
			}
			set
			{
				if ((this._colCompB != value))
				{
					this._colCompB = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_colGenId1", DbType="Int NOT NULL")]
		public int colGenId1
		{
			get
			{
				return this._colGenId1;
			}
			set
			{
				if ((this._colGenId1 != value))
				{
					this._colGenId1 = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_colCompId", DbType="Int NOT NULL")]
		public int colCompId
		{
			get
			{
				return this._colCompId;
			}
			set
			{
				if ((this._colCompId != value))
				{
					this._colCompId = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_activation_key", DbType="NVarChar(250)")]
		public string activation_key
		{
			get
			{
				return this._activation_key;
			}
			set
			{
				if ((this._activation_key != value))
				{
					this._activation_key = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_windows_username", DbType="NVarChar(250)")]
		public string windows_username
		{
			get
			{
				return this._windows_username;
			}
			set
			{
				if ((this._windows_username != value))
				{
					this._windows_username = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_special_overlay_is_enabled", DbType="Bit")]
		public System.Nullable<bool> special_overlay_is_enabled
		{
			get
			{
				return this._special_overlay_is_enabled;
			}
			set
			{
				if ((this._special_overlay_is_enabled != value))
				{
					this._special_overlay_is_enabled = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_organization", DbType="Int NOT NULL")]
		public int organization
		{
			get
			{
				return this._organization;
			}
			set
			{
				if ((this._organization != value))
				{
					this._organization = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_is_super_user", DbType="Bit NOT NULL")]
		public bool is_super_user
		{
			get
			{
				return this._is_super_user;
			}
			set
			{
				if ((this._is_super_user != value))
				{
					this._is_super_user = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_thumbnailCacheActive", DbType="Bit")]
		public System.Nullable<bool> thumbnailCacheActive
		{
			get
			{
				return this._thumbnailCacheActive;
			}
			set
			{
				if ((this._thumbnailCacheActive != value))
				{
					this._thumbnailCacheActive = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_thumbnailCacheFolder", DbType="NVarChar(255)")]
		public string thumbnailCacheFolder
		{
			get
			{
				return this._thumbnailCacheFolder;
			}
			set
			{
				if ((this._thumbnailCacheFolder != value))
				{
					this._thumbnailCacheFolder = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nameTagConfid0", DbType="NVarChar(MAX)")]
		public string nameTagConfid0
		{
			get
			{
				return this._nameTagConfid0;
			}
			set
			{
				if ((this._nameTagConfid0 != value))
				{
					this._nameTagConfid0 = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nameTagConfid1", DbType="NVarChar(MAX)")]
		public string nameTagConfid1
		{
			get
			{
				return this._nameTagConfid1;
			}
			set
			{
				if ((this._nameTagConfid1 != value))
				{
					this._nameTagConfid1 = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nameTagConfid2", DbType="NVarChar(MAX)")]
		public string nameTagConfid2
		{
			get
			{
				return this._nameTagConfid2;
			}
			set
			{
				if ((this._nameTagConfid2 != value))
				{
					this._nameTagConfid2 = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nameTagConfid3", DbType="NVarChar(MAX)")]
		public string nameTagConfid3
		{
			get
			{
				return this._nameTagConfid3;
			}
			set
			{
				if ((this._nameTagConfid3 != value))
				{
					this._nameTagConfid3 = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_idOwnerTagConfid0", DbType="Int")]
		public System.Nullable<int> idOwnerTagConfid0
		{
			get
			{
				return this._idOwnerTagConfid0;
			}
			set
			{
				if ((this._idOwnerTagConfid0 != value))
				{
					this._idOwnerTagConfid0 = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_idOwnerTagConfid1", DbType="Int")]
		public System.Nullable<int> idOwnerTagConfid1
		{
			get
			{
				return this._idOwnerTagConfid1;
			}
			set
			{
				if ((this._idOwnerTagConfid1 != value))
				{
					this._idOwnerTagConfid1 = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_idOwnerTagConfid2", DbType="Int")]
		public System.Nullable<int> idOwnerTagConfid2
		{
			get
			{
				return this._idOwnerTagConfid2;
			}
			set
			{
				if ((this._idOwnerTagConfid2 != value))
				{
					this._idOwnerTagConfid2 = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_idOwnerTagConfid3", DbType="Int")]
		public System.Nullable<int> idOwnerTagConfid3
		{
			get
			{
				return this._idOwnerTagConfid3;
			}
			set
			{
				if ((this._idOwnerTagConfid3 != value))
				{
					this._idOwnerTagConfid3 = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_sharedFileDataFolder", DbType="NVarChar(250)")]
		public string sharedFileDataFolder
		{
			get
			{
				return this._sharedFileDataFolder;
			}
			set
			{
				if ((this._sharedFileDataFolder != value))
				{
					this._sharedFileDataFolder = value;
				}
			}
		}
	}

	public class getFilesToMoveResult
	{
		private bool _isDir;
		
		private string _path;
		
		private string _machineName;
		
		public getFilesToMoveResult()
		{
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
	}

	public class addCommentToTaggableResult
	{
		
		private bool _is_super_user;
		
		public addCommentToTaggableResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_is_super_user", DbType="Bit NOT NULL")]
		public bool is_super_user
		{
			get
			{
				return this._is_super_user;
			}
			set
			{
				if ((this._is_super_user != value))
				{
					this._is_super_user = value;
				}
			}
		}
	}

	public class getCommentsOfTaggableResult
	{
		private string _userName;
		
		private string _commentText;
		
		private System.DateTime _dateCreated;
		
		private System.DateTime _dateModified;
		
		private int _idTaggable;
		
		private int _idComment;
		
		private int _idUserAuthor;
		
		private int _canEditOrDelete;
		
		public getCommentsOfTaggableResult()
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_commentText", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string commentText
		{
			get
			{
				return this._commentText;
			}
			set
			{
				if ((this._commentText != value))
				{
					this._commentText = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dateCreated", DbType="DateTime NOT NULL")]
		public System.DateTime dateCreated
		{
			get
			{
				return this._dateCreated;
			}
			set
			{
				if ((this._dateCreated != value))
				{
					this._dateCreated = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dateModified", DbType="DateTime NOT NULL")]
		public System.DateTime dateModified
		{
			get
			{
				return this._dateModified;
			}
			set
			{
				if ((this._dateModified != value))
				{
					this._dateModified = value;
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_idComment", DbType="Int NOT NULL")]
		public int idComment
		{
			get
			{
				return this._idComment;
			}
			set
			{
				if ((this._idComment != value))
				{
					this._idComment = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_idUserAuthor", DbType="Int NOT NULL")]
		public int idUserAuthor
		{
			get
			{
				return this._idUserAuthor;
			}
			set
			{
				if ((this._idUserAuthor != value))
				{
					this._idUserAuthor = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_canEditOrDelete", DbType="Int NOT NULL")]
		public int canEditOrDelete
		{
			get
			{
				return this._canEditOrDelete;
			}
			set
			{
				if ((this._canEditOrDelete != value))
				{
					this._canEditOrDelete = value;
				}
			}
		}
	}
}
#pragma warning restore 1591
