/*
 * Lets an authorised user pick employees from a list and then move them to the organisation in the
 * request, delete them, or clear the picks. Page_Load checks page authority, then points two
 * DataViews at controller data: the Employees table and the selection list. Clicking a row in
 * dgUserList copies that row into the selection. The Move, Delete and Cancel buttons act on the
 * selection through the EmployeeMove controller, then reload both views and rebind both grids.
 * Delete also renumbers EmployeeOrder for each organisation and title pair that the removed
 * employees belonged to.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using PresenceBoard.Controller;
using PresenceBoard.Controller.Item;

namespace PresenceBoard.UI
{
	/// <summary>
	/// EmployeeMoveForm の概要の説明です。
	/// </summary>
	public class EmployeeMoveForm : System.Web.UI.Page
	{
		#region 宣言部
		protected System.Web.UI.WebControls.DataGrid dgUserList;
		protected System.Web.UI.WebControls.DataGrid dgSelectUserList;
		protected System.Web.UI.WebControls.Label lblErrMsg;
		
		/// <summary>
		/// Both views are rebuilt on each request and get their tables in Page_Load; dvEmpList is
		/// sorted by cont.SortKey before position lookups, so its indexes match the grid order.
		/// </summary>
		protected System.Data.DataView dvEmpList = new System.Data.DataView();
		protected System.Data.DataView dvSelectEmpList = new System.Data.DataView();
		
		protected EmployeeMove cont = new EmployeeMove();
		protected System.Web.UI.WebControls.Button btnDelEmps;
        protected System.Web.UI.WebControls.Button btnMoveGroup;
        protected System.Web.UI.WebControls.Button btnCanselSelect;
        protected System.Web.UI.WebControls.Button btnNewEmp;
        protected System.Web.UI.WebControls.Button btnNewUser;

        protected PresenceBoard.UI.UserCtrl.CtrlViewOrganization ctrlViewOrgPath;

		#endregion

		#region PageEvents
		protected override void OnInit(EventArgs e)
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
			this.dgUserList.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgUserList_ItemCommand);
			this.dgUserList.PreRender += new System.EventHandler(this.dgUserList_PreRender);
			this.dgSelectUserList.PreRender += new System.EventHandler(this.dgSelectUserList_PreRender);
			this.btnCanselSelect.Click += new System.EventHandler(this.btnCanselSelect_Click);
			this.btnMoveGroup.Click += new System.EventHandler(this.btnMoveGroup_Click);
			this.btnDelEmps.PreRender += new System.EventHandler(this.btnDelEmps_PreRender);
			this.btnDelEmps.Click += new System.EventHandler(this.btnDelEmps_Click);
            this.btnNewUser.PreRender += new System.EventHandler(this.btnNewUser_PreRender);
            this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region Page_Load
		private void Page_Load(object sender, System.EventArgs e)
		{
			Authority auth = new Authority(this.Page.User.Identity.Name);

			// Users without rights to this page get an exception instead of the page.
			if(!auth.CheckPageAuth("EmployeeMoveForm.aspx"))
				throw new System.Exception("現在のログインユーザーでは、ページは見れません。");

			//検索時のエラーメッセージを非表示
			lblErrMsg.Visible = false;

			// A reload request on first load fetches a fresh Employees table and empties the
			// selection; any other request uses GetTable.
			if(cont.RequestParams.IsReload && !IsPostBack)
			{
				//キャッシュの無いグリッドへの表示などが有った場合に条件当てはめる。DBから持ってくる。
				dvEmpList.Table = cont.GetNewTable("Employees");

				//ユーザ側からの要求があったと判断して選択リストのリフレッシュ
				cont.ClearSelectedList();
			}
			else
			{
				dvEmpList.Table = cont.GetTable("Employees");
			}

			dvSelectEmpList.Table = cont.GetSelectedList().Tables["Employees"];

			// The grids are bound here only on first load; on postbacks, the event handlers rebind
			// what they change.
			if (!IsPostBack)
			{
				//ユーザ一覧の表示
				BindEmpGrid();
			
				//現在選択されている社員のグリッド上での選択
				DataGridRowSelect();

				//選択されている社員の表示
				BindEmpGridSelected();
			}
		}
		#endregion

		#region グリッドへのデータバインド
		/// <summary>
		/// ユーザ一覧のバインド
		/// </summary>
		private void BindEmpGrid()
		{
			dvEmpList.Sort = cont.SortKey;
			dgUserList.DataSource = dvEmpList;
			dgUserList.DataBind();
		}//End BindEmpGrid

		/// <summary>
		/// 選択されている社員のグリッドへのバインド
		/// </summary>
		private void BindEmpGridSelected()
		{
			//入力情報のセレクト
			dgSelectUserList.DataSource = dvSelectEmpList;
			dgSelectUserList.DataBind();
		}//End BindEmpGridSelected
		#endregion

		#region 社員リスト部

		#region グリッドイベント

		/// <summary>
		/// 社員リストよりユーザーを選択した時
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void dgUserList_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// SortKey is applied again so that DataSetIndex addresses the same row the user
			// clicked in the sorted grid.
			dvEmpList.Sort = cont.SortKey;
			//上下関係を破壊するので、同じデータセットから持ってくる。
			string strTargetID =  dvEmpList[e.Item.DataSetIndex]["EmployeeID"].ToString();


			//要求がきた行のIDと同じ行がもう選択されていた場合の処理
			foreach(System.Data.DataRowView dr in dvSelectEmpList)
			{
				// An employee who is already in the selection is rejected with a message, so each
				// ID is added at most once.
				if( dr["EmployeeID"].ToString() == strTargetID )
				{
					lblErrMsg.Text = "選択した社員は、既に選択されています。";
					lblErrMsg.Visible = true;
					return;
				}
			}

            //要求がきた行のデータを移送
            System.Data.DataRowView drv = dvSelectEmpList.AddNew();
			foreach(System.Data.DataColumn dc in dvEmpList.Table.Columns)
			{
				// AddNew appends a pending row at the end of the view, so Count - 1 addresses that
				// row; each source column is copied by name, and EndEdit commits the row.
				dvSelectEmpList[dvSelectEmpList.Count - 1][dc.ColumnName] = dvEmpList[e.Item.ItemIndex][dc.ColumnName];
			}
			//最後に内容が変更された行を確定
            drv.EndEdit();
			BindEmpGridSelected();
		}//End dgUserList_ItemCommand
		
		/// <summary>
		/// 作業画面とかがないので、HyperLink上にWriteを行う処理
		/// </summary>
		/// <param name="dataSetIndex">対象行のデータセット上の位置</param>
		/// <returns>請求を送るためのクライアントスクリプト文</returns>
		public string GetFunctionCallStr(int dataSetIndex)
		{
			dvEmpList.Sort = cont.SortKey;

			Url url = new Url(Request);
			url.Path = "EmployeeInfoForm.aspx";
			// Passes this page as MainFrameUrl, so the detail page carries it into its own client
			// scripts.
			url.Query.EmployeeID = dvEmpList[dataSetIndex]["EmployeeID"].ToString();
			url.Query.MainFrameUrl = "EmployeeMoveForm.aspx";
			return "javascript:OpenSubwindow( \"" + HttpUtility.JavaScriptStringEncode(url.GetUrlString()) + "\" );";

		}
		#endregion

		#region DataGridの設定
		/// <summary>
		/// 「カード一覧」グリッドの表示スタイル定義
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dgUserList_PreRender(object sender, System.EventArgs e)
		{
			dgUserList.Attributes.Add("style", "TABLE-LAYOUT:fixed");
			dgUserList.Attributes.Add("borderColorDark","#999999");
			dgUserList.Attributes.Add("borderColorLight","#FFFFFF");
			dgUserList.Attributes.Add("frame","below");
			dgUserList.Attributes.Add("border","1");


			//各行に対してマップ。
			foreach( System.Web.UI.WebControls.DataGridItem dgi in dgUserList.Items)
			{
				//行の識別用に社員番号を格納
				string cardId = (string)dvEmpList[dgi.DataSetIndex]["EmployeeID"];
				// Prepends an anchor named after the employee ID. The row's click script appends
				// "#ID" to the form action, so the page returns to that row after the postback. It
				// then posts back through the first cell's control, with the row index as the
				// argument.
				dgi.Cells[1].Text = "<a name=\"" + cardId + "\"></a>" + dgi.Cells[1].Text;

				//行
				string script = "javascript:DataMaintenance.action = DataMaintenance.action + \"#" + cardId + "\";";
				
				//★☆☆ダサい。第２引数にBinderを指定してくれるとありがたいんだけど。
				script += this.Page.GetPostBackEventReference(dgi.Cells[0].Controls[0], dgi.ItemIndex.ToString());
				
				//行に対するイベント
				dgi.Attributes.Add("onClick", script );




				// Rows with ItemIndex below the view's count get the subwindow link; any other row
				// only has its link greyed out.
				HyperLink hl = (HyperLink)dgi.FindControl("hlEdit");
				//新しいメソッドを呼び出す方法
				if(dgi.ItemIndex < dvEmpList.Count)
					hl.NavigateUrl = GetFunctionCallStr(dgi.DataSetIndex);
				else
					hl.ForeColor = Color.Gray;

				dgi.Attributes.Add("style", "cursor:hand;overflow:hidden;");

			}
		}
		#endregion

		#region 社員リストで選択されているユーザを求めそれをサーバーのイベントキューに配布する
		/// <summary>
		/// 社員リストで選択されているユーザを求めた後リクエストパラメータを更新
		/// 処理コードメント：社員選択時に選択状態を更新するため、詳細も更新する
		/// </summary>
		private void DataGridRowSelect()
		{
			// Counts positions in the sorted view until the EmployeeID matches the request; e.g. a
			// match on the third row gives SelectedIndex 2, and no match leaves -1.
			dvEmpList.Sort = cont.SortKey;
            int i = 0;
            foreach (System.Data.DataRowView dr in dvEmpList)
            {
                if (cont.RequestParams.EmployeeID == dr["EmployeeID"].ToString())
                {
                    dgUserList.SelectedIndex = i;
                    return;
                }
                i++;
            }
			dgUserList.SelectedIndex = -1;
		}//End DataGridRowSelect
		#endregion

		#endregion

		#region 選択された社員の管理部

		/// <summary>
		/// 編集可能な社員の削除
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnDelEmps_Click(object sender, System.EventArgs e)
		{
			System.Data.DataSet dsTemp = cont.GetSelectedList();
			// AcceptChanges first marks every row of dsTemp unchanged; a row still marked as added
			// would vanish on Delete instead of being recorded as a deletion.
			dsTemp.AcceptChanges();
			
			//所属と役職の抜粋
			ArrayList arOrgID = new ArrayList();
			// OrgID and TitleID are saved before any row is deleted, because the renumbering below
			// needs these pairs.
			foreach(System.Data.DataRow dr in dsTemp.Tables["Employees"].Rows)
			{
                EmployeeItem ei = new EmployeeItem();
                ei.OrgID = dr["OrgID"].ToString();
                ei.TitleID = dr["TitleID"].ToString();
                arOrgID.Add(ei);
			}

			//削除要求以外は全部戻す
			for(int i = 0 ,j = dvSelectEmpList.Count;i < j; i++)
			{
				// Deleting index 0 repeatedly empties the view, since each delete shifts the
				// remaining rows down; the loop bound is read once, before any delete.
				dvSelectEmpList.Delete(0);
			}
		
			cont.Update(dsTemp);
			//削除があった場合はオーダーを振りなおす。
			//所属組織を抽出し、ソートして更新するo( ￣^ ￣)っ
			EmployeeOrder obj = new EmployeeOrder();
		
			// For each saved pair, EmployeeOrder is reassigned as 0, 1, 2 and so on in the
			// existing order; e.g. orders 2, 5, 9 become 0, 1, 2. A pair that appears twice is
			// simply renumbered again.
			for(int i = 0 ; i < arOrgID.Count;i++)
			{
				int id = 0;
                EmployeeItem ei = (EmployeeItem)arOrgID[i];
                obj.RequestParams.OrganizationID = ei.OrgID;
                obj.TitleID = ei.TitleID;
				DataView dv = new DataView(obj.GetNewTable("Employees"));
				dv.Sort = "EmployeeOrder";
				
				foreach(System.Data.DataRowView drv in dv)
				{
					drv["EmployeeOrder"] = id++;

					//表示順序はグリッド側 or item側と考えるのでUpdate()はしない。
				}
				obj.Update();
			}
			
			// Both views are pointed at controller data again after the update, so the rebound
			// grids show the result.
			dvEmpList.Table = cont.GetTable("Employees");
			dvSelectEmpList.Table = cont.GetSelectedList().Tables["Employees"];
		
			BindEmpGrid();
			BindEmpGridSelected();
		}//End btnDelEmps_Click

		/// <summary>
		/// 選択された社員のグループ移動
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnMoveGroup_Click(object sender, System.EventArgs e)
		{
			System.Data.DataSet dsTemp = cont.GetSelectedList();
			dsTemp.AcceptChanges();
			foreach(System.Data.DataRow dr in dsTemp.Tables["Employees"].Rows)
			{
                // Every selected employee gets the organisation ID from the request, and Update
                // then saves the change.
                dr["OrgID"] = cont.RequestParams.OrganizationID;
			}
			cont.Update(dsTemp);
			
			dvEmpList.Table = cont.GetTable("Employees");
			dvSelectEmpList.Table = cont.GetSelectedList().Tables["Employees"];
			
			BindEmpGrid();
			BindEmpGridSelected();
		}//End btnMoveGroup_Click

		/// <summary>
		/// 社員選択のキャンセル
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnCanselSelect_Click(object sender, System.EventArgs e)
		{
			// Empties the selection, then reloads and rebinds both grids.
			cont.ClearSelectedList();
		
			dvEmpList.Table = cont.GetTable("Employees");
			dvSelectEmpList.Table = cont.GetSelectedList().Tables["Employees"];
		
			BindEmpGrid();
			BindEmpGridSelected();
		}//End btnCanselSelect_Click
		#endregion

		#region DataGridの設定
		/// <summary>
		/// 「カード一覧」グリッドの表示スタイル定義
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dgSelectUserList_PreRender(object sender, System.EventArgs e)
		{
			dgSelectUserList.Attributes.Add("style", "TABLE-LAYOUT:fixed");
		    dgSelectUserList.Attributes.Add("borderColorDark","#999999");
			dgSelectUserList.Attributes.Add("borderColorLight","#FFFFFF");
			dgSelectUserList.Attributes.Add("frame","below");
			dgSelectUserList.Attributes.Add("border","1");
		}
		#endregion

		#region ボタンオブジェクト
		/// <summary>
		/// 削除ボタンの確認メッセージ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnDelEmps_PreRender(object sender, System.EventArgs e)
		{
			//選択されている場合のみスクリプト組み込み
			if( dvSelectEmpList.Count>0 )
				btnDelEmps.Attributes.Add("onClick","javascript:return DeleteMsg();");
		}//End btnDelEmps_PreRender

		private void btnNewUser_PreRender(object sender, System.EventArgs e)
		{
			Url url = new Url(Request);
			url.Path = "EmployeeInfoEditForm.aspx";
			url.Query.MainFrameUrl = "EmployeeMoveForm.aspx";
			// The URL carries no employee ID and marks a new record; returning false keeps the
			// click from posting back.
			url.Query.EmployeeID = null;
			url.Query.IsNew = true;
			btnNewUser.Attributes.Add("onClick","javascript:OpenSubwindow( \"" + HttpUtility.JavaScriptStringEncode(url.GetUrlString()) + "\" );return false");	

		}
		#endregion

	}
}
