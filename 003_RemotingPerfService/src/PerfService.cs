/*
 * A remotable object, deriving from MarshalByRefObject so clients call it through a proxy, that
 * implements IRemoteTest by forwarding every call with unchanged arguments to one DemoServer and
 * returning its result.
 */
using System;
using SharedInterfaces;

using ServerImplementation;

namespace RemotingPerfService
{
	public partial class PerfService : System.MarshalByRefObject, IRemoteTest
	{
		/// <summary>
		/// Created once in the constructor and never reassigned, so all calls on one PerfService
		/// instance share the same DemoServer state.
		/// </summary>
		private DemoServer _server;

		public int TransferSmall(int x, int y, int z)
		{
			return _server.TransferSmall(x,y,z);
		}

		/// <summary>
		/// The database flag and connection string pass straight through; DemoServer decides
		/// whether any database work happens.
		/// </summary>
		public void TransferDataset(PerfTestDataSet ds, bool performDBOperation, string connectionString)
		{
			_server.TransferDataset(ds,performDBOperation,connectionString);
		}

		public void TransferEmpty()
		{
			_server.TransferEmpty();
		}	

		public void TransferOrder(Order o, bool performDBOperation, string connectionString)
		{
			_server.TransferOrder(o,performDBOperation,connectionString);
		}	

		public string GetMachinename()
		{
			return _server.GetMachinename();
		}	

		public Customer GetCustomer( string connectionString, string id )
		{
			return _server.GetCustomer(connectionString,id);
		}

		public Product[] GetProducts( string connectionString, bool reloadFromDatabase )
		{
			return _server.GetProducts(connectionString,reloadFromDatabase);
		}


		public PerfTestDataSet GetCustomerAsDataset( string connectionString, string id )
		{
			return _server.GetCustomerAsDataset(connectionString,id);
		}

		public PerfTestDataSet GetProductsAsDataset(string connectionString, bool reloadFromDatabase)
		{
			return _server.GetProductsAsDataset(connectionString,reloadFromDatabase);
		}

		public void RunGC()
		{
			_server.RunGC();
		}	

		/// <summary>
		/// Any forwarding method relies on this assignment.
		/// </summary>
		public PerfService()
		{
			_server = new DemoServer();
		}
	}


}
