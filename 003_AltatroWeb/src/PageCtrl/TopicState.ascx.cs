/*
 * Decides whether a topic counts as new. IsNewTopic compares how long ago the topic was posted
 * with NewTopicLimit, a number of days that defaults to 2. The host sets ThisTopic, and may change
 * the limit, before the control renders.
 */
namespace Altatro.Web.PageCtrl
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Altatro.Classes.Message;

	/// <summary>
	///		TopicState 的摘要说明。
	/// </summary>
	public class TopicState : System.Web.UI.UserControl
	{
		private Topic topic = null;
		private int newTopicLimit = 2;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
		}

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();			
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion


		public Topic ThisTopic
		{
			get
			{
				return topic;
			}
			set
			{
				topic = value;
			}
		}

		public int NewTopicLimit
		{
			get
			{
				return newTopicLimit;
			}
			set
			{
				// Values of 0 or below become 0, and then only a topic whose post time is now or
				// later counts as new.
				newTopicLimit = value > 0 ? value : 0;
			}
		}

		protected bool IsNewTopic
		{
			get
			{
				// With no topic set, the control never reports the topic as new.
				if (topic == null)
				{
					return false;
				}

				TimeSpan live = System.DateTime.Now - topic.PostTime;

				return (live <= System.TimeSpan.FromDays(newTopicLimit));
			}
		}
	}
}
