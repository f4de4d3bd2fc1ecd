using System;
using System.Web;
using Altatro.Classes.Message;
using Altatro.DALFactory;

/*
 ListReply                  -回复列表
 ViewReply                  -查看回复
 PostNewReply               -回复新主题
 GetBoardID                 -回复
*/


namespace Altatro.InterService
{
	/// <summary>
	/// ReplyService 的摘要说明。
	/// </summary>
	public class ReplyService
	{
		public ReplyService()
		{
		}

		/// <summary>
		/// 获取某主题的所有回复
		/// </summary>
		/// <param name="topicID"> 主题ID </param>
		/// <returns> 所有回复条目 </returns>
		public Reply[] ListReply( int topicID )
		{
			return  DBTaskDriver.CreateInstance().DriveReplyTask().ListReply(topicID);
		}

		/// <summary>
		/// 查看某主题的所有回复数据（回复ID、回复用户）
		/// </summary>
		/// <param name="topicID"> 主题ID </param>
		/// <returns> 回复数目 </returns>
		public Reply[] ViewReply( int topicID )
		{
			return  DBTaskDriver.CreateInstance().DriveReplyTask().ViewReply(topicID);
		}

		/// <summary>
		/// 在线回复新主题
		/// </summary>
		/// <param name="reply"> 新的回复信息 </param>
		/// <param name="postedFile"> 上传的文件 </param>
		public void PostNewReply(Reply reply, HttpPostedFile postedFile, int boardID)
		{
			// Validation comes before the upload, so a rejected reply leaves no file on the
			// server.
			if ( ! validate( reply ) )
				throw new Exception( "无法发送主题回复，回复格式错误" );

			// 保持上传的文件
			reply.Accessory = ( new UploadService() ).SaveUploadFile( postedFile );

			// Accessory is always set before the insert. When no file was posted, it is the empty
			// UploadFile.
			DBTaskDriver.CreateInstance().DriveReplyTask().PostNewReply(reply);
		}

		/// <summary>
		/// 检查发表的回复消息格式是否有效
		/// </summary>
		/// <param name="reply"> 发表的回复消息 </param>
		/// <returns></returns>
		internal bool validate( Reply reply )
		{
			// The null checks come before member reads, but a null Title, or a null UserName on
			// FromUser, still throws instead of returning false.
			if ( reply == null || reply.TopicID <= 0 || reply.Title.Length <= 0
				|| reply.Content == null || reply.FromUser == null || reply.FromUser.UserName.Length <=0
				)
				return false;
			else
				return true;
		}

		/// <summary>
		/// 获取主题回复对象ID
		/// </summary>
		/// <param name="replyID"> 回复的ID </param>
		/// <returns></returns>
		public int GetBoardID( int replyID )
		{
			return DBTaskDriver.CreateInstance().DriveReplyTask().GetBoardID(replyID);
		}
	}
}
