// Stand-in for the COM+ catalog (COMAdmin), which Linux lacks. It keeps, per host and in memory of
// this process, the applications, components, roles and settings that are set on it, and writes an
// exported application proxy to the file it is given. It activates nothing: Mono's
// System.EnterpriseServices runs serviced components in process whatever is set here.
using System.Collections;
using System.IO;

namespace COMAdmin
{
	/// <summary>
	/// An application, component, role or user, with its settings and its own collections.
	/// </summary>
	public class CatalogObject
	{
		public string Key;
		public string Name;
		public Hashtable Values = new Hashtable();
		private Hashtable _collections = new Hashtable();

		public CatalogObject(string key, string name)
		{
			Key = key;
			Name = name;
		}

		public ArrayList GetCollection(string name)
		{
			if (_collections[name] == null)
				_collections[name] = new ArrayList();
			return (ArrayList)_collections[name];
		}
	}

	public class COMAdminCatalog
	{
		private static Hashtable _hosts = new Hashtable();
		private CatalogObject _root;

		public void Connect(string host)
		{
			lock (_hosts)
			{
				string name = host.ToLower();
				if (_hosts[name] == null)
					_hosts[name] = new CatalogObject(name, name);
				_root = (CatalogObject)_hosts[name];
			}
		}

		/// <summary>
		/// A top-level collection such as "Applications".
		/// </summary>
		public ArrayList GetCollection(string name)
		{
			return _root.GetCollection(name);
		}

		/// <summary>
		/// Writes the application and its components as lines of key and name.
		/// </summary>
		public void ExportApplication(string applicationKey, string file)
		{
			foreach (CatalogObject app in GetCollection("Applications"))
			{
				if (app.Key != applicationKey)
					continue;
				using (StreamWriter writer = new StreamWriter(file))
				{
					writer.WriteLine(app.Key + "\t" + app.Name);
					foreach (CatalogObject component in app.GetCollection("Components"))
						writer.WriteLine(component.Key + "\t" + component.Name);
				}
			}
		}

		/// <summary>
		/// Installs an exported application as a proxy that activates on the given server.
		/// </summary>
		public void InstallApplication(string file, string remoteServerName)
		{
			string[] lines = File.ReadAllLines(file);
			string[] fields = lines[0].Split('\t');
			CatalogObject app = new CatalogObject(fields[0], fields[1]);
			app.Values["ApplicationProxyServerName"] = remoteServerName;
			for (int i = 1; i < lines.Length; i++)
			{
				fields = lines[i].Split('\t');
				app.GetCollection("Components").Add(new CatalogObject(fields[0], fields[1]));
			}
			GetCollection("Applications").Add(app);
		}
	}
}
