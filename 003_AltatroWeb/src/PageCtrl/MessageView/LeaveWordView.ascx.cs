namespace Altatro.Web.PageCtrl.MessageView
{
	using System;
	using Altatro.Classes.Message;

	/// <summary>
	///		LeaveWordView：一条留言。
	/// </summary>
	public class LeaveWordView : System.Web.UI.UserControl
	{
		private LeaveWord item = null;

		/// <summary>
		/// Must be set before DataBind: the markup binds to it.
		/// </summary>
		public LeaveWord ThisLeaveWord
		{
			get
			{
				return item;
			}
			set
			{
				item = value;
			}
		}
	}
}
