/*
 * Serves the IRemoteTest calls on the server side, and keeps no state between calls. TransferEmpty
 * and TransferSmall do no work. The transfer methods reach the database only when
 * performDBOperation is true. Each database call opens its own DatabaseWrapper from the connection
 * string that the caller passes in.
 */
using System;
using System.EnterpriseServices;
using SharedInterfaces;

namespace ServerImplementation
{
	public class DemoServer : IRemoteTest
	{

		public int TransferSmall(int x, int y, int z)
		{
			// Always returns 0, whatever the arguments are.
			return 0;
		}

		public void TransferDataset(PerfTestDataSet ds, bool performDBOperation, string connectionString)
		{
			if (performDBOperation == true)
			{
				// Stores the data and then deletes it, each step through a fresh wrapper. When the
				// flag is false, the payload is received and ignored.
				var db = new DatabaseWrapper(connectionString);
				db.StoreOrder(ds);
                db = new DatabaseWrapper(connectionString);
				db.DeleteOrder(ds);
			}
		}

		public void TransferEmpty()
		{
		}

		public void TransferOrder(Order o, bool performDBOperation, string connectionString)
		{
			if (performDBOperation == true)
			{
				var db = new DatabaseWrapper(connectionString);
				db.StoreOrder(o);
                db = new DatabaseWrapper(connectionString);
				db.DeleteOrder(o);
			}
		}

		public string GetMachinename()
		{
            // The name is upper-cased before it is returned.
            return System.Environment.MachineName.ToUpper(); 
		}

		public Customer GetCustomer(string connectionString, string id)
		{
			var db = new DatabaseWrapper(connectionString);
            return db.GetCustomer(id); 
		}

		public Product[] GetProducts(string connectionString, bool reloadFromDatabase)
		{
			var db = new DatabaseWrapper(connectionString);
            return db.GetProducts(reloadFromDatabase);
		}
		public PerfTestDataSet GetCustomerAsDataset(string connectionString, string id)
		{
            var db = new DatabaseWrapper(connectionString);
            return db.GetCustomerAsDataset(id);
        }
		public PerfTestDataSet GetProductsAsDataset(string connectionString, bool reloadFromDatabase)
		{
            var db = new DatabaseWrapper(connectionString);
            return db.GetProductsAsDataset(reloadFromDatabase);
        }

		public void RunGC()
		{
			// Repeated collections can reclaim objects that only became unreachable after
			// finalizers ran during an earlier pass.
			System.GC.Collect();
			System.GC.Collect();
			System.GC.Collect();
		}
	}
}
