 
/*
 * Declares the operations a remote test endpoint offers: sending datasets, orders, empty or small
 * calls across the boundary, and reading customers and products as objects or datasets.
 */
namespace SharedInterfaces
{
	public interface IRemoteTest 
	{
		void TransferDataset(PerfTestDataSet ds, bool performDBOperation, string connectionString);
		void TransferOrder(Order o, bool performDBOperation, string connectionString);
		void TransferEmpty();
		int TransferSmall(int x, int y, int z);
		string GetMachinename();

		Customer GetCustomer(string connectionString, string id);
		Product[] GetProducts(string connectionString, bool reloadFromDatabase);

		PerfTestDataSet GetCustomerAsDataset(string connectionString, string id);
		PerfTestDataSet GetProductsAsDataset(string connectionString, bool reloadFromDatabase);

		void RunGC();
	}
}
