using System.Configuration;
using System.Net;
using SharedInterfaces;

namespace Client
{
	/// <summary>
	/// The ASMX client proxy, pointed at PerfServer's TestService.asmx and set up for one test
	/// configuration; its web methods are the IRemoteTest calls.
	/// </summary>
	internal class ServiceWrapper : PerfService.TestService, IRemoteTest
	{
		/// <summary>
		/// The host the proxy calls.
		/// </summary>
		public string Host = "localhost";

		public ServiceWrapper(TestAuthentication auth, TestEncryption enc, TestBoundary bound, TestOptimizations opt)
		{
			// As for remoting, the prefix selects the app-setting keys of the credentials.
			string user = "local_";
			if (bound == TestBoundary.CrossMachine)
			{
				user = "remote_";
				Host = ConfigurationSettings.AppSettings["RemoteServer"];
			}
			Url = (enc == TestEncryption.Encrypted ? "https://" : "http://") + Host + "/PerfServer/TestService.asmx";

			switch (auth)
			{
				case TestAuthentication.Integrated:
					Credentials = CredentialCache.DefaultCredentials;
					if (opt != TestOptimizations.None)
					{
						ConnectionGroupName = "INTEGRATED";
					}
					break;

				case TestAuthentication.UsernamePassword:
					Credentials = new NetworkCredential(ConfigurationSettings.AppSettings[user + "http_username"],
						ConfigurationSettings.AppSettings[user + "http_password"],
						ConfigurationSettings.AppSettings[user + "http_domain"]);
					if (opt != TestOptimizations.None)
					{
						ConnectionGroupName = "BASIC";
					}
					break;
			}
			PreAuthenticate = (opt & TestOptimizations.Preauthenticate) == TestOptimizations.Preauthenticate;
			UnsafeAuthenticatedConnectionSharing = (opt & TestOptimizations.UnsafeAuthenticatedConnectionSharing) == TestOptimizations.UnsafeAuthenticatedConnectionSharing;
		}
	}
}
