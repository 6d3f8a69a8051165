using System;

namespace Client
{
	/// <summary>
	/// The dimensions of a test configuration; TestConfiguration passes them as their numbers.
	/// </summary>
	public enum TestProtocol { ASMX, EnterpriseServices, Remoting }

	public enum TestAuthentication { None, Integrated, UsernamePassword }

	public enum TestEncryption { None, Encrypted }

	public enum TestBoundary { InProcess, CrossProcess, CrossMachine }

	public enum TestTransport { Http, Tcp }

	public enum TestFormatter { Binary, Soap }

	public enum TestHost { Builtin, Custom }

	[Flags]
	public enum TestOptimizations
	{
		None = 0,
		UseAuthenticatedConnectionSharing = 1,
		UnsafeAuthenticatedConnectionSharing = 2,
		Preauthenticate = 4,
		ComPlusPooling = 8
	}
}
