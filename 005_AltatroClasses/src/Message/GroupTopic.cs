/*
 * Sorts Topic objects into named groups. AddTopic makes a TopicList the first time a group name is
 * seen, then adds the topic to it. Enumerating yields DictionaryEntry items, each pairing a group
 * name with its TopicList, in no set order.
 */
namespace Altatro.Classes.Message {
	//主题小组
	public class GroupTopic : System.Collections.IEnumerable {
		private System.Collections.Hashtable groupHash = null;

		public GroupTopic() {
            groupHash = new System.Collections.Hashtable();
        }
        public void AddTopic(string groupName, Topic topic) {
            // A missing key reads back as null, so each name gets only one list; a null groupName
            // throws.
            if (groupHash[groupName] == null) {
                groupHash.Add(groupName, new TopicList());
            }
            TopicList list = groupHash[groupName] as TopicList;
            list.Add(topic);
        }

        public System.Collections.IEnumerator GetEnumerator() {
            return groupHash.GetEnumerator();
        }
	}

	public class TopicList : System.Collections.CollectionBase {
        public TopicList() {
        }

        public Topic this[int index] {
            get { return List[index] as Topic; }
            set { List[index] = value; }
        }

        public void Add(Topic topic) {
            List.Add(topic);
        }
	}
}
