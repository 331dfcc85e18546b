// Entity classes of the current database (catalog "tabbles4") whose rows an export of that database
// hands to the import (FromTabbles4.ReturnValueExportDb). Only the columns that the import reads are
// mapped; user2, file2, generic2 and atrulePath2 are the tables user, file, generic and atrule_path.
#pragma warning disable 1591

namespace Db4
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
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.atrule_path")]
	public partial class atrulePath2 : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _idAtrule;
		
		public atrulePath2()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_idAtrule", DbType="Int NOT NULL")]
		public int idAtrule
		{
			get
			{
				return this._idAtrule;
			}
			set
			{
				if ((this._idAtrule != value))
				{
					this.SendPropertyChanging();
					this._idAtrule = value;
					this.SendPropertyChanged("idAtrule");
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
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.url")]
	public partial class url
	{
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.file")]
	public partial class file2
	{
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.generic")]
	public partial class generic2
	{
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.user")]
	public partial class user2 : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _id;
		
		private string _name;
		
		private System.Data.Linq.Binary _pwdHash;
		
		private bool _can_create_tags;
		
		private bool _can_delete_tags;
		
		private bool _can_rename_tags;
		
		private bool _can_share_tags;
		
		private bool _can_tag_files;
		
		private bool _can_untag_files;
		
		private System.Nullable<bool> _can_move_shared_tags;
		
		private bool _is_super_user;
		
		public user2()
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_pwdHash", DbType="VarBinary(MAX)")]
		public System.Data.Linq.Binary pwdHash
		{
			get
			{
				return this._pwdHash;
			}
			set
			{
				if ((this._pwdHash != value))
				{
					this.SendPropertyChanging();
					this._pwdHash = value;
					this.SendPropertyChanged("pwdHash");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_can_create_tags", DbType="Bit NOT NULL")]
		public bool can_create_tags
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_can_delete_tags", DbType="Bit NOT NULL")]
		public bool can_delete_tags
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_can_rename_tags", DbType="Bit NOT NULL")]
		public bool can_rename_tags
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_can_share_tags", DbType="Bit NOT NULL")]
		public bool can_share_tags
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_can_tag_files", DbType="Bit NOT NULL")]
		public bool can_tag_files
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_can_untag_files", DbType="Bit NOT NULL")]
		public bool can_untag_files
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_can_move_shared_tags", DbType="Bit")]
		public System.Nullable<bool> can_move_shared_tags
		{
			get
			{
				return this._can_move_shared_tags;
			}
			set
			{
				if ((this._can_move_shared_tags != value))
				{
					this.SendPropertyChanging();
					this._can_move_shared_tags = value;
					this.SendPropertyChanged("can_move_shared_tags");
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
}
#pragma warning restore 1591
