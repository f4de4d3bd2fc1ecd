/*
 * Typed collection of Reply objects built on CollectionBase; Add returns the item it appends, and
 * the indexer casts items back to Reply.
 */
using System.Collections;

namespace Altatro.Classes.Collections
{
	public class ReplyList : System.Collections.CollectionBase
	{
		public ReplyList()
		{
		}

		public Altatro.Classes.Message.Reply Add(Altatro.Classes.Message.Reply reply)
		{
			List.Add(reply);

			return reply;
		}

		public Altatro.Classes.Message.Reply this[int index]
		{
			get
			{
				return List[index] as Altatro.Classes.Message.Reply;
			}
			set
			{
				List[index] = value;
			}
		}
	}
}
