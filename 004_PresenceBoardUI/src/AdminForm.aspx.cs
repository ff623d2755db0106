/*
 * Maintains the list of admin rows shown in a DataGrid. On every request, Page_Load checks page
 * authority and builds a controller. It then wraps the controller's "Admins" table in a DataView
 * sorted by cont.SortKey, and the grid, the employee drop-down control and the level radio list
 * are kept in step through that view. The add, update and delete handlers change rows of that
 * table only. btnUpdateDB_Click is the only place cont.Update is called, and both DB buttons then
 * rebind the view to GetNewTable. A click on a grid row posts back through script set in
 * dgAdmins_PreRender, and ShowRowData and SelectValue copy that row's values into the selectors.
 */
using System;

using PresenceBoard.Controller;

using System.Data;
using System.Web.UI.WebControls;

namespace PresenceBoard.UI
{
	/// <summary>
	///		AdminForm の概要の説明です。
	/// </summary>
	public class AdminForm : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgAdmins;
		/// <summary>
		/// Created anew in every Page_Load; every handler reads tables and SortKey through it,
		/// which works because Load runs before postback events.
		/// </summary>
		protected PresenceBoard.Controller.AdminList cont;

		protected System.Web.UI.WebControls.Button btnNew;
		protected System.Web.UI.WebControls.Button btnUpdateDB;
		protected System.Web.UI.WebControls.Button btnCancelDB; 
		/// <summary>
		/// Rebuilt in every Page_Load over the Admins table; grid item positions map to positions
		/// in this sorted view, which is why handlers re-apply the sort before indexing it.
		/// </summary>
		protected System.Data.DataView dvAdmins;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.RadioButtonList rdoAdminLevel;
		protected System.Web.UI.WebControls.Button btnUpdate;
		protected System.Web.UI.WebControls.Button btnCancel;
		protected System.Web.UI.WebControls.Label Label1;
		protected PresenceBoard.UI.Decorator.DropDownEmployeeList ddel;
		protected PresenceBoard.UI.UserCtrl.CtrlDdlSelectedSerach ctrlDdlSelSerach;

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN : この呼び出しは、ASP.NET Web フォーム デザイナで必要です。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		デザイナ サポートに必要なメソッドです。
		///		このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgAdmins.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgAdmins_ItemCommand);
			this.dgAdmins.PreRender += new System.EventHandler(this.dgAdmins_PreRender);
			this.dgAdmins.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgAdmins_DeleteCommand);
			this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
			this.btnUpdateDB.PreRender += new System.EventHandler(this.btnUpdateDB_PreRender);
			this.btnUpdateDB.Click += new System.EventHandler(this.btnUpdateDB_Click);
			this.btnCancelDB.Click += new System.EventHandler(this.btnCancelDB_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}


		private void Page_Load(object sender, System.EventArgs e)
		{
			//コントローラー作成
			cont = new AdminList();
			
			//権限チェック
			Authority auth = new Authority(Page.User.Identity.Name);
			// A user the page check rejects gets an exception instead of the page, before any
			// table is read.
			if( ! auth.CheckPageAuth("AdminForm.aspx")){
				throw( new Exception("現在のログインユーザーでは、ページは見れません。") );
			}

			dvAdmins = new DataView();
			// GetNewTable is used only on a first request with IsReload set; every postback uses
			// GetTable, the table the handlers then edit.
			if (cont.RequestParams.IsReload && !IsPostBack)
				dvAdmins.Table = cont.GetNewTable("Admins");
			else
				dvAdmins.Table = cont.GetTable("Admins");
			dvAdmins.Sort = cont.SortKey;

			if ( ! IsPostBack )
			{
				BindDDL();
				BindGrid();

				// On an empty table nothing is selected and the selectors keep their bound
				// defaults.
				if (dgAdmins.Items.Count>0)
				{
					dgAdmins.SelectedIndex = 0;
					ShowRowData(dvAdmins[dgAdmins.SelectedItem.DataSetIndex]);
				}
			}

			// Load runs before button and grid events, so this clears only the previous message; a
			// message set by a handler in this request is still rendered.
			lblMessage.Text = "";


			// ユーザーコントロール
			this.ctrlDdlSelSerach.Click += new UserCtrl.CtrlDdlSelectedSerach.EventHandler(this.btnSerach_Click);
			// Event wiring on the user control is not kept between requests, so it is attached on
			// every load, in time for the postback events that follow Load.
			this.ctrlDdlSelSerach.SelectedIndexChanged += new UserCtrl.CtrlDdlSelectedSerach.EventHandler(this.ddlEmployees_SelectedIndexChanged);
		}

        /// <summary>
        /// ドロップダウンリストを作成
        /// </summary>
		public void BindDDL()
        {
            ctrlDdlSelSerach.BindList(PresenceBoard.UI.Decorator.DdlType.EMPLOYEE);
		}

        /// <summary>
        /// データリスト削除イベント
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
		private void dgAdmins_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The delete applies only when the item's index still falls inside the view; the
			// selection is cleared because item positions shift after a removal.
			if (e.Item.DataSetIndex < dvAdmins.Count )
			{
				dvAdmins.Delete(e.Item.DataSetIndex);
				dgAdmins.SelectedIndex = -1;
			}

			// The grid is rebound in either case, so it shows the view as the handler left it.
			BindGrid();
		}

        /// <summary>
        /// 更新ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void btnUpdateDB_Click(object sender, System.EventArgs e)
		{
			// The only call that hands the edited table to the controller's Update; afterwards the
			// view is pointed at GetNewTable and re-sorted before rebinding.
			cont.Update();
			dvAdmins.Table = cont.GetNewTable("Admins");
			dvAdmins.Sort = cont.SortKey;
			BindGrid();
		}

        /// <summary>
        /// キャンセルボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void btnCancelDB_Click(object sender, System.EventArgs e)
		{
			// Same rebinding as after an update but with no Update call, so edits made on earlier
			// postbacks are not passed on.
			dvAdmins.Table = cont.GetNewTable("Admins");
			dvAdmins.Sort = cont.SortKey;
			BindGrid();
		}

        /// <summary>
        /// 追加ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void btnNew_Click(object sender, System.EventArgs e)
		{
			// Each employee may appear once: if the selected one is already listed, a message is
			// shown and no row is added.
			if (cont.IsEmployeeExist(ctrlDdlSelSerach.SelectedItem.Value))
			{
				lblMessage.Text = "選択された社員は既に特権ユーザーです。";
				return;
			}
			
			//行の追加
			AddNewRow();

			BindGrid();
			// After rebinding, the new row is selected by finding the employee's position in the
			// sorted view.
			DataGridRowSelect();
		}

        /// <summary>
        /// 要素を更新
        /// </summary>
        /// <param name="row"></param>
		private void UpdateRowData(DataRowView row)
		{
			// Values come from the employee chosen in the drop-down, not from the row itself;
			// rdoAdminLevel needs a selected item, or SelectedItem is null.
			EmployeeInfo		empInfo = new EmployeeInfo(ctrlDdlSelSerach.SelectedItem.Value);
			DataRow				drEmp = empInfo.GetEmployeeInfo();

			row["EmployeeID"]	= drEmp["EmployeeID"].ToString();
			row["EmployeeName"]	= drEmp["EmployeeName"].ToString();
			row["TitleName"]	= drEmp["TitleName"].ToString();
			row["OrgName"]		= drEmp["OrgName"].ToString();
			row["AdminLevel"]	= rdoAdminLevel.SelectedItem.Value;
		}

        /// <summary>
        /// データテーブルに項目を追加
        /// </summary>
        /// <returns></returns>
		private DataRowView AddNewRow()
		{
			// AddNew returns a pending row; EndEdit after filling it commits it to the table, so
			// the view and then the grid include it.
			DataRowView	row = dvAdmins.AddNew();
			
			UpdateRowData(row);
			row.EndEdit();

			return row;
		}

        /// <summary>
        /// データリストを作成
        /// </summary>
		private void BindGrid()
		{
			dvAdmins.Sort = cont.SortKey;
			dgAdmins.DataSource = dvAdmins;
			dgAdmins.DataBind();
		}
		
        /// <summary>
        /// データリストのレンダリング時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void dgAdmins_PreRender(object sender, System.EventArgs e)
		{
			dgAdmins.Attributes.Add("style", "TABLE-LAYOUT:fixed");
			dgAdmins.Attributes.Add("borderColorDark", "#999999");
			dgAdmins.Attributes.Add("borderColorLight", "#FFFFFF");
			dgAdmins.Attributes.Add("frame", "below");  
			dgAdmins.Attributes.Add("border", "1");

			foreach(DataGridItem dgi in dgAdmins.Items )
			{
				// Clicking anywhere in a row posts back as the first control of its first cell,
				// with the item index as the argument. Every item therefore needs such a control,
				// or Controls[0] throws; this is how a row click reaches dgAdmins_ItemCommand.
				dgi.Attributes.Add("onClick",this.Page.GetPostBackEventReference(dgi.Cells[0].Controls[0],dgi.ItemIndex.ToString()));
				dgi.Attributes.Add("style", "cursor:hand;overflow:hidden;");
			}
		}

        /// <summary>
        /// データリスト部分のクリック
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
		private void dgAdmins_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Only shows the clicked row's values in the selectors; the grid selection is not
			// changed here.
			ShowRowData(dvAdmins[e.Item.DataSetIndex]);
		}

        /// <summary>
        /// データリストの項目を更新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void btnUpdate_Click(object sender, System.EventArgs e)
		{          
			// Does nothing on an empty list or when no grid row is selected.
			if (dvAdmins.Count <=0)
				return;

			if (dgAdmins.SelectedIndex >= 0)
			{
				// The sort is re-applied so the selected item's DataSetIndex points at the same
				// row the grid shows.
				dvAdmins.Sort = cont.SortKey;
				UpdateRowData(dvAdmins[dgAdmins.SelectedItem.DataSetIndex]);
				BindGrid();
			}
		}

        /// <summary>
        /// キャンセルボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Discards unsaved selector changes by reloading them from the selected row.
			if (dgAdmins.SelectedIndex >= 0)
			{
				ShowRowData(dvAdmins[dgAdmins.SelectedItem.DataSetIndex]);
			}
		}

        /// <summary>
        /// テキストにデータを表示
        /// </summary>
        /// <param name="row"></param>
		private void ShowRowData(DataRowView row)
		{
			string empID	= row["EmployeeID"].ToString();
			string level	= row["AdminLevel"].ToString();

			SelectValue(empID, level);
		}

        /// <summary>
        /// テキストにデータを表示（オーバーロード）
        /// </summary>
        /// <param name="row"></param>
		private void ShowRowData(DataRow row)
		{
			string empID	= row["EmployeeID"].ToString();
			string level	= row["AdminLevel"].ToString();

			SelectValue(empID, level);
		}
		
        /// <summary>
        /// テキストにデータを表示（警備部分）
        /// </summary>
        /// <param name="empID"></param>
        /// <param name="level"></param>
		private void SelectValue(string empID, string level)
		{
			ctrlDdlSelSerach.Selected(empID);
			// An unknown level leaves the radio list as it is rather than clearing it.
			ListItem	li = rdoAdminLevel.Items.FindByValue(level);

			if (li != null)
			{
				rdoAdminLevel.SelectedIndex = rdoAdminLevel.Items.IndexOf(li);
			}
		}

        /// <summary>
        /// ドロップダウンリストの選択が変更されたとき
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void ddlEmployees_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			DataGridRowSelect();
		}

        /// <summary>
        /// 指定した社員をデータリスト上で選択状態にする
        /// </summary>
		private void DataGridRowSelect()
		{
            dvAdmins.Sort = cont.SortKey;

			int index = 0;
			// index counts positions in sorted view order, which equals grid item order because
			// BindGrid binds this same view. Example: with rows sorted A, B, C and B chosen, grid
			// item 1 is selected.
			foreach(DataRowView row in dvAdmins)
			{
				if ( ctrlDdlSelSerach.SelectedItem.Value == row["EmployeeID"].ToString() )
				{
					dgAdmins.SelectedIndex = index;
					if (dgAdmins.SelectedItem.DataSetIndex < dvAdmins.Count )
					{
						ShowRowData(dvAdmins[dgAdmins.SelectedItem.DataSetIndex]);
					}
					return;
				}
				index++;
			}
			// When the chosen employee is not listed, the grid selection is cleared and the radio
			// item at position 2 is selected.
			dgAdmins.SelectedIndex = -1;
			rdoAdminLevel.Items[2].Selected = true;
		}

        /// <summary>
        /// 指定した社員を設定する
        /// エイリアス指定可能
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void btnSerach_Click(object sender, System.EventArgs e)
		{
			EmployeeList	empList = new EmployeeList();

			// The typed text is looked up as an alias; when it is found, the selectors show that
			// employee and the grid row is selected if the employee is listed.
			if ( empList.IsAliasExist(ctrlDdlSelSerach.Text) )
			{
				ShowRowData(empList.GetEmployee(ctrlDdlSelSerach.Text));
				DataGridRowSelect();
			}
			else
			{
				lblMessage.Text = "指定したエイリアスは、存在しません。";
			}
		}

        /// <summary>
        /// 更新ボタンプリレンダリング
        /// 
        /// JavaScriptで確認メッセージを設定
        /// </summary>
		private void btnUpdateDB_PreRender(object sender, System.EventArgs e)
		{
			// A false return from the client function DBUpdateMsg cancels the submit, so the click
			// reaches btnUpdateDB_Click only when that script allows it.
			btnUpdateDB.Attributes.Add("onClick", "javascript:return DBUpdateMsg();");
		}
	}
}
