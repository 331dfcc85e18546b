// The columns that the same tables of the older database (Db3) and of a current one (Db4) map
// alike: the entity classes of both take them from these bases, which are not tables themselves.
#pragma warning disable 1591

namespace Db
{
	using System.Data.Linq.Mapping;
	
	public abstract class rowWithId
	{
		[Column(DbType="Int NOT NULL IDENTITY", AutoSync=AutoSync.OnInsert, IsPrimaryKey=true, IsDbGenerated=true)]
		public int id { get; set; }
	}
	
	public abstract class colorRow : rowWithId
	{
		[Column(DbType="TinyInt NOT NULL")]
		public byte r { get; set; }
		
		[Column(DbType="TinyInt NOT NULL")]
		public byte g { get; set; }
		
		[Column(DbType="TinyInt NOT NULL")]
		public byte b { get; set; }
		
		[Column(DbType="NVarChar(MAX)")]
		public string name { get; set; }
	}
	
	/// <summary>
	/// A row that belongs to an auto-tagging rule (its tags, paths or patterns).
	/// </summary>
	public abstract class atruleItemRow
	{
		[Column(DbType="Int NOT NULL")]
		public int id_atrule { get; set; }
	}
}
#pragma warning restore 1591
