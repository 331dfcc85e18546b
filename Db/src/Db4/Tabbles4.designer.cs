// Entity classes of the current database (catalog "tabbles4") whose rows an export of that database
// hands to the import (FromTabbles4.ReturnValueExportDb). Only the columns that the import reads are
// mapped; user2, file2, generic2 and atrulePath2 are the tables user, file, generic and atrule_path.
#pragma warning disable 1591

namespace Db4
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	
	[Table(Name="dbo.atrule")]
	public partial class atrule : Db.rowWithId
	{
	}
	
	[Table(Name="dbo.atrule_tag")]
	public partial class atrule_tag : Db.atruleItemRow
	{
	}
	
	[Table(Name="dbo.atrule_pattern")]
	public partial class atrule_pattern : Db.atruleItemRow
	{
	}
	
	[Table(Name="dbo.atrule_path")]
	public partial class atrulePath2
	{
		[Column(DbType="Int NOT NULL")]
		public int idAtrule { get; set; }
	}
	
	[Table(Name="dbo.tag")]
	public partial class tag : Db.rowWithId
	{
	}
	
	[Table(Name="dbo.color")]
	public partial class color : Db.colorRow
	{
	}
	
	[Table(Name="dbo.url")]
	public partial class url
	{
	}
	
	[Table(Name="dbo.file")]
	public partial class file2
	{
	}
	
	[Table(Name="dbo.generic")]
	public partial class generic2
	{
	}
	
	[Table(Name="dbo.user")]
	public partial class user2 : Db.rowWithId
	{
		[Column(DbType="NVarChar(MAX)")]
		public string name { get; set; }
		
		[Column(DbType="VarBinary(MAX)")]
		public Binary pwdHash { get; set; }
		
		[Column(DbType="Bit NOT NULL")]
		public bool can_create_tags { get; set; }
		
		[Column(DbType="Bit NOT NULL")]
		public bool can_delete_tags { get; set; }
		
		[Column(DbType="Bit NOT NULL")]
		public bool can_rename_tags { get; set; }
		
		[Column(DbType="Bit NOT NULL")]
		public bool can_share_tags { get; set; }
		
		[Column(DbType="Bit NOT NULL")]
		public bool can_tag_files { get; set; }
		
		[Column(DbType="Bit NOT NULL")]
		public bool can_untag_files { get; set; }
		
		[Column(DbType="Bit")]
		public bool? can_move_shared_tags { get; set; }
		
		[Column(DbType="Bit NOT NULL")]
		public bool is_super_user { get; set; }
	}
}
#pragma warning restore 1591
