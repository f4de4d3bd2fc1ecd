/*
 * Drives each WebForum page over HTTP the way a visitor does, using Http to browse. Forum and Site
 * set up users, topics, replies and database rows, and the services check the stored results. All
 * tests share one running app and database, so each makes fresh names and asserts on changes it
 * caused rather than on totals.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using Altatro.Classes.Message;
using Altatro.InterService;
using Xunit;
using static Altatro.Tests.Forum;

namespace Altatro.Tests
{
	/// <summary>Each WebForum (008) job, used over HTTP as a person uses it.</summary>
	public class WebForumTests
	{
		private const string App = "/WebForum/";

		[Fact]
		public void GuestbookWordIsPostedAndShownOnHomeAndPaged()
		{
			Http guest = new Http();
			string word = NewName();
			guest.Get(App + "ListLeaveWord.aspx");
			// Posts the guestbook's content field by clicking the image button named post.
			guest.Post(Http.Fields("content", word), "post");
			Assert.EndsWith("/WebForum/PostNewLeaveWordOK.htm", guest.Path);
			Assert.Contains(word, guest.Get(App + "Default.aspx"));

			// Ten newer words are written straight through LeaveWordService. The first word must
			// then be gone from page one and found on page two, reached both by the next button
			// and by typing 2 into the page-number box.
			using (new Site(WebForum))
				for (int i = 0; i < 10; i++) {
					LeaveWord newer = new LeaveWord();
					newer.FromUser = new Classes.User.RegUser("Guest");
					newer.Content = new TextContent("newer " + i);
					new LeaveWordService().PostNew(newer);
				}
			Assert.DoesNotContain(word, guest.Get(App + "ListLeaveWord.aspx"));
			Assert.Contains(word, guest.Post(Http.Fields(), "pagingCtrl$next"));
			guest.Get(App + "ListLeaveWord.aspx");
			// goTo is a link button, so it goes through Click with the page number in
			// pagingCtrl$pageNo.
			Assert.Contains(word, guest.Click("pagingCtrl$goTo", Http.Fields("pagingCtrl$pageNo", "2")));
		}

		[Fact]
		public void BoardListCountsAClickOnTheLastTopicAndOpensIt()
		{
			string author = NewUser(WebForum);
			// Posted to board 2, which the clicks below find by its name 自由讨论.
			Topic topic = NewTopic(WebForum, author, 2);
			Http guest = new Http();
			string html = guest.Get(App + "ListBoard.aspx");
			Assert.Contains(topic.Title, html);
			// The board list must show the registered-user count inside the registerNumber span.
			Assert.Contains("注册用户：<span id=\"registerNumber\">", html);

			// A guest's click on the last-topic link must count once and land in the static Html
			// folder.
			guest.Click(guest.NameAfter("自由讨论", "topicAnchor"));
			Assert.Contains(topic.Title, guest.Html);
			Assert.Contains("/WebForum/Html/", guest.Path);
			Assert.Equal(1, View(WebForum, topic.UniqueID).Clicked);

			// A second click, this time by the author, must leave Clicked at 1.
			Http own = Http.RememberedAs(author, Password);
			own.Get(App + "ListBoard.aspx");
			own.Click(own.NameAfter("自由讨论", "topicAnchor"));
			Assert.Equal(1, View(WebForum, topic.UniqueID).Clicked);
		}

		[Fact]
		public void SignedInUserRepliesWithAnAttachmentAndTheStaticPageIsRenewed()
		{
			string author = NewUser(WebForum), user = NewUser(WebForum);
			Topic topic = NewTopic(WebForum, author, 1);
			string page = App + "Html/ViewTopic.aspx?TopicID=" + topic.UniqueID;
			// The static page the app writes for this topic under src/Html, named Topic_ plus the
			// topic ID.
			string staticFile = Path.Combine(Site.Top, WebForum, "src/Html/Topic_" + topic.UniqueID + ".html");
			Http http = Http.RememberedAs(user, Password);
			// The first view renders the topic and must leave the static file behind; a second
			// view of the same URL must end at that .html file.
			Assert.Contains("内容 " + topic.Title, http.Get(page));
			Assert.True(File.Exists(staticFile));
			http.Get(page);
			Assert.EndsWith("/Html/Topic_" + topic.UniqueID + ".html", http.Path);

			// Fixed bytes uploaded as pic.gif and later downloaded again for comparison.
			byte[] gif = Convert.FromBase64String("R0lGODlhAQABAIAAAP///wAAACwAAAAAAQABAAACAkQBADs=");
			// A reply with an attachment goes multipart; the &copy; typed in the content must come
			// back escaped as &amp;copy;.
			http.Post(Http.Fields("title", "Re: hi", "content", "我的回复 &copy;"), "post", "pic.gif", gif, "image/gif");
			Assert.EndsWith("/WebForum/Html/PostNewReplyOK.aspx", http.Path);
			Assert.Contains("ViewTopic.aspx?TopicID=" + topic.UniqueID, http.Html);
			// A new reply removes the static file, so the next view renders the topic afresh.
			Assert.False(File.Exists(staticFile));

			string html = http.Get(page);
			Assert.Contains("我的回复 &amp;copy;", html);
			// The attachment link must lie under Uploads/Users/ and start with the uploader's name
			// and an underscore, and its download must equal the uploaded bytes.
			string link = Regex.Match(html, "href=\"([^\"]*Uploads/Users/" + user + "_[^\"]*pic.gif)\"").Groups[1].Value;
			Assert.Equal(gif, new HttpClient().GetByteArrayAsync(Http.Root + link).Result);
		}

		[Fact]
		public void AttachmentOfAnUnregisteredTypeIsRefused()
		{
			string user = NewUser(WebForum);
			Topic topic = NewTopic(WebForum, NewUser(WebForum), 1);
			Http http = Http.RememberedAs(user, Password);
			http.Get(App + "Html/ViewTopic.aspx?TopicID=" + topic.UniqueID);
			// An .exe upload must show the upload error text, and ReCount staying 0 shows that no
			// reply was stored.
			http.Post(Http.Fields("title", "Re", "content", "x"), "post", "run.exe", new byte[10], "application/octet-stream");
			Assert.Contains("上传文件错误", http.Html);
			Assert.Equal(0, View(WebForum, topic.UniqueID).ReCount);
		}

		[Fact]
		public void TopicIsAddedToFavouritesOnceAndNeverByItsAuthor()
		{
			string author = NewUser(WebForum), user = NewUser(WebForum);
			Topic topic = NewTopic(WebForum, author, 1);
			Http http = Http.RememberedAs(user, Password);
			http.Get(App + "Html/ViewTopic.aspx?TopicID=" + topic.UniqueID);
			// The first add by a non-author succeeds. A second add by the same user, and an add by
			// the topic's author, must both show the refusal text.
			http.Post(Http.Fields(), "addFavorite");
			Assert.EndsWith("/WebForum/Html/AddFavoriteOK.htm", http.Path);
			http.Get(App + "Html/ViewTopic.aspx?TopicID=" + topic.UniqueID);
			Assert.Contains("无法将主题加入到用户收藏夹", http.Post(Http.Fields(), "addFavorite"));

			Http own = Http.RememberedAs(author, Password);
			own.Get(App + "Html/ViewTopic.aspx?TopicID=" + topic.UniqueID);
			Assert.Contains("无法将主题加入到用户收藏夹", own.Post(Http.Fields(), "addFavorite"));
		}

		[Fact]
		public void RepliesArePagedOneByOne()
		{
			string user = NewUser(WebForum);
			Topic topic = NewTopic(WebForum, user, 1);
			NewReply(WebForum, user, topic.UniqueID, "第一个回复");
			NewReply(WebForum, user, topic.UniqueID, "第二个回复");
			Reply second;
			using (new Site(WebForum))
				second = Array.Find(new ReplyService().ListReply(topic.UniqueID), r => r.Title == "Re 第二个回复");
			Http http = new Http();
			// ViewReply shows one reply per page: the second reply's page lacks the first, prev
			// shows the first, and next returns to the second.
			string html = http.Get(App + "Html/ViewReply.aspx?ReplyID=" + second.UniqueID + "&TopicID=" + topic.UniqueID);
			Assert.Contains("第二个回复", html);
			Assert.DoesNotContain("第一个回复", html);
			Assert.Contains("第一个回复", http.Post(Http.Fields(), "pagingCtrl$prev"));
			Assert.Contains("第二个回复", http.Post(Http.Fields(), "pagingCtrl$next"));
		}

		[Fact]
		public void NewestMembersAreListed()
		{
			string user = NewUser(WebForum);
			// A user registered a moment ago through the service must already appear among the
			// newest members.
			Assert.Contains(user, new Http().Get(App + "ForumWizard.aspx"));
		}

		[Fact]
		public void RegisterQueriesNamesRefusesAWrongCodeAndWelcomesTheNewUser()
		{
			Http http = new Http();
			http.Get(App + "User/Register/RegNew.aspx");
			// query is a link button that checks a name: a fresh name is free, one with spaces and
			// '!' is invalid, and a registered one is taken.
			Assert.Contains("可以使用用户名称", http.Click("query", Http.Fields("userName", NewName())));
			Assert.Contains("用户名称无效", http.Click("query", Http.Fields("userName", "no such name!")));
			string user = NewUser(WebForum);
			Assert.Contains("已经被其他用户注册", http.Click("query", Http.Fields("userName", user)));

			// The code image is fetched in this session before the form; submitting the code WRONG
			// must lead to ValidateCodeError.htm.
			http.Get(App + "PageCtrl/Security/ValidateCode.aspx");
			http.Get(App + "User/Register/RegNew.aspx");
			http.Post(Http.Fields("userName", NewName(), "userPwd", Password, "confirm", Password, "eMail", "a@b.example", "validate", "WRONG"), "register");
			Assert.EndsWith("/WebForum/User/Error/ValidateCodeError.htm", http.Path);

			Http newUser = Http.RememberedAs(user, Password);
			// A newly registered user's mailbox must hold a welcome mail from System.
			string mail = newUser.Get(App + "User/MallMail/ListMail.aspx");
			Assert.Contains("注册成功，谢谢您的支持", mail);
			Assert.Contains("System", mail);

			string chinese = NewName();
			Classes.User.RegUser withChinesePassword = new Classes.User.RegUser(chinese);
			withChinesePassword.EMail = chinese + "@test.example";
			using (new Site(WebForum))
				new RegUserService().RegisterNew(withChinesePassword, "密码secret");
			Assert.Contains("注册成功，谢谢您的支持", Http.RememberedAs(chinese, "密码secret").Get(App + "User/MallMail/ListMail.aspx"));
		}

		[Fact]
		public void SignInRefusesAWrongCodeRemembersTheUserAndSignsOut()
		{
			Http http = new Http();
			http.Get(App + "PageCtrl/Security/ValidateCode.aspx");
			http.Get(App + "User/Login.aspx");
			http.Post(Http.Fields("userName", "x", "userPwd", "y", "validateCode", "WRONG"), "login");
			// A wrong sign-in code must lead to ValidateCodeError.htm before any name or password
			// check shows.
			Assert.EndsWith("/WebForum/Error/ValidateCodeError.htm", http.Path);

			string user = NewUser(WebForum);
			Http remembered = Http.RememberedAs(user, Password);
			// The remember-me cookie alone signs the user in, as WhosOnline shows. After Logout,
			// the mailbox must redirect to ListMailError.htm and the name must leave the online
			// list.
			Assert.Contains(">" + user + "<", remembered.Get(App + "User/WhosOnline.aspx"));
			remembered.Get(App + "User/Logout.aspx");
			remembered.Get(App + "User/MallMail/ListMail.aspx");
			Assert.EndsWith("/WebForum/Error/ListMailError.htm", remembered.Path);
			Assert.DoesNotContain(">" + user + "<", remembered.Get(App + "User/WhosOnline.aspx"));
			// A cookie with a wrong password must still get the public board list.
			Assert.Contains("自由讨论", Http.RememberedAs(user, "changed1").Get(App + "ListBoard.aspx"));
		}

		[Fact]
		public void ProfileShowsTheEMailRefusesAWrongCodeAndTakesANewPassword()
		{
			string user = NewUser(WebForum);
			Http http = Http.RememberedAs(user, Password);
			http.Get(App + "PageCtrl/Security/ValidateCode.aspx");
			Assert.Contains(user + "@test.example", http.Get(App + "User/Update.aspx"));
			// A wrong code must refuse the profile change. The real change is then made through
			// RegUserService.Update with the old password, and the new password must open the page
			// showing the new e-mail.
			http.Post(Http.Fields("oldUserPwd", Password, "newUserPwd", "secret9", "confirm", "secret9", "eMail", "n@b.example", "validateCode", "WRONG"), "post");
			Assert.EndsWith("/WebForum/Error/ValidateCodeError.htm", http.Path);

			Classes.User.RegUser changed = new Classes.User.RegUser(user);
			changed.EMail = "new@test.example";
			using (new Site(WebForum, user))
				new RegUserService().Update(changed, Password, "secret9");
			Assert.Contains("new@test.example", Http.RememberedAs(user, "secret9").Get(App + "User/Update.aspx"));
		}

		[Fact]
		public void FavouritesListChangesALevelAndDeletesTheTicked()
		{
			string user = NewUser(WebForum);
			Topic topic = NewTopic(WebForum, NewUser(WebForum), 1);
			// Added through the service by a user who is not the author, so the list has a row to
			// edit.
			using (new Site(WebForum, user))
				new FavoriteService().AddTopic(topic.UniqueID);
			Http http = Http.RememberedAs(user, Password);
			Assert.Contains(topic.Title, http.Get(App + "User/Favorite/ListMyFavorite.aspx"));
			string row = http.NameAfter(topic.Title, "putLevel");
			// putLevel and selectLevel sit in the same row, so swapping the id in the row's name
			// gives the dropdown; choosing Love must show Love as the level.
			http.Click(row, Http.Fields(row.Replace("putLevel", "selectLevel"), "Love"));
			Assert.Contains("<span class=\"level\">Love</span>", http.Html);

			// Ticking the row's isChecked box and clicking delete must remove the topic from the
			// list.
			http.Post(Http.Fields(http.NameAfter("favoriteRow", "isChecked"), "on"), "delete");
			Assert.EndsWith("/WebForum/User/Favorite/RemoveTopicOK.htm", http.Path);
			Assert.DoesNotContain(topic.Title, http.Get(App + "User/Favorite/ListMyFavorite.aspx"));
		}

		[Fact]
		public void UserTopicsArePagedAndATitleClickOpensTheTopic()
		{
			string author = NewUser(WebForum);
			// Eleven topics give one full page of ten rows and a second page of one.
			for (int i = 0; i < 11; i++)
				NewTopic(WebForum, author, 1);
			Http http = new Http();
			http.Get(App + "User/Favorite/ListUserTopic.aspx?UserName=" + author);
			Assert.Equal(10, Regex.Matches(http.Html, "class=\"topicRow\"").Count);
			http.Post(Http.Fields(), "pagingCtrl$next");
			Assert.Equal(1, Regex.Matches(http.Html, "class=\"topicRow\"").Count);
			// Reads the title text of the link button on page two, whose HTML-encoded __doPostBack
			// ends in $title. Clicking it must open that topic and give it exactly one click.
			string title = Regex.Match(http.Html, "\\$title&#39;,&#39;&#39;\\)\">([^<]*)<").Groups[1].Value;
			http.Click(http.NameAfter("topicRow", "title"));
			Assert.Contains("/WebForum/Html/", http.Path);
			Assert.Contains("<span class=\"topicTitle\">" + title + "<", http.Html);
			using (new Site(WebForum))
				Assert.Equal(1, new TopicService().ListUserTopic(author).Single(t => t.Title == title).Clicked);
		}

		[Fact]
		public void MailIsSentListedReadRepliedAndDeleted()
		{
			string sender = NewUser(WebForum), to1 = NewUser(WebForum), to2 = NewUser(WebForum);
			Http http = Http.RememberedAs(sender, Password);
			// To and Title in the query prefill the form; the post sends to two recipients
			// separated by ';'.
			http.Get(App + "User/MallMail/MailEditView.aspx?To=" + to1 + "&Title=hello");
			http.Post(Http.Fields("toUsers", to1 + ";" + to2, "title", "hello", "content", "信的内容"), "post");
			Assert.EndsWith("/WebForum/User/MallMail/PostMailOK.htm", http.Path);

			Http reader = Http.RememberedAs(to1, Password);
			string list = reader.Get(App + "User/MallMail/ListMail.aspx");
			// An unread mail is listed with [新] just before its link; carriage returns are removed
			// first so the check works with either line ending.
			Assert.Contains("[新]\n\t<a href='ViewMail.aspx", list.Replace("\r", ""));
			string id = Regex.Match(list, "ViewMail.aspx\\?Mail_ContentID=(\\d+)'>hello").Groups[1].Value;
			// Opening the mail must lower the unread count by one and offer a reply link whose
			// Title is 'Re: hello', URL-encoded.
			int unread = CountNew(WebForum, to1);
			string mail = reader.Get(App + "User/MallMail/ViewMail.aspx?Mail_ContentID=" + id);
			Assert.Contains("信的内容", mail);
			Assert.Contains("MailEditView.aspx?To=" + sender + "&Title=Re%3a+hello", mail);
			Assert.Equal(unread - 1, CountNew(WebForum, to1));
			// Delete on the view page removes the mail only from to1's box; to2 still sees it and
			// deletes it from the list by ticking its row.
			reader.Post(Http.Fields(), "delete");
			Assert.EndsWith("/WebForum/User/MallMail/DeleteMailOK.htm", reader.Path);
			Assert.DoesNotContain(">hello<", reader.Get(App + "User/MallMail/ListMail.aspx"));

			Http other = Http.RememberedAs(to2, Password);
			Assert.Contains(">hello<", other.Get(App + "User/MallMail/ListMail.aspx"));
			other.Post(Http.Fields(other.NameAfter("mailRow", "checkBox"), "on"), "delete");
			Assert.DoesNotContain(">hello<", other.Get(App + "User/MallMail/ListMail.aspx"));
		}

		/// <summary>
		/// Unread mail count for the given user, read through MailService inside a Site signed in
		/// as that user.
		/// </summary>
		private static int CountNew(string app, string user)
		{
			using (new Site(app, user))
				return new MailService().CountNewMail();
		}

		[Fact]
		public void ManagerSetsLevelAndClassicAndMovesATopicOthersAreRefused()
		{
			Http guest = new Http();
			// A guest, and a user not yet in the Manager table, must both be sent to
			// CanNotManageBoard.html.
			guest.Get(App + "Manage/default.aspx");
			Assert.EndsWith("/WebForum/Error/CanNotManageBoard.html", guest.Path);
			string manager = NewUser(WebForum);
			Http notYet = Http.RememberedAs(manager, Password);
			notYet.Get(App + "Manage/default.aspx");
			Assert.EndsWith("/WebForum/Error/CanNotManageBoard.html", notYet.Path);

			// Appointing a manager has no page, so the row goes straight into the Manager table.
			Sql(WebForum, "INSERT INTO Manager(BoardID, UserName) VALUES(1, '" + manager + "')");
			Topic topic = NewTopic(WebForum, NewUser(WebForum), 1);
			Http http = Http.RememberedAs(manager, Password);
			http.Get(App + "Manage/default.aspx");
			http.Post(Http.Fields("topicID", topic.UniqueID.ToString(), "topicLevels", "Top"), "putTopicLevel");
			Assert.EndsWith("/WebForum/Manage/PutTopicLevelOK.htm", http.Path);
			Assert.Equal(TopicLevel.Top, View(WebForum, topic.UniqueID).Level);

			http.Get(App + "Manage/default.aspx");
			http.Post(Http.Fields("topicID", topic.UniqueID.ToString(), "isClassic", "on"), "putClassic");
			Assert.True(View(WebForum, topic.UniqueID).IsClassic);

			http.Get(App + "Manage/default.aspx");
			// Moving the topic from board 1 to board 2 must also reset its level to Common and
			// clear its classic flag.
			http.Post(Http.Fields("topicID", topic.UniqueID.ToString(), "fromBoard", "1", "toBoard", "2"), "moveTopic");
			Assert.EndsWith("/WebForum/Manage/MoveTopicOK.htm", http.Path);
			Topic moved = View(WebForum, topic.UniqueID);
			Assert.Equal(2, moved.BoardID);
			Assert.Equal(TopicLevel.Common, moved.Level);
			Assert.False(moved.IsClassic);

			http.Get(App + "Manage/default.aspx");
			// The form is loaded while the user is still a manager, and then the row is deleted,
			// so the post itself must be checked again and refused with no change.
			Sql(WebForum, "DELETE FROM Manager WHERE UserName='" + manager + "'");
			http.Post(Http.Fields("topicID", topic.UniqueID.ToString(), "topicLevels", "Top"), "putTopicLevel");
			Assert.EndsWith("/WebForum/Error/CanNotManageBoard.html", http.Path);
			Assert.Equal(TopicLevel.Common, View(WebForum, topic.UniqueID).Level);
		}

		[Fact]
		public void CodeImageIsAGifOfTheAskedSize()
		{
			// Asks for a 5-character code drawn in a 200 by 40 image.
			HttpResponseMessage response = new HttpClient().GetAsync(Http.Root + App + "PageCtrl/Security/ValidateCode.aspx?CodeLen=5&ImgWidth=200&ImgHeight=40&FontSize=20").Result;
			Assert.Equal("image/gif", response.Content.Headers.ContentType.MediaType);
			byte[] gif = response.Content.ReadAsByteArrayAsync().Result;
			Assert.Equal("GIF8", System.Text.Encoding.ASCII.GetString(gif, 0, 4));
			// A GIF header stores width and height as little-endian 16-bit numbers at bytes 6 and
			// 8; for example, 200 is 200 + 0*256 and 40 is 40 + 0*256.
			Assert.Equal(200, gif[6] + gif[7] * 256);
			Assert.Equal(40, gif[8] + gif[9] * 256);
			// WebTests.Noise for this app must give a value from 0.1 to 1.
			Assert.InRange(WebTests.Noise(App), 0.1, 1);
		}
	}
}
