/*
 * Shows one employee's record as a detail page. On first load Page_Load fetches the row through
 * the EmployeeInfo controller and gets the viewer's AuthorityLevel for the requested ID. It then
 * either builds the table through CreateTable or shows a placeholder for an unknown ID.
 * CreateTable asks TableRowFactory for one row per field in a fixed order, retitles the
 * organisation and manager rows, then drops the second cell of every row. The Back button fills
 * strClientScript, which WriteClientScript returns to the page, while the Edit and Follower
 * buttons get client-side onClick handlers during PreRender.
 */
#region using

using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using PresenceBoard.UI.Deginer;
using PresenceBoard.Controller;

#endregion

namespace PresenceBoard.UI
{
	/// <summary>
	/// EmployeeInfoForm の概要の説明です。
	/// </summary>
	public class EmployeeInfoForm : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Table tblMain;
		protected System.Web.UI.WebControls.Button btnEdit;
		protected System.Web.UI.WebControls.Button btnBack;

		protected EmployeeInfo cont;
		protected System.Web.UI.WebControls.Button btnFollower;
		protected System.Web.UI.WebControls.Image imgPict;

		#region PageEvent


		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: この呼び出しは、ASP.NET Web フォーム デザイナで必ず必要とされます。
			//
			InitializeComponent();
			base.OnInit(e);
		}
        
		/// <summary>
		///		デザイナ サポートに必要なメソッドです。このメソッドの内容を、
		///		コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnEdit.PreRender += new System.EventHandler(this.btnEdit_PreRender);
			this.btnFollower.PreRender += new System.EventHandler(this.btnFollower_PreRender);
			this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
			this.tblMain.PreRender += new System.EventHandler(this.tblMain_PreRender);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region Page_Load
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Created on every request, postbacks included, because btnBack_Click reads
			// cont.RequestParams and the Load event runs before click events.
			cont = new EmployeeInfo();

			if (!(IsPostBack) )
			{
				//処理コントローラからデータ取得
				DataRow dr = cont.GetEmployeeInfo();
				Authority ath = new Authority(this.User.Identity.Name);
				// The level is passed on to TableRowFactory through CreateTable; the level Other
				// also hides the Edit button.
				AuthorityLevel alvl = ath.GetAuthorityLevel(cont.RequestParams.EmployeeID);

				if (dr != null)
				{
					//権限がない場合は編集ボタンは表示しない
					if (alvl == AuthorityLevel.Other)
					{
						btnEdit.Visible = false;
					}

					//タイトルバーに氏名を表示
					lblTitle.Text = dr["FamilyNameKNJ"].ToString() +" "+ dr["GivenNameKNJ"].ToString();

					//テーブルの作成
					CreateTable(dr, alvl);
				}
				else
				{
					// When there is no record for the ID, the page shows the placeholder image and
					// the HTML-encoded ID in the title, and hides Edit.
					this.imgPict.ImageUrl = "images/sorry.jpg";
					lblTitle.Text = "未登録の社員(" + HttpUtility.HtmlEncode(cont.RequestParams.EmployeeID) +")";

					btnEdit.Visible = false;
				}
			}
		}//End Page_Load
		#endregion

		#region テーブル生成
		/// <summary>
		///テーブルの作成＆表示
		/// </summary>
		/// <param name="dr"></param>
		/// <param name="type"></param>
		private void CreateTable(DataRow dr, AuthorityLevel type)
		{
			// Every null or empty value becomes "&nbsp;" in the fetched row itself, so later reads
			// such as PictURL or ManagerEmployeeName see that text instead of an empty string.
			foreach(DataColumn dc in dr.Table.Columns)
			{
				if(dr[dc.ColumnName]== null || dr[dc.ColumnName].ToString().Length < 1)
				dr[dc.ColumnName] = "&nbsp;";
			}
			//写真表動処理
			if(dr["AllowPict"].ToString()=="1")
				imgPict.ImageUrl =  dr["PictURL"].ToString();
			else
				imgPict.ImageUrl ="images/sorry.jpg";
			
			//全部だすので現状は表示権限のチェックだけ

			TableRow tr = null;
			TableRowFactory trf = new TableRowFactory();
			// A null result means the field gets no row; the order of these calls is the order in
			// which rows appear.
			tr = trf.GetTableRow(type, dr, "EmployeeID");
			if(tr != null) tblMain.Rows.Add(tr);	//社員ID

			tr = trf.GetTableRow(type, dr, "Alias");
			if(tr != null) tblMain.Rows.Add(tr);	//エイリアス

			tr = trf.GetTableRow(type, dr, "PersonNbr");
			if(tr != null) tblMain.Rows.Add(tr);	//従業員番号

			tr = trf.GetTableRow(type, dr, "OrgID"); 
			if(tr != null)
			{
				//タイトルを「所属」に変更
				Table tbl = (Table)tr.Cells[0].Controls[0];	
				// The factory row's first cell holds a nested Table, and the second cell of that
				// table's first row is the label, which is replaced here.
				tbl.Rows[0].Cells[1].Text = "所属";
				tblMain.Rows.Add(tr);//所属ＩＤ
			}

			tr = trf.GetTableRow(type, dr, "EmployeeName");
			if(tr != null) tblMain.Rows.Add(tr);	//氏名

			tr = trf.GetTableRow(type, dr, "EmployeeNameKANA");
			if(tr != null) tblMain.Rows.Add(tr);	//氏名（カナ）

			tr = trf.GetTableRow(type, dr, "EmployeeNameE");
			if(tr != null) tblMain.Rows.Add(tr);	//氏名（英語）

			tr = trf.GetTableRow(type, dr, "ManagerID");
			//上長リンクを作成
			if(tr != null)
			{
				//タイトルを「上長」に変更
				Table tbl = (Table)tr.Cells[0].Controls[0];	
				tbl.Rows[0].Cells[1].Text = "上長";
			
				// When the row holds the literal "Not Manager", the manager name falls back to an
				// unregistered-employee label with the manager ID.
				string val = dr["ManagerEmployeeName"].ToString();
				string managerId = dr["ManagerID"].ToString();
				//上長が「未定義」だった場合
				if (val == "Not Manager")
				{
					val = "未登録の社員(" + managerId + ")";
				}

				// The link reopens this same page for the manager's ID.
				Url url = new Url("EmployeeInfoForm.aspx");
				url.Query.EmployeeID  = dr["ManagerID"].ToString();
				string link = "<a href=\"" + url.GetUrlString() + "\">" 
							+ val + "</a>";
			
				// Cell 2 holds the value, and the link replaces it only when it is non-empty;
				// after the cell removal at the end this cell becomes cell 1.
				tr.Cells[2].Text = (tr.Cells[2].Text == "") ? "&nbsp;" : link;
				
				tblMain.Rows.Add(tr);
			}

			tr = trf.GetTableRow(type, dr, "Telephone1");
			if(tr != null) tblMain.Rows.Add(tr);	//電話１
			tr = trf.GetTableRow(type, dr, "Telephone2");
			if(tr != null) tblMain.Rows.Add(tr);	//電話２
			
			tr = trf.GetTableRow(type, dr, "Mail1");
			if(tr != null) tblMain.Rows.Add(tr);	//メール１
			tr = trf.GetTableRow(type, dr, "Mail2");
			if(tr != null) tblMain.Rows.Add(tr);	//メール２

			tr = trf.GetTableRow(type, dr, "CardCode");
			if(tr != null) tblMain.Rows.Add(tr);	//カードコード

			tr = trf.GetTableRow(type, dr, "Gender");
			if(tr != null) tblMain.Rows.Add(tr);	//性別

			tr = trf.GetTableRow(type, dr, "TitleID");
			if(tr != null) tblMain.Rows.Add(tr);	//役職

			tr = trf.GetTableRow(type, dr, "JobDesc");
			if(tr != null) tblMain.Rows.Add(tr);	//職種

			tr = trf.GetTableRow(type, dr, "Bldg");
			if(tr != null) tblMain.Rows.Add(tr);	//建屋情報

			tr = trf.GetTableRow(type, dr, "Address");
			if(tr != null) tblMain.Rows.Add(tr);	//住所

			tr = trf.GetTableRow(type, dr, "CostCenter");
			if(tr != null) tblMain.Rows.Add(tr);	//原価センター

			tr = trf.GetTableRow(type, dr, "Company");
			if(tr != null) tblMain.Rows.Add(tr);	//会社


			tr = trf.GetTableRow(type, dr, "Status");
			if(tr != null) tblMain.Rows.Add(tr);	//在籍状況


			tr = trf.GetTableRow(type, dr, "Flag");
			if(tr != null) tblMain.Rows.Add(tr);	//フラグの表示

			//不要な列を削除
			foreach(TableRow tr2 in tblMain.Rows)
			{
				// Removes the cell at index 1 from every row, so what was cell 2 moves up to index
				// 1; the Cells[2] edits above depend on running before this.
				tr2.Cells.RemoveAt(1);
			}
		}
		#endregion


		#region クライアントスクリプト内で値として使用するためのメソッド

		/// <summary>
		/// クライアントスクリプトを吐き出すメソッド
		/// </summary>
		/// <returns></returns>
		public string WriteClientScript()
		{
			// Null until btnBack_Click runs, so only the Back postback yields script.
			return strClientScript;
		}
		protected string strClientScript = null;


		#endregion


		#region "編集"ボタンが押された時
		private void btnEdit_Click(object sender, System.EventArgs e)
		{
			Url url = new Url(Request);
			url.Path = "./EmployeeInfoEditForm.aspx";
			url.Query.IsNew = false;

			url.TransferPage();
		}//End ButtonEdit_Click
		#endregion

		#region "戻る"ボタンが押された時
		/// <summary>
		/// 処理コードメント：管理者画面の場合は組織表示画面へ戻る
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnBack_Click(object sender, System.EventArgs e)
		{
			//クライアントスクリプトを追加するメソッドを初期化
			strClientScript = "javascript:";

			// Without an organisation ID in the request, the script only closes the window.
			string orgId = cont.RequestParams.OrganizationID;
			if (orgId != null)
			{
				//親画面の組織ツリーを対象組織で開き直す
				Url url = new Url("TreeViewForm.aspx");
				url.Query.OrganizationID = orgId;

				string mainFrame = null;
				if (cont.RequestParams.MainFrameUrl != null && cont.RequestParams.MainFrameUrl.Length > 0)
				{
					// Left null when MainFrameUrl is empty, and concatenating null adds nothing;
					// e.g. MainFrameUrl "A.aspx" appends "&MainFrameUrl=A.aspx" to both the tree
					// URL and the orgId argument.
					mainFrame = "&MainFrameUrl=" + cont.RequestParams.MainFrameUrl;
				}

				strClientScript += "window.opener.parent.contents.location.replace(\"" + HttpUtility.JavaScriptStringEncode(url.GetUrlString() + mainFrame) + "\");";
				strClientScript += "GetMainURLAndReplace(\"" + HttpUtility.JavaScriptStringEncode(cont.RequestParams.EmployeeID)
					+ "\", \"" + HttpUtility.JavaScriptStringEncode(orgId + mainFrame) + "\");";
			}

			//子ウィンドウを閉じる
			strClientScript += "window.close();";
		}//End btnBack_Click		
		#endregion

		#region DataGridの設定
		/// <summary>
		/// 「テーブル縁色」
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void tblMain_PreRender(object sender, System.EventArgs e)
		{
			// The attributes are added at PreRender, so they apply on every response, postbacks
			// included.
			tblMain.Attributes.Add("borderColorDark","#999999");
			tblMain.Attributes.Add("borderColorLight","#FFFFFF");
			tblMain.Attributes.Add("frame","below");
			tblMain.Attributes.Add("border","1");
		}
		#endregion

		#region フォロワー編集
		private void btnFollower_PreRender(object sender, System.EventArgs e)
		{
			Url url = new Url(Request);
			string strUrl = "FollowerListForm.aspx";
			string targetId = url.Query.EmployeeID;
			// Opens FollowerListForm through the page's PageShow function for the ID in the
			// current query string; returning false keeps the click from posting back.
			btnFollower.Attributes.Add("onClick","javascript: PageShow(\"" + strUrl + "\", \"" + HttpUtility.JavaScriptStringEncode(targetId) + "\", \"\", \"" + HttpUtility.JavaScriptStringEncode(url.Query.MainFrameUrl) + "\");return false");
		}
		#endregion

		#region 編集　
		private void btnEdit_PreRender(object sender, System.EventArgs e)
		{
			Url url = new Url(Request);
			string strUrl = "EmployeeInfoEditForm.aspx";
			string id = url.Query.EmployeeID;
			// Same pattern as the follower button: Edit opens EmployeeInfoEditForm client-side
			// instead of posting back.
			btnEdit.Attributes.Add("onClick","javascript: PageShow(\"" + strUrl + "\", \"" 
									+ HttpUtility.JavaScriptStringEncode(id) + "\", \"\", \"" + HttpUtility.JavaScriptStringEncode(url.Query.MainFrameUrl) + "\");return false");
		}
		#endregion

	}//End EmployeeInfoForm
}//End Namespace
