/*
 * Checks an uploaded file against a 32 KB size limit and a fixed table of allowed content types
 * and extensions, then saves it under the uploads virtual folder and returns an UploadFile
 * describing it. The saved name joins the current visitor's user name, a timestamp and the client
 * file name. One static table is built when the type loads and is shared by the type check, the
 * extension check and the list of allowed types. A null or empty upload returns an empty
 * UploadFile instead of throwing.
 */
using System;
using System.Web;
using System.Collections;
using Altatro.Classes.User;
using Altatro.Classes.Message;

/*
SaveUploadFile				- 保存信件的附件。
GetFileName					- 从某文件的绝对路径中获取该文件的文件名。
*/

namespace Altatro.InterService
{
	/// <summary>
	/// UploadService 的摘要说明。
	/// </summary>
	public class UploadService
	{
		/// <summary>
		/// 最大的文件长度32KB
		/// </summary>
		public const int MAX_FILE_SIZE = 32;

		/// <summary>
		/// 附件存放路径(!!! 必须是该项目相应的虚拟路径)
		/// </summary>
		public const string FILE_PATH = "~/Uploads/Users/";

		/// <summary>
		/// Keys are content types; values are comma-separated "*.ext" patterns read by
		/// IsRegisteredExtension.
		/// </summary>
		private static Hashtable contentTypes = GetRegisteredContentTypes();
		public UploadService()
		{
		}

		/// <summary>
		/// 保存上传文件，返回保存的文件的绝对路径。
		/// 如果文件不能保存，抛出异常。
		/// </summary>
		/// <param name="postedFile"> 需要保存的文件  </param>
		/// <returns></returns>
		public UploadFile SaveUploadFile( HttpPostedFile postedFile )
		{
			// An empty UploadFile with size 0 lets callers set Accessory even when nothing was
			// uploaded.
			if ( postedFile == null || postedFile.ContentLength <= 0 )
				return new UploadFile( "", "", "", 0 );
			else
			{
				// 32 * 1024 = 32768 bytes, so a file of 32768 bytes passes and one of 32769 bytes
				// throws.
				if ( postedFile.ContentLength > MAX_FILE_SIZE * 1024															// 上传文件不能超过指定的大小
					|| ! contentTypes.ContainsKey( postedFile.ContentType )			// 符合规则的文件类型
					|| ! IsRegisteredExtension( postedFile.ContentType, GetFileName( postedFile.FileName ) )
					)
					throw new Exception( "上传文件错误！" );

				// For user "bob" and client file "C:\a\pic.gif", the result is
				// "bob_yyyyMMdd_HHmmss_pic.gif", filled in with the current time.
				string absoluteFileName = ComputeFileURL( postedFile.FileName );
				string serverFilePath = HttpContext.Current.Server.MapPath( 
					FILE_PATH + absoluteFileName );

				postedFile.SaveAs( serverFilePath );								// 保持上传的文件
				UploadFile uploadFile = new UploadFile();
				uploadFile.FileName = GetFileName( postedFile.FileName );
				uploadFile.AbsoluteFileName = absoluteFileName;
				uploadFile.ContentType = postedFile.ContentType;
				uploadFile.SizeLen = postedFile.ContentLength;
				return uploadFile;
			}
		}

		/// <summary>
		/// 获取某文件的文件名（去掉文件的存放路径）
		/// </summary>
		/// <param name="absolutePath"> 文件绝对路径 </param>
		/// <returns> 文件名 </returns>
		public static string GetFileName( string absolutePath )
		{
			int index = 0;
			// Both back and forward slashes count as separators; with neither, the whole string is
			// returned as is.
			index = absolutePath.LastIndexOfAny( new char[] { '\\', '/' } );
			if ( index != -1 )
				absolutePath = absolutePath.Substring( index + 1 );
			return absolutePath;
		}

		// 计算上传的文件，存放在服务器上的绝对路径
		// 要求（防止用户上传重复的文件）
		// 1. 存放在服务器上的地址必须是绝对路径
		// 2. 地址中包含用户名
		// 3. 地址中包含现时日期和时间
		// 4. 地址中要含上传文件的名称
		private string ComputeFileURL( string fileName )
		{
			fileName = GetFileName( fileName );

			string fullName = "";
			fullName = fullName + Visitor.Current.UserName + "_";
			fullName = fullName + DateTime.Now.ToString( "yyyyMMdd_HHmmss" ) + "_";
			fullName += fileName;
			return fullName;
		}

		// 文件扩展名必须与该文件类型注册的扩展名一致
		private static bool IsRegisteredExtension( string contentType, string fileName )
		{
			string extension = System.IO.Path.GetExtension( fileName );
			if ( extension == null || extension.Length == 0 )
				return false;
			// The cast is safe because SaveUploadFile checks ContainsKey first. For "image/jpeg",
			// " *.jpeg" is trimmed to ".jpeg" and compared with the extension, ignoring case.
			string[] patterns = ( ( string )contentTypes[ contentType ] ).Split( ',' );
			foreach ( string pattern in patterns )
				if ( String.Compare( pattern.Trim().TrimStart( '*' ), extension, true ) == 0 )
					return true;
			return false;
		}

		private static Hashtable GetRegisteredContentTypes()
		{
			Hashtable contentTypes = new Hashtable();
			contentTypes.Add( "application/msword", "*.doc" );
			contentTypes.Add( "application/vnd.ms-excel", "*.xls" );
			contentTypes.Add( "application/x-zip-compressed", "*.zip" );
			contentTypes.Add( "image/gif", "*.gif" );
			contentTypes.Add( "image/jpeg", "*.jpg, *.jpeg" );
			contentTypes.Add( "image/pjpeg", "*.jpg, *.jpeg" );
			contentTypes.Add( "image/bmp", "*.bmp, *.ico" );
			return contentTypes;
		}

		/// <summary>
		/// 获取注册的文件类型
		/// </summary>
		/// <returns></returns>
		public static string GetRegisteredFileExName()
		{
			string fileType = "";
			foreach ( string key in contentTypes.Keys )
				fileType += ( string )contentTypes[ key ] + "; ";
			// This strips the trailing "; ". The order of types follows Hashtable enumeration, not
			// the order in which they were added.
			return fileType.Trim( new char[] { ';', ' ' } );
		}
	}
}
