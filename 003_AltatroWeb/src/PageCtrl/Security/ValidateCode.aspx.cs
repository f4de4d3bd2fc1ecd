/*
 * Serves a GIF image of a random code of capital letters and stores the same code in Session under
 * ValidateCode, so a later request can compare against it. Page_Load first reads the settings and
 * checks their ranges, throwing on any value that fails to parse or falls outside its range. It
 * then creates the code, whitens random pixels of a new bitmap, draws the code in black on top and
 * writes the bitmap to the response. The session value and the drawn text come from the same
 * single call to CreateValidateCode.
 */
namespace Altatro.Web.PageCtrl.Security
{
	using System;
	using System.Collections.Specialized;
	using System.Configuration;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Drawing.Imaging;
	using System.Drawing.Text;
	using System.Security.Cryptography;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		ValidateCode 的摘要说明。
	/// </summary>
	public class ValidateCode : System.Web.UI.Page
	{
		#region query params

		/// <summary>
		/// How hard the code is to read is the site's choice, not the client's: length, noise, font and
		/// position come from appSettings, the image size from the query string.
		/// </summary>
		private NameValueCollection settings = ConfigurationManager.AppSettings;
		/// <summary>
		/// Defaults used when the settings or the query string leave a value out.
		/// </summary>
		private int codeLen = 8;
		/// <summary>
		/// Noise level from 0 to 100; DisturbBitmap turns it into the share of pixels that are
		/// whitened.
		/// </summary>
		private int fineness = 80;
		/// <summary>
		/// Size in pixels. Accepted ranges are 16 to 480 wide and 16 to 320 high.
		/// </summary>
		private int imgWidth = 128;
		private int imgHeight = 24;
		private string fontFamily = "Times New Roman";
		private int fontSize = 14;
		/// <summary>
		/// 1 is bold, 2 is italic, 3 is bold italic; any other number gives regular in
		/// GetFontStyle.
		/// </summary>
		private int fontStyle = 0;
		/// <summary>
		/// The point where the text starts, in pixels from the image's top-left corner.
		/// </summary>
		private int posX = 0;
		private int posY = 0;

		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (settings["CodeLen"] != null)
			{
				try
				{
					codeLen = Int32.Parse(settings["CodeLen"]);
				}
				catch (Exception except)
				{
					throw except;
				}

				// Checked only when the setting is present; the default of 8 already lies inside
				// the range.
				if (codeLen < 4 || codeLen > 16)
				{
					throw new Exception("验证码长度必须在4到16之间");
				}
			}
			
			if (settings["Fineness"] != null)
			{
				try
				{
					fineness = Int32.Parse(settings["Fineness"]);
				}
				catch (Exception except)
				{
					throw except;
				}
				
				if (fineness < 0 || fineness > 100 )
				{
					throw new Exception("图片清晰度必须在0到100之间");
				}
			}
				
			// Request[...] looks in the query string, form, cookies and server variables, so a
			// posted field of this name is also picked up.
			if (Request["ImgWidth"] != null)
			{
				try
				{
					imgWidth = Int32.Parse(Request["ImgWidth"]);
				}
				catch (Exception except)
				{
					throw except;
				}

				if (imgWidth < 16 || imgWidth > 480)
				{
					throw new Exception("图片宽度必须在16到480之间");
				}
			}
			
			if (Request["ImgHeight"] != null)
			{
				try
				{
					imgHeight = Int32.Parse(Request["ImgHeight"]);
				}
				catch (Exception except)
				{
					throw except;
				}

				if (imgHeight < 16 || imgHeight > 320)
				{
					throw new Exception("图片高度必须在16到320之间");
				}
			}

			if (settings["FontFamily"] != null)
			{
				fontFamily = settings["FontFamily"];
			}

			if	(settings["FontSize"] != null)
			{
				try
				{
					fontSize = Int32.Parse(settings["FontSize"]);
				}
				catch (Exception except)
				{
					throw except;
				}

				if (fontSize < 8 || fontSize > 72)
				{
					throw new Exception("字体大小必须在8到72之间");
				}
			}

			// No range check here: GetFontStyle maps unknown numbers to regular.
			if (settings["FontStyle"] != null)
			{
				try
				{
					fontStyle = Int32.Parse(settings["FontStyle"]);
				}
				catch (Exception except)
				{
					throw except;
				}
			}

			// Not bounded, so a position outside the image leaves part or all of the code off the
			// bitmap.
			if (settings["PosX"] != null)
			{
				try
				{
					posX = Int32.Parse(settings["PosX"]);
				}
				catch (Exception except)
				{
					throw except;
				}
			}

			if (settings["PosY"] != null)
			{
				try
				{
					posY = Int32.Parse(settings["PosY"]);
				}
				catch (Exception except)
				{
					throw except;
				}
			}

			string validateCode = CreateValidateCode();
			// Noise goes on before the text, so the black letters sit on top of the white dots.
			// The bitmap is disposed when the using block ends.
			using (Bitmap bitmap = new Bitmap(imgWidth, imgHeight))
			{
				// disturb
				DisturbBitmap(bitmap);
				DrawValidateCode(bitmap, validateCode);

				bitmap.Save(Response.OutputStream, ImageFormat.Gif);
			}
		}
		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region Private Method

		/// <summary>
		/// 生成一个验证码并保存在Session里
		/// </summary>
		/// <returns>生成的验证码</returns>
		private string CreateValidateCode()
		{
			string validateCode = "";
			// Four random bytes per letter. Each group of four is read as an unsigned 32-bit
			// integer and reduced modulo 26.
			byte[] bytes = new byte[codeLen * 4];
			using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
			{
				rng.GetBytes(bytes);
			}

			for (int i = 0; i < codeLen; i++)
			{
				// Example: a value of 30 gives 30 % 26 = 4, and 'A' + 4 is 'E'.
				int num = (int) (BitConverter.ToUInt32(bytes, i * 4) % 26); // 0-25
				validateCode += (char) ('A' + num);
			}

			// Each request replaces any earlier code stored in this session.
			Session["ValidateCode"] = validateCode;
			return validateCode;
		}

		/// <summary>
		/// 干扰点，使图片很难分割
		/// </summary>
		/// <param name="bitmap">验证码图片</param>
		private void DisturbBitmap(Bitmap bitmap)
		{
			Random rand = new Random();
			int x = bitmap.Width;
			int y = bitmap.Height;
			
			// One SetPixel call per pixel; at the largest allowed size, 480 by 320, that is
			// 153,600 calls.
			for (int i = 0; i < x; i++)
			{
				for (int j = 0; j < y; j++)
				{
					// Next(100) returns 0 to 99 and the test is <=, so each pixel is whitened with
					// a chance of (fineness + 1) in 100. A fineness of 80 gives 81 percent, and 99
					// or 100 whitens every pixel.
					if (rand.Next(100) <= fineness)
					{
						bitmap.SetPixel(i, j, Color.White);
					}
				}
			}
		}

		/// <summary>
		/// 在图片上画验证码
		/// </summary>
		/// <param name="bitmap">验证码图片对象</param>
		/// <param name="validateCode">要画出的验证码</param>		
		private void DrawValidateCode(Bitmap bitmap, string validateCode)
		{
			// Graphics and Font are both disposed after the single draw call.
			using (Graphics graph = Graphics.FromImage(bitmap))
			using (Font font = new Font(fontFamily, fontSize, GetFontStyle()))
				graph.DrawString(validateCode, font, Brushes.Black, posX, posY);
		}

		private FontStyle GetFontStyle()
		{
			if (fontStyle == 1)
			{
				return FontStyle.Bold;
			}
			else if (fontStyle == 2)
			{
				return FontStyle.Italic;
			}
			else if (fontStyle == 3)
			{
				return FontStyle.Bold | FontStyle.Italic;
			}
			else
			{
				return FontStyle.Regular;
			}
		}


		#endregion
	}
}
