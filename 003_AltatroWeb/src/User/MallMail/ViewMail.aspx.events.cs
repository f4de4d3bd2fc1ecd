/*
 * Shows one mail and lets the reader delete it. Page_Load parses Mail_ContentID into the
 * mail_ContentID field and binds the mail. Delete_ServerClick later sends that same ID to
 * MailService.Delete as a one-element array.
 */
namespace Altatro.Web.User.MallMail
{
	using System;
	using Altatro.InterService;

	/// <summary>
	/// 查看邮件页面的事件处理（ViewMail 的另一部分）。
	/// </summary>
	public partial class ViewMail
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			try
			{
				mail_ContentID = int.Parse(Request["Mail_ContentID"]);
				Mail_ContentDataBind();
			}
			catch
			{
				// A missing or non-numeric Mail_ContentID, or a failure while binding, ends here.
				Response.Redirect("/Altatro/Error/ViewMailError.htm", true);
			}
		}

		private void Delete_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			try
			{
				new MailService().Delete(new int[] { mail_ContentID });
			}
			catch
			{
				Response.Redirect("/Altatro/Error/DeleteMailError.htm", true);
			}
			// Runs only when the delete did not throw, because a redirect with endResponse true
			// ends the request.
			Response.Redirect("./DeleteMailOK.htm", true);
		}
	}
}
