/*
 * Named, typed collection of Board objects: the name is fixed at construction and only read
 * through ListName, while Add and the indexer store Board items and cast them back.
 */
using System.Collections;

namespace Altatro.Classes.Collections
{
	public class BoardList : System.Collections.CollectionBase
	{
		private string listName;
		public BoardList(string listName)
		{
			this.listName = listName;
		}

		public Altatro.Classes.Forum.Board Add(Altatro.Classes.Forum.Board board)
		{
			List.Add(board);

			return board;
		}

		public string ListName
		{
			get
			{
				return listName;
			}
		}

		public Altatro.Classes.Forum.Board this[int index]
		{
			get
			{
				return List[index] as Altatro.Classes.Forum.Board;
			}
			set
			{
				List[index] = value;
			}
		}
	
	}
}
