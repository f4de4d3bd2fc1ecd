/*
 * A small cookie-keeping browser for the running apps. Every Get and Post goes through Send, which
 * stores the final URL after redirects in Url and the body in Html. Post, Click and NameAfter all
 * work on that stored Html, and relative paths resolve against Url. A page must therefore be
 * fetched before its form is posted.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Web;
using Altatro.InterService;

namespace Altatro.Tests
{
	/// <summary>A browser of the started apps (start.sh, port ALTATRO_PORT): keeps cookies, fills forms.</summary>
	public class Http
	{
		/// <summary>
		/// Also used directly by tests that download without cookies; the port is 8080 when
		/// ALTATRO_PORT is unset.
		/// </summary>
		public static readonly string Root = "http://127.0.0.1:" + (Environment.GetEnvironmentVariable("ALTATRO_PORT") ?? "8080");

		public readonly CookieContainer Cookies = new CookieContainer();
		private readonly HttpClient client;
		/// <summary>
		/// Starts at the site root, so the first Get can take an absolute path such as
		/// /WebForum/ListBoard.aspx.
		/// </summary>
		public Uri Url = new Uri(Root + "/");
		public string Html = "";

		public Http()
		{
			client = new HttpClient(new HttpClientHandler { CookieContainer = Cookies });
			client.Timeout = TimeSpan.FromSeconds(120);
		}

		/// <summary>A new visitor carrying the remember-me cookie of a user (what Login writes).</summary>
		public static Http RememberedAs(string userName, string password)
		{
			Http http = new Http();
			http.Cookies.Add(new Cookie(RegUserService.CK_UserCookie, RegUserService.CK_UserName + "=" + userName + "&"
				+ RegUserService.CK_UserPassword + "=" + new RegUserService().GetMd5Password(password), "/", "127.0.0.1"));
			return http;
		}

		public string Path { get { return Url.AbsolutePath; } }

		public string Get(string path)
		{
			return Send(new HttpRequestMessage(HttpMethod.Get, new Uri(Url, path)));
		}

		/// <summary>Posts the page's form back with its hidden fields, the given fields, and a click on an
		/// image button (name) or a link button (__EVENTTARGET).</summary>
		public string Post(IDictionary<string, string> fields, string image = null, string file = null, byte[] content = null, string contentType = null)
		{
			Dictionary<string, string> form = new Dictionary<string, string>();
			// Copies every hidden input so the postback carries the page's own state fields;
			// values are HTML-decoded because they sat in attribute text. Only inputs written in
			// the order type, name, id, value match.
			foreach (Match m in Regex.Matches(Html, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
				form[m.Groups[1].Value] = HttpUtility.HtmlDecode(m.Groups[2].Value);
			// Given fields are applied after the hidden ones, so they replace any hidden field of
			// the same name.
			foreach (KeyValuePair<string, string> f in fields)
				form[f.Key] = f.Value;
			// An image button reports its click as name.x and name.y coordinates; any point works,
			// and 3,3 is used here.
			if (image != null) { form[image + ".x"] = "3"; form[image + ".y"] = "3"; }
			// Takes the first form's action, HTML-decoded. With no form, the match is empty and
			// the Uri below resolves to the current page.
			string action = HttpUtility.HtmlDecode(Regex.Match(Html, "<form[^>]*action=\"([^\"]*)\"").Groups[1].Value);
			HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, new Uri(Url, action));
			// With a file, every field becomes a multipart part and the bytes go as the part named
			// upload, with the given file name and content type.
			if (file == null)
				request.Content = new FormUrlEncodedContent(form);
			else {
				MultipartFormDataContent multipart = new MultipartFormDataContent();
				foreach (KeyValuePair<string, string> f in form)
					multipart.Add(new StringContent(f.Value), f.Key);
				ByteArrayContent bytes = new ByteArrayContent(content);
				bytes.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(contentType);
				multipart.Add(bytes, "upload", file);
				request.Content = multipart;
			}
			return Send(request);
		}

		public string Click(string eventTarget, IDictionary<string, string> fields = null)
		{
			Dictionary<string, string> form = new Dictionary<string, string>(fields ?? new Dictionary<string, string>());
			// A link button posts back with its control name in __EVENTTARGET; Post lets fields
			// override hidden inputs, so this replaces the page's own __EVENTTARGET field.
			form["__EVENTTARGET"] = eventTarget;
			return Post(form);
		}

		/// <summary>The name of the first control whose id ends with the given id after the row's text.</summary>
		public string NameAfter(string text, string id)
		{
			int at = Html.IndexOf(text, StringComparison.Ordinal);
			Assert(at >= 0, "no '" + text + "' in " + Path);
			// Looks from the first occurrence of text for a form field name or a __doPostBack
			// target ending in $id. For example, id title matches list$ctl03$title. Whichever kind
			// comes first wins, and with no match the result is "".
			Match m = Regex.Match(Html.Substring(at), "name=\"([^\"]*\\$" + id + ")\"|__doPostBack\\(&#39;([^&]*\\$" + id + ")&#39;");
			return m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value;
		}

		public static Dictionary<string, string> Fields(params string[] nameValues)
		{
			Dictionary<string, string> fields = new Dictionary<string, string>();
			// Pairs arguments as name, value, name, value; a repeated name keeps the later value,
			// and an odd count throws on the missing last value.
			for (int i = 0; i < nameValues.Length; i += 2)
				fields[nameValues[i]] = nameValues[i + 1];
			return fields;
		}

		private static void Assert(bool ok, string message) { if (!ok) throw new Exception(message); }

		private string Send(HttpRequestMessage request)
		{
			// .Result blocks until the response arrives; the 120 second client timeout bounds each
			// call.
			HttpResponseMessage response = client.SendAsync(request).Result;
			// After redirects, RequestMessage holds the last request, so Path shows where the
			// server ended up.
			Url = response.RequestMessage.RequestUri;
			Html = response.Content.ReadAsStringAsync().Result;
			return Html;
		}
	}
}
