/*
 * Data for an uploaded file attached to a ForumMsg: a file name, an absolute file name, a content
 * type and a size, each set by the four-argument constructor or through its own property.
 */
namespace Altatro.Classes.Message
{
	public class UploadFile
	{
		private string fileName;
		private string absoluteFileName;
        private string contentType;
		/// <summary>
		/// Unlike the counters on Board and Topic, the size has no range check, so any int,
		/// negatives included, is stored as given.
		/// </summary>
		private int sizeLen;

        public UploadFile()
		{
		}
		public UploadFile(
			string fileName,
			string absoluteFileName,
            string contentType,
			int sizeLen)
		{
			this.fileName = fileName;
			this.absoluteFileName = absoluteFileName;
            this.contentType = contentType;
			this.sizeLen = sizeLen;
		}

		public string FileName
		{
			get
			{
				return fileName;
			}
			set
			{
				fileName = value;
			}
		}
		public string AbsoluteFileName
		{
			get
			{
				return absoluteFileName;
			}
			set
			{
				absoluteFileName = value;
			}
		}
		public string ContentType
        {
            get
            {
                return contentType;
            }
            set
            {
                contentType = value;
            }
        }
		public int SizeLen
		{
			get
			{
				return sizeLen;
			}
			set
			{
				sizeLen = value;
			}
		}
	}
}
