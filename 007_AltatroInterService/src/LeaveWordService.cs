using System;
using Altatro.Classes.Message;
using Altatro.DALFactory;

namespace Altatro.InterService
{
	/// <summary>
	/// 留言服务程序类
	/// </summary>
	public class LeaveWordService
	{
		/// <summary>
		/// 留言列表最多列出的留言数
		/// </summary>
		public const int MAX_RECORD = 1024;

		public LeaveWordService()
		{
		}

		/// <summary>
		/// 最新的 maxRecord 条留言
		/// </summary>
		public LeaveWord[] ListLWord( int maxRecord )
		{
			return DBTaskDriver.CreateInstance().DriveLWordTask().ListLWord(maxRecord);
		}

		/// <summary>
		/// 留言列表
		/// </summary>
		public LeaveWord[] List()
		{
			return ListLWord( MAX_RECORD );
		}

		/// <summary>
		/// 发表留言
		/// </summary>
		public void PostNew( LeaveWord leaveWord )
		{
			DBTaskDriver.CreateInstance().DriveLWordTask().PostNewLWord(leaveWord);
		}
	}
}
