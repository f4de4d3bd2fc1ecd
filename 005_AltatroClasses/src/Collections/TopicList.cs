/*
 * Typed collection of Topic objects built on CollectionBase; Add returns the item it appends, and
 * the indexer casts items back to Topic.
 */
using System.Collections;

namespace Altatro.Classes.Collections
{
	public class TopicList : System.Collections.CollectionBase
	{
		public TopicList()
		{
		}

		public Altatro.Classes.Message.Topic Add(Altatro.Classes.Message.Topic topic)
		{
			List.Add(topic);

			return topic;
		}

		public Altatro.Classes.Message.Topic this[int index]
		{
			get
			{
				return List[index] as Altatro.Classes.Message.Topic;
			}
			set
			{
				List[index] = value;
			}
		}
	}
}
