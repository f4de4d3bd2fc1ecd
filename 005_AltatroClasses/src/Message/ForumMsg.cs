/*
 * Abstract layer between BaseMsg and the board messages Topic and Reply, adding a title and an
 * UploadFile attachment exposed as Accessory, null until set.
 */
namespace Altatro.Classes.Message
{
	public abstract class ForumMsg : BaseMsg
	{
		
		private string title;
		private UploadFile uploadFile;

		public ForumMsg()
		{
		}
		public ForumMsg(int uniqueID): base(uniqueID)
		{
		}
		public string Title
		{
			get
			{
				return title;
			}
			set
			{
				title = value;
			}
		}
		public UploadFile Accessory
        {
            get
            {
                return uploadFile;
            }
            set
            {
                uploadFile = value;
            }
        }

	}
}
