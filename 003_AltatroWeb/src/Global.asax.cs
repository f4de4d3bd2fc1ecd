/*
 * Keeps two application-wide Hashtables for the online-user display. The first maps a client
 * address to a user name, with an empty string for a guest. The second maps each session ID to the
 * address it started from. Session_Start creates both tables lazily and records the visitor.
 * Session_End drops the session and removes the address only once no other session still uses it.
 * Every change happens between Application.Lock and UnLock, and the login, logout and registration
 * pages write the address table under the same lock.
 */
namespace Altatro.Web
{
	using System;
	using System.ComponentModel;
	using System.Web;
	using System.Web.SessionState;
	using System.Collections;
	using Altatro.Classes.User;
	using Altatro.InterService;
	/// <summary>
	/// Web 应用程序的主应用程序类。
	/// </summary>
	public class Global : HttpApplication
	{

		/// <summary>
		/// 用于存储当前在线的用户名，以避免每次都计算
		/// 形式为：OnlineUsers[IP] = UserName，来宾为 ""
		/// </summary>
		public const string KEY_ONLINEUSERS = "OnlineUsers";
		/// <summary>
		/// 用于存储当前每个Session对应的IP
		/// 形式为：OnlineUsers_SessionIP[SessionID] = "203.0.113.100"
		/// </summary>
		public const string KEY_ONLINEUSERS_SESSIONIP = "OnlineUsers_SessionIP";


		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public Global()
		{
			InitializeComponent();
		}	
		
		protected void Application_Start(Object sender, EventArgs e)
		{
			Application.Lock();
			// Clearing both keys to null makes the first Session_Start create fresh tables.
			Application[KEY_ONLINEUSERS] = null;
			Application[KEY_ONLINEUSERS_SESSIONIP] = null;
			Application.UnLock();
		}

		protected void Session_Start(Object sender, EventArgs e)
		{
			Application.Lock();
			if (Application[KEY_ONLINEUSERS] == null) //初次访问
				Application[KEY_ONLINEUSERS] = new Hashtable();
			if (Application[KEY_ONLINEUSERS_SESSIONIP] == null) //初次访问
				Application[KEY_ONLINEUSERS_SESSIONIP] = new Hashtable();
			Hashtable cachedOnlineUsers = (Hashtable)Application[KEY_ONLINEUSERS];
			Hashtable cachedSessionIdIP = (Hashtable)Application[KEY_ONLINEUSERS_SESSIONIP];
			// A guest always ends up stored under its address as "", replacing any name that
			// address held before.
			if (Visitor.Current.IsGuest)
			{
				if (cachedOnlineUsers.ContainsKey(Request.UserHostAddress))
					cachedOnlineUsers[Request.UserHostAddress] = "";
				else
					cachedOnlineUsers.Add(Request.UserHostAddress, "");
			}
			else
			{
				// Three cases for a signed-in visitor. If neither the address nor the name is
				// present, the entry is added. If the name sits under another address, it is
				// moved. If only the address is present, its value is overwritten. Example: "amy"
				// is stored under address A and a new session comes from B; the loop removes A,
				// then B maps to "amy".
				if (!(cachedOnlineUsers.ContainsKey(Request.UserHostAddress) || cachedOnlineUsers.ContainsValue(Visitor.Current.UserName)))
					cachedOnlineUsers.Add(Request.UserHostAddress, Visitor.Current.UserName);
				else if (cachedOnlineUsers.ContainsValue(Visitor.Current.UserName))
				{
					String UserName = Visitor.Current.UserName;
					// The break right after Remove is required, because changing a Hashtable while
					// enumerating its Keys invalidates the enumerator. Only the first key holding
					// the name is removed.
					foreach (Object key in cachedOnlineUsers.Keys)
						if (((String)cachedOnlineUsers[key]).Equals(UserName))
						{
							cachedOnlineUsers.Remove(key);
							break;
						}
					// This address may hold a guest entry already, so it is set rather than added.
					cachedOnlineUsers[Request.UserHostAddress] = Visitor.Current.UserName;
				}
				else if (cachedOnlineUsers.ContainsKey(Request.UserHostAddress))
					cachedOnlineUsers[Request.UserHostAddress] = Visitor.Current.UserName;
				// The last-login record is updated once per new session of a signed-in visitor,
				// while the lock is still held.
				new RegUserService().UpdateLastLogin(Visitor.Current.UserName);
			}
			// A session ID keeps the address it was first recorded with.
			if (!cachedSessionIdIP.ContainsKey(Session.SessionID))
				cachedSessionIdIP.Add(Session.SessionID, Request.UserHostAddress);
			Application.UnLock();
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
			Application.Lock();
			if (Application[KEY_ONLINEUSERS] != null)
			{
				Hashtable cachedOnlineUsers = (Hashtable)Application[KEY_ONLINEUSERS];
				Hashtable cachedSessionIdIP = (Hashtable)Application[KEY_ONLINEUSERS_SESSIONIP];
				//IP为用户登录时的IP
				String IP = (String)cachedSessionIdIP[Session.SessionID];
				cachedSessionIdIP.Remove(Session.SessionID);
				// Example: two sessions share an address. Ending the first leaves the address
				// online because the second still maps to it. Ending the second removes it.
				if (!cachedSessionIdIP.ContainsValue(IP))
					cachedOnlineUsers.Remove(IP);
			}
			Application.UnLock();
		}

		protected void Application_End(Object sender, EventArgs e)
		{

		}

		#region Web Form Designer generated code
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
