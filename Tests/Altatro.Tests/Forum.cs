/*
 * Builds test data by calling the forum's own service classes inside a Site, which gives them an
 * HTTP context for the named app folder, signed in when an author is given. Every user gets the
 * shared Password, and names come from NewName, so runs don't collide. Test parallelization is
 * turned off for the assembly because Site sets process-wide state.
 */
using System;
using System.Diagnostics;
using System.IO;
using Altatro.Classes.Message;
using Altatro.Classes.User;
using Altatro.InterService;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Altatro.Tests
{
	/// <summary>Makes users and topics for the tests through the forum's own services.</summary>
	public static class Forum
	{
		public const string WebForum = "008_AltatroWebForum", Web = "003_AltatroWeb";
		public const string Password = "secret1";

		public static string NewName()
		{
			// Returns 't' plus the first 12 hex digits of a new GUID, such as t3f9a0c2b7d1e: 13
			// letters and digits, with no spaces or symbols.
			return "t" + Guid.NewGuid().ToString("N").Substring(0, 12);
		}

		public static string NewUser(string app)
		{
			string name = NewName();
			RegUser user = new RegUser(name);
			user.EMail = name + "@test.example";
			// Registration runs unsigned, in a context for the given app.
			using (new Site(app))
				new RegUserService().RegisterNew(user, Password);
			return name;
		}

		public static Topic NewTopic(string app, string author, int boardID, string title = null)
		{
			Topic topic = new Topic();
			topic.BoardID = boardID;
			topic.Title = title ?? NewName();
			topic.FromUser = new RegUser(author);
			topic.Content = new TextContent("内容 " + topic.Title);
			using (new Site(app, author)) {
				new TopicService().PostNewTopic(topic, null);
				// PostNewTopic returns nothing here, so the topic is found again among the
				// author's topics by its unique title; Find gives null if it is absent.
				return Array.Find(new TopicService().ListUserTopic(author), t => t.Title == topic.Title);
			}
		}

		public static void NewReply(string app, string author, int topicID, string text)
		{
			Reply reply = new Reply();
			reply.TopicID = topicID;
			reply.Title = "Re " + text;
			reply.FromUser = new RegUser(author);
			reply.Content = new TextContent(text);
			using (new Site(app, author))
				new ReplyService().PostNewReply(reply, null, 0);
		}

		public static Topic View(string app, int topicID)
		{
			using (new Site(app))
				return new TopicService().ViewTopic(topicID);
		}

		/// <summary>Runs SQL on an app's database file (appointing a board manager has no screen).</summary>
		public static void Sql(string app, string sql)
		{
			// Runs the sqlite3 command-line tool on the app's src/App_Data/Altatro.sqlite with
			// both arguments quoted, waits for it, and fails the test on a non-zero exit code.
			Process p = Process.Start(new ProcessStartInfo("sqlite3", "\"" + Path.Combine(Site.Top, app, "src/App_Data/Altatro.sqlite") + "\" \"" + sql + "\"") { UseShellExecute = false });
			p.WaitForExit();
			Assert.Equal(0, p.ExitCode);
		}
	}
}
