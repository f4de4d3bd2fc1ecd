using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Web;
using System.Web.Hosting;
using System.Web.SessionState;
using Altatro.Classes.User;

namespace Altatro.Tests
{
	/// <summary>
	/// Runs the forum's services in this process against a started app's database: an HTTP
	/// context for the app's folder, with a session of its own (signed in as userName when given).
	/// </summary>
	public class Site : IDisposable
	{
		public static readonly string Top = FindTop();

		public Site(string appFolder, string userName = null)
		{
			// System.Web swaps in its own configuration system, which finds no web.config outside a
			// host: keep reading this assembly's App.config (the same appSettings as the apps').
			string physical = Path.Combine(Top, appFolder, "src") + Path.DirectorySeparatorChar;
			AppDomain.CurrentDomain.SetData(".appPath", physical);
			AppDomain.CurrentDomain.SetData(".appVPath", "/");
			AppDomain.CurrentDomain.SetData(".hostingVirtualPath", "/");
			HttpContext context = new HttpContext(new SimpleWorkerRequest("Default.aspx", "", TextWriter.Null));
			SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer(
				Guid.NewGuid().ToString("N"), new SessionStateItemCollection(), new HttpStaticObjectsCollection(),
				20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
			HttpContext.Current = context;
			FieldInfo cache = typeof(HttpRuntime).GetField("cache", BindingFlags.Static | BindingFlags.NonPublic);
			if (cache.GetValue(null) == null)
				cache.SetValue(null, new System.Web.Caching.Cache());
			typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null,
				Activator.CreateInstance(typeof(ConfigurationManager).Assembly.GetType("System.Configuration.ClientConfigurationSystem"), true));
			if (userName != null)
				Visitor.Current.Login(userName);
		}

		public void Dispose()
		{
			HttpContext.Current = null;
		}

		private static string FindTop()
		{
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			while (!File.Exists(Path.Combine(dir, "Altatro.slnx")))
				dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
			return dir;
		}
	}
}
