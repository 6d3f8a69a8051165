/*
 * Builds one client proxy for a single combination of protocol, authentication, encryption,
 * boundary, transport, formatter, host and optimizations, then times repeated calls through it and
 * appends the results to a semicolon-separated file. The constructor hands the choice to
 * CreateProxy, which goes one of three ways: an ASMX wrapper, a COM+ catalog set up through
 * TestConfigurator followed by a component instance, or a Remoting channel plus
 * Activator.GetObject. Each way records the expected server name in _host. Run warms up the proxy
 * and checks the server's reported machine name against _host. For each scenario it calls Clear,
 * loops, then calls Mark. Clear and Mark share _start as the timing origin.
 */
using System;
using System.Data;
using System.Configuration;
using System.Collections;
using System.IO;
using System.Net;
using System.Reflection;
using System.Security;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Soap;
using System.Runtime.Serialization.Formatters.Binary;

using SharedInterfaces; 
using System.Security.Cryptography;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Services;

namespace Client
{
	/// <summary>
	/// Internal class to represent and execute a single performance test.
	/// </summary>
	internal class Test : IDisposable
	{
		/// <summary>
		/// Read once when the type is first used and passed to every server call that touches the
		/// database; it is null if the key is absent from app settings.
		/// </summary>
		static string _connectionString = ConfigurationSettings.AppSettings["SqlConnection"];

		/// <summary>
		/// Holds ten semicolon-separated fields, protocol through optimizations, so each row lines
		/// up with the header columns between "Test name" and "Iterations"; the manual constructor
		/// stores a single label instead.
		/// </summary>
		private string _name;
		/// <summary>
		/// Timing origin for Mark; Clear and Mark both reset it, so each scenario measures only its
		/// own loop.
		/// </summary>
		private DateTime _start;
		/// <summary>
		/// Calls go through this object, which may be an ASMX wrapper, a COM+ component instance or
		/// a Remoting transparent proxy; Dispose treats the last kind differently.
		/// </summary>
		private IRemoteTest _proxy;
		/// <summary>
		/// Upper-cased name of the server expected to answer; Run compares it with what the server
		/// reports.
		/// </summary>
		private string _host;		
		/// <summary>
		/// Compact label; for example Remoting over Tcp with Binary, Custom host, Integrated and
		/// Encrypted gives "Remoting (tcp/Binary), integrated, enc".
		/// </summary>
		private string _shortname;

		/// <summary>
		/// Run uses this to choose the iteration count of the empty round-trip.
		/// </summary>
		private TestProtocol _prt;
		/// <summary>
		/// Run stops after the empty round-trip unless this is CrossMachine.
		/// </summary>
		private TestBoundary _bound;

		private bool inproc;

		#region Test Factory interface

		/// <summary>
		/// Public file name to generate output
		/// </summary>
		public static string OutputFile = @"c:\output.csv";
		/// <summary>
		/// Static, so once it is set the later cross-machine COM+ tests in this process skip the
		/// local install and export steps and only reapply pooling and install the exported proxy.
		/// </summary>
		private static bool _firstExport;

		/// <summary>
		/// Initializes the results file.
		/// </summary>
		public static void InitializeOutput()
		{
			// Opening with append set to true creates the file if it is missing and otherwise adds
			// to its end, so results from earlier runs are kept.
			using (StreamWriter writer = new StreamWriter(OutputFile, true))
			{
				// The two "\n" characters plus the line's own terminator leave blank lines between
				// this banner and whatever follows.
				writer.WriteLine("Test Results {0}\n\n", DateTime.Now.ToString());
			}
		}

		/// <summary>
		/// Writes an initial header to the results file
		/// </summary>
		public static void WriteHeader()
		{
			using (StreamWriter writer = new StreamWriter(OutputFile, true))
			{
				// Fields are separated by semicolons despite the .csv name. Each row written by
				// Mark holds the test label, then the ten fields of _name, then iterations, short
				// name, duration and memory.
				writer.WriteLine("Test name;Protocol;Authentication;Encryption;Boundary;Transport;Format;Host;Client;Server;Optimizations;Iterations;Shortname;Duration;Memory");
			}
		}

		/// <summary>
		/// Writes a line of text to the results file
		/// </summary>
		/// <param name="txt"></param>
		public static void WriteLine(string txt)
		{
			// Each call opens and closes the file, so every row is on disk as soon as Mark writes
			// it.
			using (StreamWriter writer = new StreamWriter(OutputFile, true))
			{
				writer.WriteLine(txt);
			}
		}

		#endregion

		/// <summary>
		/// The proxy is created first because CreateProxy sets _host; the labels are built
		/// afterwards from the same arguments.
		/// </summary>
		internal Test(TestProtocol proto, TestAuthentication auth, 
			TestEncryption enc, TestBoundary bound,
			TestTransport trans, TestFormatter fmt,
			TestHost hst, TestOptimizations opt)
		{
			_prt = proto;
			_bound = bound;

			// initialize the proxy
			_proxy = CreateProxy(proto, auth, enc, bound, trans, fmt, hst, opt);

			// figure out short name with relevant config info. 
			// Host name is either server or remote server.
			string remotehost = System.Environment.MachineName;
			// The "Server" column names the configured remote server for cross-machine tests and
			// this machine otherwise.
			if (bound == TestBoundary.CrossMachine)
			{
				remotehost = ConfigurationSettings.AppSettings["RemoteServer"];
			}
			// Enum arguments format as their names; the result fills the Protocol through
			// Optimizations columns of the header.
			_name = String.Format("{0};{1};{2};{3};{4};{5};{6};{7};{8};{9}",
				proto, auth, enc, bound, trans, fmt, hst, 
				System.Environment.MachineName, remotehost,
				opt ); 

			inproc = bound == TestBoundary.InProcess;
			
			_shortname = "";
			// Only Remoting adds transport, formatter and host details; ASMX and
			// EnterpriseServices get just the protocol name.
			switch (proto)
			{
				case TestProtocol.ASMX:
					_shortname += "ASMX";
					break;
				case TestProtocol.EnterpriseServices:
					_shortname += "EnterpriseServices";
					break;
				case TestProtocol.Remoting:
					_shortname += "Remoting (";

					switch (trans)
					{
						case TestTransport.Http:
							_shortname += "http/";
							break;
						case TestTransport.Tcp:
							_shortname += "tcp/";
							break;
					}

					switch (fmt)
					{
						case TestFormatter.Binary:
							_shortname += "Binary";
							break;
						case TestFormatter.Soap:
							_shortname += "SOAP";
							break;
					}

					// "Remoting (http/SOAP - IIS)" is the result for Http, Soap and a Builtin
					// host.
					if (hst == TestHost.Builtin)
					{
						_shortname += " - IIS";
					}

					_shortname += ")";
					break;
			}

			// TestAuthentication.None adds nothing to the label.
			switch (auth)
			{
				case TestAuthentication.Integrated:
					_shortname += ", integrated";
					break;
				case TestAuthentication.UsernamePassword:
					_shortname += ", password";
					break;
				default:
					break;
			}

			if (enc == TestEncryption.Encrypted)
			{
				_shortname += ", enc";
			}
		}

		/// <summary>
		/// Wraps a proxy created elsewhere. _bound is CrossMachine, so Run executes every scenario.
		/// _shortname stays null, and Mark's concatenation writes it as empty. The given host name
		/// must match the server's reported name, or Run throws.
		/// </summary>
		internal Test(IRemoteTest manualProxy, string remotehostname)
		{
			_name = "Manual Test Setup";
			_proxy = manualProxy;
			_host = remotehostname;
			_bound = TestBoundary.CrossMachine;
			inproc = false;
		}

		/// <summary>
		/// Creates a remote proxy based on the specified configuration.
		/// </summary>		
		private IRemoteTest CreateProxy(TestProtocol proto, TestAuthentication auth, 
			TestEncryption enc, TestBoundary bound,
			TestTransport trans, TestFormatter fmt,
			TestHost hst, TestOptimizations opt)
		{		
			// Only the ASMX branch sets _host here; the other two setup methods set it themselves.
			switch (proto)
			{
				case TestProtocol.ASMX:
					ServiceWrapper s = new ServiceWrapper(auth, enc, bound, opt);
					_host = s.Host.ToUpper();
					return s;

				case TestProtocol.EnterpriseServices:
					return SetupEnterpriseServiceProxy(auth, enc, bound, opt);
				case TestProtocol.Remoting:
					return SetupRemotingProxy(auth, enc, bound, trans, fmt, hst, opt);
				default:
					// Reached for any protocol value other than the three handled.
					throw new Exception("Invalid protocol.");
			}
		}

		/// <summary>
		/// Configures the COM+ catalog according to the passed parameters.
		/// </summary>
		/// <param name="auth"></param>
		/// <param name="enc"></param>
		/// <param name="bound"></param>
		/// <returns></returns>
		private IRemoteTest SetupEnterpriseServiceProxy(TestAuthentication auth, 
			TestEncryption enc, TestBoundary bound, TestOptimizations opt)
		{
			// export proxy for service
			string applicationBase = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
			// Directory that receives the exported COM+ application proxy in the cross-machine
			// case.
			if (!Directory.Exists(applicationBase + "tmp"))
			{
				Directory.CreateDirectory( applicationBase + "tmp" );
			}

			// Every COM+ catalog change below goes through this configurator.
			TestConfigurator conf = new TestConfigurator();

			// Clean server state
			conf.RemoveComPlusApplication( typeof(ESPerfService.StandardESComponent).Assembly );

			// Stays "localhost" except in the cross-machine case; the authentication steps below
			// use whichever host is set when they run.
			string host = "localhost";

			switch (bound)
			{
				// Same steps as the InProcess case, except that false is passed to SetActivation
				// instead of true.
				case TestBoundary.CrossProcess:
					conf.InstallComPlusApplication(typeof(ESPerfService.StandardESComponent).Assembly);
					conf.SetActivation( host, typeof(ESPerfService.StandardESComponent).Assembly, false );
					conf.SetJITA( host, typeof(ESPerfService.StandardESComponent), true );
					
					

					if ((opt & TestOptimizations.ComPlusPooling) == TestOptimizations.ComPlusPooling)
					{
						conf.SetPooling( host, typeof(ESPerfService.StandardESComponent), true, 5, 10 );
						Console.WriteLine("Pooling");
					}
					else
					{
						// need this to override potentially existing pooling settings
						conf.SetPooling( host, typeof(ESPerfService.StandardESComponent), false, 1, 1);
						Console.WriteLine("No pooling");
					}

					conf.SetEventTracking( host, typeof(ESPerfService.StandardESComponent), false );
					break;

				case TestBoundary.CrossMachine:
					// The first cross-machine test configures the component locally, exports an
					// application proxy, removes the local application, and then configures
					// activation, JITA and event tracking on the remote server.
					if (!_firstExport)
					{
						_firstExport = true;
						conf.InstallComPlusApplication(typeof(ESPerfService.StandardESComponent).Assembly);
						conf.SetJITA( host, typeof(ESPerfService.StandardESComponent), true );
						if ((opt & TestOptimizations.ComPlusPooling) == TestOptimizations.ComPlusPooling)
						{
							conf.SetPooling( host, typeof(ESPerfService.StandardESComponent), true, 5, 10 );
						}
						else
						{
							conf.SetPooling( host, typeof(ESPerfService.StandardESComponent), false, 1, 1 );
						}
						conf.SetActivation( host, typeof(ESPerfService.StandardESComponent).Assembly, false );

						conf.ExportProxy(typeof(ESPerfService.StandardESComponent).Assembly, applicationBase + @"\tmp\TempProxy");
						conf.RemoveComPlusApplication(typeof(ESPerfService.StandardESComponent).Assembly);

						host =  ConfigurationSettings.AppSettings["RemoteServer"];
						conf.SetActivation( host, typeof(ESPerfService.StandardESComponent).Assembly, false );
						conf.SetJITA( host, typeof(ESPerfService.StandardESComponent), true );
						conf.SetEventTracking( host, typeof(ESPerfService.StandardESComponent), false );
					}

					// Pooling depends on opt, so it is reapplied to the remote server for every
					// cross-machine test before the exported proxy is installed.
					host =  ConfigurationSettings.AppSettings["RemoteServer"];
					if ((opt & TestOptimizations.ComPlusPooling) == TestOptimizations.ComPlusPooling)
					{
						conf.SetPooling( host, typeof(ESPerfService.StandardESComponent), true, 5, 10 );
					}
					else
					{
						conf.SetPooling( host, typeof(ESPerfService.StandardESComponent), false, 1, 1);
					}
					conf.InstallApplicationProxy(applicationBase + @"\tmp\TempProxy", host);

					if ((opt & TestOptimizations.ComPlusPooling) == TestOptimizations.ComPlusPooling)
					{
						Console.WriteLine("Pooling");
					}
					else
					{
						Console.WriteLine("No Pooling");
					}
					break;

				case TestBoundary.InProcess:
					conf.InstallComPlusApplication( typeof(ESPerfService.StandardESComponent).Assembly );
					conf.SetActivation( host, typeof(ESPerfService.StandardESComponent).Assembly, true );
					conf.SetJITA( host, typeof(ESPerfService.StandardESComponent), true );
					if ((opt & TestOptimizations.ComPlusPooling) == TestOptimizations.ComPlusPooling)
					{
						conf.SetPooling( host, typeof(ESPerfService.StandardESComponent), true, 5, 10 );
					}
					else
					{
						// need this to override potentially existing pooling settings
						conf.SetPooling( host, typeof(ESPerfService.StandardESComponent), false, 1, 1);
					}
					conf.SetEventTracking( host, typeof(ESPerfService.StandardESComponent), false );
					break;
			}
			// Local cases give "LOCALHOST", which Run accepts when the server reports this
			// machine's own name.
			_host = host.ToUpper();

			switch (auth)
			{
				case TestAuthentication.Integrated:
					conf.SetAuthentication(host, typeof(ESPerfService.StandardESComponent).Assembly, true);
					conf.AddApplicationRole( host, typeof(ESPerfService.StandardESComponent).Assembly, "Tester" );
					conf.AddComponentRole( host, typeof(ESPerfService.StandardESComponent), "Tester" );
					string username = System.Environment.UserDomainName +"\\" + System.Environment.UserName;	
					conf.AddUserToApplicationRole( host, typeof(ESPerfService.StandardESComponent).Assembly, "Tester", username );
					break;

				case TestAuthentication.None:
					conf.SetAuthentication(host, typeof(ESPerfService.StandardESComponent).Assembly, false);
					break;
			}

			switch (enc)
			{
				case TestEncryption.None:
					break;

				case TestEncryption.Encrypted:
					break;
			}

			// Created after all catalog calls above; Run calls this instance directly.
			return new ESPerfService.StandardESComponent();

		}

		/// <summary>
		/// Configures the .NET Remoting environment and returns a shared proxy according to the passed parameters.
		/// </summary>
		/// <param name="auth"></param>
		/// <param name="enc"></param>
		/// <param name="bound"></param>
		/// <param name="trans"></param>
		/// <param name="fmt"></param>
		/// <param name="hst"></param>
		/// <returns></returns>
		private IRemoteTest SetupRemotingProxy(TestAuthentication auth, 
			TestEncryption enc, TestBoundary bound,
			TestTransport trans, TestFormatter fmt,
			TestHost hst, TestOptimizations opt)
		{
			string url = "";			

			// clean the server state
			TestConfigurator conf = new TestConfigurator();
		
			// This prefix selects either the "local_" or the "remote_" http_username,
			// http_password and http_domain settings.
			string user = "local_";
			string host = "localhost";					
			switch (bound)
			{
				case TestBoundary.CrossMachine:
					user = "remote_";
					host = ConfigurationSettings.AppSettings["RemoteServer"];
					break;
				case TestBoundary.InProcess:
					break;
				case TestBoundary.CrossProcess:
					break;
			}

			_host = host.ToUpper();			

			string scheme = "";
			string port = "";
			// Encrypted Http switches to https with no explicit port. Tcp always reads its port
			// from settings and ignores the encryption choice.
			switch (trans)
			{
				case TestTransport.Http:
					switch (enc)
					{
						case TestEncryption.None:
							scheme = @"http://";
							if (hst == TestHost.Custom)
							{
								port = @":" + ConfigurationSettings.AppSettings["custom_remoting_http_port"];
							}
							break;
						case TestEncryption.Encrypted:
							port = "";
							scheme = @"https://";
							break;
					}
					break;
				case TestTransport.Tcp:
					scheme = @"tcp://";
					port = @":" + ConfigurationSettings.AppSettings["custom_remoting_tcp_port"];
					break;
			}

			string path = "";
			switch (hst)
			{
				case TestHost.Custom:
					path = "/PerfService.rem";
					break;
				case TestHost.Builtin:
					path = "/PerfServer/PerfService.rem";
					break;
			}

			url = scheme + host + port + path;

			IChannel channel = null;
			IClientChannelSinkProvider formatterProvider = null;

			switch (fmt)
			{
				case TestFormatter.Binary:
					formatterProvider = new BinaryClientFormatterSinkProvider();
					break;
				case TestFormatter.Soap:
					formatterProvider = new SoapClientFormatterSinkProvider();
					break;
			}		
			switch (trans)
			{
				case TestTransport.Http:
					Hashtable props = new Hashtable();
					// Connection sharing is added to the Http channel only when that optimization
					// flag is present; the Tcp channel gets no properties.
					if ((opt & TestOptimizations.UseAuthenticatedConnectionSharing) == TestOptimizations.UseAuthenticatedConnectionSharing)
					{
						props["useAuthenticatedConnectionSharing"] = true;
					}
					channel = new HttpChannel(props, formatterProvider, null);
					break;

				case TestTransport.Tcp:
					channel = new TcpChannel(null, formatterProvider, null);
					break;
			}

			// RegisterChannel throws when a channel with the same name is already registered, so
			// one left by an earlier test is removed first.
			IChannel existing = ChannelServices.GetChannel(channel.ChannelName);
			if (existing != null)
			{
				ChannelServices.UnregisterChannel(existing);
			}

			ChannelServices.RegisterChannel(channel);		
			// GetObject returns a transparent proxy without contacting the server; the first real
			// call happens in Run.
			IRemoteTest manualRemote = (IRemoteTest)Activator.GetObject(typeof (IRemoteTest), url);
			
			
			// Sets IIS authentication on the "PerfServer" application with a different flag
			// pattern for each mode; the credentials are then set on this proxy's own channel sink
			// properties.
			switch (auth)
			{				
				case TestAuthentication.None:
					// clean up existing server state
					conf.SetIISAuthentication(host, "PerfServer", true, false, false);
					break;

				case TestAuthentication.Integrated:
					// setup IIS Authentication
					conf.SetIISAuthentication(host, "PerfServer", false, false, true);
					
					// set new channel properties
					IDictionary props  = ChannelServices.GetChannelSinkProperties(manualRemote);
					// Uses the credentials of the current process identity.
					props["credentials"] = CredentialCache.DefaultCredentials;
					if ((opt & TestOptimizations.Preauthenticate) == TestOptimizations.Preauthenticate)
					{
						props["preauthenticate"] = true;						
					}
					if ((opt & TestOptimizations.UnsafeAuthenticatedConnectionSharing) == TestOptimizations.UnsafeAuthenticatedConnectionSharing)
					{
						props["unsafeauthenticatedconnectionsharing"] = true;
					}
					// When any optimization flag is set, integrated and basic requests are placed
					// in separately named connection groups.
					if (opt != TestOptimizations.None)
					{
						props["connectiongroupname"] = "INTEGRATED";
					}
					break;

				case TestAuthentication.UsernamePassword:
					// setup IIS Authentication
					conf.SetIISAuthentication(host, "PerfServer", false, true, false);

					// set new channel properties
					props  = ChannelServices.GetChannelSinkProperties(manualRemote);
					// Each value is looked up under the "local_" or "remote_" prefix chosen above.
					props["credentials"] = new NetworkCredential(ConfigurationSettings.AppSettings[user + "http_username"], 
						ConfigurationSettings.AppSettings[user + "http_password"], 
						ConfigurationSettings.AppSettings[user + "http_domain"]);
					if ((opt & TestOptimizations.Preauthenticate) == TestOptimizations.Preauthenticate)
					{
						props["preauthenticate"] = true;						
					}
					if ((opt & TestOptimizations.UnsafeAuthenticatedConnectionSharing) == TestOptimizations.UnsafeAuthenticatedConnectionSharing)
					{
						props["unsafeauthenticatedconnectionsharing"] = true;
					}

					if (opt != TestOptimizations.None)
					{
						props["connectiongroupname"] = "BASIC";
					}

					break;
			}		

			return manualRemote;
		}

		/// <summary>
		/// Helper method for producing debugging output
		/// </summary>
		/// <param name="chnl"></param>
		/// <param name="url"></param>
		/// <returns></returns>
		public string GetFormatterName(IChannel chnl, string url)
		{
			// Returns the type name of the first message sink the channel would build for the URL.
			// A channel that cannot send gives "(Receiver)", and a channel that declines the URL
			// gives "(invalid config)".
			IChannelSender sp = chnl as IChannelSender;
			if (sp == null)
			{
				return "(Receiver)";
			}
					
			string objectURI;
			IMessageSink ms = sp.CreateMessageSink(url, null, out objectURI);
			if (ms == null)
			{
				return "(invalid config)";


			}
			return ms.GetType().Name;
		}

		/// <summary>
		/// Primary test driver. Executes various test scenarios for each test.
		/// </summary>
		public void Run()
		{
			// retrieve a data set for tests
			Order o = SharedInterfaces.Order.GetPrepopulatedOrder();
			// Only the first data set is sent by the calls below.
			PerfTestDataSet data = DatasetHelper.GetDataSet(1);
			PerfTestDataSet medium = DatasetHelper.GetDataSet(5);
			PerfTestDataSet large = DatasetHelper.GetDataSet(20);

			// initialize dynamic code, JIT-compiler, etc.
			_proxy.TransferDataset(data, true, _connectionString);
			// Calls with true pass the connection string for the server-side store path; the calls
			// that follow pass false.
			_proxy.TransferOrder(o, true, _connectionString);
			
			int iter = 0;

			// initialize remote proxy
			_proxy.TransferEmpty();
			// One call of each operation, so first-call costs such as proxy creation, JIT and
			// connection setup do not fall inside the timed loops.
			_proxy.TransferDataset(data, false, _connectionString);
			_proxy.TransferOrder(o, false, _connectionString);
			_proxy.TransferSmall(1, 2, 3);
			_proxy.GetProductsAsDataset(_connectionString, true);
			_proxy.GetProducts(_connectionString, true);
			_proxy.GetCustomer(_connectionString, "NORTS");
			_proxy.GetCustomerAsDataset(_connectionString, "NORTS");
			
			string hostname = _proxy.GetMachinename();
			// The comparison ignores case. With _host "LOCALHOST", a server that reports this
			// machine's own name also passes.
			if (hostname.ToUpper() != _host.ToUpper())
			{
				if (!(_host.ToUpper() == "LOCALHOST" && hostname.ToUpper() == System.Environment.MachineName.ToUpper()))
				{
					throw new Exception("Invalid remote host. Expected " + _host.ToUpper() + ", received " + hostname.ToUpper());
				}
			}
			Console.WriteLine("Talking to " + hostname + " (expected: " + _host + ")");

			// perform each test 

			#region EMPTY TEST 
			// Empty Round-Trip
			_start = DateTime.Now;
			Clear();
			iter = 2000;
			// COM+ runs fifteen times as many empty calls as the other protocols.
			if (_prt == TestProtocol.EnterpriseServices)
			{
				iter = 30000;
			}
			for (int i = 0; i < iter; i++)
			{
				_proxy.TransferEmpty();
			}
			Mark("Empty", iter);

			// only run these for cross-machine tests
			if (_bound != TestBoundary.CrossMachine)
			{
				return;
			}

			#endregion

			#region SINGLE CUSTOMER TEST 
			// Single Row
			Clear();
			// Each following block repeats the pattern Clear, fixed loop, Mark, and each block's
			// row carries its own iteration count.
			iter = 400;
			for (int i = 0; i < iter; i++)
			{
				_proxy.GetCustomer(_connectionString, "NORTS");
			}
			Mark("Load Customer", iter);
			#endregion

			#region MULTIPLE PRODUCTS TEST

			// Multiple Rows
			Clear();
			iter = 100;
			for (int i = 0; i < iter; i++)
			{
				_proxy.GetProducts(_connectionString, true);
			}
			Mark("Load Products", iter);

			#endregion

			#region SINGLE CUSTOMER AS DATASET TEST 
			// Single Row as Dataset
			Clear();
			iter = 400;
			for (int i = 0; i < iter; i++)
			{
				_proxy.GetCustomerAsDataset(_connectionString, "NORTS");
			}
			Mark("Load Customer (DataSet)", iter);

			#endregion

			#region MULTIPLE PRODUCTS AS DATASET TEST
			// Multiple Rows as Dataset
			Clear();
			iter = 100;
			for (int i = 0; i < iter; i++)
			{
				_proxy.GetProductsAsDataset(_connectionString, true);
			}
			Mark("Load Products (DataSet)", iter);

			#endregion

			#region SINGLE OBJECT COMPLEX TEST
			// Nested Single Row + Store
			Clear();
			// Sends the prepopulated order with the store flag set, so each iteration also does
			// database work on the server.
			iter = 100;
			for (int i = 0; i < iter; i++)
			{
				_proxy.TransferOrder(o, true, _connectionString);
			}
			Mark("Order/SQL", iter);

			#endregion

			#region DATASET COMPLEX TEST
			// DataSet + Store 
			Clear();
			iter = 100;
			for (int i = 0; i < iter; i++)
			{
				_proxy.TransferDataset(data, true, _connectionString);
			}
			Mark("Small DataSet/SQL", iter);

			#endregion
		}

		/// <summary>
		/// Helper method for taking intermediate runtime measurements
		/// </summary>
		/// <param name="test"></param>
		/// <param name="iterations"></param>
		private void Mark(string test, int iterations)
		{
			DateTime now = DateTime.Now;
			// The elapsed time is taken before the console write, the file write and the forced
			// collection, so none of them is counted.
			TimeSpan diff = now.Subtract(_start);
			Console.WriteLine("{0} with {1} iterations for {2} took {3} msec", test, iterations, _name, diff.TotalMilliseconds);
			
			// Passing true forces a collection first, so the memory column shows client memory
			// after cleanup.
			long mem = GC.GetTotalMemory(true);
			// For example, a row reads "Empty;<ten _name fields>;2000;ASMX;<msec>;<bytes>",
			// matching the header's fifteen columns.
			WriteLine(test + ";" + _name + ";" + iterations + ";" + _shortname + ";" + diff.TotalMilliseconds + ";" + mem);
			
			_start = DateTime.Now;
		}

		/// <summary>
		/// Helper method for clearing the server state between measurements.
		/// </summary>
		private void Clear()
		{
			// Collects on the server through the proxy, then locally, and waits for finalizers.
			// _start is reset last, so none of this time is measured.
			_proxy.RunGC();
			System.GC.Collect();
			System.GC.WaitForPendingFinalizers();
			System.GC.GetTotalMemory(true);
			_start = DateTime.Now;
		}

		public void Dispose()
		{
			// A Remoting transparent proxy is never disposed here; only a local object that
			// implements IDisposable is.
			if (!RemotingServices.IsTransparentProxy(this._proxy))
			{
				if (this._proxy is IDisposable)
				{
					((IDisposable)this._proxy).Dispose();
				}
			}		
		}
	}
}
