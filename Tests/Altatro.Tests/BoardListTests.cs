/*
 * Checks over HTTP that both apps list the seeded boards and that they share one forum. A user and
 * topic made through AltatroWeb's services appear as the last topic of board 自由讨论 in WebForum, and
 * on its who's-online list.
 */
using Altatro.Classes.Message;
using Xunit;
using static Altatro.Tests.Forum;

namespace Altatro.Tests
{
	public class BoardListTests
	{
		[Theory]
		[InlineData("/WebForum/ListBoard.aspx")]
		[InlineData("/Altatro/ListBoard.aspx")]
		public void BoardListShowsTheSeededBoards(string page)
		{
			string html = new Http().Get(page);
			// These three board names must be present in both apps' lists.
			Assert.Contains("综合讨论", html);
			Assert.Contains("站务公告", html);
			Assert.Contains("自由讨论", html);
		}

		/// <summary>One forum: a user and a topic of AltatroWeb are WebForum's too.</summary>
		[Fact]
		public void TopicStartedInAltatroWebIsTheBoardsLastTopicInWebForum()
		{
			string author = NewUser(Web);
			Topic topic = NewTopic(Web, author, 2);
			Http http = Http.RememberedAs(author, Password);
			http.Get("/WebForum/ListBoard.aspx");
			// Clicks the topicAnchor control that follows the board name, which is the board's
			// last-topic link; it must lead into the static Html folder.
			http.Click(http.NameAfter("自由讨论", "topicAnchor"));
			Assert.Contains("/WebForum/Html/", http.Path);
			Assert.Contains("<span class=\"topicTitle\">" + topic.Title + "<", http.Html);
			// Browsing with the remembered cookie must also put the author on WebForum's
			// who's-online list.
			Assert.Contains(">" + author + "<", http.Get("/WebForum/User/WhosOnline.aspx"));
		}
	}
}
