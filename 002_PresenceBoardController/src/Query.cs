/*
 * Holds the query parameters passed between pages and rebuilds a query string from them. Values
 * are read raw from the request by fixed parameter names and kept as strings. The boolean
 * properties are true only when the stored text equals bool.TrueString exactly, so "true" or "1"
 * read as false. GetQueryString emits parameters in a fixed order. Copy duplicates all string
 * fields but not UseEmpAName.
 */
using System.Web;

namespace PresenceBoard.Controller
{
	/// <summary>
	/// Query情報格納クラス
	/// </summary>
	public class Query
	{
		public const string SELECTED_EMPLOYEE = "EmpID";
		public const string SELECTED_ORGANIZAION = "OrganizationID";
		public const string IS_RELOAD = "IsReload";
		public const string IS_MAINTENANCE = "IsMaintenance";
		public const string IS_NEW = "IsNew";
		public const string SEARCH_MODE = "SearchMode";
		public const string MAIN_FRAME_URL = "MainFrameUrl";

		private string strIsNew = null;

		private string strIsReload = null;
		private string strSearchMode = null;
		private string strEmployeeID = null;
		private string strOrganizationID = null;
		private string strMainPageUrl = null;
		/// <summary>
		/// Not filled from the request; only the setter changes it.
		/// </summary>
		private bool isUseAName = false;

		public Query()
		{
		}

		public Query(HttpRequest req)
		{
			// The request indexer looks in the query string, form, cookies and server variables in
			// turn, and yields null when the name is absent.
			this.strIsNew = req[IS_NEW];
			this.strIsReload = req[IS_RELOAD];
			this.strSearchMode = req[SEARCH_MODE];
			this.strEmployeeID = req[SELECTED_EMPLOYEE];
			this.strOrganizationID = req[SELECTED_ORGANIZAION];
			this.strMainPageUrl = req[MAIN_FRAME_URL];
		}

		public bool IsReload
		{
			get
			{ 
				return this.strIsReload == bool.TrueString;
			}
			set
			{
				// bool.ToString gives "True" or "False", which the getter reads back as true or
				// false.
				this.strIsReload = value.ToString();
			}
		}

		public bool IsNew
		{
			get
			{
				return this.strIsNew == bool.TrueString;
			}
			set
			{
				this.strIsNew = value.ToString();
			}
		}
		public bool UseEmpAName
		{
			get
			{
				return this.isUseAName;
			}
			set
			{
				this.isUseAName = value;
			}
		}

		public string EmployeeID
		{
			get
			{ 
				return this.strEmployeeID;
			}
			set
			{
				this.strEmployeeID = value;
			}
		}

		public string OrganizationID
		{
			get
			{ 
				return this.strOrganizationID; 
			}
			set
			{
				this.strOrganizationID = value;
			}
		}

		public string MainFrameUrl
		{
			get
			{
				return this.strMainPageUrl;
			}
			set
			{
				this.strMainPageUrl = value;
			}
		}

		public bool SearchMode
		{
			get
			{
				return this.strSearchMode == bool.TrueString;
			}
			set
			{
				this.strSearchMode = value.ToString();
			}
		}

		public string GetQueryString()
		{
			string str = "?";

			// IsReload and IsNew are written only when true, whereas SearchMode below is written
			// even as False.
			if(this.strIsReload != null && this.strIsReload == bool.TrueString)
			{
				str += IS_RELOAD + "=" + this.strIsReload + "&";
			}

			if(this.strIsNew != null && this.strIsNew == bool.TrueString)
			{
				str += IS_NEW + "=" + this.strIsNew + "&";
			}

			if(this.strOrganizationID != null)
			{
				// IDs are appended unencoded, so IDs containing & or # split the query; the main
				// frame URL below is encoded.
				str += SELECTED_ORGANIZAION + "=" + this.strOrganizationID + "&";
			}

			if(this.strEmployeeID != null)
			{
				str += SELECTED_EMPLOYEE + "=" + this.strEmployeeID + "&";
			}

			if(this.strSearchMode != null)
			{
				str += SEARCH_MODE + "=" + this.strSearchMode + "&";
			}

			if(this.strMainPageUrl != null)
			{
				str += MAIN_FRAME_URL + "=" + HttpUtility.UrlEncode(this.strMainPageUrl) + "&";
			}

			// Dropping the last character removes the trailing &. With no parameters it removes
			// the ? itself, giving an empty string. For example, IsReload true and OrganizationID
			// 12 give ?IsReload=True&OrganizationID=12.
			str = str.Substring(0, str.Length - 1);

			if(this.isUseAName)
			{
				// The fragment follows the query; a null EmployeeID adds a bare #.
				str += "#" + this.strEmployeeID;
			}
			return str;
		}

		public Query Copy()
		{
			// UseEmpAName is not copied, so the copy starts with it false.
			Query q = new Query();
			q.strIsNew = this.strIsNew;
			q.strIsReload = this.strIsReload;
			q.strSearchMode = this.strSearchMode;
			q.strEmployeeID = this.strEmployeeID;
			q.strOrganizationID = this.strOrganizationID;
			q.strMainPageUrl = this.strMainPageUrl;
			return q;
		}

	}
}
