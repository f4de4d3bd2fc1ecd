using Xunit;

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
			Assert.Contains("综合讨论", html);
			Assert.Contains("站务公告", html);
			Assert.Contains("自由讨论", html);
		}
	}
}
