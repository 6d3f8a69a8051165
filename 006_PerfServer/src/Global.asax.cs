/*
 * ASP.NET application class for the service host; all of its lifecycle handlers (application start
 * and end, session start and end, per-request begin, end and authentication, errors) have empty
 * bodies, so the framework's default pipeline handles everything.
 */
namespace PerfServer
{
	using System;
	using System.Web;
	using System.Web.SessionState;


	/// <summary>
	/// Summary description for Global.
	/// </summary>
	public partial class Global : System.Web.HttpApplication
	{

		/// <summary>
		/// ASP.NET may create several application instances, and this constructor runs once for
		/// each of them.
		/// </summary>
		public Global()
		{
			components = null;
			InitializeComponent();
		}

		private System.ComponentModel.IContainer components = null;

		private void InitializeComponent()
		{
		}


		protected void Application_Start(Object sender, EventArgs e)
		{

		}

		protected void Session_Start(Object sender, EventArgs e)
		{

		}

		protected void Application_BeginRequest(Object sender, EventArgs e)
		{

		}

		protected void Application_EndRequest(Object sender, EventArgs e)
		{

		}

		protected void Application_AuthenticateRequest(Object sender, EventArgs e)
		{

		}

		protected void Application_Error(Object sender, EventArgs e)
		{

		}

		protected void Session_End(Object sender, EventArgs e)
		{

		}

		protected void Application_End(Object sender, EventArgs e)
		{

		}
		
	}
}
