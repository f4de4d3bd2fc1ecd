/*
 * Typed collection of BoardList objects built on CollectionBase; Add appends a list and returns
 * it, and the indexer casts stored items back to BoardList.
 */
using System.Collections;

namespace Altatro.Classes.Collections
{
	public class BoardBox : System.Collections.CollectionBase
	{
		public BoardBox()
		{
		}

		public Altatro.Classes.Collections.BoardList Add(Altatro.Classes.Collections.BoardList boardList)
		{
			List.Add(boardList);

			return boardList;
		}

		public Altatro.Classes.Collections.BoardList this[int index]
		{
			get
			{
				return List[index] as Altatro.Classes.Collections.BoardList;
			}
			set
			{
				List[index] = value;
			}
		}
	}
}
