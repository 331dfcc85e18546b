// Stands in for the client of the licence activation web service (a service reference in namespace
// TaggerLibCSharp.WebServActivation), whose server can't be had. It sends nothing anywhere and always
// refuses: no activation is granted, and a deactivation finds no activation to release.
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading.Tasks;

namespace TaggerLibCSharp.WebServActivation;

public class ActivationClient
{
    public ActivationClient(Binding binding, EndpointAddress remoteAddress)
    {
    }

    public Task<ActivationResult> activationAsync(string serial, bool notTabbles, string machineName, string windowsUserName,
        string fingerprint, int licComprata, string domainName, string userName, string email)
    {
        return Task.FromResult(new ActivationResult { errorLicenseTypeNotManaged = true });
    }

    public Task<DeactivationResult> DeactivateAsync(bool confidential, string tabblesUserName, string windowsUserName, string serial)
    {
        return Task.FromResult(new DeactivationResult { errorNotFound = true });
    }
}

public class ActivationResult
{
    public string errorInternal { get; set; }

    public bool errorLicenseTypeNotManaged { get; set; }
}

public class DeactivationResult
{
    public bool errorDuplicate { get; set; }

    public string errorInternal { get; set; }

    public bool errorNotFound { get; set; }
}
