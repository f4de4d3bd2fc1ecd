/*
 * Typed collection of Favorite objects built on CollectionBase; Add returns the item it appends,
 * and the indexer casts stored items back to Favorite.
 */
using System.Collections;

namespace Altatro.Classes.Collections
{
	public class FavoriteList : System.Collections.CollectionBase
	{
		public FavoriteList()
		{
		}
		public Altatro.Classes.Message.Favorite Add(Altatro.Classes.Message.Favorite favorite)
		{
			List.Add(favorite);

			return favorite;
		}

		public Altatro.Classes.Message.Favorite this[int index]
		{
			get
			{
				return List[index] as Altatro.Classes.Message.Favorite;
			}
			set
			{
				List[index] = value;
			}
		}
	}
}
