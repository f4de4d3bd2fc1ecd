/*
 * Serves a captcha image. Page_Load reads length, clarity, font and position from appSettings and
 * the size from the query string, throwing when a value is not a number or out of range. It then
 * makes a random code of capital letters and saves it in session state. Next it whitens random
 * pixels of a fresh bitmap, draws the code on top and writes the bitmap to the response as a GIF.
 * Values not given keep the field defaults.
 */
namespace Altatro.WebForum.PageCtrl.Security
{
	using System;
	using System.Collections.Specialized;
	using System.Configuration;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.Drawing.Drawing2D;
	using System.IO;

	/// <summary>
	///		ValidateCode 的摘要说明。
	/// </summary>
	public class ValidateCode : System.Web.UI.Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(settings["CodeLen"]!=null)
			{
				try
				{
					codeLen = int.Parse(settings["CodeLen"]);
					// Length must be 4 to 16 inclusive; for example, CodeLen 20 throws and no
					// image is produced.
					if(codeLen<4 || codeLen>16)
						throw new Exception("验证码长度必须在4到16之间");
				}
				catch(Exception ex)
				{
					throw ex;
				}
			}
			if(settings["Fineness"]!=null)
			{
				try
				{
					fineness = int.Parse(settings["Fineness"]);
					if(fineness<0 || fineness>100)
						throw new Exception("图片清晰度必须在0到100之间");
				}
				catch(Exception ex)
				{
					throw ex;
				}
			}
			if(Request["ImgWidth"]!=null)
			{
				try
				{
					imgWidth = int.Parse(Request["ImgWidth"]);
					// Query values are bounded, width 16 to 480 and height 16 to 320 pixels, so a
					// request cannot ask for an arbitrarily large bitmap.
					if(imgWidth<16 || imgWidth>480)
						throw new Exception("图片宽度必须在16到480之间");
				}
				catch(Exception ex)
				{
					throw ex;
				}
			}
			if(Request["ImgHeight"]!=null)
			{
				try
				{
					imgHeight = int.Parse(Request["ImgHeight"]);
					if(imgHeight<16 || imgHeight>320)
						throw new Exception("图片高度必须在16到320之间");
				}
				catch(Exception ex)
				{
					throw ex;
				}
			}
			if(settings["FontFamily"]!=null)
				fontFamily = settings["FontFamily"];
			if(settings["FontSize"]!=null)
			{
				try
				{
					fontSize = int.Parse(settings["FontSize"]);
					if(fontSize<8 || fontSize>72)
						throw new Exception("字体大小必须在8到72之间");
				}
				catch(Exception ex)
				{
					throw ex;
				}
			}
			if(settings["FontStyle"]!=null)
			{
				try
				{
					// Any integer is accepted here; GetFontStyle maps unknown values to regular.
					fontStyle = int.Parse(settings["FontStyle"]);
				}
				catch(Exception ex)
				{
					throw ex;
				}
			}
			if(settings["PosX"]!=null)
			{
				try
				{
					posX = int.Parse(settings["PosX"]);
				}
				catch(Exception ex)
				{
					throw ex;
				}
			}
			if(settings["PosY"]!=null)
			{
				try
				{
					posY = int.Parse(settings["PosY"]);
				}
				catch(Exception ex)
				{
					throw ex;
				}
			}

			string vCode = this.CreateValidateCode();
			// The bitmap is disposed after saving, whether or not drawing throws.
			using(System.Drawing.Bitmap bitmap = new Bitmap(imgWidth, imgHeight))
			{
				this.DisturbBitmap(bitmap);
				this.DrawValidateCode(bitmap, vCode);

				bitmap.Save(Response.OutputStream, ImageFormat.Gif);
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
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

		#region 私有方法

		private string CreateValidateCode()
		{
			string vCode = "";
			System.Security.Cryptography.RandomNumberGenerator r = System.Security.Cryptography.RandomNumberGenerator.Create();
			byte[] buffer = new byte[1];
			for(int i=0; i<codeLen; i++)
			{
				do
				{
					r.GetBytes(buffer);
				}
				while(buffer[0] >= 234);
				int value = buffer[0] % 26;
				// 65 is 'A', so values 0 to 25 give A to Z; for example, byte 30 gives 30 % 26 =
				// 4, which is 'E'.
				vCode = vCode + (char)(value + 65);
			}
			// The code is stored under "ValidateCode" before the image is drawn.
			Session["ValidateCode"] = vCode;
			return vCode;
		}
		
		private void DisturbBitmap(Bitmap bitmap)
		{
			System.Random r = new Random();
			for(int i=0; i<bitmap.Width; i++)
			{
				for(int j=0; j<bitmap.Height; j++)
				{
					// Next(100) yields 0 to 99, so each pixel turns white with chance
					// (fineness+1)/100: 81% at the default 80, and every pixel at 100.
					if(r.Next(100) <= this.fineness)
						bitmap.SetPixel(i,j,System.Drawing.Color.White);
				}
			}
		}

		private void DrawValidateCode(Bitmap bitmap, string validateCode)
		{
			using(Graphics g = Graphics.FromImage(bitmap))
			using(Font drawFont = new Font(this.fontFamily, this.fontSize, this.GetFontStyle()))
				g.DrawString(validateCode, drawFont, Brushes.Black, this.posX, this.posY);
		}

		private FontStyle GetFontStyle()
		{
			// 1 means bold, 2 italic and 3 both; 0 and any other value give regular.
			if(this.fontStyle == 1)
				return FontStyle.Bold;
			else if(this.fontStyle == 2)
				return FontStyle.Italic;
			else if(this.fontStyle == 3)
				return FontStyle.Bold | FontStyle.Italic;
			else
				return FontStyle.Regular;
		}


		#endregion 私有方法结束


		#region 变量及常量
		// 验证码的难易由站点决定：长度、清晰度、字体和位置取自 appSettings，图片大小取自查询字符串
		private NameValueCollection settings = ConfigurationManager.AppSettings;
		private int codeLen = 8;					//验证码长度
		private int fineness = 80;					//图像清晰度(0-100% 越高越清晰)
		private int imgWidth = 128;					//图片宽度
		private int imgHeight = 24;					//图片高度
		private string fontFamily = "Times New Roman";	//字体
		private int fontSize = 14;					//字体大小
		private int fontStyle = 0;					//字体样式
		private int posX = 0, posY = 0;				//绘制起始点
		#endregion
	}
}
