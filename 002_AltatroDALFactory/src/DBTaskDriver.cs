/*
 * Abstract factory that hands out one task object per data area through eight abstract methods.
 * CreateInstance picks the concrete driver at run time from the app settings, so callers code only
 * against this base type.
 */
using System.Configuration;
using System.Reflection;

using Altatro.DBTask;


namespace Altatro.DALFactory
{
	/// <summary>
	/// DBTaskDriver の概要の説明です。
	/// </summary>
	public abstract class DBTaskDriver
	{
		public abstract AbstractBoardClassTask DriveBoardClassTask();
		public abstract AbstractBoardTask DriveBoardTask();
		public abstract AbstractTopicTask DriveTopicTask();
		public abstract AbstractReplyTask DriveReplyTask();
		public abstract AbstractRegUserTask DriveRegUserTask();
		public abstract AbstractFavoriteTask DriveFavoriteTask();
		public abstract AbstractMailTask DriveMailTask();
		public abstract AbstractLWordTask DriveLWordTask();


		public DBTaskDriver()
		{
		}

		public static DBTaskDriver CreateInstance()
		{
			string assemblyName = ConfigurationSettings.AppSettings["AssemblyName"];
			string constructor  = ConfigurationSettings.AppSettings["Constructor"];
			// The type name must match case exactly, since ignoreCase is false. A missing type
			// yields null rather than an exception, while a type not derived from DBTaskDriver
			// throws InvalidCastException here.
			return (DBTaskDriver)Assembly.Load(assemblyName).CreateInstance(constructor, false);
		}
	}
}
