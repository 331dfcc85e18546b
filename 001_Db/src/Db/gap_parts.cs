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
	}
	
	public partial class summarizeActivationKeysOfUsersResult
	{
		private string _name;
		
		private string _activation_key;
		
		public summarizeActivationKeysOfUsersResult()
		{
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
					this._name = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_activation_key", DbType="NVarChar(MAX)")]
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
	}
}
#pragma warning restore 1591
