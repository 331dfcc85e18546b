// Stands in for the client of the update web service (a service reference in namespace
// TaggerLibCSharp.TabblesUpdateWebServ), whose server can't be had. It makes no network call: every
// request fails as it would with no server at the endpoint's address.
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;

namespace TaggerLibCSharp.TabblesUpdateWebServ;

public class TabblesServiceClient
{
    public TabblesServiceClient(Binding binding, EndpointAddress remoteAddress)
    {
        Endpoint = new ServiceEndpoint(new ContractDescription("TabblesService"), binding, remoteAddress);
    }

    public ServiceEndpoint Endpoint { get; }

    public Tabbles5OrConfidNewVersionData GetNewVersionInfoForTabbles5OrConfid(object input)
    {
        throw NoServer();
    }

    public CrashReport.TabblesServ.Tabbles4CloudSqlServerData GetTabbles4CloudSqlServerData()
    {
        throw NoServer();
    }

    public void writeReportToDb(string report, string userEmail, bool? onlyServerReport, string licenseSerial, string codeVersion,
        string details, string userName, string computerName, bool? presentation)
    {
        throw NoServer();
    }

    private EndpointNotFoundException NoServer()
    {
        return new EndpointNotFoundException("There was no endpoint listening at " + Endpoint.Address.Uri.AbsoluteUri + ".");
    }
}

public class Tabbles5OrConfidNewVersionData
{
    public string latestVersion { get; set; }

    public DateTime? buildDateOfLatestVersion { get; set; }

    public string customTextChangeLog { get; set; }

    public string urlToDownloadLatest { get; set; }

    public string urlCompleteChangelog { get; set; }
}
