/*
 * SOAP web service over ASMX in which every web method forwards its arguments unchanged to a
 * DemoServer and returns that object's result. The methods move payloads of different shapes
 * (ints, an empty call, an order, datasets, customer and product objects) and can optionally read
 * from or write to a database through a caller-supplied connection string. XmlInclude attributes
 * tell the XML serializer about the types that cross the wire.
 */
namespace PerfServer
{
	using System;
	using System.Web;
	using System.Xml.Serialization;
	using System.Web.Services;
	using System.ComponentModel;
	using SharedInterfaces;
	using ServerImplementation;


	/// <summary>
	/// test webservice for perftesting
	/// </summary>
	[WebService(Namespace="urn:microsoft.com:performancesamples:2004_05_29")]
	public partial class TestService : System.Web.Services.WebService
	{
		/// <summary>
		/// ASMX creates a service object for each request, so this DemoServer lives only for the
		/// call it serves, and any state kept in its fields is lost when that call ends.
		/// </summary>
		private DemoServer _server;

		public TestService()
		{
			_server = new DemoServer();
			components = null;
			InitializeComponent();
		}


		#region Component Designer generated code
		
		//Required by the Web Services Designer 
		private IContainer components = null;

		private void InitializeComponent()
		{

		}


		/// <summary>
		/// Containers are released only on an explicit dispose, not during finalization, and only
		/// when one was created.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();

			base.Dispose( disposing );		
		}
		
		#endregion

		/// <summary>
		/// The three ints go out as separate SOAP parameters, and the single int result comes back
		/// from DemoServer.
		/// </summary>
		[WebMethod(Description="Transfers a small array of ints.")][XmlInclude(typeof(Int32[]))]
		public int TransferSmall(int x, int y, int z)
		{
			return _server.TransferSmall( x,y,z);
		}

		[WebMethod(Description="Transfers a large dataset.")][XmlInclude(typeof(PerfTestDataSet))]
		public void TransferDataset( PerfTestDataSet ds, bool performDBOperation, string connectionstring )
		{
			_server.TransferDataset(ds, performDBOperation, connectionstring);
			
			return;
		}

		[WebMethod(Description="Transfers an empty method.")]
		public void TransferEmpty()
		{
			_server.TransferEmpty();
			return;
		}

		/// <summary>
		/// The Order is deserialized from the SOAP body before the call; the flag and connection
		/// string decide whether DemoServer also touches the database.
		/// </summary>
		[WebMethod(Description="Transfers an order, possibly doing a useless db-operation to enlare the connection time.")][XmlInclude(typeof(Order))]
		public void TransferOrder( Order ord, bool performDBOperation, string connectionstring)
		{
			_server.TransferOrder( ord, performDBOperation, connectionstring);
			return;
		}

		/// <summary>
		/// returns the machine name of the machine the service is running on.
		/// </summary>
		[WebMethod(Description="Returns the machine name of the machine this service is running on.")]
		public string GetMachinename()
		{
			return _server.GetMachinename();
		}
		
		[WebMethod(Description="retrieves a customer from a database.")][XmlInclude(typeof(Customer))]
		public Customer GetCustomer(string connectionString, string id)
		{
			return _server.GetCustomer( connectionString, id );
		}
		
		
		[WebMethod(Description="retrieves the info for a customer from a database.")][XmlInclude(typeof(PerfTestDataSet))]
		public Product[] GetProducts(string connectionString, bool reloadFromDatabase)
		{
			return _server.GetProducts( connectionString, reloadFromDatabase );
		}

		
		[WebMethod(Description="retrieves a customer from a database.")][XmlInclude(typeof(PerfTestDataSet))]
		public PerfTestDataSet GetCustomerAsDataset(string connectionString, string id)
		{
			return _server.GetCustomerAsDataset( connectionString, id);
		}
		
		
		[WebMethod(Description="retrieves the info for a customer from a database.")][XmlInclude(typeof(PerfTestDataSet))]
		public PerfTestDataSet GetProductsAsDataset(string connectionString, bool reloadFromDatabase)
		{
			return _server.GetProductsAsDataset( connectionString, reloadFromDatabase );
		}

		/// <summary>
		/// Exposes DemoServer's collection routine so clients can trigger it between test runs.
		/// </summary>
		[WebMethod(Description="Runs a GC collect.")]
		public void RunGC()
		{
			_server.RunGC();
		}
	}
}
