// Entity classes of the older database (catalog "tabbles"), which dbMigrateFromTabbles3DataContext
// names. Only the columns that the import from that database reads are mapped (through
// FromTabbles3.ReturnValueExportDb); the other tables stand without columns.
#pragma warning disable 1591

namespace Db3
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	
	[Table(Name="dbo.atrule")]
	public partial class atrule : Db.rowWithId
	{
	}
	
	[Table(Name="dbo.atruleFolderToExcludeOrInclude")]
	public partial class atruleFolderToExcludeOrInclude
	{
	}
	
	[Table(Name="dbo.atrule_deleted_by_owner")]
	public partial class atrule_deleted_by_owner
	{
	}
	
	[Table(Name="dbo.atrule_path")]
	public partial class atrule_path : Db.atruleItemRow
	{
	}
	
	[Table(Name="dbo.atrule_pattern")]
	public partial class atrule_pattern : Db.atruleItemRow
	{
	}
	
	[Table(Name="dbo.atrule_tag")]
	public partial class atrule_tag : Db.atruleItemRow
	{
	}
	
	[Table(Name="dbo.color")]
	public partial class color : Db.colorRow
	{
	}
	
	[Table(Name="dbo.color_is_in_palette_of_user")]
	public partial class color_is_in_palette_of_user
	{
	}
	
	[Table(Name="dbo.combo")]
	public partial class combo
	{
	}
	
	[Table(Name="dbo.combo_elem_fext")]
	public partial class combo_elem_fext
	{
	}
	
	[Table(Name="dbo.combo_elem_fext_neg")]
	public partial class combo_elem_fext_neg
	{
	}
	
	[Table(Name="dbo.combo_elem_isfolder")]
	public partial class combo_elem_isfolder
	{
	}
	
	[Table(Name="dbo.combo_elem_isfolder_neg")]
	public partial class combo_elem_isfolder_neg
	{
	}
	
	[Table(Name="dbo.combo_elem_isurl")]
	public partial class combo_elem_isurl
	{
	}
	
	[Table(Name="dbo.combo_elem_isurl_neg")]
	public partial class combo_elem_isurl_neg
	{
	}
	
	[Table(Name="dbo.combo_elem_tag")]
	public partial class combo_elem_tag
	{
	}
	
	[Table(Name="dbo.combo_elem_tag_neg")]
	public partial class combo_elem_tag_neg
	{
	}
	
	[Table(Name="dbo.combo_opened_by_user_at_time")]
	public partial class combo_opened_by_user_at_time
	{
	}
	
	[Table(Name="dbo.computer")]
	public partial class computer
	{
	}
	
	[Table(Name="dbo.fextension")]
	public partial class fextension
	{
	}
	
	[Table(Name="dbo.file")]
	public partial class @file
	{
	}
	
	[Table(Name="dbo.frontierServerTabble")]
	public partial class frontierServerTabble
	{
	}
	
	[Table(Name="dbo.fshortcut")]
	public partial class fshortcut
	{
	}
	
	[Table(Name="dbo.generic")]
	public partial class generic
	{
	}
	
	[Table(Name="dbo.inputTabbleLogical")]
	public partial class inputTabbleLogical
	{
	}
	
	[Table(Name="dbo.input_ct_logical")]
	public partial class input_ct_logical
	{
	}
	
	[Table(Name="dbo.isafolder")]
	public partial class isafolder
	{
	}
	
	[Table(Name="dbo.istagged")]
	public partial class istagged
	{
	}
	
	[Table(Name="dbo.isurl")]
	public partial class isurl
	{
	}
	
	[Table(Name="dbo.misc")]
	public partial class misc
	{
	}
	
	[Table(Name="dbo.name_of_diskid")]
	public partial class name_of_diskid
	{
	}
	
	[Table(Name="dbo.organization")]
	public partial class organization
	{
	}
	
	[Table(Name="dbo.spid_id")]
	public partial class spid_id
	{
	}
	
	[Table(Name="dbo.spid_initDataOfTabble")]
	public partial class spid_initDataOfTabble
	{
	}
	
	[Table(Name="dbo.spid_phCt")]
	public partial class spid_phCt
	{
	}
	
	[Table(Name="dbo.spid_phTabble")]
	public partial class spid_phTabble
	{
	}
	
	[Table(Name="dbo.sync_folder_group")]
	public partial class sync_folder_group
	{
	}
	
	[Table(Name="dbo.synced_folder")]
	public partial class synced_folder
	{
	}
	
	[Table(Name="dbo.tabble")]
	public partial class tabble
	{
	}
	
	[Table(Name="dbo.tabble_is_child_of_tag_for_user")]
	public partial class tabble_is_child_of_tag_for_user
	{
	}
	
	[Table(Name="dbo.tabble_last_opened_by_user")]
	public partial class tabble_last_opened_by_user
	{
	}
	
	[Table(Name="dbo.tag")]
	public partial class tag : Db.rowWithId
	{
	}
	
	[Table(Name="dbo.tag_last_added_to_some_taggable_by_user")]
	public partial class tag_last_added_to_some_taggable_by_user
	{
	}
	
	[Table(Name="dbo.tag_shared_with_group")]
	public partial class tag_shared_with_group
	{
	}
	
	[Table(Name="dbo.taggable")]
	public partial class taggable
	{
	}
	
	[Table(Name="dbo.taggableLastOpenedByUser")]
	public partial class taggableLastOpenedByUser
	{
	}
	
	[Table(Name="dbo.taggableLastTaggedByUser")]
	public partial class taggableLastTaggedByUser
	{
	}
	
	[Table(Name="dbo.taggable_has_tag")]
	public partial class taggable_has_tag
	{
	}
	
	[Table(Name="dbo.timestamp")]
	public partial class timestamp
	{
	}
	
	[Table(Name="dbo.ugroup")]
	public partial class ugroup
	{
	}
	
	[Table(Name="dbo.url")]
	public partial class url
	{
	}
	
	[Table(Name="dbo.user")]
	public partial class user : Db.rowWithId
	{
		[Column(DbType="NVarChar(MAX)")]
		public string email { get; set; }
		
		[Column(DbType="NVarChar(MAX)")]
		public string password { get; set; }
		
		[Column(DbType="Bit")]
		public bool? can_create_tags { get; set; }
		
		[Column(DbType="Bit")]
		public bool? can_delete_tags { get; set; }
		
		[Column(DbType="Bit")]
		public bool? can_rename_tags { get; set; }
		
		[Column(DbType="Bit")]
		public bool? can_share_tags { get; set; }
		
		[Column(DbType="Bit")]
		public bool? can_tag_files { get; set; }
		
		[Column(DbType="Bit")]
		public bool? can_untag_files { get; set; }
		
		[Column(DbType="Bit")]
		public bool? is_super_user { get; set; }
	}
	
	[Table(Name="dbo.user_belongs_to_group")]
	public partial class user_belongs_to_group
	{
	}
	
	[Table(Name="dbo.user_created_default_shortcuts_on_machine")]
	public partial class user_created_default_shortcuts_on_machine
	{
	}
}
#pragma warning restore 1591
