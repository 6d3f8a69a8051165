/*
 * Builds sample order data for performance tests in two forms: a typed DataSet filled with
 * identical orders, and a serializable object graph of an Order with its Address and LineItem
 * objects. Both forms use the same fixed customer and address values and attach 19 line items to
 * each order. Order can be deep-copied through its Clone method. Customer and Product only hold
 * fields.
 */
using System;
 
namespace SharedInterfaces
{
	public class DatasetHelper
	{
		/// <summary>
		/// Each order row gets 19 detail rows, so an ordercount of 10 gives 10 orders and 190
		/// details. Zero or a negative count returns an empty dataset.
		/// </summary>
		public static PerfTestDataSet GetDataSet(int ordercount)
		{
			PerfTestDataSet dataset = new PerfTestDataSet();
			for(int i=0; i<ordercount; i++)
			{
				dataset.Orders.AddOrdersRow(
					"ALFKI", 1, 
					DateTime.Now, DateTime.Now.AddDays(10), DateTime.Now.AddDays(5), 
					3, 12,
					"Alfreds Futterkiste", "Obere Str. 57", "Berlin", "", "12209", "Germany");

				// The loop runs for l from 1 to 19. Each detail row is tied to the newest row in
				// Orders, which is the order added just above.
				for(int l=1; l<20; l++)
					dataset.Order_Details.AddOrder_DetailsRow(dataset.Orders[dataset.Orders.Count-1], l, 14, 1, 0.0f);
			}
			return dataset;
		}
	}

	[Serializable]
	public class Order 
	{
		public int		OrderID;
		
		public string	CustomerID;
		public int		EmployeeID;
		public DateTime OrderDate;
		
		public Address	ShippingAddress;
		public Address	BillingAddress;
		public int		ShipVia;
		public decimal	Freight;

		public LineItem[] LineItems;

		public static Order GetPrepopulatedOrder()
		{
			// Creates an Order with 19 line items.
			Order o = new Order();
			o.OrderDate = DateTime.Now;
			o.CustomerID = "ALFKI";
			o.EmployeeID = 1;
			o.ShipVia = 3;

			Address addr = new Address();
			addr.Street = "Obere Str. 57";
			addr.City = "Berlin";
			addr.Country = "Germany";
			addr.Name = "Alfreds Futterkiste";
			addr.Region = "";
			addr.PostalCode = "12209";

			o.BillingAddress = addr;
			// The shipping address is a copy, so a change to one address leaves the other as it
			// was.
			o.ShippingAddress = addr.Clone();

			System.Collections.ArrayList lis = new System.Collections.ArrayList();
			LineItem li = new LineItem();
			li.ProductID = 1;
			li.Quantity = 12;
			li.UnitPrice = 2134.43d;
			// The item is cloned after each Add, so the array holds 19 distinct objects. Without
			// the clone, every entry would be the same object with ProductID 19.
			for(int i=1; i<20; i++)
			{
				li.ProductID = i;
				lis.Add(li);
				li = li.Clone();
			}
			o.LineItems = (LineItem[])lis.ToArray(typeof(LineItem));

			return o;
		}

		public Order Clone()
		{
			// MemberwiseClone copies the references too. The addresses and line items are then
			// replaced with copies, so nothing mutable is shared. Both addresses and LineItems
			// must be non-null.
			Order temp = (Order)this.MemberwiseClone();
			temp.ShippingAddress = this.ShippingAddress.Clone();
			temp.BillingAddress = this.BillingAddress.Clone();
			temp.LineItems = new LineItem[this.LineItems.Length];
			for(int i=0; i<this.LineItems.Length; i++)
				temp.LineItems[i] = this.LineItems[i].Clone();
			return temp;
		}
	}

	[Serializable]
	public class Address 
	{
		public string Name;
		public string Street;
		public string City;
		public string Region;
		public string PostalCode;
		public string Country;
		/// <summary>
		/// A shallow copy is enough here because every field is an immutable string.
		/// </summary>
		public Address Clone() { return (Address)this.MemberwiseClone(); }
	}

	[Serializable]
	public class LineItem 
	{
		public int ProductID;
		public double UnitPrice;
		public short Quantity;
		public double Discount;
		public LineItem Clone() {return (LineItem) this.MemberwiseClone(); }
	}

	[Serializable]
	public class Customer 
	{
		public string CustomerID;
		public string CompanyName;
		public string ContactName;
		public string ContactTitle;
		public string Address;
		public string City;
		public string Region;
		public string PostalCode;
		public string Country;
		public string Phone;
		public string Fax;
	}

	[Serializable]
	public class Product 
	{
		public int ProductID;
		public string ProductName;
		public int SupplierID;
		public int CategoryID;
		public string QuantityPerUnit;
		public decimal UnitPrice;
		public short UnitsInStock;
		public short UnitsOnOrder;
		public short ReorderLevel;
		public bool Discontinued;
	}	


}
