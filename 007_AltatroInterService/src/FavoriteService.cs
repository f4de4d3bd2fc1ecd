/*
 * Favourites of the visitor signed in through Visitor.Current. Most calls read that user name and
 * pass it to a fresh favourite task from DBTaskDriver. ListMyTopic asks TopicService instead, and
 * PutFavoriteLevel takes the user name from its caller.
 */
using System;
using Altatro.Classes.Message;
using Altatro.Classes.User;
using Altatro.DALFactory;

namespace Altatro.InterService
{
	/// <summary>
	/// 收藏夹服务程序类，收藏夹是当前访问者的收藏夹
	/// </summary>
	public class FavoriteService
	{
		public FavoriteService()
		{
		}

		/// <summary>
		/// 收藏的主题及其收藏级别
		/// </summary>
		public Favorite[] ListFavorite()
		{
			return DBTaskDriver.CreateInstance().DriveFavoriteTask().ListFavorite(Visitor.Current.UserName);
		}

		/// <summary>
		/// 收藏的主题
		/// </summary>
		public Topic[] List()
		{
			// Keeps the order of ListFavorite and drops the levels; an empty favourites list gives
			// an empty array.
			Favorite[] favorites = ListFavorite();
			Topic[] topics = new Topic[favorites.Length];
			for ( int i = 0; i < favorites.Length; i++ )
				topics[i] = favorites[i].FavoriteTopic;
			return topics;
		}

		/// <summary>
		/// 自己发表的主题
		/// </summary>
		public Topic[] ListMyTopic()
		{
			return new TopicService().ListUserTopic(Visitor.Current.UserName);
		}

		/// <summary>
		/// 收藏主题（自己的主题和已经收藏的主题不能收藏）
		/// </summary>
		public void AddTopic( int topicID )
		{
			// The rule against own or already-favourited topics is left to the favourite task;
			// this method adds no check of its own.
			DBTaskDriver.CreateInstance().DriveFavoriteTask().AddTopic(Visitor.Current.UserName, topicID);
		}

		/// <summary>
		/// 从收藏夹中删除主题
		/// </summary>
		public void RemoveTopic( int[] topicIDs )
		{
			DBTaskDriver.CreateInstance().DriveFavoriteTask().RemoveTopic(Visitor.Current.UserName, topicIDs);
		}

		/// <summary>
		/// 修改收藏级别
		/// </summary>
		public void PutFavoriteLevel( string userName, int topicID, FavoriteLevel level )
		{
			// Unlike the other members, this one acts on the userName passed in, not on
			// Visitor.Current.
			DBTaskDriver.CreateInstance().DriveFavoriteTask().PutFavoriteLevel(userName, topicID, level);
		}
	}
}
