using System;
using System.Diagnostics;
using System.Reflection;

namespace Client
{
	/// <summary>
	/// Runs one test configuration given as eight numbers, or with no arguments the whole suite,
	/// each configuration in its own process.
	/// </summary>
	internal class Program
	{
		/// <summary>
		/// With arguments this process runs one configuration and exits. Without arguments it runs
		/// the suite, starting one child process per configuration.
		/// </summary>
		static void Main(string[] args)
		{
			if (args.Length > 0)
			{
				// Disposing right after Run releases the configuration's resources before the
				// process exits.
				using (Test t = new TestConfiguration(args).CreateTest())
				{
					t.Run();
				}
				// The early return keeps a child run from writing its own results header. The
				// suite test expects exactly one header line in the file.
				return;
			}

			// The output is set up and the header written once, by the parent, before any child
			// starts. Children only add rows.
			Test.InitializeOutput();
			Test.WriteHeader();
			foreach (TestConfiguration config in Suite())
			{
				// Re-launches this executable with the configuration's eight numbers. A separate
				// process keeps the state one protocol leaves behind, such as the emptied app
				// settings after an ASMX run, out of the next configuration.
				ProcessStartInfo info = new ProcessStartInfo(Assembly.GetEntryAssembly().Location, config.GetParamterString());
				// Without shell execute the child inherits this working directory, so every child
				// writes to the same results file.
				info.UseShellExecute = false;
				Console.WriteLine("Running " + info.Arguments);
				using (Process p = Process.Start(info))
				{
					// Waiting makes the runs strictly sequential, so no two children write to the
					// results file at once.
					p.WaitForExit();
				}
			}
		}

		/// <summary>
		/// One configuration for each dimension the protocols handle; the remoting runs with
		/// credentials over http or with the Soap formatter stop on limits of Mono's remoting.
		/// </summary>
		internal static TestConfiguration[] Suite()
		{
			// Entries that omit the last argument take TestConfiguration's default optimizations
			// rather than none.
			const TestOptimizations none = TestOptimizations.None;
			// Pooling is used only with the EnterpriseServices entries.
			const TestOptimizations pooling = TestOptimizations.ComPlusPooling;
			// The suite test expects the remoting entries with the Soap formatter or with
			// credentials to write no rows. It also expects every other CrossMachine entry to
			// reach the Small DataSet/SQL row.
			return new TestConfiguration[]
			{
				new TestConfiguration(TestProtocol.ASMX, TestAuthentication.None, TestEncryption.None, TestBoundary.CrossProcess, TestTransport.Http, TestFormatter.Soap, TestHost.Builtin, none),
				new TestConfiguration(TestProtocol.ASMX, TestAuthentication.Integrated, TestEncryption.None, TestBoundary.CrossProcess, TestTransport.Http, TestFormatter.Soap, TestHost.Builtin),
				new TestConfiguration(TestProtocol.ASMX, TestAuthentication.UsernamePassword, TestEncryption.Encrypted, TestBoundary.CrossProcess, TestTransport.Http, TestFormatter.Soap, TestHost.Builtin),
				new TestConfiguration(TestProtocol.ASMX, TestAuthentication.None, TestEncryption.Encrypted, TestBoundary.CrossMachine, TestTransport.Http, TestFormatter.Soap, TestHost.Builtin, none),
				new TestConfiguration(TestProtocol.Remoting, TestAuthentication.None, TestEncryption.None, TestBoundary.CrossProcess, TestTransport.Tcp, TestFormatter.Binary, TestHost.Custom, none),
				new TestConfiguration(TestProtocol.Remoting, TestAuthentication.None, TestEncryption.None, TestBoundary.CrossProcess, TestTransport.Tcp, TestFormatter.Soap, TestHost.Custom, none),
				new TestConfiguration(TestProtocol.Remoting, TestAuthentication.None, TestEncryption.None, TestBoundary.CrossMachine, TestTransport.Http, TestFormatter.Binary, TestHost.Custom),
				new TestConfiguration(TestProtocol.Remoting, TestAuthentication.None, TestEncryption.None, TestBoundary.CrossProcess, TestTransport.Http, TestFormatter.Soap, TestHost.Custom, none),
				new TestConfiguration(TestProtocol.Remoting, TestAuthentication.Integrated, TestEncryption.None, TestBoundary.CrossProcess, TestTransport.Http, TestFormatter.Binary, TestHost.Custom),
				new TestConfiguration(TestProtocol.Remoting, TestAuthentication.None, TestEncryption.None, TestBoundary.CrossProcess, TestTransport.Http, TestFormatter.Binary, TestHost.Builtin),
				new TestConfiguration(TestProtocol.Remoting, TestAuthentication.None, TestEncryption.Encrypted, TestBoundary.CrossMachine, TestTransport.Http, TestFormatter.Binary, TestHost.Builtin, none),
				new TestConfiguration(TestProtocol.Remoting, TestAuthentication.None, TestEncryption.Encrypted, TestBoundary.CrossProcess, TestTransport.Http, TestFormatter.Soap, TestHost.Builtin, none),
				new TestConfiguration(TestProtocol.Remoting, TestAuthentication.UsernamePassword, TestEncryption.Encrypted, TestBoundary.CrossProcess, TestTransport.Http, TestFormatter.Soap, TestHost.Builtin),
				new TestConfiguration(TestProtocol.EnterpriseServices, TestAuthentication.None, TestEncryption.None, TestBoundary.InProcess, TestTransport.Tcp, TestFormatter.Binary, TestHost.Builtin, none),
				new TestConfiguration(TestProtocol.EnterpriseServices, TestAuthentication.Integrated, TestEncryption.None, TestBoundary.InProcess, TestTransport.Tcp, TestFormatter.Binary, TestHost.Builtin, pooling),
				new TestConfiguration(TestProtocol.EnterpriseServices, TestAuthentication.None, TestEncryption.None, TestBoundary.CrossProcess, TestTransport.Tcp, TestFormatter.Binary, TestHost.Builtin, pooling),
				new TestConfiguration(TestProtocol.EnterpriseServices, TestAuthentication.Integrated, TestEncryption.None, TestBoundary.CrossProcess, TestTransport.Tcp, TestFormatter.Binary, TestHost.Builtin, none),
				new TestConfiguration(TestProtocol.EnterpriseServices, TestAuthentication.None, TestEncryption.None, TestBoundary.CrossMachine, TestTransport.Tcp, TestFormatter.Binary, TestHost.Builtin, pooling),
				new TestConfiguration(TestProtocol.EnterpriseServices, TestAuthentication.Integrated, TestEncryption.None, TestBoundary.CrossMachine, TestTransport.Tcp, TestFormatter.Binary, TestHost.Builtin, none),
			};
		}
	}
}
