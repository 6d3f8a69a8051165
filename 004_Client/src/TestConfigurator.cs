using System;
using System.Collections;
using System.EnterpriseServices;
using System.Reflection;
using COMAdmin;
using IisMetabase;

namespace Client
{
	/// <summary>
	/// Configures the COM+ catalog and the IIS authentication of a host for a test run. The COM+
	/// application is found by the ApplicationID attribute of its assembly, a component by the GUID
	/// of its type; settings for an application that a host doesn't hold are skipped.
	/// </summary>
	internal class TestConfigurator
	{
		private const string LocalHost = "localhost";

		private static string ApplicationKey(Assembly asm)
		{
			ApplicationIDAttribute id = (ApplicationIDAttribute)Attribute.GetCustomAttribute(asm, typeof(ApplicationIDAttribute));
			return id.Value.ToString("B").ToUpper();
		}

		private static string ComponentKey(Type type)
		{
			return type.GUID.ToString("B").ToUpper();
		}

		private static ArrayList Applications(string host)
		{
			COMAdminCatalog catalog = new COMAdminCatalog();
			catalog.Connect(host);
			return catalog.GetCollection("Applications");
		}

		private static CatalogObject Find(ArrayList collection, string key)
		{
			foreach (CatalogObject item in collection)
			{
				if (item.Key == key)
					return item;
			}
			return null;
		}

		private static CatalogObject FindApplication(string host, Assembly asm)
		{
			return Find(Applications(host), ApplicationKey(asm));
		}

		private static CatalogObject FindComponent(string host, Type type)
		{
			CatalogObject app = FindApplication(host, type.Assembly);
			return app == null ? null : Find(app.GetCollection("Components"), ComponentKey(type));
		}

		private static void SetApplicationValue(string host, Assembly asm, string name, object value)
		{
			CatalogObject app = FindApplication(host, asm);
			if (app != null)
				app.Values[name] = value;
		}

		private static void SetComponentValue(string host, Type type, string name, object value)
		{
			CatalogObject component = FindComponent(host, type);
			if (component != null)
				component.Values[name] = value;
		}

		public void RemoveComPlusApplication(Assembly asm)
		{
			ArrayList apps = Applications(LocalHost);
			CatalogObject app = Find(apps, ApplicationKey(asm));
			if (app != null)
				apps.Remove(app);
		}

		/// <summary>
		/// Installs the assembly's COM+ application on this machine with each serviced component
		/// it holds.
		/// </summary>
		public void InstallComPlusApplication(Assembly asm)
		{
			ApplicationNameAttribute name = (ApplicationNameAttribute)Attribute.GetCustomAttribute(asm, typeof(ApplicationNameAttribute));
			CatalogObject app = new CatalogObject(ApplicationKey(asm), name.Value);
			foreach (Type type in asm.GetTypes())
			{
				if (type.IsSubclassOf(typeof(ServicedComponent)))
					app.GetCollection("Components").Add(new CatalogObject(ComponentKey(type), type.FullName));
			}
			Applications(LocalHost).Add(app);
		}

		/// <summary>
		/// Library activation runs the component in the caller's process, server activation in
		/// the COM+ server process.
		/// </summary>
		public void SetActivation(string host, Assembly asm, bool library)
		{
			SetApplicationValue(host, asm, "Activation", library ? ActivationOption.Library : ActivationOption.Server);
		}

		public void SetJITA(string host, Type type, bool enabled)
		{
			SetComponentValue(host, type, "JustInTimeActivation", enabled);
		}

		public void SetPooling(string host, Type type, bool enabled, int minPoolSize, int maxPoolSize)
		{
			SetComponentValue(host, type, "ObjectPoolingEnabled", enabled);
			SetComponentValue(host, type, "MinPoolSize", minPoolSize);
			SetComponentValue(host, type, "MaxPoolSize", maxPoolSize);
		}

		public void SetEventTracking(string host, Type type, bool enabled)
		{
			SetComponentValue(host, type, "EventTrackingEnabled", enabled);
		}

		public void ExportProxy(Assembly asm, string file)
		{
			COMAdminCatalog catalog = new COMAdminCatalog();
			catalog.Connect(LocalHost);
			catalog.ExportApplication(ApplicationKey(asm), file);
		}

		/// <summary>
		/// Installs an exported application proxy on this machine, activating on remoteServer.
		/// </summary>
		public void InstallApplicationProxy(string file, string remoteServer)
		{
			COMAdminCatalog catalog = new COMAdminCatalog();
			catalog.Connect(LocalHost);
			catalog.InstallApplication(file, remoteServer);
		}

		/// <summary>
		/// Turns access checks on at the component level, or off.
		/// </summary>
		public void SetAuthentication(string host, Assembly asm, bool enabled)
		{
			SetApplicationValue(host, asm, "ApplicationAccessChecksEnabled", enabled);
			SetApplicationValue(host, asm, "AccessChecksLevel", enabled ? AccessChecksLevelOption.ApplicationComponent : AccessChecksLevelOption.Application);
		}

		public void AddApplicationRole(string host, Assembly asm, string role)
		{
			CatalogObject app = FindApplication(host, asm);
			if (app != null && Find(app.GetCollection("Roles"), role) == null)
				app.GetCollection("Roles").Add(new CatalogObject(role, role));
		}

		public void AddComponentRole(string host, Type type, string role)
		{
			CatalogObject component = FindComponent(host, type);
			if (component != null && Find(component.GetCollection("RolesForComponent"), role) == null)
				component.GetCollection("RolesForComponent").Add(new CatalogObject(role, role));
		}

		public void AddUserToApplicationRole(string host, Assembly asm, string role, string user)
		{
			CatalogObject app = FindApplication(host, asm);
			CatalogObject appRole = app == null ? null : Find(app.GetCollection("Roles"), role);
			if (appRole != null && Find(appRole.GetCollection("UsersInRole"), user) == null)
				appRole.GetCollection("UsersInRole").Add(new CatalogObject(user, user));
		}

		/// <summary>
		/// Sets which authentication the virtual directory of the host's default web site accepts.
		/// </summary>
		public void SetIISAuthentication(string host, string virtualDirectory, bool anonymous, bool basic, bool integrated)
		{
			MetabaseEntry entry = new MetabaseEntry("IIS://" + host + "/W3SVC/1/Root/" + virtualDirectory);
			entry.Properties["AuthAnonymous"] = anonymous;
			entry.Properties["AuthBasic"] = basic;
			entry.Properties["AuthNTLM"] = integrated;
		}
	}
}
