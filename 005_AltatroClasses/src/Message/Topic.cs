/*
 * A ForumMsg opening a thread: BoardID links it to its board, and it holds a TopicLevel, a click
 * count, a reply count, a last update time, a classic flag and the latest Reply.
 */
using System;

namespace Altatro.Classes.Message
{
	public class Topic : ForumMsg
	{
		private int boardID;
		private TopicLevel level;
		/// <summary>
		/// Typed as IContent rather than TextContent, so a topic can carry either TextContent or
		/// VoteContent; callers must check which before using it.
		/// </summary>
		private IContent content;
		private int clicked;
		private int reCount;
		private DateTime lastUpdate;
		private bool isClassic;
		private Reply lastReply;
		public Topic()
		{
		}
		public Topic(int uniqueID) : base(uniqueID)
		{
        }
		public int BoardID
		{
			get
			{
				return boardID;
			}
			set
			{
				boardID = value;
			}
		}
		public TopicLevel Level
		{
			get
			{
				return level;
			}
			set
			{
				level = value;
			}
		}
		public IContent Content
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
		public int Clicked
		{
			get
			{
				return clicked;
			}
			set
			{
				// A negative value is stored as 0 for Clicked and ReCount, so setting -1 yields 0.
				clicked = value >0? value : 0;
			}
		}
		public int ReCount
		{
			get
			{
				return reCount;
			}
			set
			{
				reCount = value > 0? value: 0;
			}
		}
		public DateTime LastUpdate
		{
			get
			{
				return lastUpdate;
			}
			set
			{
				lastUpdate = value;
			}
		}
		public bool IsClassic
		{
			get
			{
				return isClassic;
			}
			set
			{
				isClassic = value;
			}
		}
		public Reply LastReply
		{
			get
			{
				return lastReply;
			}
			set
			{
				lastReply = value;
			}
		}

	}
}
