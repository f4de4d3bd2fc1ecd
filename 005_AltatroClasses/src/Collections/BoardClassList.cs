/*
 * Typed collection of BoardClass objects built on CollectionBase; Add appends an item and returns
 * it, and the indexer casts stored items back to BoardClass.
 */
using System.Collections;

namespace Altatro.Classes.Collections
{
	public class BoardClassList : System.Collections.CollectionBase
	{
		public BoardClassList()
		{
		}
		public Altatro.Classes.Forum.BoardClass Add(Altatro.Classes.Forum.BoardClass forumClass)
		{
			List.Add(forumClass);

			return forumClass;
		}
	
		public Altatro.Classes.Forum.BoardClass this[int index]
		{
			get
			{
				return List[index] as Altatro.Classes.Forum.BoardClass;
			}
			set
			{
				List[index] = value;
			}
		}
	}
}
