using System;
using System.Web;
using Altatro.Classes.Message;
using Altatro.DALFactory;

/*
 ListBoardTopic             -版面的所有主题
 IncrementClicked           -增加主题点击量
 ViewTopic                  -查看主题详细信息（标题、内容、楼层、回复数目、主题点击数目...）
 PostNewTopic               -在线发表新主题
 SearchTopic                -检索与参数关键字有关的主题
*/


namespace Altatro.InterService
{
	/// <summary>
	/// TopicService 的摘要说明。
	/// </summary>
	public class TopicService
	{
		/// <summary>
		/// Session key that holds the latest search results.
		/// </summary>
		public const string SK_SearchTopics = "SearchTopics";

		public TopicService()
		{
		}

		/// <summary>
		/// 获取某版面的所有主题信息
		/// </summary>
		/// <param name="boardID"> 版面ID </param>
		/// <returns> 主题信息列表 </returns>
		public Topic[] ListBoardTopic( int boardID, bool classicOnly )
		{
			return DBTaskDriver.CreateInstance().DriveTopicTask().ListBoardTopic(boardID, classicOnly);
		}

		/// <summary>
		/// 增加某主题点击数目
		/// </summary>
		/// <param name="topicID"> 主题ID </param>
			public void IncrementClicked( int topicID )
		{
			DBTaskDriver.CreateInstance().DriveTopicTask().IncrementClicked(topicID);
		}

		/// <summary>
		/// 读取主题的主题信息（标题、内容、楼层、回复数目、主题点击数目...）
		/// </summary>
		/// <param name="topicID"> 主题ID </param>
		/// <returns></returns>
		public Topic ViewTopic( int topicID )
		{
			return DBTaskDriver.CreateInstance().DriveTopicTask().ViewTopic(topicID);
		}

		/// <summary>
		/// 发表新主题
		/// </summary>
		/// <param name="topic"> 新的主题信息 </param>
		/// <param name="postedFile"> 上传的文件 </param>
		public void PostNewTopic( Topic topic, HttpPostedFile postedFile )
		{
			// Validation comes before the upload, so a rejected topic saves no file.
			if ( ! Validate( topic ) )
				throw new Exception( "无法发送论坛主题，主题格式错误" );

			// 保持上传的文件
			topic.Accessory = ( new UploadService() ).SaveUploadFile( postedFile );

			// Accessory is always set here. When no file was posted, it is an empty UploadFile.
			DBTaskDriver.CreateInstance().DriveTopicTask().PostNewTopic(topic);
		}

		/// <summary>
		/// 检查发表的论坛主题消息格式是否有效
		/// </summary>
		/// <param name="topic"> 发表的主题消息 </param>
		/// <returns></returns>
		internal bool Validate( Topic topic )
		{
			// A topic needs a positive board ID, a non-empty title, content and a sender with a
			// name. A null Title or UserName throws instead of returning false.
			if ( topic == null || topic.BoardID <= 0 || topic.Title.Length <= 0 
				|| topic.Content == null || topic.FromUser == null || topic.FromUser.UserName.Length <=0
				)
				return false;
			else
				return true;
		}

		/// <summary>
		/// 检索主题信息
		/// </summary>
		/// <param name="key"> 关键词 </param>
		public Topic[] SearchTopic( string key )
		{
			return DBTaskDriver.CreateInstance().DriveTopicTask().SearchTopic(key);
		}

		/// <summary>
		/// 检索主题，结果保存在会话中，供翻页时读取
		/// </summary>
		/// <param name="key"> 关键词 </param>
		public void Search( string key )
		{
			// Each search replaces the previous result in this session. The whole array stays in
			// session memory until the next search or until the session ends.
			HttpContext.Current.Session[SK_SearchTopics] = SearchTopic( key );
		}

		/// <summary>
		/// 最近一次检索的结果，没有检索过时为 null
		/// </summary>
		public Topic[] GetSearchTopics()
		{
			// "as" gives null both when nothing was stored and when the key holds another type.
			return HttpContext.Current.Session[SK_SearchTopics] as Topic[];
		}

		/// <summary>
		/// 列出某用户的主题
		/// </summary>
		/// <returns></returns>
		public Topic[] ListUserTopic( string userName )
		{
			return DBTaskDriver.CreateInstance().DriveTopicTask().ListUserTopic(userName);
		}
		
		/// <summary>
		/// 修改主题级别
		/// </summary>
		/// <param name="topicID"></param>
		/// <param name="topicLevel"></param>
		public void PutTopicLevel( int topicID, TopicLevel topicLevel )
		{
			DBTaskDriver.CreateInstance().DriveTopicTask().PutTopicLevel(topicID,topicLevel);
		}

		/// <summary>
		/// 修改主题经典标志
		/// </summary>
		/// <param name="topicID"></param>
		/// <param name="classicFlag"></param>
		public void PutTopicClassic( int topicID, bool classicFlag )
		{
			DBTaskDriver.CreateInstance().DriveTopicTask().PutTopicClassic(topicID,classicFlag);
		}

		/// <summary>
		/// 移动主题
		/// </summary>
		/// <param name="topicID"></param>
		/// <param name="fromBoardID"></param>
		/// <param name="toBoardID"></param>
		public void MoveTopic( int topicID, int fromBoardID, int toBoardID )
		{
			DBTaskDriver.CreateInstance().DriveTopicTask().MoveTopic(topicID,fromBoardID,toBoardID);
		}
	}
}
