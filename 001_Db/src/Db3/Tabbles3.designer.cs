// Entity classes of the older database (catalog "tabbles"), which dbMigrateFromTabbles3DataContext
// names. Only the columns that the import from that database reads are mapped (through
// FromTabbles3.ReturnValueExportDb); the other tables stand without columns.
#pragma warning disable 1591

namespace Db3
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.ComponentModel;
	using System;
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.atrule")]
	public partial class atrule : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _id;
		
		public atrule()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id", DbType="Int NOT NULL IDENTITY", AutoSync=AutoSync.OnInsert, IsPrimaryKey=true, IsDbGenerated=true)]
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
					this.SendPropertyChanging();
					this._id = value;
					this.SendPropertyChanged("id");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.atruleFolderToExcludeOrInclude")]
	public partial class atruleFolderToExcludeOrInclude
	{
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.atrule_deleted_by_owner")]
	public partial class atrule_deleted_by_owner
	{
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.atrule_path")]
	public partial class atrule_path : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _id_atrule;
		
		public atrule_path()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id_atrule", DbType="Int NOT NULL")]
		public int id_atrule
		{
			get
			{
				return this._id_atrule;
			}
			set
			{
				if ((this._id_atrule != value))
				{
					this.SendPropertyChanging();
					this._id_atrule = value;
					this.SendPropertyChanged("id_atrule");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.atrule_pattern")]
	public partial class atrule_pattern : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _id_atrule;
		
		public atrule_pattern()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id_atrule", DbType="Int NOT NULL")]
		public int id_atrule
		{
			get
			{
				return this._id_atrule;
			}
			set
			{
				if ((this._id_atrule != value))
				{
					this.SendPropertyChanging();
					this._id_atrule = value;
					this.SendPropertyChanged("id_atrule");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.atrule_tag")]
	public partial class atrule_tag : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _id_atrule;
		
		public atrule_tag()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id_atrule", DbType="Int NOT NULL")]
		public int id_atrule
		{
			get
			{
				return this._id_atrule;
			}
			set
			{
				if ((this._id_atrule != value))
				{
					this.SendPropertyChanging();
					this._id_atrule = value;
					this.SendPropertyChanged("id_atrule");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.color")]
	public partial class color : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _id;
		
		private byte _r;
		
		private byte _g;
		
		private byte _b;
		
		private string _name;
		
		public color()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id", DbType="Int NOT NULL IDENTITY", AutoSync=AutoSync.OnInsert, IsPrimaryKey=true, IsDbGenerated=true)]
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
					this.SendPropertyChanging();
					this._id = value;
					this.SendPropertyChanged("id");
				}
			}
		}
		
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
					this.SendPropertyChanging();
					this._r = value;
					this.SendPropertyChanged("r");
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
					this.SendPropertyChanging();
					this._g = value;
					this.SendPropertyChanged("g");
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
					this.SendPropertyChanging();
					this._b = value;
					this.SendPropertyChanged("b");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_name", DbType="NVarChar(MAX)")]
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
					this.SendPropertyChanging();
					this._name = value;
					this.SendPropertyChanged("name");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.color_is_in_palette_of_user")]
	public partial class color_is_in_palette_of_user
	{
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.combo")]
	public partial class combo
	{
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.combo_elem_fext")]
	public partial class combo_elem_fext
	{
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.combo_elem_fext_neg")]
	public partial class combo_elem_fext_neg
	{
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.combo_elem_isfolder")]
	public partial class combo_elem_isfolder
	{
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.combo_elem_isfolder_neg")]
	public partial class combo_elem_isfolder_neg
	{
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.combo_elem_isurl")]
	public partial class combo_elem_isurl
	{
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.combo_elem_isurl_neg")]
	public partial class combo_elem_isurl_neg
	{
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.combo_elem_tag")]
	public partial class combo_elem_tag
	{
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.combo_elem_tag_neg")]
	public partial class combo_elem_tag_neg
	{
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.combo_opened_by_user_at_time")]
	public partial class combo_opened_by_user_at_time
	{
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.computer")]
	public partial class computer
	{
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.fextension")]
	public partial class fextension
	{
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.file")]
	public partial class @file
	{
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.frontierServerTabble")]
	public partial class frontierServerTabble
	{
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.fshortcut")]
	public partial class fshortcut
	{
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.generic")]
	public partial class generic
	{
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.inputTabbleLogical")]
	public partial class inputTabbleLogical
	{
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.input_ct_logical")]
	public partial class input_ct_logical
	{
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.isafolder")]
	public partial class isafolder
	{
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.istagged")]
	public partial class istagged
	{
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.isurl")]
	public partial class isurl
	{
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.misc")]
	public partial class misc
	{
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.name_of_diskid")]
	public partial class name_of_diskid
	{
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.organization")]
	public partial class organization
	{
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.spid_id")]
	public partial class spid_id
	{
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.spid_initDataOfTabble")]
	public partial class spid_initDataOfTabble
	{
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.spid_phCt")]
	public partial class spid_phCt
	{
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.spid_phTabble")]
	public partial class spid_phTabble
	{
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.sync_folder_group")]
	public partial class sync_folder_group
	{
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.synced_folder")]
	public partial class synced_folder
	{
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tabble")]
	public partial class tabble
	{
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tabble_is_child_of_tag_for_user")]
	public partial class tabble_is_child_of_tag_for_user
	{
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tabble_last_opened_by_user")]
	public partial class tabble_last_opened_by_user
	{
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tag")]
	public partial class tag : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _id;
		
		public tag()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id", DbType="Int NOT NULL IDENTITY", AutoSync=AutoSync.OnInsert, IsPrimaryKey=true, IsDbGenerated=true)]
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
					this.SendPropertyChanging();
					this._id = value;
					this.SendPropertyChanged("id");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tag_last_added_to_some_taggable_by_user")]
	public partial class tag_last_added_to_some_taggable_by_user
	{
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tag_shared_with_group")]
	public partial class tag_shared_with_group
	{
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.taggable")]
	public partial class taggable
	{
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.taggableLastOpenedByUser")]
	public partial class taggableLastOpenedByUser
	{
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.taggableLastTaggedByUser")]
	public partial class taggableLastTaggedByUser
	{
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.taggable_has_tag")]
	public partial class taggable_has_tag
	{
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.timestamp")]
	public partial class timestamp
	{
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.ugroup")]
	public partial class ugroup
	{
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.url")]
	public partial class url
	{
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.user")]
	public partial class user : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _id;
		
		private string _email;
		
		private string _password;
		
		private System.Nullable<bool> _can_create_tags;
		
		private System.Nullable<bool> _can_delete_tags;
		
		private System.Nullable<bool> _can_rename_tags;
		
		private System.Nullable<bool> _can_share_tags;
		
		private System.Nullable<bool> _can_tag_files;
		
		private System.Nullable<bool> _can_untag_files;
		
		private System.Nullable<bool> _is_super_user;
		
		public user()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id", DbType="Int NOT NULL IDENTITY", AutoSync=AutoSync.OnInsert, IsPrimaryKey=true, IsDbGenerated=true)]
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
					this.SendPropertyChanging();
					this._id = value;
					this.SendPropertyChanged("id");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_email", DbType="NVarChar(MAX)")]
		public string email
		{
			get
			{
				return this._email;
			}
			set
			{
				if ((this._email != value))
				{
					this.SendPropertyChanging();
					this._email = value;
					this.SendPropertyChanged("email");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_password", DbType="NVarChar(MAX)")]
		public string password
		{
			get
			{
				return this._password;
			}
			set
			{
				if ((this._password != value))
				{
					this.SendPropertyChanging();
					this._password = value;
					this.SendPropertyChanged("password");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_can_create_tags", DbType="Bit")]
		public System.Nullable<bool> can_create_tags
		{
			get
			{
				return this._can_create_tags;
			}
			set
			{
				if ((this._can_create_tags != value))
				{
					this.SendPropertyChanging();
					this._can_create_tags = value;
					this.SendPropertyChanged("can_create_tags");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_can_delete_tags", DbType="Bit")]
		public System.Nullable<bool> can_delete_tags
		{
			get
			{
				return this._can_delete_tags;
			}
			set
			{
				if ((this._can_delete_tags != value))
				{
					this.SendPropertyChanging();
					this._can_delete_tags = value;
					this.SendPropertyChanged("can_delete_tags");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_can_rename_tags", DbType="Bit")]
		public System.Nullable<bool> can_rename_tags
		{
			get
			{
				return this._can_rename_tags;
			}
			set
			{
				if ((this._can_rename_tags != value))
				{
					this.SendPropertyChanging();
					this._can_rename_tags = value;
					this.SendPropertyChanged("can_rename_tags");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_can_share_tags", DbType="Bit")]
		public System.Nullable<bool> can_share_tags
		{
			get
			{
				return this._can_share_tags;
			}
			set
			{
				if ((this._can_share_tags != value))
				{
					this.SendPropertyChanging();
					this._can_share_tags = value;
					this.SendPropertyChanged("can_share_tags");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_can_tag_files", DbType="Bit")]
		public System.Nullable<bool> can_tag_files
		{
			get
			{
				return this._can_tag_files;
			}
			set
			{
				if ((this._can_tag_files != value))
				{
					this.SendPropertyChanging();
					this._can_tag_files = value;
					this.SendPropertyChanged("can_tag_files");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_can_untag_files", DbType="Bit")]
		public System.Nullable<bool> can_untag_files
		{
			get
			{
				return this._can_untag_files;
			}
			set
			{
				if ((this._can_untag_files != value))
				{
					this.SendPropertyChanging();
					this._can_untag_files = value;
					this.SendPropertyChanged("can_untag_files");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_is_super_user", DbType="Bit")]
		public System.Nullable<bool> is_super_user
		{
			get
			{
				return this._is_super_user;
			}
			set
			{
				if ((this._is_super_user != value))
				{
					this.SendPropertyChanging();
					this._is_super_user = value;
					this.SendPropertyChanged("is_super_user");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.user_belongs_to_group")]
	public partial class user_belongs_to_group
	{
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.user_created_default_shortcuts_on_machine")]
	public partial class user_created_default_shortcuts_on_machine
	{
	}
}
#pragma warning restore 1591
