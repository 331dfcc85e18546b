#pragma warning disable 1591

namespace Db4
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	/// <summary>
	/// Binds the class to this database object by name; queries and submits through a DataContext
	/// use it.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.spid_ctAndTag")]
	public class spid_ctAndTag : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance is reused for every PropertyChanging event, so raising it allocates
		/// nothing, but handlers are not told which property is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _id;
		
		private int _idTag;
		
		private string _fiPath;

		private string _fiMachineName;

		private System.Nullable<bool> _fiIsDir;

		private System.Nullable<int> _fiOrg;

		private string _uUrl;
		
		private string _uDesc;
		
		private System.Nullable<int> _uOwner;

		private string _gCmdLine;
		
		private string _gDesc;
		
		private System.Nullable<int> _gOwner;

		public spid_ctAndTag()
		{
		}
		
		/// <summary>
		/// The database assigns this identity key on insert, and AutoSync.OnInsert makes LINQ to
		/// SQL read the generated value back into _id after the insert. Storage names the field so
		/// materialized rows are written to it directly, bypassing the setter and its events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int id
		{
			get
			{
				return this._id;
			}
			set
			{
				// Assigning the current value again is a no-op and raises no events.
				if ((this._id != value))
				{
					// Must come before the field is written, so a listener can still capture the
					// old value.
					this.SendPropertyChanging();
					this._id = value;
					this.SendPropertyChanged("id");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_idTag", DbType="Int NOT NULL")]
		public int idTag
		{
			get
			{
				return this._idTag;
			}
			set
			{
				if ((this._idTag != value))
				{
					this.SendPropertyChanging();
					this._idTag = value;
					this.SendPropertyChanged("idTag");
				}
			}
		}
		
		/// <summary>
		/// The setter does not check length; the 255-character limit is enforced only by the
		/// column.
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
					this.SendPropertyChanging();
					this._fiPath = value;
					this.SendPropertyChanged("fiPath");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fiMachineName", DbType="NVarChar(200)")]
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
					this.SendPropertyChanging();
					this._fiMachineName = value;
					this.SendPropertyChanged("fiMachineName");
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
				// Comparison on Nullable<bool> is lifted: null equals null, but null and false
				// differ, so changing null to false raises both events.
				if ((this._fiIsDir != value))
				{
					this.SendPropertyChanging();
					this._fiIsDir = value;
					this.SendPropertyChanged("fiIsDir");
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
					this.SendPropertyChanging();
					this._fiOrg = value;
					this.SendPropertyChanged("fiOrg");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_uUrl", DbType="NVarChar(250)")]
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
					this.SendPropertyChanging();
					this._uUrl = value;
					this.SendPropertyChanged("uUrl");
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
					this.SendPropertyChanging();
					this._uDesc = value;
					this.SendPropertyChanged("uDesc");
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
					this.SendPropertyChanging();
					this._uOwner = value;
					this.SendPropertyChanged("uOwner");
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
					this.SendPropertyChanging();
					this._gCmdLine = value;
					this.SendPropertyChanged("gCmdLine");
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
					this.SendPropertyChanging();
					this._gDesc = value;
					this.SendPropertyChanged("gDesc");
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
					this.SendPropertyChanging();
					this._gOwner = value;
					this.SendPropertyChanged("gOwner");
				}
			}
		}
		
		/// <summary>
		/// Raised before a setter writes a changed value; it always carries the shared empty-name
		/// args.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Virtual, so a subclass can change how the pre-change notification is raised; it does
		/// nothing when no handler is attached.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Unlike the changing event, this allocates new args on each call so handlers receive the
		/// exact property name passed by the setter.
		/// </summary>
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
