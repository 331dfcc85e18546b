// Procedures of the database that TaggerLogic calls and the designer file does not map, mapped the
// way the designer maps the others; the procedures themselves live in the database.
#pragma warning disable 1591

namespace Db
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Reflection;
	
	public partial class tabblesEntities
	{
		/// <summary>
		/// Deactivates the licence of the user; windowsUsername and activationKey come back with the
		/// Windows user and the key that the licence was activated with.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.deactivateTabbles")]
		public int deactivateTabbles([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] ref string windowsUsername, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] ref string activationKey)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), uname, pwd, noAuth, windowsUsername, activationKey);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(2)));
			windowsUsername = ((string)(result.GetParameterValue(3)));
			activationKey = ((string)(result.GetParameterValue(4)));
			return ((int)(result.ReturnValue));
		}
		
		/// <summary>
		/// One row for each user of the organisation: the name and the activation key.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.summarizeActivationKeysOfUsers")]
		public ISingleResult<summarizeActivationKeysOfUsersResult> summarizeActivationKeysOfUsers([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), uname, pwd, noAuth);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(2)));
			return ((ISingleResult<summarizeActivationKeysOfUsersResult>)(result.ReturnValue));
		}
		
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
	
	public partial class summarizeActivationKeysOfUsersResult
	{
		[Column(DbType="NVarChar(MAX)")]
		public string name { get; set; }
		
		[Column(DbType="NVarChar(MAX)")]
		public string activation_key { get; set; }
	}
	
	public partial class replaceMachineNameOfAllFilesInOrgResult
	{
		[Column(DbType="Int")]
		public System.Nullable<int> idTaggable { get; set; }
		
		[Column(DbType="NVarChar(MAX)")]
		public string fiPath { get; set; }
	}
}
#pragma warning restore 1591
