/*
 * A ForumMsg answering a topic: TopicID links it to its Topic by ID, and Content holds its
 * TextContent body.
 */
namespace Altatro.Classes.Message
{
	public class Reply : ForumMsg
	{
		private int topicID;
		private TextContent content;
		public Reply()
		{
		}
		public Reply(int uniqueID): base(uniqueID)
		{
		}
		public int TopicID
		{
			get
			{
				return topicID;
			}
			set
			{
				topicID = value;
			}
		}
		public TextContent Content
		{
			get
			{
				return content;
			}
			set
			{
				content = value;
			}
		}
	}
}
