/*
 * Exposes the IRemoteTest operations as a COM+ serviced component, forwarding each call unchanged
 * to one DemoServer held for the object's lifetime. Just-in-time activation combined with
 * AutoComplete deactivates the object after each call. Pooling then lets COM+ reuse that
 * deactivated instance instead of constructing a new one.
 */
using System;
using System.EnterpriseServices;
using System.Runtime.InteropServices;
using ServerImplementation;
using SharedInterfaces;

namespace ESPerfService
{
	/// <summary>
	/// This class is for Standard Enterprise Services Serviced Component.
	/// This inherits ServicedComponent class. If the component supports Object Pooling,
	/// it needs to override the CanBePooled() method to return "true".
	/// </summary>
	[JustInTimeActivation]
	[ Guid ( "A491F4AA-4432-44f7-9B30-4B8030F6AF4F")]
	public class StandardESComponent : ServicedComponent, SharedInterfaces.IRemoteTest
	{
		/// <summary>
		/// The field initializer runs once per construction, so a pooled object that is reused
		/// after deactivation keeps the same DemoServer and whatever state it holds.
		/// </summary>
		private DemoServer _server=new DemoServer();
						
		#region ServicedComponent overrides
		/// <summary>
		/// On normal return AutoComplete sets the done bit, so JIT activation deactivates the
		/// object after the call; an exception aborts the call instead.
		/// </summary>
		[AutoComplete]
		public int TransferSmall(int x, int y, int z)
		{
			return _server.TransferSmall(x,y,z);
		}

		[AutoComplete]
		public void TransferDataset(PerfTestDataSet ds, bool performDBOperation, string connectionString)
		{
			_server.TransferDataset(ds, performDBOperation, connectionString);
		}

		[AutoComplete]
		public void TransferEmpty()
		{
			_server.TransferEmpty();
		}

		[AutoComplete]
		public void TransferOrder(Order o, bool performDBOperation, string connectionString)
		{
			_server.TransferOrder(o, performDBOperation, connectionString);
		}

		[AutoComplete]
		public string GetMachinename()
		{
			return _server.GetMachinename();
		}

		[AutoComplete]
		public Customer GetCustomer(string connectionString, string id)
		{
			return _server.GetCustomer(connectionString, id);
		}

		[AutoComplete]
		public Product[] GetProducts(string connectionString, bool reloadFromDatabase)
		{
			return _server.GetProducts (connectionString, reloadFromDatabase);
		}


		[AutoComplete]
		public PerfTestDataSet GetCustomerAsDataset(string connectionString, string id)
		{
			return _server.GetCustomerAsDataset (connectionString,id);
		}

		[AutoComplete]
		public PerfTestDataSet GetProductsAsDataset(string connectionString, bool reloadFromDatabase)
		{
			return _server.GetProductsAsDataset (connectionString, reloadFromDatabase);
		}

		/// <summary>
		/// Returning true lets COM+ put the deactivated object back into the pool rather than
		/// destroying it.
		/// </summary>
		protected override bool CanBePooled()
		{
			return true;
		}

		#endregion ServicedComponent overrides
  
		/// <summary>
		/// Although outside the region above, this is forwarded and auto-completed exactly like the
		/// other calls.
		/// </summary>
		[AutoComplete]
		public void RunGC()
		{
			_server.RunGC();
		}
	}
}
