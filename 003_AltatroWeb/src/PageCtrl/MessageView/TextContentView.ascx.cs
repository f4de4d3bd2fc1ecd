namespace Altatro.Web.PageCtrl.MessageView
{
	using System;
	using Altatro.Classes.Message;

	/// <summary>
	///		TextContentView：文本内容。
	/// </summary>
	public class TextContentView : System.Web.UI.UserControl
	{
		private TextContent item = null;

		/// <summary>
		/// Must be set before DataBind: the markup binds to it.
		/// </summary>
		public TextContent ThisContent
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
