/*
 * Checks the forum's web pages over HTTP with the Http helper, asserting on the markup each page
 * returns and on the path a request ends at. Setup and any signed-in step go through the Forum
 * helpers and the service classes inside a Site scope, with or without a user name. Each test
 * makes its own users, topics and replies, so assertions look for those fresh names rather than
 * fixed data. Where a test needs old dates or missing rows, it edits the database with Sql before
 * fetching the page. Each Post or Click follows a request for the page whose form it submits.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using Altatro.Classes.Message;
using Altatro.Classes.User;
using Altatro.InterService;
using Xunit;
using static Altatro.Tests.Forum;

namespace Altatro.Tests
{
	/// <summary>
	/// Each AltatroWeb (003) job over HTTP. This app signs in only through its code-guarded pages, whose code image a
	/// test cannot read, so a signed-in user's part of a job runs through the forum's services.
	/// </summary>
	public class WebTests
	{
		/// <summary>
		/// Every page path is joined to this prefix; the raw HttpClient calls also put Http.Root in
		/// front of it.
		/// </summary>
		private const string App = "/Altatro/";

		/// <summary>
		/// Counts exact class="…" attributes, so an element with several classes is missed.
		/// cssClass goes into the pattern unescaped and must hold no regex metacharacters.
		/// </summary>
		private static int Rows(string html, string cssClass)
		{
			return Regex.Matches(html, "class=\"" + cssClass + "\"").Count;
		}

		[Fact]
		public void HomeShowsTheMenuForAGuestAndTheMemberCount()
		{
			Http http = new Http();
			// The home page is a frameset: the test checks both frame sources, then fetches each
			// frame directly as a guest.
			string frames = http.Get(App + "Default.aspx");
			Assert.Contains("src=\"MenuList.aspx\"", frames);
			Assert.Contains("src=\"Welcome.aspx\"", frames);
			Assert.Contains("<span id=\"userName\">Guest</span>", http.Get(App + "MenuList.aspx"));
			Assert.Matches("<span id=\"countRegUser\">[0-9]+</span>", http.Get(App + "Welcome.aspx"));
			// The member count is read through CommonService around NewUser and must rise by
			// exactly one.
			int before;
			using (new Site(Web))
				before = new CommonService().CountRegUserNumber();
			NewUser(Web);
			using (new Site(Web))
				Assert.Equal(before + 1, new CommonService().CountRegUserNumber());
		}

		[Fact]
		public void BoardListShowsOneClassAndOpensTheLastTopicOnAClick()
		{
			// The topic is made on board 2, and listing class 1 must show it.
			Topic topic = NewTopic(Web, NewUser(Web), 2);
			Http http = new Http();
			string html = http.Get(App + "ListBoard.aspx?BoardClassID=1");
			Assert.Contains("综合讨论", html);
			Assert.Contains(topic.Title, html);
			Assert.Matches("来宾 \\([0-9]+\\)", html);
			// Class 99 must leave out a board name that other classes show.
			Assert.DoesNotContain("站务公告", http.Get(App + "ListBoard.aspx?BoardClassID=99"));

			http.Get(App + "ListBoard.aspx");
			// NameAfter finds a topicAnchor control after the board's text and Click submits it.
			// The test then expects ViewTopic with the click counted once.
			http.Click(http.NameAfter("自由讨论", "topicAnchor"));
			Assert.EndsWith("/Altatro/ViewTopic.aspx", http.Path);
			Assert.Contains(topic.Title, http.Html);
			Assert.Equal(1, View(Web, topic.UniqueID).Clicked);
		}

		[Fact]
		public void TopicsAreListedClassicOnlyOnAskAndAGuestGetsNoForm()
		{
			string author = NewUser(Web);
			Topic common = NewTopic(Web, author, 1), classic = NewTopic(Web, author, 1);
			// Only the second topic is marked classic, by its author, so the ClassicFlag listing
			// must show one title and not the other.
			using (new Site(Web, author))
				new TopicService().PutTopicClassic(classic.UniqueID, true);
			Http http = new Http();
			string all = http.Get(App + "ListTopic.aspx?BoardID=1");
			Assert.Contains(common.Title, all);
			Assert.Contains(classic.Title, all);
			Assert.Contains("登录</a>后可以发表主题", all);
			// Carriage returns are dropped so the hidden guest form compares with "\n" line
			// breaks.
			Assert.Contains("<div style='display:none'>\n\t<h3>发表主题</h3>", all.Replace("\r", ""));
			string classicOnly = http.Get(App + "ListTopic.aspx?BoardID=1&ClassicFlag=true");
			Assert.Contains(classic.Title, classicOnly);
			Assert.DoesNotContain(common.Title, classicOnly);

			// A BoardID that is not a number must send the request to the error page.
			http.Get(App + "ListTopic.aspx?BoardID=x");
			Assert.EndsWith("/Altatro/Error/ListTopicError.htm", http.Path);
			Assert.Contains("ListTopic.aspx?BoardID=1", http.Get(App + "PostNewTopicOK.aspx?BoardID=1"));
		}

		[Fact]
		public void TopicPageShowsTheTopicItsRepliesAndLinksBackAfterAReply()
		{
			string author = NewUser(Web);
			Topic topic = NewTopic(Web, author, 2);
			NewReply(Web, author, topic.UniqueID, "一个回复");
			Http http = new Http();
			string html = http.Get(App + "ViewTopic.aspx?BoardID=2&TopicID=" + topic.UniqueID);
			Assert.Contains("<h2 class=\"topicTitle\">" + topic.Title + "</h2>", html);
			Assert.Contains("内容 " + topic.Title, html);
			Assert.Contains("一个回复", html);
			Assert.Contains("value=\"Re: " + topic.Title + "\"", html);
			Assert.Contains("ViewTopic.aspx?BoardID=2&TopicID=" + topic.UniqueID, http.Get(App + "PostNewReplyOK.aspx?BoardID=2&TopicID=" + topic.UniqueID));
			// 999999 is taken as an ID no topic has, so the page must go to its error page.
			http.Get(App + "ViewTopic.aspx?BoardID=2&TopicID=999999");
			Assert.EndsWith("/Altatro/Error/ViewTopicError.htm", http.Path);

			// The author is deleted with SQL after posting. The topic and its reply must still
			// render without an author row.
			string gone = NewUser(Web);
			Topic orphan = NewTopic(Web, gone, 2);
			NewReply(Web, gone, orphan.UniqueID, "作者已删除");
			Sql(Web, "DELETE FROM RegUser WHERE UserName='" + gone + "'");
			html = http.Get(App + "ViewTopic.aspx?BoardID=2&TopicID=" + orphan.UniqueID);
			Assert.Contains("<h2 class=\"topicTitle\">" + orphan.Title + "</h2>", html);
			Assert.Contains("作者已删除", html);
		}

		[Fact]
		public void RepliesAreSortedIntoTodayRecentAndPast()
		{
			string author = NewUser(Web);
			Topic topic = NewTopic(Web, author, 1);
			foreach (string text in new[] { "今天的", "三天前的", "一个月前的" })
				NewReply(Web, author, topic.UniqueID, text);
			// SQLite date modifiers move two replies back 3 and 30 days, so each falls into a
			// different section.
			Sql(Web, "UPDATE Reply SET PostTime=datetime('now','localtime','-3 days') WHERE Content='三天前的'");
			Sql(Web, "UPDATE Reply SET PostTime=datetime('now','localtime','-30 days') WHERE Content='一个月前的'");
			string html = new Http().Get(App + "ListReply.aspx?TopicID=" + topic.UniqueID);
			// Each reply must sit between its section marker and the next one. This relies on the
			// markers appearing in the order today, recent, past.
			int today = html.IndexOf("todayReplysDiv"), recent = html.IndexOf("recentReplysDiv"), past = html.IndexOf("pastReplysDiv");
			Assert.InRange(html.IndexOf("Re 今天的"), today, recent);
			Assert.InRange(html.IndexOf("Re 三天前的"), recent, past);
			Assert.True(html.IndexOf("Re 一个月前的") > past);
		}

		[Fact]
		public void OneReplyAPageOpensOnTheGivenReplyAndStopsAtTheEnds()
		{
			string author = NewUser(Web);
			Topic topic = NewTopic(Web, author, 1);
			foreach (string text in new[] { "甲", "乙", "丙" })
				NewReply(Web, author, topic.UniqueID, text);
			Reply[] replies;
			// replies[1] is read as the second reply posted, which the page must show as "Re 乙".
			using (new Site(Web))
				replies = new ReplyService().ListReply(topic.UniqueID);
			Http http = new Http();
			Assert.Contains("Re 乙", http.Get(App + "ViewReply.aspx?ReplyID=" + replies[1].UniqueID + "&TopicID=" + topic.UniqueID));
			// Going next from the second of three replies reaches the third. A second next stays
			// there, so paging stops at the end.
			Assert.Contains("Re 丙", http.Post(Http.Fields(), "pagingCtrl$next"));
			Assert.Contains("Re 丙", http.Post(Http.Fields(), "pagingCtrl$next"));
			// Page 1 gives the first reply. Prev from it stays put, and page 99 is held to the
			// last page.
			Assert.Contains("Re 甲", http.Click("pagingCtrl$go", Http.Fields("pagingCtrl$pageNo", "1")));
			Assert.Contains("Re 甲", http.Post(Http.Fields(), "pagingCtrl$prev"));
			Assert.Contains("Re 丙", http.Click("pagingCtrl$go", Http.Fields("pagingCtrl$pageNo", "99")));
		}

		[Fact]
		public void SearchFindsTitlesAndAuthorsAndKeepsResultsWhilePaging()
		{
			// 21 topics share one fresh word, with titles word + " " + i for i from 0 to 20.
			string author = NewUser(Web), word = NewName();
			for (int i = 0; i < 21; i++)
				NewTopic(Web, author, 1, word + " " + i);
			Http http = new Http();
			http.Get(App + "SearchTopic.aspx");
			// A six-character piece of the word (from index 2) matches all 21 topics. The first
			// page shows 20, and next shows the last one twice because it is already at the end.
			Assert.Equal(20, Rows(http.Post(Http.Fields("key", word.Substring(2, 6)), "post"), "topicRow"));
			Assert.Equal(1, Rows(http.Post(Http.Fields(), "pagingCtrl$next"), "topicRow"));
			Assert.Equal(1, Rows(http.Post(Http.Fields(), "pagingCtrl$next"), "topicRow"));
			// A key of only spaces keeps the previous result page rather than running a new
			// search.
			Assert.Equal(1, Rows(http.Post(Http.Fields("key", "  "), "post"), "topicRow"));
			// "word 7" matches topic 7 alone, since "word 17" holds "word 1" and not "word 7". The
			// result is one row on a single page.
			string again = http.Post(Http.Fields("key", word + " 7"), "post");
			Assert.Equal(1, Rows(again, "topicRow"));
			Assert.Contains("1</span> / 1 页", again);
			// Searching by author name also finds the 21 topics, 20 on the first page.
			Assert.Equal(20, Rows(http.Post(Http.Fields("key", author), "post"), "topicRow"));
		}

		[Fact]
		public void GuestbookWordIsPostedAndPaged()
		{
			string word = NewName();
			Http http = new Http();
			http.Get(App + "ListLeaveWord.aspx");
			http.Post(Http.Fields("content", word), "post");
			// A guest post lands on the confirmation page.
			Assert.EndsWith("/Altatro/PostNewLeaveWordOK.htm", http.Path);
			Assert.Contains(word, http.Get(App + "ListLeaveWord.aspx"));
			Http paging = new Http();
			// A second client reads the page count from the "/ N" text and then moves to page 2.
			int pages = int.Parse(Regex.Match(paging.Get(App + "ListLeaveWord.aspx"), "</span> / ([0-9]+) 页").Groups[1].Value);
			paging.Post(Http.Fields(), "pagingCtrl$next");
			// Ten newer words posted as Guest push the test's word off the first page and onto the
			// next.
			using (new Site(Web))
				for (int i = 0; i < 10; i++) {
					LeaveWord newer = new LeaveWord();
					newer.FromUser = new RegUser("Guest");
					newer.Content = new TextContent("newer " + i);
					new LeaveWordService().PostNew(newer);
				}
			Assert.DoesNotContain(word, http.Get(App + "ListLeaveWord.aspx"));
			Assert.Contains(word, http.Post(Http.Fields(), "pagingCtrl$next"));
			// The second client jumps to its old last page. Next must then reach pages + 1, so the
			// count is worked out again after the ten posts.
			paging.Click("pagingCtrl$go", Http.Fields("pagingCtrl$pageNo", pages.ToString()));
			Assert.Contains("<span class=\"pageNo\">" + (pages + 1) + "</span>", paging.Post(Http.Fields(), "pagingCtrl$next"));
		}

		[Fact]
		public void AccountPagesRefuseAWrongCodeAndGuests()
		{
			Http http = new Http();
			// The code image is fetched first, so the register and login forms below fail on the
			// wrong code and not for lack of one.
			http.Get(App + "PageCtrl/Security/ValidateCode.aspx");
			http.Get(App + "User/Register/RegNew.aspx");
			// The query button reports a fresh name as free and the name of an existing user as
			// taken.
			Assert.Contains("可以使用用户名称", http.Click("query", Http.Fields("userName", NewName())));
			Assert.Contains("已经被其他用户注册", http.Click("query", Http.Fields("userName", NewUser(Web))));
			http.Post(Http.Fields("userName", NewName(), "userPwd", Password, "confirm", Password, "eMail", "a@b.example", "validate", "WRONG"), "register");
			Assert.EndsWith("/Altatro/Error/ValidateCodeError.htm", http.Path);
			http.Get(App + "User/Login.aspx");
			http.Post(Http.Fields("userName", "x", "userPwd", "y", "validateCode", "WRONG"), "login");
			Assert.EndsWith("/Altatro/Error/ValidateCodeError.htm", http.Path);
			// A guest opening the profile page is sent to its error page.
			http.Get(App + "User/Update.aspx");
			Assert.EndsWith("/Altatro/Error/UpdateUserInfoError.htm", http.Path);
			Assert.Contains("您已经退出登录", http.Get(App + "User/Logout.aspx"));
		}

		[Fact]
		public void MailIsSentListedReadAndDeletedAndGuestsHaveNoBox()
		{
			Http http = new Http();
			// A guest has no mailbox, yet the edit page still fills the To field from the query
			// string.
			http.Get(App + "User/MallMail/ListMail.aspx");
			Assert.EndsWith("/Altatro/Error/ListMailError.htm", http.Path);
			Assert.Contains("value=\"someone\"", http.Get(App + "User/MallMail/MailEditView.aspx?To=someone&Title=hi"));

			string sender = NewUser(Web), to = NewUser(Web);
			Mail mail = new Mail();
			mail.FromUser = new RegUser(sender);
			mail.Title = "hello";
			mail.Content = new TextContent("信");
			mail.ToUsers = to;
			// The mail is sent in the sender's scope, and the recipient's box is read in a
			// separate scope for the recipient.
			using (new Site(Web, sender))
				new MailService().PostNew(mail);
			using (new Site(Web, to)) {
				MailService box = new MailService();
				Mail got = box.List().Single(m => m.Title == "hello");
				Assert.False(got.IsRead);
				// Viewing the mail must lower the unread count by exactly one.
				int unread = box.CountNewMail();
				Assert.Equal("信", box.View(got.UniqueID).Content.ToString());
				Assert.Equal(unread - 1, box.CountNewMail());
				box.Delete(new[] { got.UniqueID });
				Assert.DoesNotContain(box.List(), m => m.Title == "hello");
			}
		}

		[Fact]
		public void FavouritesAndOwnTopicsAreListedForTheVisitor()
		{
			string user = NewUser(Web);
			Topic mine = NewTopic(Web, user, 1), other = NewTopic(Web, NewUser(Web), 2);
			using (new Site(Web, user)) {
				FavoriteService favorites = new FavoriteService();
				favorites.AddTopic(other.UniqueID);
				Assert.Equal(other.UniqueID, favorites.List().Single().UniqueID);
				// The favourite topic is on board 2, so its board name is looked up from the
				// BoardID of the listed topic.
				Assert.Equal("自由讨论", new CommonService().GetBoardName(favorites.List()[0].BoardID));
				Assert.Equal(mine.UniqueID, favorites.ListMyTopic().Single().UniqueID);
				favorites.RemoveTopic(new[] { other.UniqueID });
				Assert.Empty(favorites.List());
			}
			// A guest's own-topic list has no rows.
			Assert.Equal(0, Rows(new Http().Get(App + "User/Favorite/ListMyTopic.aspx"), "topicRow"));
		}

		[Fact]
		public void CodeImageIsAGif()
		{
			// A plain HttpClient is used so the raw bytes and content type can be checked.
			HttpResponseMessage response = new HttpClient().GetAsync(Http.Root + App + "PageCtrl/Security/ValidateCode.aspx?ImgWidth=100").Result;
			Assert.Equal("image/gif", response.Content.Headers.ContentType.MediaType);
			byte[] gif = response.Content.ReadAsByteArrayAsync().Result;
			// A GIF stores its width little-endian at bytes 6 and 7, so a width of 100 reads as
			// 100 + 0 * 256.
			Assert.Equal(100, gif[6] + gif[7] * 256);
			Assert.InRange(Noise(App), 0.1, 1);
		}

		/// <summary>The share of a 400x200 code image that is not white when the query asks for no noise.</summary>
		public static double Noise(string app)
		{
			// The whole image is downloaded as bytes and then decoded with System.Drawing.
			byte[] gif = new HttpClient().GetByteArrayAsync(Http.Root + app + "PageCtrl/Security/ValidateCode.aspx?ImgWidth=400&ImgHeight=200&Fineness=100").Result;
			using (System.Drawing.Bitmap image = new System.Drawing.Bitmap(new System.IO.MemoryStream(gif))) {
				int dark = 0;
				// Every pixel is visited, 400 × 200 = 80000 of them. A pixel counts when its
				// brightness is below 0.5.
				for (int x = 0; x < image.Width; x++)
					for (int y = 0; y < image.Height; y++)
						if (image.GetPixel(x, y).GetBrightness() < 0.5)
							dark++;
				// For example, 8000 dark pixels give 8000 / 80000 = 0.1, the lowest share the test
				// accepts.
				return (double)dark / (image.Width * image.Height);
			}
		}
	}
}
