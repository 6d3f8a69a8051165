using System.EnterpriseServices;
using ESPerfService;

// The COM+ application that holds StandardESComponent.
[assembly: ApplicationName(MyApplicationInfo.COMPLUS_APP_NAME)]
[assembly: ApplicationID(MyApplicationInfo.COMPLUS_APP_GUID)]
