using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Formatters.Soap;
using System.Xml.Serialization;
using SharedInterfaces;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DataSetTests
{
	static void AssertOrders(PerfTestDataSet ds)
	{
		// GetDataSet(3) gives three orders with 19 details each, so 3 × 19 = 57 detail rows.
		Assert.Equal(3, ds.Orders.Count);
		Assert.Equal(57, ds.Order_Details.Count);
		foreach (PerfTestDataSet.OrdersRow order in ds.Orders)
			Assert.Equal(19, order.GetOrder_DetailsRows().Length);
	}

	[Fact]
	public void GetDataSetGivesOrdersWithTheirDetails()
	{
		AssertOrders(DatasetHelper.GetDataSet(3));
	}

	[Fact]
	public void DataSetArrivesTypedAfterEachTrip()
	{
		// The cast after each round trip checks that the typed data set, not a plain DataSet,
		// comes back.
		foreach (IFormatter formatter in new IFormatter[] { new BinaryFormatter(), new SoapFormatter() })
		{
			MemoryStream stream = new MemoryStream();
			formatter.Serialize(stream, DatasetHelper.GetDataSet(3));
			// The stream must be rewound, or Deserialize starts at its end.
			stream.Position = 0;
			AssertOrders((PerfTestDataSet)formatter.Deserialize(stream));
		}
		XmlSerializer xml = new XmlSerializer(typeof(PerfTestDataSet));
		StringWriter writer = new StringWriter();
		xml.Serialize(writer, DatasetHelper.GetDataSet(3));
		AssertOrders((PerfTestDataSet)xml.Deserialize(new StringReader(writer.ToString())));
	}
}
