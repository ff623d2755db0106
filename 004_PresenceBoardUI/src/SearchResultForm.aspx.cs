/*
 * Lists employee search results in a sortable grid and attaches client-side click handlers to each
 * row. Page_Load restores the sort key from ViewState, binds the grid from a table held by the
 * controller, and subscribes to the search control's Search event; that event's handler clears the
 * highlighted employee and rebinds. The grid's PreRender handler reads each row back out of the
 * same DataView by DataSetIndex, so the view must keep the order it was bound with until
 * rendering. Column sorting switches between ascending and descending and stores the resulting key
 * in ViewState for the next request.
 */
namespace PresenceBoard.UI
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Text.RegularExpressions;
	using PresenceBoard.Controller;
	using PresenceBoard.UI.UserCtrl;
	using PresenceBoard.UI.ClientScript;

	/// <summary>
	/// SearchResultForm の概要の説明です。
	/// </summary>
	public class SearchResultForm : System.Web.UI.Page
	{
		#region フィールド定義
		protected System.Data.DataView dvSearchResult;
		protected System.Web.UI.WebControls.DataGrid dgSearchResult;
		protected PresenceBoard.UI.UserCtrl.CtrlEmployeeSearch ctrlEmployeeSearch;
		protected PresenceBoard.Controller.EmployeeList cont = null;
		protected string strEmpID = "";
		/// <summary>
		/// Default ordering, used until a header click stores another key in ViewState.
		/// </summary>
		private string strSortKey = "EmployeeOrder,EmployeeNameKANA";
		#endregion

		#region コンストラクタ
		public SearchResultForm()
		{
			cont = new PresenceBoard.Controller.EmployeeList(); 
			dvSearchResult = new DataView();			
		}
		#endregion

		#region オーバーライド:OnInitメソッド
		/// <summary>
		///		デザイナ サポートに必要なメソッドです。
		///		このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN : この呼び出しは、ASP.NET Web フォーム デザイナで必要です。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		#endregion

		#region Webフォームデザイナ生成コード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.dgSearchResult.PreRender += new System.EventHandler(this.dgSearchResult_PreRender);
			this.dgSearchResult.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgSearchResult_SortCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region ページロードイベントハンドラ
		/// <summary>
		/// ページロードイベントハンドラ
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Employee ID to highlight. It is null when the request has no selEmpID value, and the
			// row highlight check allows for that.
			strEmpID = Request["selEmpID"];

			if (!IsPostBack)
			{
				ctrlEmployeeSearch.Expaned = false;
				ctrlEmployeeSearch.ExpanedButtonVisible = true;
			}
			
			// Viewstateからソートキーを取り出す
			if( ViewState["SortKey"] != null)
			{
				strSortKey = ViewState["SortKey"].ToString();
			}
			
			BindGrid();   

			// Subscribed on every request, after the first bind, because the search control raises
			// its event later in the page cycle than Load.
			ctrlEmployeeSearch.Search += new CtrlEmployeeSearch.EventHandler(this.EmployeeSearch_Search);
		}
		#endregion
	
		#region 社員検索コントロールサーチイベントハンドラ
		/// <summary>
		/// 社員検索コントロールサーチイベントハンドラ
		/// </summary>
		private void EmployeeSearch_Search(object sender, EventArgsSearchEmployee e )
		{ 
			// 新しい検索が行われたらフォーカスは初期化
			strEmpID = ""; 

			 PresenceBoard.Controller.EmployeeList cont = new PresenceBoard.Controller.EmployeeList();
			
			// 社員検索コントロールから選択された条件を保持する
			cont.EmployeeCondition = e.SearchKey;
			// グリッドにバインド
			BindGrid();
		}
		#endregion
		
		#region BindGridメソッド
		/// <summary>
		/// BindGridメソッド
		/// </summary>
		public void BindGrid()
		{
			DataTable retTable = null;
			
			// ポストバック時、またはSearchMode時は検索値検索
			if(IsPostBack || cont.RequestParams.SearchMode)
			{
				// SeachResutlxsをキャッシュより取り出し
				retTable = cont.GetTable("SearchResultss");
			}
			// With no table the view stays empty and the grid renders with no rows, for example on
			// a first request that is not in search mode.
			if(retTable != null)
			{
				dvSearchResult.Table = retTable;
				dvSearchResult.Sort = strSortKey;				
			}
			//DataGridに検索結果をバインドする
			dgSearchResult.DataSource = dvSearchResult;
			dgSearchResult.DataBind();
		}
		#endregion

	
		#region グリッドPreRenderイベントハンドラ
		/// <summary>
		/// グリッドPreRenderイベントハンドラ
		/// </summary>
		private void dgSearchResult_PreRender(object sender, System.EventArgs e)
		{
			
			dgSearchResult.Attributes.Add("style" , "TABLE-LAYOUT:fixed");
			dgSearchResult.Attributes.Add("borderColorDark" , "#999999");
			dgSearchResult.Attributes.Add("borderColorLight" , "#FFFFFF");
			dgSearchResult.Attributes.Add("frame" , "below");
			dgSearchResult.Attributes.Add("border" , "1");
			
			foreach(DataGridItem dgi in dgSearchResult.Items)
			{
				// DataSetIndex maps the grid item back to its row in dvSearchResult. This holds
				// only while the grid is bound to that same view in the same sort order.
				string orgID = dvSearchResult[dgi.DataSetIndex]["OrgID"].ToString();
				string empID = dvSearchResult[dgi.DataSetIndex]["EmployeeID"].ToString();
				bool mainWindow = (cont.RequestParams.MainFrameUrl == null)
									? false 
									: true;
												
				FunctionCall call = new FunctionCall("SerachListOnClick");
				call.AddParam("this");
				call.AddParamAsString(empID);		
				dgi.Attributes.Add("onmouseup" , call.GetFunctionCallString());
							
				
				call = new FunctionCall("SerachListOnDblClick");
				call.AddParam("this");
				call.AddParamAsString(orgID);		
				call.AddParamAsString(empID);
				// Passed as the bare JavaScript literal true or false, lowercased from .NET's
				// "True" or "False".
				call.AddParam(mainWindow.ToString().ToLower());
				dgi.Attributes.Add("onDblClick" , call.GetFunctionCallString());		
			
				dgi.Attributes.Add("style" , "cursor: hand;overflow:hidden;");
				
				//グリッドの行の背景色の設定
				if (strEmpID != null && strEmpID !="" && strEmpID ==empID)
				{
					// Replaces the style set just above and adds the highlight colour, for the row
					// whose EmployeeID equals selEmpID.
					dgi.Attributes.Add("style" , "cursor: hand;overflow:hidden;background-color:#CCDDFF;");
				}
				
				//行のCell分繰り返し、ポップアップツールチップにする
				foreach(TableCell tc in dgi.Cells)
				{
					// Empty cells render as "&nbsp;" or "<BR>", and these get no tooltip.
					if (tc.Text == "&nbsp;" || tc.Text == "<BR>")
					{
						tc.ToolTip = "";
					}
					else
					{   
						tc.ToolTip = tc.Text;	
					}
					// セルを折り返さない
					tc.Wrap = false;
				}
			}             
		}
		#endregion

		#region クライアントIDを返すメソッド定義
		public string WriteClientEmpID()
		{
			// Escaped so the ID can be written into client script; a null ID passes through as
			// null.
			return EscapeClientString(strEmpID);
		}

		private static string EscapeClientString(string value)
		{
			if (value == null)
			{
				return null;
			}
			System.Text.StringBuilder sb = new System.Text.StringBuilder(value.Length);
			foreach (char c in value)
			{
				if (char.IsLetterOrDigit(c) || c == '-' || c == '_' || c == '.')
				{
					sb.Append(c);
				}
				else
				{
					sb.AppendFormat("\\u{0:X4}", (int)c);
				}
			}
			return sb.ToString();
		}
		#endregion
		
		#region ソートイベントハンドラ
		private void dgSearchResult_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			string key = strSortKey;
			string strImage = null;
			string strSortAsk = "<IMG src=\"images/s_down.gif\" border=\"0\" align=\"top\">";
			string strSortDesc = "<IMG src=\"images/s_up.gif\" border=\"0\" align=\"top\">";
			
			//ソート
			if(key == e.SortExpression)
			{
				// Clicking the column that is already sorted ascending switches it to descending.
				// Example: with key "EmployeeNameKANA", a click on that column gives
				// "EmployeeNameKANA DESC". A third click no longer matches, so the order returns
				// to ascending.
				key = e.SortExpression + " DESC";
				strImage = strSortDesc;
			}
			else
			{
				key = e.SortExpression ;
				strImage = strSortAsk;
			}
			
			foreach( DataGridColumn dgc in dgSearchResult.Columns )
			{
				// Only columns whose footer text is a single △ or ▽ have earlier arrow images
				// stripped from their header.
				Match match  = Regex.Match(dgc.FooterText , "^[△▽]$");
				if(match.Success)
				{
					dgc.HeaderText = dgc.HeaderText.Replace(strSortDesc , ""); 
					dgc.HeaderText = dgc.HeaderText.Replace( strSortAsk , ""); 
				}
				if(dgc.SortExpression == e.SortExpression)
				{
					dgc.HeaderText += strImage;
				}
			}
			
			// 記憶しておく
			ViewState["SortKey"]= key;

			// The view has a table only when BindGrid found one, so the sort is applied only when
			// rows were bound.
			if(dgSearchResult.Items.Count > 0)
			{
				dvSearchResult.Sort = key;
			}
			
			dgSearchResult.DataBind();
		}
		#endregion
		
	}
}
