namespace Db.Properties
{
	// The connection strings of the data contexts. Their defaults name a SQL Server on this machine;
	// an application configuration file may set other values under the same names.
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
	{
		
		private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
		
		public static Settings Default
		{
			get
			{
				return defaultInstance;
			}
		}
		
		[global::System.Configuration.ApplicationScopedSettingAttribute()]
		[global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
		[global::System.Configuration.DefaultSettingValueAttribute("Data Source=localhost;Initial Catalog=tabbles4;Integrated Security=True")]
		public string tabbles4ConnectionString
		{
			get
			{
				return ((string)(this["tabbles4ConnectionString"]));
			}
		}
		
		[global::System.Configuration.ApplicationScopedSettingAttribute()]
		[global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
		[global::System.Configuration.DefaultSettingValueAttribute("Data Source=localhost;Initial Catalog=tabbles;Integrated Security=True")]
		public string tabblesConnectionString5
		{
			get
			{
				return ((string)(this["tabblesConnectionString5"]));
			}
		}
	}
}
