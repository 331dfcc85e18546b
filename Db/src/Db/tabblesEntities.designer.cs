#pragma warning disable 1591

namespace Db
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Reflection;
	using System.Linq.Expressions;
	using System;

	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="tabbles4")]
	public partial class tabblesEntities : System.Data.Linq.DataContext
	{
		
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();
		
		public tabblesEntities() : 
				base(global::Db.Properties.Settings.Default.tabbles4ConnectionString, mappingSource)
		{
		}
		
		public tabblesEntities(string connection) : 
				base(connection, mappingSource)
		{
		}
		
		public tabblesEntities(System.Data.IDbConnection connection) : 
				base(connection, mappingSource)
		{
		}
		
		public tabblesEntities(string connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
		}
		
		public tabblesEntities(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.colorIsUsed")]
		public int colorIsUsed([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> idCol, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="IsUsed", DbType="Bit")] ref System.Nullable<bool> isUsed)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), idCol, isUsed);
			isUsed = ((System.Nullable<bool>)(result.GetParameterValue(1)));
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.computeSuggestedTabblesTreeForWorkspace", IsComposable=true)]
		public object computeSuggestedTabblesTreeForWorkspace([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), uname, pwd, noAuth);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(2)));
			return ((object)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.createColorOrSelectEquivalentColor")]
		public int createColorOrSelectEquivalentColor([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] System.Nullable<byte> r, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] System.Nullable<byte> g, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] System.Nullable<byte> b, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string name, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> idColor, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), r, g, b, name, idColor, uname, pwd, noAuth);
			idColor = ((System.Nullable<int>)(result.GetParameterValue(4)));
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(7)));
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.deleteColorAndReplaceWithGenericColor")]
		public int deleteColorAndReplaceWithGenericColor([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> idCol, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), idCol, uname, pwd, noAuth);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(3)));
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.deleteFolderToWatchOrExclude")]
		public int deleteFolderToWatchOrExclude([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> id)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), id);
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.deleteUserGroup")]
		public int deleteUserGroup([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> idGroup, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> hasPermission)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), idGroup, uname, pwd, noAuth, hasPermission);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(3)));
			hasPermission = ((System.Nullable<int>)(result.GetParameterValue(4)));
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.exportDb")]
		public ISingleResult<exportDbResult> exportDb([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> idUser, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] System.Nullable<bool> onlyDbStructure, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] System.Nullable<bool> exportTagsNotOwned)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), uname, pwd, noAuth, idUser, onlyDbStructure, exportTagsNotOwned);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(2)));
			idUser = ((System.Nullable<int>)(result.GetParameterValue(3)));
			return ((ISingleResult<exportDbResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.fileExtensionExistsInDb")]
		public int fileExtensionExistsInDb([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string ext, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] ref System.Nullable<bool> exists, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), ext, exists, uname, pwd, noAuth);
			exists = ((System.Nullable<bool>)(result.GetParameterValue(1)));
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(4)));
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.getAllCtsTaggedVisibleToUser")]
		public ISingleResult<getAllCtsTaggedVisibleToUserResult> getAllCtsTaggedVisibleToUser([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), uname, pwd, noAuth);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(2)));
			return ((ISingleResult<getAllCtsTaggedVisibleToUserResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.getAllCtsTaggedVisibleToUserAux")]
		public int getAllCtsTaggedVisibleToUserAux([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> idUser, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> spid)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), idUser, spid);
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.getColorData")]
		public ISingleResult<getColorDataResult> getColorData([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> idColor)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), idColor);
			return ((ISingleResult<getColorDataResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.getColorOfExt")]
		public int getColorOfExt([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string ext, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> idOwner, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] ref System.Nullable<byte> r, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] ref System.Nullable<byte> g, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] ref System.Nullable<byte> b, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] ref string colorName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> idColor)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), ext, idOwner, r, g, b, colorName, idColor);
			r = ((System.Nullable<byte>)(result.GetParameterValue(2)));
			g = ((System.Nullable<byte>)(result.GetParameterValue(3)));
			b = ((System.Nullable<byte>)(result.GetParameterValue(4)));
			colorName = ((string)(result.GetParameterValue(5)));
			idColor = ((System.Nullable<int>)(result.GetParameterValue(6)));
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.getColorsInPaletteOfUserSorted")]
		public ISingleResult<getColorsInPaletteOfUserSortedResult> getColorsInPaletteOfUserSorted([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> idUser)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), idUser);
			return ((ISingleResult<getColorsInPaletteOfUserSortedResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.getCtsOfTag")]
		public ISingleResult<getCtsOfTagResult> getCtsOfTag([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string tagName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> idOwner)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), tagName, idOwner);
			return ((ISingleResult<getCtsOfTagResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.getCtsOfTagIndirectly")]
		public int getCtsOfTagIndirectly([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> idTag, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> idUser, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> spid)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), idTag, idUser, spid);
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.getDataOfFsh")]
		public ISingleResult<getDataOfFshResult> getDataOfFsh([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> idFsh)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), idFsh);
			return ((ISingleResult<getDataOfFshResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.getDataOfFshsOfUser")]
		public ISingleResult<getDataOfFshsOfUserResult> getDataOfFshsOfUser([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> idUser)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), idUser);
			return ((ISingleResult<getDataOfFshsOfUserResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.getEquivalentUrlDescription")]
		public ISingleResult<getEquivalentUrlDescriptionResult> getEquivalentUrlDescription([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string url, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), url, uname, pwd, noAuth);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(3)));
			return ((ISingleResult<getEquivalentUrlDescriptionResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.getLastColorUsedForNewTabble")]
		public int getLastColorUsedForNewTabble([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> idLastColor, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), idLastColor, uname, pwd, noAuth);
			idLastColor = ((System.Nullable<int>)(result.GetParameterValue(0)));
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(3)));
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.getRulesOfUser")]
		public ISingleResult<getRulesOfUserResult> getRulesOfUser([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), uname, pwd, noAuth);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(2)));
			return ((ISingleResult<getRulesOfUserResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.getTabblesChildrenOfTagForUser")]
		public ISingleResult<getTabblesChildrenOfTagForUserResult> getTabblesChildrenOfTagForUser([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string tagName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> tagIdOwner, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), tagName, tagIdOwner, uname, pwd, noAuth);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(4)));
			return ((ISingleResult<getTabblesChildrenOfTagForUserResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.getTabblesInComp")]
		public ISingleResult<getTabblesInCompResult> getTabblesInComp([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), uname, pwd, noAuth);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(2)));
			return ((ISingleResult<getTabblesInCompResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.getTabblesInFav")]
		public ISingleResult<getTabblesInFavResult> getTabblesInFav([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), uname, pwd, noAuth);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(2)));
			return ((ISingleResult<getTabblesInFavResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.getTabblesInWorkspace")]
		public ISingleResult<getTabblesInWorkspaceResult> getTabblesInWorkspace([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), uname, pwd, noAuth);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(2)));
			return ((ISingleResult<getTabblesInWorkspaceResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.getTabblesVisibleToUserExceptWs")]
		public ISingleResult<getTabblesVisibleToUserExceptWsResult> getTabblesVisibleToUserExceptWs([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> sort, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] System.Nullable<bool> topLevelOnly, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] System.Nullable<bool> outputTabblesWithInitData)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), uname, pwd, noAuth, sort, topLevelOnly, outputTabblesWithInitData);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(2)));
			return ((ISingleResult<getTabblesVisibleToUserExceptWsResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.getTabblesVisibleToUserExceptWs2")]
		public int getTabblesVisibleToUserExceptWs2([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> idUser, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> spid)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), idUser, spid);
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.getUrlsOwnedByOrAccessibleToUser")]
		public ISingleResult<getUrlsOwnedByOrAccessibleToUserResult> getUrlsOwnedByOrAccessibleToUser([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), uname, pwd, noAuth);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(2)));
			return ((ISingleResult<getUrlsOwnedByOrAccessibleToUserResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.getUrlsOwnedByOrAccessibleToUserAux")]
		public int getUrlsOwnedByOrAccessibleToUserAux([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> idUser, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> spid)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), idUser, spid);
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.logicalFileHasTag")]
		public int logicalFileHasTag([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string fiPath, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string fiDiskId, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] System.Nullable<bool> fiIsDir, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> idTag, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] ref System.Nullable<bool> hasTag)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), fiPath, fiDiskId, fiIsDir, idTag, hasTag);
			hasTag = ((System.Nullable<bool>)(result.GetParameterValue(4)));
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.logicalFileIsInDb")]
		public int logicalFileIsInDb([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string fiPath, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string fiDiskId, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] System.Nullable<bool> fiIsDir, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] ref System.Nullable<bool> isInDb)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), fiPath, fiDiskId, fiIsDir, isInDb);
			isInDb = ((System.Nullable<bool>)(result.GetParameterValue(3)));
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.purgeFilesWithNoTagsInAllDb")]
		public int purgeFilesWithNoTagsInAllDb()
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())));
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.setColorData")]
		public int setColorData([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> idColor, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] System.Nullable<byte> r, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] System.Nullable<byte> g, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] System.Nullable<byte> b, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string name, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), idColor, r, g, b, name, uname, pwd, noAuth);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(7)));
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.setColorOfExt")]
		public int setColorOfExt([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string ext, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> idColor, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> oldColor, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), ext, idColor, oldColor, uname, pwd, noAuth);
			oldColor = ((System.Nullable<int>)(result.GetParameterValue(2)));
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(5)));
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.setColorOfTag")]
		public int setColorOfTag([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string name, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> idColor, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> oldColor, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), name, idColor, oldColor, uname, pwd, noAuth);
			oldColor = ((System.Nullable<int>)(result.GetParameterValue(2)));
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(5)));
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.setGenDescription")]
		public int setGenDescription([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string cmdLine, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string desc, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), cmdLine, desc, uname, pwd, noAuth);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(4)));
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.setUrlDescription")]
		public int setUrlDescription([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string url, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string desc, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), url, desc, uname, pwd, noAuth);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(4)));
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.purgeOldRowsInSpidTables")]
		public int purgeOldRowsInSpidTables()
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())));
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.deactivateTabbles")]
		public int deactivateTabbles([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), uname, pwd, noAuth);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(2)));
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.getFilesInDb")]
		public ISingleResult<getFilesInDbResult> getFilesInDb()
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())));
			return ((ISingleResult<getFilesInDbResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.getTagsSharedInGroup")]
		public ISingleResult<getTagsSharedInGroupResult> getTagsSharedInGroup([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> groupId)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), uname, pwd, noAuth, groupId);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(2)));
			return ((ISingleResult<getTagsSharedInGroupResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.getUsersOfWhichYouAreSupervisor")]
		public ISingleResult<getUsersOfWhichYouAreSupervisorResult> getUsersOfWhichYouAreSupervisor([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> error)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), uname, pwd, noAuth, error);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(2)));
			error = ((System.Nullable<int>)(result.GetParameterValue(3)));
			return ((ISingleResult<getUsersOfWhichYouAreSupervisorResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.deleteUserSubordinate")]
		public int deleteUserSubordinate([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string usernameToDel, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> error)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), usernameToDel, uname, pwd, noAuth, error);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(3)));
			error = ((System.Nullable<int>)(result.GetParameterValue(4)));
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.getDbVersion")]
		public int getDbVersion([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> ver)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), ver);
			ver = ((System.Nullable<int>)(result.GetParameterValue(0)));
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.getAllUserIdsOfGroupName")]
		public ISingleResult<getAllUserIdsOfGroupNameResult> getAllUserIdsOfGroupName([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string groupName)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), groupName);
			return ((ISingleResult<getAllUserIdsOfGroupNameResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.getGroupsOfUser")]
		public ISingleResult<getGroupsOfUserResult> getGroupsOfUser([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), uname, pwd, noAuth);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(2)));
			return ((ISingleResult<getGroupsOfUserResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.moveGeneric")]
		public int moveGeneric([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string oldCmdLine, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string newCmdLine, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> idOwner)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), oldCmdLine, newCmdLine, idOwner);
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.getDiskLabelOfDiskId")]
		public int getDiskLabelOfDiskId([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string diskId, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] ref string label)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), diskId, label);
			label = ((string)(result.GetParameterValue(1)));
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.setDiskLabelOfDiskId")]
		public int setDiskLabelOfDiskId([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string diskId, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string label, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> error)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), diskId, label, error);
			error = ((System.Nullable<int>)(result.GetParameterValue(2)));
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.getFoldersToWatchOrExcludeFromAutoTagging")]
		public ISingleResult<getFoldersToWatchOrExcludeFromAutoTaggingResult> getFoldersToWatchOrExcludeFromAutoTagging([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] System.Nullable<bool> exclude, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), exclude, uname, pwd, noAuth);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(3)));
			return ((ISingleResult<getFoldersToWatchOrExcludeFromAutoTaggingResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.addFolderToWatch")]
		public int addFolderToWatch([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string path, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string machineName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] System.Nullable<bool> exclude)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), uname, pwd, noAuth, path, machineName, exclude);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(2)));
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.deleteFolderShortcutWithPath")]
		public int deleteFolderShortcutWithPath([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string path, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string machineName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] ref string nameOfFshDeleted, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), path, machineName, nameOfFshDeleted, uname, pwd, noAuth);
			nameOfFshDeleted = ((string)(result.GetParameterValue(2)));
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(5)));
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.moveSingleCtWithTags")]
		public ISingleResult<moveSingleCtWithTagsResult> moveSingleCtWithTags([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pathOld, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pathNew, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string machineNameOld, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string machineNameNew, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> orgOld, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> orgNew, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] System.Nullable<bool> simulate, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] ref System.Nullable<bool> moved, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> error)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), uname, pwd, noAuth, pathOld, pathNew, machineNameOld, machineNameNew, orgOld, orgNew, simulate, moved, error);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(2)));
			moved = ((System.Nullable<bool>)(result.GetParameterValue(10)));
			error = ((System.Nullable<int>)(result.GetParameterValue(11)));
			return ((ISingleResult<moveSingleCtWithTagsResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.renameFolderShortcut")]
		public int renameFolderShortcut([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string path, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string machineName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string name, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), path, machineName, name, uname, pwd, noAuth);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(5)));
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.AddFolderToSyncGroup")]
		public int AddFolderToSyncGroup([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string path, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string machineName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string groupName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> error)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), path, machineName, groupName, uname, pwd, noAuth, error);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(5)));
			error = ((System.Nullable<int>)(result.GetParameterValue(6)));
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.updateNameOfDiskOrCreateNewFshortcut")]
		public int updateNameOfDiskOrCreateNewFshortcut([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string name, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string machineName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string path, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] ref System.Nullable<bool> created)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), name, machineName, path, uname, pwd, noAuth, created);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(5)));
			created = ((System.Nullable<bool>)(result.GetParameterValue(6)));
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.getRuleOfId")]
		public ISingleResult<getRuleOfIdResult> getRuleOfId([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> idAtRule)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), idAtRule);
			return ((ISingleResult<getRuleOfIdResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.folderShortcutExistsInDb")]
		public int folderShortcutExistsInDb([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string path, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string machineName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] ref System.Nullable<bool> exists, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), path, machineName, exists, uname, pwd, noAuth);
			exists = ((System.Nullable<bool>)(result.GetParameterValue(2)));
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(5)));
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.createDefaultShortcutsIfNeeded")]
		public ISingleResult<createDefaultShortcutsIfNeededResult> createDefaultShortcutsIfNeeded([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string homeFolderPath, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string homeFolderName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string desktopFolderPath, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string desktopFolderName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string documentsFolderPath, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string documentsFolderName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string videoFolderPath, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string videoFolderName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string picturesFolderPath, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string picturesFolderName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string downloadsFolderPath, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string downloadsFolderName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string musicFolderPath, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string musicFolderName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string machineName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] ref System.Nullable<bool> shortcutsAreadyCreatedOnThisMachine)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), uname, pwd, noAuth, homeFolderPath, homeFolderName, desktopFolderPath, desktopFolderName, documentsFolderPath, documentsFolderName, videoFolderPath, videoFolderName, picturesFolderPath, picturesFolderName, downloadsFolderPath, downloadsFolderName, musicFolderPath, musicFolderName, machineName, shortcutsAreadyCreatedOnThisMachine);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(2)));
			shortcutsAreadyCreatedOnThisMachine = ((System.Nullable<bool>)(result.GetParameterValue(18)));
			return ((ISingleResult<createDefaultShortcutsIfNeededResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.getSyncGroupsOfUser")]
		public ISingleResult<getSyncGroupsOfUserResult> getSyncGroupsOfUser([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string filter)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), uname, pwd, noAuth, filter);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(2)));
			return ((ISingleResult<getSyncGroupsOfUserResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.getSyncGroupOfFolderForUser")]
		public int getSyncGroupOfFolderForUser([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string path, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string machineName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] ref string groupName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> idGroup)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), path, machineName, uname, pwd, noAuth, groupName, idGroup);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(4)));
			groupName = ((string)(result.GetParameterValue(5)));
			idGroup = ((System.Nullable<int>)(result.GetParameterValue(6)));
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.getFoldersInSyncGroup")]
		public ISingleResult<getFoldersInSyncGroupResult> getFoldersInSyncGroup([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string groupName)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), uname, pwd, noAuth, groupName);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(2)));
			return ((ISingleResult<getFoldersInSyncGroupResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.deleteSyncGroup")]
		public int deleteSyncGroup([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string groupName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> error)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), uname, pwd, noAuth, groupName, error);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(2)));
			error = ((System.Nullable<int>)(result.GetParameterValue(4)));
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.removeFolderFromSyncGroup")]
		public int removeFolderFromSyncGroup([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string path, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string machineName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> error)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), path, machineName, uname, pwd, noAuth, error);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(4)));
			error = ((System.Nullable<int>)(result.GetParameterValue(5)));
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.addSyncGroup")]
		public int addSyncGroup([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string groupName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uncPath, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> error)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), groupName, uncPath, uname, pwd, noAuth, error);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(4)));
			error = ((System.Nullable<int>)(result.GetParameterValue(5)));
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.activateTabblesCorporate")]
		public int activateTabblesCorporate([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string unameYou, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwdYou, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string unameTarget, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string activationKey, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> error)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), unameYou, pwdYou, noAuth, unameTarget, activationKey, error);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(2)));
			error = ((System.Nullable<int>)(result.GetParameterValue(5)));
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.activateUserSubordinate")]
		public int activateUserSubordinate([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string unameSupervisor, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwdSupervisor, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuthSupervisor, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string unameToActivate, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string activationKey, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuthSubordinate, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> error, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> errorActivate)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), unameSupervisor, pwdSupervisor, noAuthSupervisor, unameToActivate, activationKey, noAuthSubordinate, error, errorActivate);
			noAuthSupervisor = ((System.Nullable<int>)(result.GetParameterValue(2)));
			noAuthSubordinate = ((System.Nullable<int>)(result.GetParameterValue(5)));
			error = ((System.Nullable<int>)(result.GetParameterValue(6)));
			errorActivate = ((System.Nullable<int>)(result.GetParameterValue(7)));
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.createColor")]
		public int createColor([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] System.Nullable<byte> r, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] System.Nullable<byte> g, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] System.Nullable<byte> b, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string name, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> idColor, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string unameYou, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwdYou, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string unameTarget, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> error)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), r, g, b, name, idColor, unameYou, pwdYou, unameTarget, noAuth, error);
			idColor = ((System.Nullable<int>)(result.GetParameterValue(4)));
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(8)));
			error = ((System.Nullable<int>)(result.GetParameterValue(9)));
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.getUsersOfGroup")]
		public ISingleResult<getUsersOfGroupResult> getUsersOfGroup([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> idGroup, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pattern, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), idGroup, pattern, uname, pwd, noAuth);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(4)));
			return ((ISingleResult<getUsersOfGroupResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.getUsersInYourOrganization")]
		public ISingleResult<getUsersInYourOrganizationResult> getUsersInYourOrganization([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string filter, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), filter, uname, pwd, noAuth);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(3)));
			return ((ISingleResult<getUsersInYourOrganizationResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.resyncGroupNow")]
		public ISingleResult<resyncGroupNowResult> resyncGroupNow([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string groupName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> error)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), uname, pwd, noAuth, groupName, error);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(2)));
			error = ((System.Nullable<int>)(result.GetParameterValue(4)));
			return ((ISingleResult<resyncGroupNowResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.resyncFile")]
		public ISingleResult<resyncFileResult> resyncFile([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string path, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> idOrg, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string machineName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] System.Nullable<bool> isDir, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> error)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), uname, pwd, noAuth, path, idOrg, machineName, isDir, error);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(2)));
			error = ((System.Nullable<int>)(result.GetParameterValue(7)));
			return ((ISingleResult<resyncFileResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.deleteAllFilesMatchingPathInOrg")]
		public ISingleResult<deleteAllFilesMatchingPathInOrgResult> deleteAllFilesMatchingPathInOrg([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string machineName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string startPath, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] System.Nullable<bool> simulate, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string unameSuperv, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwdSuperv, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> errorNotSupervisor)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), machineName, startPath, simulate, unameSuperv, pwdSuperv, noAuth, errorNotSupervisor);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(5)));
			errorNotSupervisor = ((System.Nullable<int>)(result.GetParameterValue(6)));
			return ((ISingleResult<deleteAllFilesMatchingPathInOrgResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.hashString")]
		public int hashString([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string str, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarBinary(32)")] ref System.Data.Linq.Binary hash)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), str, hash);
			hash = ((System.Data.Linq.Binary)(result.GetParameterValue(1)));
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.saveThumbSettings")]
		public int saveThumbSettings([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(255)")] string thumbPath, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] System.Nullable<bool> thumbEnabled)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), uname, pwd, noAuth, thumbPath, thumbEnabled);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(2)));
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.createTabble")]
		public ISingleResult<createTabbleResult> createTabble([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string unameYou, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwdYou, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string unameTarget, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string tagName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string fshName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string fshPath, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string fshMachineName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string extExt, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> confidLevel, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> idColor, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> parent, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] ref System.Nullable<byte> r, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] ref System.Nullable<byte> g, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] ref System.Nullable<byte> b, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> error, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] ref string errFshName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), unameYou, pwdYou, unameTarget, tagName, fshName, fshPath, fshMachineName, extExt, confidLevel, idColor, parent, r, g, b, error, errFshName, noAuth);
			r = ((System.Nullable<byte>)(result.GetParameterValue(11)));
			g = ((System.Nullable<byte>)(result.GetParameterValue(12)));
			b = ((System.Nullable<byte>)(result.GetParameterValue(13)));
			error = ((System.Nullable<int>)(result.GetParameterValue(14)));
			errFshName = ((string)(result.GetParameterValue(15)));
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(16)));
			return ((ISingleResult<createTabbleResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.getColorOfTag")]
		public int getColorOfTag([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string name, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> idOwner, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] ref System.Nullable<byte> r, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] ref System.Nullable<byte> g, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] ref System.Nullable<byte> b, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] ref string colorName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> idColor, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> confidLevel)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), name, idOwner, r, g, b, colorName, idColor, confidLevel);
			r = ((System.Nullable<byte>)(result.GetParameterValue(2)));
			g = ((System.Nullable<byte>)(result.GetParameterValue(3)));
			b = ((System.Nullable<byte>)(result.GetParameterValue(4)));
			colorName = ((string)(result.GetParameterValue(5)));
			idColor = ((System.Nullable<int>)(result.GetParameterValue(6)));
			confidLevel = ((System.Nullable<int>)(result.GetParameterValue(7)));
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.setConfidLevelOfTag")]
		public int setConfidLevelOfTag([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string name, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> confidLevel, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), name, confidLevel, uname, pwd, noAuth);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(4)));
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.createGroup")]
		public int createGroup([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] System.Nullable<bool> organizationGroupSpecial, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string groupName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> idGroup, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> error)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), uname, pwd, noAuth, organizationGroupSpecial, groupName, idGroup, error);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(2)));
			idGroup = ((System.Nullable<int>)(result.GetParameterValue(5)));
			error = ((System.Nullable<int>)(result.GetParameterValue(6)));
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.addUser")]
		public int addUser([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string unameSuperv, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwdSuperv, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string unameTarget, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwdTarget, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] System.Nullable<bool> specialTagsAreConfidential, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] System.Nullable<bool> createDefaultRules, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> error)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), unameSuperv, pwdSuperv, unameTarget, pwdTarget, specialTagsAreConfidential, createDefaultRules, error);
			error = ((System.Nullable<int>)(result.GetParameterValue(6)));
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.addUserSupervised")]
		public int addUserSupervised([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string unameNewUser, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwdNewUser, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string unameSuperv, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwdSuperv, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] System.Nullable<bool> isConfidential, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] System.Nullable<bool> createDefaultRules, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> idNewUser, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> errorAddUser, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> errorNotSupervisor)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), unameNewUser, pwdNewUser, unameSuperv, pwdSuperv, isConfidential, createDefaultRules, noAuth, idNewUser, errorAddUser, errorNotSupervisor);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(6)));
			idNewUser = ((System.Nullable<int>)(result.GetParameterValue(7)));
			errorAddUser = ((System.Nullable<int>)(result.GetParameterValue(8)));
			errorNotSupervisor = ((System.Nullable<int>)(result.GetParameterValue(9)));
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.getTagsOfConfidLevel")]
		public int getTagsOfConfidLevel([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] System.Nullable<bool> includeSubord, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> confidLevel, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] ref string tagName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> tagIdOwner, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> idTag, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> idTabble)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), uname, pwd, noAuth, includeSubord, confidLevel, tagName, tagIdOwner, idTag, idTabble);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(2)));
			tagName = ((string)(result.GetParameterValue(5)));
			tagIdOwner = ((System.Nullable<int>)(result.GetParameterValue(6)));
			idTag = ((System.Nullable<int>)(result.GetParameterValue(7)));
			idTabble = ((System.Nullable<int>)(result.GetParameterValue(8)));
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.getNamesOfConfidTags")]
		public int getNamesOfConfidTags([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] ref string confid0, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] ref string confid1, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] ref string confid2, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] ref string confid3)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), uname, pwd, noAuth, confid0, confid1, confid2, confid3);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(2)));
			confid0 = ((string)(result.GetParameterValue(3)));
			confid1 = ((string)(result.GetParameterValue(4)));
			confid2 = ((string)(result.GetParameterValue(5)));
			confid3 = ((string)(result.GetParameterValue(6)));
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.writeAcResponse")]
		public int writeAcResponse([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string machineName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string response)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), uname, pwd, noAuth, machineName, response);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(2)));
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.getResponse")]
		public int getResponse([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string machineName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] ref string response)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), uname, pwd, noAuth, machineName, response);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(2)));
			response = ((string)(result.GetParameterValue(4)));
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.getLocationsWhereTaggingIsForbidden")]
		public ISingleResult<getLocationsWhereTaggingIsForbiddenResult> getLocationsWhereTaggingIsForbidden([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), uname, pwd, noAuth);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(2)));
			return ((ISingleResult<getLocationsWhereTaggingIsForbiddenResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.renameTag")]
		public ISingleResult<renameTagResult> renameTag([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string oldName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> idOwner, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string newName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noPermission, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] ref System.Nullable<bool> tabbleNotFound, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] ref System.Nullable<bool> nameAlreadyExists, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> confidLevel)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), oldName, idOwner, newName, uname, pwd, noAuth, noPermission, tabbleNotFound, nameAlreadyExists, confidLevel);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(5)));
			noPermission = ((System.Nullable<int>)(result.GetParameterValue(6)));
			tabbleNotFound = ((System.Nullable<bool>)(result.GetParameterValue(7)));
			nameAlreadyExists = ((System.Nullable<bool>)(result.GetParameterValue(8)));
			confidLevel = ((System.Nullable<int>)(result.GetParameterValue(9)));
			return ((ISingleResult<renameTagResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.deleteTabbleAndRelatedRules")]
		public ISingleResult<deleteTabbleAndRelatedRulesResult> deleteTabbleAndRelatedRules([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string tagName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> tagIdOwner, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string fshPath, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> fshIdOwner, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string fshMachineName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string extExt, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> extIdOwner, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> rulesDeleted, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> tbId, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noPermission)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), tagName, tagIdOwner, fshPath, fshIdOwner, fshMachineName, extExt, extIdOwner, rulesDeleted, tbId, uname, pwd, noAuth, noPermission);
			rulesDeleted = ((System.Nullable<int>)(result.GetParameterValue(7)));
			tbId = ((System.Nullable<int>)(result.GetParameterValue(8)));
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(11)));
			noPermission = ((System.Nullable<int>)(result.GetParameterValue(12)));
			return ((ISingleResult<deleteTabbleAndRelatedRulesResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.getGroupsThatUserCanAssignToTabble")]
		public ISingleResult<getGroupsThatUserCanAssignToTabbleResult> getGroupsThatUserCanAssignToTabble([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string tagName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> tagOwner, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), tagName, tagOwner, uname, pwd, noAuth);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(4)));
			return ((ISingleResult<getGroupsThatUserCanAssignToTabbleResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.getFixedUserData")]
		public ISingleResult<getFixedUserDataResult> getFixedUserData([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), uname, pwd, noAuth);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(2)));
			return ((ISingleResult<getFixedUserDataResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.getFilesToMove")]
		public ISingleResult<getFilesToMoveResult> getFilesToMove([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pathOld, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string machineName)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), uname, pwd, noAuth, pathOld, machineName);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(2)));
			return ((ISingleResult<getFilesToMoveResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.userTests")]
		public int userTests([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> licComprataSecondoIlClient, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> licenzaData, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> tabblesMode, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string machineName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string windowsUsername, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> res, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] ref string info1, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] ref string info2, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> info3, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> info4, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="in", DbType="Int")] System.Nullable<int> @in, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="out", DbType="Int")] ref System.Nullable<int> @out, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> dbVersion)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), uname, pwd, noAuth, licComprataSecondoIlClient, licenzaData, tabblesMode, machineName, windowsUsername, res, info1, info2, info3, info4, @in, @out, dbVersion);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(2)));
			res = ((System.Nullable<int>)(result.GetParameterValue(8)));
			info1 = ((string)(result.GetParameterValue(9)));
			info2 = ((string)(result.GetParameterValue(10)));
			info3 = ((System.Nullable<int>)(result.GetParameterValue(11)));
			info4 = ((System.Nullable<int>)(result.GetParameterValue(12)));
			@out = ((System.Nullable<int>)(result.GetParameterValue(14)));
			dbVersion = ((System.Nullable<int>)(result.GetParameterValue(15)));
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.addCommentToTaggable")]
		public ISingleResult<addCommentToTaggableResult> addCommentToTaggable([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string comment, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string machineName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string fiMachineName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string fiPath, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] System.Nullable<bool> fiIsDir, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> fiOrg, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uUrl, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uDesc, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> uIdOwner, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string gDesc, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string gCmdLine, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> gIdOwner, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> error)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), comment, machineName, fiMachineName, fiPath, fiIsDir, fiOrg, uUrl, uDesc, uIdOwner, gDesc, gCmdLine, gIdOwner, uname, pwd, noAuth, error);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(14)));
			error = ((System.Nullable<int>)(result.GetParameterValue(15)));
			return ((ISingleResult<addCommentToTaggableResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.getCommentsOfTaggable")]
		public ISingleResult<getCommentsOfTaggableResult> getCommentsOfTaggable([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string fiMachineName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string fiPath, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] System.Nullable<bool> fiIsDir, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> fiOrg, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uUrl, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uDesc, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> uIdOwner, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string gDesc, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string gCmdLine, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> gIdOwner, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), fiMachineName, fiPath, fiIsDir, fiOrg, uUrl, uDesc, uIdOwner, gDesc, gCmdLine, gIdOwner, uname, pwd, noAuth);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(12)));
			return ((ISingleResult<getCommentsOfTaggableResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.deleteComment")]
		public int deleteComment([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string comment, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> commentCreationDate, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string fiMachineName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string fiPath, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] System.Nullable<bool> fiIsDir, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> fiOrg, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uUrl, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uDesc, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> uIdOwner, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string gDesc, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string gCmdLine, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> gIdOwner, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> error)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), comment, commentCreationDate, fiMachineName, fiPath, fiIsDir, fiOrg, uUrl, uDesc, uIdOwner, gDesc, gCmdLine, gIdOwner, uname, pwd, noAuth, error);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(14)));
			error = ((System.Nullable<int>)(result.GetParameterValue(15)));
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.editComment")]
		public int editComment([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string comment, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> commentCreationDate, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string newComment, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string fiMachineName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string fiPath, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] System.Nullable<bool> fiIsDir, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> fiOrg, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uUrl, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uDesc, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> uIdOwner, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string gDesc, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string gCmdLine, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> gIdOwner, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> error)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), comment, commentCreationDate, newComment, fiMachineName, fiPath, fiIsDir, fiOrg, uUrl, uDesc, uIdOwner, gDesc, gCmdLine, gIdOwner, uname, pwd, noAuth, error);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(15)));
			error = ((System.Nullable<int>)(result.GetParameterValue(16)));
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.shouldCreateExampleTags")]
		public int shouldCreateExampleTags([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string uname, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(MAX)")] string pwd, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> noAuth, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> shouldCreateExampleTags)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), uname, pwd, noAuth, shouldCreateExampleTags);
			noAuth = ((System.Nullable<int>)(result.GetParameterValue(2)));
			shouldCreateExampleTags = ((System.Nullable<int>)(result.GetParameterValue(3)));
			return ((int)(result.ReturnValue));
		}
	}
}
#pragma warning restore 1591
