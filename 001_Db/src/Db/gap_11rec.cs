// The procedure of the database that changes the machine name of the files of the organisation,
// which TaggerLogic calls and the designer file does not map, mapped the way the designer maps
// deleteAllFilesMatchingPathInOrg; the procedure itself lives in the database.
#pragma warning disable 1591

namespace Db
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Reflection;
	
	public partial class tabblesEntities
	{
		/// <summary>
		/// Gives the files of the organisation stored under machineNameOld the machine name
		/// machineNameNew (with simulate, only lists them); only a supervisor may do it.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.replaceMachineNameOfAllFilesInOrg")]
		public ISingleResult<replaceMachineNameOfAllFilesInOrgResult> replaceMachineNameOfAllFilesInOrg([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string machineNameOld, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string machineNameNew, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] System.Nullable<bool> simulate, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string unameSuperv, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwdSuperv, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> errorNotSupervisor)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), machineNameOld, machineNameNew, simulate, unameSuperv, pwdSuperv, noAuth, errorNotSupervisor);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(5)));
			errorNotSupervisor = ((System.Nullable<int>)(result.GetParameterValue(6)));
			return ((ISingleResult<replaceMachineNameOfAllFilesInOrgResult>)(result.ReturnValue));
		}
	}
	
	public partial class replaceMachineNameOfAllFilesInOrgResult
	{
		private System.Nullable<int> _idTaggable;
		
		private string _fiPath;
		
		public replaceMachineNameOfAllFilesInOrgResult()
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
}
#pragma warning restore 1591
