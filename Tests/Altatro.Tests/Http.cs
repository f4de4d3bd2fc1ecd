using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;

namespace Altatro.Tests
{
	/// <summary>A browser of the started apps (start.sh, port ALTATRO_PORT): keeps cookies, fills forms.</summary>
	public class Http
	{
		public static readonly string Root = "http://127.0.0.1:" + (Environment.GetEnvironmentVariable("ALTATRO_PORT") ?? "8080");

		public readonly CookieContainer Cookies = new CookieContainer();
		private readonly HttpClient client;
		public string LastUrl;

		public Http()
		{
			client = new HttpClient(new HttpClientHandler { CookieContainer = Cookies, AllowAutoRedirect = true });
			client.Timeout = TimeSpan.FromSeconds(120);
		}

		public string Get(string path)
		{
			HttpResponseMessage response = client.GetAsync(Root + path).Result;
			LastUrl = response.RequestMessage.RequestUri.AbsolutePath;
			return response.Content.ReadAsStringAsync().Result;
		}
	}
}
