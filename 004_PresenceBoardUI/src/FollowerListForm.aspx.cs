/*
 * Lists the followers of the employee named by the `EmployeeID` query parameter. On the first
 * request only, `FollowerList` loads the "Employees" table into `dvFollower`, which is sorted by
 * the controller's key and bound to `dgFollower`. The title shows the owner's name from
 * `EmployeeInfo`. `PreRender` handlers attach client-side calls to rows and to the back button.
 * `JsStringEncode` escapes values placed inside those script strings.
 */
namespace PresenceBoard.UI
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using PresenceBoard.Controller;
	using PresenceBoard.UI.ClientScript;

	public class FollowerListForm : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgFollower;
		protected System.Web.UI.WebControls.Button btnBack;

		protected System.Data.DataView dvFollower;
		protected FollowerList cont;
		protected System.Web.UI.WebControls.Label lblTitle;
		protected Url url;

		private void Page_Load(object sender, System.EventArgs e)
		{
			cont   = new FollowerList();
			dvFollower = new DataView();
			url = new Url(Request);

			// Data is loaded and bound only on the first request; postbacks rely on the grid's
			// view state.
			if (!this.IsPostBack)
			{
				cont.EmployeeID = url.Query.EmployeeID;
				dvFollower.Table = cont.GetNewTable("Employees");
				this.GridBind();
				this.TitleBind();
			}
		}

		#region GridBind
		private void GridBind()
		{
			// The view's sort must stay the one used for binding, because `dgFollower_PreRender`
			// maps grid items back to view rows by `DataSetIndex`.
			dvFollower.Sort = cont.SortKey;
			dgFollower.DataSource = dvFollower;
			dgFollower.DataBind();
		}
		#endregion
		
		#region TitleBind
		private void TitleBind()
		{
			EmployeeInfo ei = new EmployeeInfo(url.Query.EmployeeID);
			DataRow drwOwner = ei.GetEmployeeInfo();

			// A null row means the ID has no employee record, so the title explains that the
			// listed followers belong to an unregistered employee.
			if (drwOwner != null)
			{
				lblTitle.Text = HttpUtility.HtmlEncode(drwOwner["FamilyNameKNJ"].ToString() + " " + drwOwner["GivenNameKNJ"].ToString());
			}
			else
			{
				lblTitle.Text = "以下の社員は、未登録の社員(" + HttpUtility.HtmlEncode(url.Query.EmployeeID) + ")の部下として登録されています。";
			}
		}
		#endregion

		#region Web フォーム デザイナで生成されたコード 
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN : この呼び出しは、ASP.NET Web フォーム デザイナで必要です。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。 
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnBack.PreRender += new System.EventHandler(this.btnBack_PreRender);
			this.dgFollower.PreRender += new System.EventHandler(this.dgFollower_PreRender);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region onmouseover onmouseout　onclick のクライアントスクリプト
		//Table
		private void dgFollower_PreRender(object sender, System.EventArgs e)
		{
			dgFollower.Attributes.Add("style","TABLE-LAYOUT:fixed");
			dgFollower.Attributes.Add("borderColorDark","#999999");
			dgFollower.Attributes.Add("borderColorLight","#FFFFFF");
			dgFollower.Attributes.Add("frame","below");
			dgFollower.Attributes.Add("border","1");

			//Row
			foreach (DataGridItem dgi in dgFollower.Items)
			{
				// The `string` cast requires `EmployeeID` to hold a string; `DBNull` would throw.
				string empID = (string)dvFollower[dgi.DataSetIndex]["EmployeeID"];//行キー
				FunctionCall fc = new FunctionCall("FollowerListOnClick");
				fc.AddParam("this");
				// A single click passes only the row element; a double click also passes the row's
				// employee ID as a quoted string argument.
				dgi.Attributes.Add("onmouseup",fc.GetFunctionCallString());
				FunctionCall fc2 = new FunctionCall("FollowerListOnDblClick");
				fc2.AddParam("this");
				fc2.AddParamAsString(empID);
				dgi.Attributes.Add("onDblClick", fc2.GetFunctionCallString());
				dgi.Attributes.Add("style","cursor:hand;overflow:hidden;");
			}
		}
	
		private void btnBack_PreRender(object sender, System.EventArgs e)
		{
			Url href = new Url(this.Request);

			string strPageName   = "EmployeeInfoForm.aspx";
			string strEmployeeID = href.Query.EmployeeID;
			// Passes the target page, the current employee ID, an empty third argument and the
			// main frame URL to `PageShow`. `return false` keeps the button from posting back.
			this.btnBack.Attributes.Add("onClick","javascript: PageShow(\"" + strPageName + "\", \"" + JsStringEncode(strEmployeeID) + "\", \"\", \"" + JsStringEncode(href.Query.MainFrameUrl) + "\");return false");
		}

		private static string JsStringEncode(string s)
		{
			if (s == null) return "";
			System.Text.StringBuilder sb = new System.Text.StringBuilder(s.Length);
			foreach (char c in s)
			{
				if (c < 0x20 || c == '"' || c == '\'' || c == '\\' || c == '<' || c == '>' || c == '&')
				{
					sb.AppendFormat("\\u{0:x4}", (int)c);
				}
				else
				{
					sb.Append(c);
				}
			}
			return sb.ToString();
		}
		#endregion
	}
}
