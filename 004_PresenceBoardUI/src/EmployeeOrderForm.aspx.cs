/*
 * Code-behind for a page that lets a user reorder employees within a chosen title and then save
 * the order. The controller `EmployeeOrder` supplies the "Employees" table, a sort key and the
 * title ID. The page reads that table through `dvEmployeeList` and binds it to `dgOrderNbrList`.
 * UP/DOWN commands swap `EmployeeOrder` values between neighbouring rows of the view, and the
 * default button renumbers rows by kana name. Cancel reloads the table, and Update hands the work
 * to `cont.Update()` after a client-side confirmation.
 */
namespace PresenceBoard.UI
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Microsoft.Web.UI.WebControls;
	using PresenceBoard.Controller;
	using PresenceBoard.UI.ClientScript;
	using PresenceBoard.UI.UserCtrl;
	using PresenceBoard.UI.Decorator;

	public class EmployeeOrderForm : System.Web.UI.Page
	{
		protected System.Data.DataView dvEmployeeList;
		protected PresenceBoard.Controller.EmployeeOrder cont;
		protected System.Web.UI.WebControls.DataGrid dgOrderNbrList;
		protected PresenceBoard.UI.UserCtrl.CtrlViewOrganization ctrlViewOrgPath;
		protected System.Web.UI.WebControls.DropDownList ddlTitles;
		protected System.Web.UI.WebControls.Button btnCancel;
		protected System.Web.UI.WebControls.Button btnUpdate;
		protected System.Web.UI.WebControls.Button btnDefault;

		protected PresenceBoard.UI.Decorator.DropDownTitleList ddtl;

		#region Web Form デザイナで生成されたコード 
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
			this.ddlTitles.SelectedIndexChanged += new System.EventHandler(this.TitleList_SelectedTitleChange);
			this.dgOrderNbrList.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgOrderNbrList_ItemCommand);
			this.dgOrderNbrList.PreRender += new System.EventHandler(this.dgOrderNbrList_PreRender);
			this.btnDefault.Click += new System.EventHandler(this.btnDefault_Click);
			this.btnUpdate.PreRender += new System.EventHandler(this.btnUpdate_PreRender);
			this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		#region Page_Load
		private void Page_Load(object sender, System.EventArgs e)
		{
			//認証済かのチェック
			cont = new EmployeeOrder();
			Authority auth = new Authority(Page.User.Identity.Name);
			// Page access is checked on every request, postbacks included; a plain `Exception` is
			// thrown and left unhandled, so it reaches `Global.Application_Error`.
			if (!auth.CheckPageAuth("EmployeeOrderForm.aspx"))
			{
				//ページ権限無し。
				throw new System.Exception("現在のログインユーザーでは、ページは見れません。");
			}

			// The view is rebuilt on every request, so each handler below works on the table
			// attached here during `Page_Load`, which runs before the control events.
			dvEmployeeList = new DataView();
			
			if (!this.IsPostBack)
			{
				ddtl = new DropDownTitleList(ddlTitles, true);
				ddtl.BindList();

				// Keeps the controller's title if the list still has it. With no title, or one the
				// list no longer has, the controller adopts the list's default selection.
				if (cont.TitleID != null)
				{
					ListItem li = ddlTitles.Items.FindByValue(cont.TitleID);
					if (li != null)
					{
						ddlTitles.SelectedIndex = ddlTitles.Items.IndexOf(li);
					}
					else
					{
						cont.TitleID = ddtl.SelectedID;
					}
				}
				else
				{
					cont.TitleID = ddtl.SelectedID;
				}
			}

			// First loads and reload requests fetch a fresh table. Other postbacks reuse
			// `GetTable` and renumber `EmployeeOrder` to each row's current position in the view,
			// e.g. three rows become 0, 1, 2, so `SwapOrder` always exchanges consecutive values.
			if (cont.RequestParams.IsReload || !this.IsPostBack)
			{
				dvEmployeeList.Table = cont.GetNewTable("Employees");
				dvEmployeeList.Sort  = cont.SortKey;
			}
			else
			{
				dvEmployeeList.Table = cont.GetTable("Employees");
				dvEmployeeList.Sort  = cont.SortKey;
				int i = 0;
				foreach (DataRowView drv in dvEmployeeList)
				{
					drv["EmployeeOrder"] = i++;
				}
			}

			//一度だけ
			if (!this.IsPostBack)
			{
				this.BindGrid();
				// Only selects a row when the grid has one; an empty title leaves no selection.
				if (this.dgOrderNbrList.Items.Count > 0)
				{
					dgOrderNbrList.SelectedIndex = 0;
				}
			}
		}
		#endregion

		#region BindGrid
		private void BindGrid()
		{
			dgOrderNbrList.DataSource = dvEmployeeList;
			dgOrderNbrList.DataBind();
		}
		#endregion

		private void TitleList_SelectedTitleChange(object sender, System.EventArgs e)
		{
			// A new title discards any unsaved ordering by loading a fresh table, then selects the
			// first row.
			this.cont.TitleID = this.ddlTitles.SelectedItem.Value;

			dvEmployeeList.Table = cont.GetNewTable("Employees");
			dvEmployeeList.Sort  = cont.SortKey;
			this.dgOrderNbrList.SelectedIndex = 0;
			this.BindGrid();
		}

		#region 表示順用メソッド  SwapOrder、dgOrderNbrList_ItemCommand
		/// <summary>
		/// Unboxing with `(int)` requires both `EmployeeOrder` cells to hold `int`; a `DBNull` or
		/// other type throws `InvalidCastException`.
		/// </summary>
		private void SwapOrder(DataRowView drv1, DataRowView drv2)
		{
			int row1Order = (int)drv1["EmployeeOrder"];
			int row2Order = (int)drv2["EmployeeOrder"];

			drv1["EmployeeOrder"] = row2Order;
			drv2["EmployeeOrder"] = row1Order;
		}
		
		private void dgOrderNbrList_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// `DataSetIndex` is the row's position in `dvEmployeeList`, so index 0 cannot move up.
			// Example: UP on row 2 swaps orders 2 and 1 with row 1, and the selection follows to
			// item 1.
			if (e.CommandName == "UP" && e.Item.DataSetIndex > 0)
			{
				SwapOrder(dvEmployeeList[e.Item.DataSetIndex], dvEmployeeList[e.Item.DataSetIndex - 1]);
				dgOrderNbrList.SelectedIndex = e.Item.ItemIndex - 1;
				BindGrid();
			}
			else if (e.CommandName == "DOWN" && e.Item.DataSetIndex < dvEmployeeList.Count - 1)
			{
				SwapOrder(dvEmployeeList[e.Item.DataSetIndex], dvEmployeeList[e.Item.DataSetIndex + 1]);
				dgOrderNbrList.SelectedIndex = e.Item.ItemIndex + 1;
				BindGrid();
			}
		}
		#endregion

		#region Button用Click メソッド  btnCancel_Click、btnUpdate_Click、btnDefault_Click
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			//テーブルをデータベースの情報で更新する。
			this.dvEmployeeList.Table = this.cont.GetNewTable("Employees");
			this.dvEmployeeList.Sort = this.cont.SortKey;
			this.BindGrid();
		}

		private void btnUpdate_Click(object sender, System.EventArgs e)
		{
			// On the client, the click only submits when `DBUpdateMsg()` returns true (see
			// `btnUpdate_PreRender`).
			this.cont.Update();
		}

		private void btnDefault_Click(object sender, System.EventArgs e)
		{
			// The sort stays on kana names for the rest of this request, so the renumbering below
			// gives 0..n-1 in name order before the grid is bound.
			this.dvEmployeeList.Sort  = "FamilyNameKANA, GivenNameKANA";
			int i = 0;
			foreach (DataRowView drv in dvEmployeeList)
			{
				drv["EmployeeOrder"] = i++;
			}
			this.dgOrderNbrList.SelectedIndex = 0;
			this.BindGrid();
		}
		#endregion

		#region onmouseover onmouseout　onclick のクライアントスクリプト

		//Table
		private void dgOrderNbrList_PreRender(object sender, System.EventArgs e)
		{
			dgOrderNbrList.Attributes.Add("style","TABLE-LAYOUT:fixed");
			dgOrderNbrList.Attributes.Add("borderColorDark","#999999");
			dgOrderNbrList.Attributes.Add("borderColorLight","#FFFFFF");
			dgOrderNbrList.Attributes.Add("frame","below");
			dgOrderNbrList.Attributes.Add("border","1");

			//Row
			foreach (DataGridItem dgi in dgOrderNbrList.Items)
			{
				// Clicking anywhere in a row posts back as if the control in its first cell were
				// used, with the item index as the argument. Each row therefore needs at least one
				// control in cell 0, or `Controls[0]` throws.
				dgi.Attributes.Add("onClick",this.Page.GetPostBackEventReference( dgi.Cells[0].Controls[0] ,dgi.ItemIndex.ToString())  );
				dgi.Attributes.Add("style","cursor:hand;overflow:hidden;");
			}
		}
		#endregion
		#region 確認ダイアログ表示
		private void btnUpdate_PreRender(object sender, System.EventArgs e)
		{
			// Returning the function's result lets a false value cancel the button's submit.
			this.btnUpdate.Attributes.Add("onClick","javascript:return DBUpdateMsg();");
		}
		#endregion
	}
}
