/*
 * One shared Visitor, reached through Current, reads and writes the logged-in name in the ASP.NET
 * session under "UserName"; Login stores it, and Logout clears the whole session.
 */
using System.Web;

namespace Altatro.Classes.User
{
	public class Visitor
	{
		private Visitor()
		{
		}
		private static Visitor current = new Visitor();
		public static Visitor Current
		{
			get
			{
				return current;
			}
		}
		
		public const string SK_UserName = "UserName";
		public string UserName
		{
			get
			{
				// Outside a request there is no context, so the visitor counts as a guest.
				if (HttpContext.Current == null)
					return null;

				return HttpContext.Current.Session[SK_UserName] as string;
			}
		}
		public bool IsGuest
		{
			get
			{
				return UserName == null;
			}
		}
		public string IPAddress
		{
			get
			{
				return HttpContext.Current.Request.UserHostAddress;
			}
		}

		public void Login(string userName)
		{
			HttpContext.Current.Session.Add(SK_UserName, userName);
		}

		public void Logout()
		{
			HttpContext.Current.Session.RemoveAll();
		}

	}
}
