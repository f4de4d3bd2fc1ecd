/*
 * Flags a topic as new when it was posted within NewTopicLimit days of now: with the default of 2,
 * a topic posted 36 hours ago is new and one posted 3 days ago is not, and a null topic is never
 * new.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Altatro.Classes.Message;

namespace Altatro.WebForum.PageCtrl
{
	public class TopicState : System.Web.UI.UserControl
	{
		private Topic topic=null;
		private int newTopicLimit=2;

		public Topic ThisTopic
		{
			get{return this.topic;}
			set{this.topic=value;}
		}

		public int NewTopicLimit
		{
			get{return this.newTopicLimit;}
			// Zero or negative input becomes 0, so only topics posted at or after the current
			// moment qualify.
			set{this.newTopicLimit=value>0?value:0;}
		}

		protected bool IsNewTopic
		{
			get
			{
				if(topic==null)return false;

				TimeSpan lastTime=
					DateTime.Now - topic.PostTime;
				return (lastTime <= TimeSpan.FromDays(newTopicLimit));
			}
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		override protected void OnInit(EventArgs e)
		{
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
	}
}
