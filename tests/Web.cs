/*
 * Acts as a browser for site tests: each session keeps its own cookies and sends Basic credentials
 * with the user name as both name and password, and every request records the URL and HTML it
 * reached in Url and Html. Every post is built by Submit from the page in Html, so a page must be
 * loaded before any post or lookup.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;


namespace PresenceBoard.Tests
{
	/// <summary>
	/// テスト用: ブラウザと同じようにサイトを開き、フォームをポストバックする。
	/// </summary>
	internal class WebSession
	{
		private readonly CookieContainer cookies = new CookieContainer();
		private readonly string user;
		public string Url;
		public string Html;

		internal static string Site
		{
			get { return ConfigurationSettings.AppSettings["SiteUrl"]; }
		}

		public WebSession(string user)
		{
			this.user = user;
		}

		public string Get(string path)
		{
			return Send(new Uri(new Uri(Site), path).ToString(), null);
		}

		/// <summary>__doPostBack(target, argument) と同じ送信。</summary>
		public string PostBack(string target, string argument, params string[] fields)
		{
			// fields are name/value pairs, and an odd count makes Submit index past the end; they
			// come after the event pair, so a caller's value for the same name wins.
			List<string> all = new List<string>(fields);
			all.InsertRange(0, new string[] { "__EVENTTARGET", target, "__EVENTARGUMENT", argument });
			return Submit(all.ToArray());
		}

		/// <summary>ボタンを押した時の送信。</summary>
		public string Click(string button, params string[] fields)
		{
			List<string> all = new List<string>(fields);
			// The button's own name and value are added because Submit drops every submit input,
			// just as a browser sends only the clicked one.
			all.InsertRange(0, new string[] { button, Field(button) ?? "" });
			return Submit(all.ToArray());
		}

		/// <summary>表示中の表で text のセルを含む行。</summary>
		public string RowOf(string text)
		{
			// The tempered group cannot cross another <tr, so the match starts at the nearest row
			// opening before the cell; text must be the cell's whole content right after a '>'.
			// With no match the result is an empty string.
			return Regex.Match(Html, "<tr((?!<tr).)*?>" + Regex.Escape(text) + "</td>.*?</tr>", RegexOptions.Singleline).Value;
		}

		/// <summary>text のセルを含む行のクリック (行全体のポストバック)。</summary>
		public string ClickRow(string text)
		{
			// Apostrophes appear HTML-encoded in the markup, and only a postback whose argument is
			// all digits is taken.
			Match m = Regex.Match(RowOf(text), "__doPostBack\\(&#39;([^&]*)&#39;,&#39;(\\d+)&#39;\\)");
			return PostBack(m.Groups[1].Value, m.Groups[2].Value);
		}

		/// <summary>text のセルを含む行のリンクボタン (▲ ▼ 削除など)。</summary>
		public string ClickInRow(string text, string link)
		{
			Match m = Regex.Match(RowOf(text), "__doPostBack\\(&#39;([^&]*)&#39;,&#39;&#39;\\)\">" + Regex.Escape(link) + "</a>");
			return PostBack(m.Groups[1].Value, "");
		}

		/// <summary>表示中のフォームの値 (無ければ null)。</summary>
		public string Field(string name)
		{
			Match m = Regex.Match(Html, "<input[^>]*name=\"" + Regex.Escape(name) + "\"[^>]*value=\"([^\"]*)\"");
			return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
		}

		private string Submit(string[] fields)
		{
			Dictionary<string, string> form = new Dictionary<string, string>();
			foreach (Match m in Regex.Matches(Html, "<input([^>]*)>", RegexOptions.IgnoreCase))
			{
				string type = Attr(m.Groups[1].Value, "type") ?? "text";
				string name = Attr(m.Groups[1].Value, "name");
				// checked and disabled are matched anywhere in the tag text; as in a browser, only
				// checked boxes and radios are sent, and a checkbox without a value posts "on".
				bool on = m.Groups[1].Value.Contains("checked");
				if (name == null || m.Groups[1].Value.Contains("disabled") || type == "submit" || type == "button"
					|| ((type == "radio" || type == "checkbox") && !on))
				{
					continue;
				}
				form[name] = Attr(m.Groups[1].Value, "value") ?? (type == "checkbox" ? "on" : "");
			}
			foreach (Match m in Regex.Matches(Html, "<select([^>]*)>(.*?)</select>", RegexOptions.Singleline))
			{
				// An option counts as selected only if that word comes before its value; when none
				// does, the first option with a value is posted.
				Match option = Regex.Match(m.Groups[2].Value, "<option[^>]*selected[^>]*value=\"([^\"]*)\"");
				if (!option.Success)
				{
					option = Regex.Match(m.Groups[2].Value, "<option[^>]*value=\"([^\"]*)\"");
				}
				form[Attr(m.Groups[1].Value, "name")] = option.Success ? WebUtility.HtmlDecode(option.Groups[1].Value) : "";
			}
			for (int i = 0; i < fields.Length; i += 2)
			{
				form[fields[i]] = fields[i + 1];
			}
			StringBuilder body = new StringBuilder();
			foreach (KeyValuePair<string, string> f in form)
			{
				body.Append(WebUtility.UrlEncode(f.Key) + "=" + WebUtility.UrlEncode(f.Value) + "&");
			}
			// The action of the first form is resolved against Url, the page reached after any
			// redirects, not against SiteUrl.
			string action = WebUtility.HtmlDecode(Attr(Regex.Match(Html, "<form([^>]*)>").Groups[1].Value, "action"));
			return Send(new Uri(new Uri(Url), action).ToString(), body.ToString());
		}

		private static string Attr(string tag, string name)
		{
			Match m = Regex.Match(tag, "\\b" + name + "=\"([^\"]*)\"", RegexOptions.IgnoreCase);
			return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
		}

		private string Send(string url, string body)
		{
			// Redirects are followed by hand for at most five requests, so cookies and credentials
			// go with each hop; a redirect turns the request into a bodiless GET, e.g. a post
			// answered by 302 returns the page from a GET of Location on the second hop.
			for (int hop = 0; hop < 5; hop++)
			{
				HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
				req.CookieContainer = cookies;
				req.AllowAutoRedirect = false;
				req.UserAgent = "Mozilla/5.0 (X11; Linux x86_64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/156.0 Safari/537.36";
				req.Headers["Authorization"] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + user));
				if (body != null)
				{
					req.Method = "POST";
					req.ContentType = "application/x-www-form-urlencoded";
					byte[] data = Encoding.UTF8.GetBytes(body);
					using (Stream s = req.GetRequestStream())
					{
						s.Write(data, 0, data.Length);
					}
				}
				using (HttpWebResponse res = GetResponse(req))
				{
					Url = url;
					if ((int)res.StatusCode / 100 == 3)
					{
						url = new Uri(new Uri(url), res.Headers["Location"]).ToString();
						body = null;
						continue;
					}
					using (StreamReader r = new StreamReader(res.GetResponseStream(), Encoding.UTF8))
					{
						Html = r.ReadToEnd();
					}
					if (res.StatusCode != HttpStatusCode.OK)
					{
						throw new WebException((int)res.StatusCode + " " + url + "\n" + Html);
					}
					return Html;
				}
			}
			throw new WebException("too many redirects: " + url);
		}

		private static HttpWebResponse GetResponse(HttpWebRequest req)
		{
			try
			{
				// Error statuses come back as a WebException with Response attached; returning it
				// lets Send store the body in Html and put it in its own exception. Failures with
				// no response are rethrown.
				return (HttpWebResponse)req.GetResponse();
			}
			catch (WebException e)
			{
				if (e.Response == null)
				{
					throw;
				}
				return (HttpWebResponse)e.Response;
			}
		}
	}
}
