/*
 * A BaseMsg holding only a TextContent body, with no title, unlike Mail and the ForumMsg types.
 */
namespace Altatro.Classes.Message
{
	public class LeaveWord : BaseMsg
	{
		
		private TextContent content;

		public LeaveWord()
		{
		}
		public LeaveWord(int uniqueID): base(uniqueID)
		{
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
