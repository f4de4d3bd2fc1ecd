/*
 * Data holder for a board class: an integer ID, set at construction or later, and a class name;
 * BoardClassList stores these.
 */
namespace Altatro.Classes.Forum
{
	public class BoardClass
	{
		private int uniqueID;
		private string className;
		public BoardClass()
		{
		}
		public BoardClass(int uniqueID)
		{
			this.uniqueID = uniqueID;
		}
		public int UniqueID
		{
			get
			{
				return uniqueID;
			}
			set
			{
				uniqueID = value;
			}
		}
		public string ClassName
		{
			get
			{
				return className;
			}
			set
			{
				className = value;
			}
		}
	}
}
