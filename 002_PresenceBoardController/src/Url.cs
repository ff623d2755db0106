/*
 * Pairs a page path with a Query and renders them as one URL, for a server-side transfer or a
 * browser redirect. Copy duplicates the query, so edits to the copy leave the original untouched.
 * The exception is UseEmpAName, which Query.Copy drops.
 */
using System.Web;

namespace PresenceBoard.Controller
{
	/// <summary>
	/// Url情報格納クラス
	/// </summary>
	public class Url
	{
		private string strPath = null;
		private Query query = null;
		
		public Url()
		{
			query = new Query();
		}
		public Url(HttpRequest req)
		{
			// Path stays null here, so GetUrlString yields just the query part, since null
			// concatenates as empty.
			this.query = new Query(req);
		}
		
		public Url(string path)
		{
			query = new Query();
			Path = path;
		}

		public string Path
		{
			get
			{
				return this.strPath;
			}
			set
			{
				this.strPath = value;
			}
		}

		public Query Query
		{
			get
			{
				return this.query;
			}
			set
			{
				this.query = value;
			}
		}

		public string GetUrlString()
		{
			return this.Path + this.Query.GetQueryString();
		}


		public Url Copy()
		{
			// The path constructor builds a fresh Query that the copied one then replaces.
			Url url = new Url(this.Path);
			url.Query = this.Query.Copy();
			return url;
		}
		/// <summary>
		/// Server.Transferによって新しいページを呼び出します
		/// </summary>
		public void TransferPage()
		{
			HttpContext.Current.Server.Transfer(this.GetUrlString());
		}
		/// <summary>
		/// Response.Redirectによって新しいページを呼び出します
		/// </summary>
		public void RedirectPage()
		{
			// Response.Redirect with no end flag ends the current response after sending the
			// redirect.
			HttpContext.Current.Response.Redirect(this.GetUrlString());
		}
	}
}
