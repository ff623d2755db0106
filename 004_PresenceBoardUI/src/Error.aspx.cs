/*
 * Shows details of the last unhandled error that `Global.Application_Error` stored through
 * `ApplicationList`. `Page_Load` reads that exception, unwraps the page wrapper and HTML-encodes
 * the message. It then picks a Japanese error label by exact type name and adds rows to
 * `tblErrorInfo` through `AddErrorInfoRow`. The back button returns to Default.aspx on the client
 * without posting back.
 */
namespace PresenceBoard.UI
{
	using System;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;
	using PresenceBoard.Controller;

	public class Error : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Table tblErrorInfo;
		protected System.Web.UI.WebControls.Label lblErrorType;
		protected System.Web.UI.WebControls.Button btnBack;
		protected System.Web.UI.WebControls.Label lblMessage;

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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		
		#region Page_Load
		private void Page_Load(object sender, System.EventArgs e)
		{
			ApplicationList appList = new ApplicationList();
			Exception ex = appList.GetLastError();

			//エラーラインを取得する時にHttpUnhandledExceptionになるので内部エラーを取る。
			if (ex.GetType().FullName == "System.Web.HttpUnhandledException")
			{
				ex = ex.InnerException;
			}

			lblMessage.Text = HttpUtility.HtmlEncode(ex.Message);

			// Matching is by exact full type name, so a subclass of a listed exception falls to
			// `default`.
			switch(ex.GetType().FullName)
			{
				case "System.Data.SqlClient.SqlException":
					SqlException sqlEx = (SqlException)ex;
					lblErrorType.Text = "SQL Serverエラー";
					// SQL errors get server, procedure and line-number rows; every other case adds
					// one placeholder row.
					AddErrorInfoRow("サーバー名",sqlEx.Server);
					AddErrorInfoRow("プロシージャ名",sqlEx.Procedure);
					AddErrorInfoRow("ライン番号",sqlEx.LineNumber.ToString());
					break;

				case "System.ExecutionEngineException":
					lblErrorType.Text = "実行エンジン エラー";
					lblMessage.Text = HttpUtility.HtmlEncode(ex.Message);
					AddErrorInfoRow("","");
					break;

				case "System.IndexOutOfRangeException":
					lblErrorType.Text = "不正な配列インデックス";
					AddErrorInfoRow("","");
					break;

				case "System.InvalidCastException":
					lblErrorType.Text = "不正なキャスト";
					AddErrorInfoRow("","");
					break;

				case "System.NullReferenceException":
					lblErrorType.Text = "NULL参照";
					AddErrorInfoRow("","");
					break;

				case "System.OutOfMemoryException":
					lblErrorType.Text = "メモリ不足";
					AddErrorInfoRow("","");
					break;

				case "System.StackOverflowException":
					lblErrorType.Text = "スタックオーバーフロー";
					AddErrorInfoRow("","");
					break;

				default:
					lblErrorType.Text = "未定義（" + ex.GetType().ToString() + ")";
					AddErrorInfoRow("","");
					break;
			}
			// Runs last, after every field of `ex` has been read.
			appList.ListClear();
		}
		#endregion

		#region AddErrorInfoRow
		/// <summary>
		/// Builds a two-cell row with a fixed 100px title cell and a value cell filling the rest,
		/// then appends it to `tblErrorInfo`.
		/// </summary>
		protected TableRow AddErrorInfoRow(string title,string text)
		{
			TableCell c1 = new TableCell();
			c1.Text = title;
			c1.Wrap  = false;
			c1.Width = Unit.Pixel(100);

			// Null or empty values become a line break so the row keeps its height.
			if (text == null || text.Length <= 0) text = "<br>";
			TableCell c2 = new TableCell();
			c2.Text = text;
			c2.Wrap  = false;
			c2.Width = Unit.Percentage(100);

			TableRow newRow = new TableRow();
			newRow.Cells.Add(c1);
			newRow.Cells.Add(c2);
			tblErrorInfo.Rows.Add(newRow);
			return newRow;
		}
		#endregion
		private void btnBack_PreRender(object sender, System.EventArgs e)
		{
			// `location.replace` leaves the error page out of browser history, and `return false`
			// stops the postback.
			btnBack.Attributes.Add("onClick","javascript:location.replace('Default.aspx');return false;");	
		}
	}
}
