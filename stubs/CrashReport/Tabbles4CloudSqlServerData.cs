// Stands in for the data contract of the cloud service reference (namespace CrashReport.TabblesServ):
// where the cloud's SQL Server is and how to log in to it. The service itself can't be had, so
// TabblesServiceClient.GetTabbles4CloudSqlServerData always fails and nothing fills this.
namespace CrashReport.TabblesServ;

public class Tabbles4CloudSqlServerData
{
    public string SqlServerAddress { get; set; }

    public string SqlServerDatabaseName { get; set; }

    public string SqlLoginName { get; set; }

    public string SqlLoginPassword { get; set; }

    public string UrlRegisterCloud { get; set; }

    public string UrlForgottenPasswordCloud { get; set; }
}
