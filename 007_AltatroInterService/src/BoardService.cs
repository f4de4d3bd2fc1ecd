/*
 * Board queries over the data layer's board task. ListBoard returns the boards grouped per
 * category, List flattens those groups into one array, and LoadManageBoard returns the boards a
 * given user manages.
 */
using System;
using System.Collections;
using Altatro.Classes.Forum;
using Altatro.Classes.Collections;
using Altatro.DALFactory;

namespace Altatro.InterService
{
	/// <summary>
	/// 版面服务程序类
	/// </summary>
	public class BoardService
	{
		public BoardService()
		{
		}

		/// <summary>
		/// 按类别分组的版面，boardClassID 为负数时列出全部类别
		/// </summary>
		public BoardBox ListBoard( int boardClassID )
		{
			return DBTaskDriver.CreateInstance().DriveBoardTask().ListBoard(boardClassID);
		}

		/// <summary>
		/// 与 ListBoard 相同的版面，不分组
		/// </summary>
		public Board[] List( int boardClassID )
		{
			// Concatenates the BoardList groups in their order, so two categories of 3 and 2
			// boards give one array of 5 boards.
			ArrayList list = new ArrayList();
			foreach ( BoardList boardList in ListBoard( boardClassID ) )
				list.AddRange( boardList );
			return (Board[])list.ToArray( typeof(Board) );
		}

		/// <summary>
		/// 用户担任版主的版面
		/// </summary>
		public Board[] LoadManageBoard( string userName )
		{
			return DBTaskDriver.CreateInstance().DriveBoardTask().LoadManageBoard(userName);
		}
	}
}
