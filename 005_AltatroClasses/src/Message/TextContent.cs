using System;

namespace Altatro.Classes.Message
{
	/// <summary>
	/// Plain post text; ToString gives the raw text and ToXmlNText the escaped HTML.
	/// </summary>
	public class TextContent : IContent
	{
		private string content;
		public TextContent()
		{
			
		}
		public TextContent(string content)
		{
			this.content = content;
		}
		
		
		#region ToXmlNText()
		/// <summary>
		/// Convert the content to HTML-escaped text
		/// </summary>
		/// <returns></returns>
		public string ToXmlNText()
		{
			if (content == null || content.Length <= 0)
				return "";
			
			char ch;
			char prech = '\0';
			string res = "";

			for (int i=0; i<content.Length; i++)
			{
				
				ch = content[i];
				switch (ch)
				{
					case '&':
						res += "&amp;";
						break;
					case '<':
						res += "&lt;";
						break;
					case '>':
						res += "&gt;";
						break;
					// The first space stays plain so the browser can wrap there; each further
					// space in a run becomes &nbsp;.
					case ' ':
						if (prech==' ')
							res += "&nbsp;";
						else
							res += " ";
						break;
					case '\n':
						res += "<br>";
						break;
					// A tab always becomes a space plus three &nbsp;, whatever the previous
					// character was.
					case '\t': //' '*4
						res += " &nbsp;&nbsp;&nbsp;";
						break;
					default:
						res += ch;
						break;
				}
				// Tracks the raw character rather than its output, so "a  b" gives "a &nbsp;b".
				prech = ch;
				
			}

			return res;
		}
		#endregion
		
		public override string ToString()		// 直接返回原始的
		{
			return content;
		}
	}
}
