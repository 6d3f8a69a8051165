using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Client;
using COMAdmin;
using ServerImplementation;
using Xunit;

public class ClientTests
{
	// Runs one configuration as Client.exe does with these arguments and returns the rows it wrote.
	static string[] Run(string args)
	{
		// A fresh temp file per run keeps rows from earlier tests out of the returned lines.
		Test.OutputFile = Path.GetTempFileName();
		using (Test t = new TestConfiguration(args.Split(' ')).CreateTest())
		{
			t.Run();
		}
		return File.ReadAllLines(Test.OutputFile);
	}

	// Runs Client.exe with these arguments in a new folder and returns the results file's lines.
	static string[] RunClient(string args)
	{
		// A new folder per run means the results file holds only this run's lines.
		string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		Directory.CreateDirectory(dir);
		ProcessStartInfo info = new ProcessStartInfo("mono", Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../004_Client/bin/Client.exe")) + " " + args);
		// The client writes its results relative to its working directory.
		info.WorkingDirectory = dir;
		info.UseShellExecute = false;
		using (Process p = Process.Start(info))
		{
			p.WaitForExit();
		}
		// Where the name is not rooted, as on Unix, Combine puts the file inside dir. Where it is
		// rooted, Combine returns it unchanged.
		return File.ReadAllLines(Path.Combine(dir, @"c:\output.csv"));
	}

	// In its own process: once the ASMX client proxy has run, Mono's System.Web leaves this
	// process's app settings empty.
	[Fact]
	public void AsmxRunWritesTheEmptyRow()
	{
		// The eight numbers are, in order: protocol, authentication, encryption, boundary,
		// transport, formatter, host and optimizations. Here 0 0 0 1 0 1 0 0 is ASMX, None, None,
		// CrossProcess, Http, Soap, Builtin.
		string row = Assert.Single(RunClient("0 0 0 1 0 1 0 0"));
		Assert.StartsWith("Empty;ASMX;None;None;CrossProcess;Http;Soap;Builtin;", row);
		Assert.Contains(";2000;ASMX;", row);
	}

	[Fact]
	public void RemotingToCustomHostCrossMachineRunsTheDatabaseLoops()
	{
		// CrossMachine (2) adds the database loops, giving seven rows in this order.
		string[] rows = Run("2 0 0 2 1 0 1 0");
		Assert.Equal(new[] { "Empty", "Load Customer", "Load Products", "Load Customer (DataSet)", "Load Products (DataSet)", "Order/SQL", "Small DataSet/SQL" },
			rows.Select(r => r.Split(';')[0]));
		Assert.All(rows, r => Assert.Contains(";Remoting;None;None;CrossMachine;Tcp;Binary;Custom;", r));
	}

	[Fact]
	public void RemotingToPerfServerWritesTheEmptyRow()
	{
		string row = Assert.Single(Run("2 0 0 1 0 0 0 0"));
		Assert.Contains(";Remoting (http/Binary - IIS);", row);
	}

	[Fact]
	public void EnterpriseServicesRunWithPooling()
	{
		// Optimizations 8 appears in the row as ComPlusPooling.
		string row = Assert.Single(Run("1 0 0 1 1 0 0 8"));
		Assert.StartsWith("Empty;EnterpriseServices;None;None;CrossProcess;", row);
		Assert.Contains(";ComPlusPooling;30000;EnterpriseServices;", row);
	}

	[Fact]
	public void RunRefusesAServerOtherThanTheExpectedOne()
	{
		// Run throws when the server reports a host other than the expected one.
		Exception e = Assert.Throws<Exception>(() => new Test(new DemoServer(), "ELSEWHERE").Run());
		Assert.StartsWith("Invalid remote host. Expected ELSEWHERE", e.Message);
	}

	[Fact]
	public void ConfiguratorFindsTheApplicationByItsAttributesAndExportsItsProxy()
	{
		Type component = typeof(ESPerfService.StandardESComponent);
		TestConfigurator conf = new TestConfigurator();
		// Removing first clears an application left over from a run that failed before cleanup.
		conf.RemoveComPlusApplication(component.Assembly);
		conf.InstallComPlusApplication(component.Assembly);
		conf.SetPooling("localhost", component, true, 5, 10);
		string file = Path.GetTempFileName();
		conf.ExportProxy(component.Assembly, file);
		// Removing the server application before installing the exported proxy leaves only the
		// proxy application in the catalog.
		conf.RemoveComPlusApplication(component.Assembly);
		conf.InstallApplicationProxy(file, "server1");

		COMAdminCatalog catalog = new COMAdminCatalog();
		catalog.Connect("localhost");
		CatalogObject app = Assert.Single(catalog.GetCollection("Applications").Cast<CatalogObject>());
		Assert.Equal("{E678632B-5F9C-4D9B-B204-61E14D4BE913}", app.Key);
		Assert.Equal("Performance Test Suite", app.Name);
		Assert.Equal("server1", app.Values["ApplicationProxyServerName"]);
		CatalogObject proxied = Assert.Single(app.GetCollection("Components").Cast<CatalogObject>());
		Assert.Equal("{A491F4AA-4432-44F7-9B30-4B8030F6AF4F}", proxied.Key);
		conf.RemoveComPlusApplication(component.Assembly);
	}

	[Fact]
	public void SuiteRunsEachConfigurationInItsOwnProcess()
	{
		string[] lines = RunClient("");
		Assert.StartsWith("Test Results ", lines[0]);
		string header = Assert.Single(lines, l => l.StartsWith("Test name;Protocol;"));
		// Every Empty row must have as many columns as the header.
		Assert.All(lines.Where(l => l.StartsWith("Empty;")), l => Assert.Equal(header.Split(';').Length, l.Split(';').Length));
		foreach (TestConfiguration config in Program.Suite())
		{
			int[] d = config.GetParamterString().Split(' ').Select(int.Parse).ToArray();
			string dimensions = string.Join(";", (TestProtocol)d[0], (TestAuthentication)d[1], (TestEncryption)d[2], (TestBoundary)d[3], (TestTransport)d[4], (TestFormatter)d[5], (TestHost)d[6]);
			// Mono's remoting stops with the Soap formatter and with credentials over http.
			bool stops = d[0] == (int)TestProtocol.Remoting && (d[5] == (int)TestFormatter.Soap || d[1] != (int)TestAuthentication.None);
			// A configuration writes its Empty row exactly when it is not expected to stop.
			Assert.True(stops != lines.Any(l => l.StartsWith("Empty;" + dimensions + ";")), dimensions);
			if (!stops && d[3] == (int)TestBoundary.CrossMachine)
				Assert.Contains(lines, l => l.StartsWith("Small DataSet/SQL;" + dimensions + ";"));
		}
	}
}
