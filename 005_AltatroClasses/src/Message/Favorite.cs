/*
 * Pairs a Topic with a FavoriteLevel, set through the two-argument constructor or the
 * FavoriteTopic and Level properties; FavoriteList collects these.
 */
namespace Altatro.Classes.Message
{
	public class Favorite
	{
		private Topic topic;
		private FavoriteLevel level;

		public Favorite()
		{
		}
		public Favorite(Topic topic, FavoriteLevel level)
		{
			this.topic = topic;
			this.level = level;
		}
		public Topic FavoriteTopic
		{
			get
			{
				return topic;
			}
			set
			{
				topic = value;
			}
		}
		public FavoriteLevel Level
		{
			get
			{
				return level;
			}
			set
			{
				level = value;
			}
		}
	}
}
