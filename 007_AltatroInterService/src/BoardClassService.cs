/*
 * A thin service over the data layer's board-class task: each call gets a fresh task from
 * DBTaskDriver and passes the category ID through unchanged.
 */
using System;
using Altatro.Classes.Forum;
using Altatro.DALFactory;

namespace Altatro.InterService
{
	/// <summary>
	/// 版面类别服务程序类
	/// </summary>
	public class BoardClassService
	{
		public BoardClassService()
		{
		}

		/// <summary>
		/// 版面类别，boardClassID 为负数时列出全部类别
		/// </summary>
		public BoardClass[] List( int boardClassID )
		{
			return DBTaskDriver.CreateInstance().DriveBoardClassTask().ListClass(boardClassID);
		}
	}
}
