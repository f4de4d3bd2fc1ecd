/*
 * Small lookups shared by pages. Category names go through BoardClassService, and board names and
 * categories come from a linear scan of every board. The registered-user count is kept in
 * CacheService and filled on first need. Two static checks place a post time in today or in the
 * RECENT_DAYS days before it.
 */
using System;
using Altatro.Classes.Forum;
using Altatro.DALFactory;

namespace Altatro.InterService
{
	/// <summary>
	/// 页面共用的查询：类别与版面的名称、注册用户数、消息的新旧
	/// </summary>
	public class CommonService
	{
		/// <summary>
		/// 几天之内的消息算作最近的消息
		/// </summary>
		public const int RECENT_DAYS = 7;

		public CommonService()
		{
		}

		/// <summary>
		/// 类别名称，类别不存在时为空字符串
		/// </summary>
		public string GetBoardClassName( int boardClassID )
		{
			// Zero and negative IDs return "" here, because a negative ID would make List return
			// every category instead of one.
			if ( boardClassID <= 0 )
				return "";
			BoardClass[] classes = new BoardClassService().List( boardClassID );
			return classes.Length > 0 ? classes[0].ClassName : "";
		}

		/// <summary>
		/// 版面所属类别的ID，版面不存在时为 0
		/// </summary>
		public int GetBoardClassID( int boardID )
		{
			Board board = FindBoard( boardID );
			return board == null ? 0 : board.BoardClassID;
		}

		/// <summary>
		/// 版面名称，版面不存在时为空字符串
		/// </summary>
		public string GetBoardName( int boardID )
		{
			Board board = FindBoard( boardID );
			return board == null ? "" : board.BoardName;
		}

		/// <summary>
		/// Lists every board (-1) and scans it, so each name or category lookup costs one full
		/// board query.
		/// </summary>
		private Board FindBoard( int boardID )
		{
			foreach ( Board board in new BoardService().List( -1 ) )
				if ( board.UniqueID == boardID )
					return board;
			return null;
		}

		/// <summary>
		/// 注册用户数，取自缓存（注册新用户时缓存失效）
		/// </summary>
		public int CountRegUserNumber()
		{
			// A negative cached value means not counted yet; only then is the database asked.
			if ( CacheService.CountRegUser < 0 )
				CacheService.CountRegUser = new RegUserService().CountRegUser();
			return CacheService.CountRegUser;
		}

		/// <summary>
		/// 今天发表的消息
		/// </summary>
		public static bool IsTodayMessage( DateTime postTime )
		{
			return postTime.Date == DateTime.Today;
		}

		/// <summary>
		/// 最近 RECENT_DAYS 天内（今天以前）发表的消息
		/// </summary>
		public static bool IsRecentMessage( DateTime postTime )
		{
			// Today is excluded, since IsTodayMessage covers it. If today is day D, posts dated
			// D-7 through D-1 count as recent.
			return postTime.Date < DateTime.Today && postTime.Date >= DateTime.Today.AddDays( -RECENT_DAYS );
		}
	}
}
