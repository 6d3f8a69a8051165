using System;

namespace ESPerfService
{
	//COM+ library information is declared in this class.
	public class MyApplicationInfo
	{
		/// <summary>
		/// Name and GUID are public constants so assembly-level COM+ attributes can reference them;
		/// changing the GUID registers a separate COM+ application.
		/// </summary>
		public const System.String COMPLUS_APP_NAME = "Performance Test Suite";
		public const System.String COMPLUS_APP_GUID = "{E678632B-5F9C-4d9b-B204-61E14D4BE913}";
		
		public MyApplicationInfo()
		{
		}
	}
}
