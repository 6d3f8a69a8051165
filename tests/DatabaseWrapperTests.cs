using System.Configuration;
using MySqlConnector;
using ServerImplementation;
using SharedInterfaces;
using Xunit;

public class DatabaseWrapperTests
{
	static readonly string Connection = ConfigurationSettings.AppSettings["SqlConnection"];

	static long Rows()
	{
		using (MySqlConnection c = new MySqlConnection(Connection))
		{
			c.Open();
			// Packs both counts into one number as orders × 100000 + details. One order with 19
			// details adds 100019. This holds while the detail count stays below 100000.
			return (long)new MySqlCommand("SELECT (SELECT COUNT(*) FROM Orders) * 100000 + (SELECT COUNT(*) FROM `Order Details`)", c).ExecuteScalar();
		}
	}

	[Fact]
	public void StoringAndDeletingAnOrderLeavesTheTablesAsTheyWere()
	{
		long before = Rows();
		Order order = Order.GetPrepopulatedOrder();
		new DatabaseWrapper(Connection).StoreOrder(order);
		Assert.Equal(before + 100019, Rows());
		new DatabaseWrapper(Connection).DeleteOrder(order);
		Assert.Equal(before, Rows());

		PerfTestDataSet ds = DatasetHelper.GetDataSet(3);
		// The last order holds the ID that the database gives the first one.
		ds.Orders[2].OrderID = order.OrderID + 1;
		new DatabaseWrapper(Connection).StoreOrder(ds);
		// Three orders with 57 details add 3 × 100000 + 57 = 300057.
		Assert.Equal(before + 300057, Rows());
		foreach (PerfTestDataSet.OrdersRow o in ds.Orders)
			Assert.Equal(19, o.GetOrder_DetailsRows().Length);
		new DatabaseWrapper(Connection).DeleteOrder(ds);
		Assert.Equal(before, Rows());
	}

	[Fact]
	public void CustomerAndProductsComeFromTheSeedData()
	{
		DatabaseWrapper db = new DatabaseWrapper(Connection);
		Assert.Equal("NORTS", db.GetCustomer("NORTS").CustomerID);
		// An unknown customer ID gives null, not an exception.
		Assert.Null(db.GetCustomer("NONE"));
		Assert.Equal("NORTS", db.GetCustomerAsDataset("NORTS").Customers[0].CustomerID);

		Product[] products = db.GetProducts(true);
		Assert.Equal(19, products.Length);
		// GetProducts(false) returns the same array across wrapper instances, so the cache is not
		// per instance. GetProducts(true) builds a new array.
		Assert.Same(products, new DatabaseWrapper(Connection).GetProducts(false));
		Assert.NotSame(products, db.GetProducts(true));
		Assert.Equal(19, db.GetProductsAsDataset(false).Products.Count);
	}
}
