/*
 * Checks the counting, moving, mail and registration rules straight through the services inside
 * Site, with no HTTP. Board reads a board's counters afresh on each call, so every test compares
 * values read before and after its own action rather than absolute totals.
 */
using System;
using System.Linq;
using Altatro.Classes.Forum;
using Altatro.Classes.Message;
using Altatro.Classes.User;
using Altatro.InterService;
using Xunit;
using static Altatro.Tests.Forum;

namespace Altatro.Tests
{
	/// <summary>The rules the jobs rest on, through the forum's services and data layer.</summary>
	public class RuleTests
	{
		private static Board Board(int boardID)
		{
			using (new Site(WebForum))
				return new BoardService().List(-1).Single(b => b.UniqueID == boardID);
		}

		[Fact]
		public void AReplyCountsOnItsTopicAndBoard()
		{
			string user = NewUser(WebForum);
			Topic topic = NewTopic(WebForum, user, 1);
			// Read before the reply, so the check is relative: the board's reply count must grow
			// by exactly one.
			int replies = Board(1).ReplyNum;
			NewReply(WebForum, user, topic.UniqueID, "计数");
			Topic after = View(WebForum, topic.UniqueID);
			Assert.Equal(1, after.ReCount);
			Assert.Equal(user, after.LastReply.FromUser.UserName);
			Assert.Equal(replies + 1, Board(1).ReplyNum);
		}

		[Fact]
		public void AMoveRecountsBothBoardsAndTheirLastTopics()
		{
			// Adds an empty board in category 1 by SQL; its ID is then taken as the largest board
			// ID listed.
			Sql(WebForum, "INSERT INTO Board(BoardClassID, BoardName) VALUES(1, 'move test')");
			int empty;
			using (new Site(WebForum))
				empty = new BoardService().List(-1).Max(b => b.UniqueID);
			try {
				string user = NewUser(WebForum);
				// Two topics go on board 1, so after the later one moves away, board 1 still has a
				// last topic to show.
				NewTopic(WebForum, user, 1);
				Topic topic = NewTopic(WebForum, user, 1);
				NewReply(WebForum, user, topic.UniqueID, "随主题移动");
				Board from = Board(1);
				using (new Site(WebForum, user))
					new TopicService().MoveTopic(topic.UniqueID, 1, empty);
				Board to = Board(empty);
				Assert.Equal(1, to.TopicNum);
				Assert.Equal(1, to.ReplyNum);
				Assert.Equal(topic.UniqueID, to.LastTopic.UniqueID);
				Assert.Equal(from.TopicNum - 1, Board(1).TopicNum);
				Assert.Equal(from.ReplyNum - 1, Board(1).ReplyNum);
				Assert.NotEqual(topic.UniqueID, Board(1).LastTopic.UniqueID);

				using (new Site(WebForum, user))
					new TopicService().MoveTopic(topic.UniqueID, empty, 1);
				// Moving it back must leave the test board with no topics and no last topic, and
				// make this topic board 1's last topic again.
				Assert.Equal(0, Board(empty).TopicNum);
				Assert.Null(Board(empty).LastTopic);
				Assert.Equal(topic.UniqueID, Board(1).LastTopic.UniqueID);
			}
			finally {
				// The test board is deleted even when an assertion fails.
				Sql(WebForum, "DELETE FROM Board WHERE BoardID=" + empty);
			}
		}

		[Fact]
		public void MailGoesOnlyToRecipientsThatExist()
		{
			string sender = NewUser(WebForum), to = NewUser(WebForum);
			Mail mail = new Mail();
			mail.FromUser = new RegUser(sender);
			mail.Title = "t";
			mail.Content = new TextContent("c");
			// A recipient list made only of unknown names must make PostNew throw.
			mail.ToUsers = "nobody" + NewName();
			using (new Site(WebForum, sender)) {
				Assert.Throws<Exception>(() => new MailService().PostNew(mail));
				// Mixes a real recipient, an unknown name and the sender, with both ';' and '; '
				// as separators; the recipient's copy must show only the recipient's own name in
				// ToUsers.
				mail.ToUsers = to + "; nobody" + NewName() + ";" + sender;
				new MailService().PostNew(mail);
			}
			using (new Site(WebForum, to))
				Assert.Equal(to, new MailService().List().Single(m => m.FromUser.UserName == sender).ToUsers);
		}

		[Fact]
		public void RegistrationRefusesBadEntries()
		{
			string taken = NewUser(WebForum);
			using (new Site(WebForum)) {
				// Each entry must be refused: a taken name, a bad e-mail, the five-letter password
				// "short", and a name with a space.
				foreach (string[] entry in new[] {
					new[] { taken, "secret1", "a@b.example" },
					new[] { NewName(), "secret1", "not an e-mail" },
					new[] { NewName(), "short", "a@b.example" },
					new[] { "bad name", "secret1", "a@b.example" } }) {
					RegUser user = new RegUser(entry[0]);
					user.EMail = entry[2];
					Assert.ThrowsAny<Exception>(() => new RegUserService().RegisterNew(user, entry[1]));
				}
				// Signing in with the hash of a wrong password must throw as well.
				Assert.ThrowsAny<Exception>(() => new RegUserService().UserLoginWithoutBox(taken, new RegUserService().GetMd5Password("wrong1")));
			}
		}
	}
}
