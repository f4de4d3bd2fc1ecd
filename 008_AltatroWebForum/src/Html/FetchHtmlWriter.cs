/*
 * An HtmlTextWriter whose output passes through TeeWriter. TeeWriter repeats each character,
 * string or buffer slice to two writers in order: first the one given as writer, then fetchWriter.
 * The page is thus sent and saved from one rendering.
 */
namespace Altatro.WebForum.Html
{
	using System;
	using System.IO;
	using System.Text;
	using System.Web.UI;

	/// <summary>
	///		FetchHtmlWriter：把页面输出同时写到响应和一个文件（静态的 Topic_N.html）。
	/// </summary>
	public class FetchHtmlWriter : HtmlTextWriter
	{
		public FetchHtmlWriter(TextWriter writer, TextWriter fetchWriter)
			: base(new TeeWriter(writer, fetchWriter))
		{
		}

		private class TeeWriter : TextWriter
		{
			private TextWriter first, second;

			public TeeWriter(TextWriter first, TextWriter second)
			{
				this.first = first;
				this.second = second;
			}

			public override Encoding Encoding
			{
				// Reports the first writer's encoding; the second writer encodes with whatever it
				// was created with.
				get { return first.Encoding; }
			}

			public override void Write(char value)
			{
				first.Write(value);
				second.Write(value);
			}

			public override void Write(string value)
			{
				first.Write(value);
				second.Write(value);
			}

			public override void Write(char[] buffer, int index, int count)
			{
				first.Write(buffer, index, count);
				second.Write(buffer, index, count);
			}

			public override void Flush()
			{
				// Flushes both writers, so buffered text reaches the file copy as well as the
				// response.
				first.Flush();
				second.Flush();
			}
		}
	}
}
