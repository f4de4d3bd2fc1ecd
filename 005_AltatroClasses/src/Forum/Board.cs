/*
 * Holds one board's data: its ID, the ID of the BoardClass it belongs to, a name and description,
 * topic and reply counts, and the latest Topic.
 */
namespace Altatro.Classes.Forum
{
	public class Board
	{
		private int uniqueID;
		private int boardClassID;
		private string boardName;
		private string boardDescription;
		private int topicNum;
		private int replyNum;
		/// <summary>
		/// Holds the whole Topic object rather than its ID, and stays null until set.
		/// </summary>
		private Altatro.Classes.Message.Topic lastTopic;
		public Board()
		{
		}
		public Board(int uniqueID)
		{
			this.uniqueID = uniqueID;
		}
		public int UniqueID
		{
			get
			{
				return uniqueID;
			}
			set
			{
				uniqueID = value;
			}
		}
		public int BoardClassID
		{
			get
			{
				return boardClassID;
			}
			set
			{
				boardClassID = value;
			}
		}
		public string BoardName
		{
			get
			{
				return boardName;
			}
			set
			{
				boardName = value;
			}
		}
		public string BoardDescription
		{
			get
			{
				return boardDescription;
			}
			set
			{
				boardDescription = value;
			}
		}
		public int TopicNum
		{
			get
			{
				return topicNum;
			}
			set
			{
				// A negative count is stored as 0, so setting -3 leaves TopicNum at 0; ReplyNum
				// follows the same rule.
				topicNum = value > 0 ? value : 0;
			}
		}
		public int ReplyNum
		{
			get
			{
				return replyNum;
			}
			set
			{
				replyNum = value > 0 ? value : 0;
			}
		}
		public Altatro.Classes.Message.Topic LastTopic
		{
			get
			{
				return lastTopic;
			}
			set
			{
				lastTopic = value;
			}
		}
	}
}
