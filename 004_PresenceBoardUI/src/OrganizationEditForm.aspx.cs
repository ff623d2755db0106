/*
 * Lets the user add, update, delete and reorder organization rows in a DataView, keeping the edits
 * in memory until a save button calls cont.Update. On every request Page_Load checks page
 * authority, fills dvOrgs from the OrganizationList controller and sorts it by cont.SortKey. Grid
 * and button handlers run after that, change rows through UpdateRowData, AddNewRow or SwapOrder,
 * and then rebind with BindGrid. ShowRowData copies the selected row into the text boxes, and the
 * handlers that apply an edit read those boxes back. After saving, strClientScript holds the
 * navigation script that WriteClientScript returns to the markup.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;

using PresenceBoard.Controller;

namespace PresenceBoard.UI
{
	/// <summary>
	/// OrganizationEditForm の概要の説明です。
	/// </summary>
	public class OrganizationEditForm : System.Web.UI.Page
	{
		/// <summary>
		/// Rebuilt in every Page_Load and sorted by cont.SortKey, so DataSetIndex values from the
		/// grid index this sorted view.
		/// </summary>
		protected System.Data.DataView dvOrgs;
		protected OrganizationList cont;
		/// <summary>
		/// Stays null unless Page_Load sets the first-time alert or btnUpdateDB_Click sets the
		/// navigation script.
		/// </summary>
		protected System.String strClientScript = null;

		protected System.Web.UI.WebControls.Button btnCancelDB;
		
		protected System.Web.UI.WebControls.Button btnUpdateDB;

		protected System.Web.UI.WebControls.Button btnCancel;
		protected System.Web.UI.WebControls.Button btnUpdate;
		protected System.Web.UI.WebControls.DataGrid dgOrgs;
		protected System.Web.UI.WebControls.TextBox txtOrgID;
		protected System.Web.UI.WebControls.Button btnNew;
		protected System.Web.UI.HtmlControls.HtmlForm WebForm1;
		protected System.Web.UI.WebControls.TextBox txtOrgName;
		protected System.Web.UI.WebControls.TextBox txtOrgNameKANA;
		protected System.Web.UI.WebControls.TextBox txtOrgNameENG;
		protected System.Web.UI.WebControls.TextBox txtOrgShortName;
		protected System.Web.UI.WebControls.TextBox txtOrgShortNameKANA;
		protected System.Web.UI.WebControls.TextBox txtOrgShortNameENG;
		protected System.Web.UI.WebControls.TextBox txtOrgTel;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.CheckBox chkShowRoot;
		protected System.Web.UI.WebControls.TextBox txtOrgMail;


		protected override void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		デザイナ サポートに必要なメソッドです。
		///		このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.dgOrgs.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgOrgs_ItemCommand);
      this.dgOrgs.PreRender += new System.EventHandler(this.dgOrgs_PreRender);
			this.dgOrgs.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgOrgs_DeleteCommand);
			this.dgOrgs.SelectedIndexChanged += new System.EventHandler(this.dgOrgs_SelectedIndexChanged);
			this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
			this.chkShowRoot.CheckedChanged += new System.EventHandler(this.chkShowRoot_CheckedChanged);
			this.btnUpdateDB.PreRender +=new EventHandler(btnUpdateDB_PreRender); 
      this.btnUpdateDB.Click += new System.EventHandler(this.btnUpdateDB_Click);
			this.btnCancelDB.Click += new System.EventHandler(this.btnCancelDB_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			//組織が登録されていない場合組織登録メッセージを出力
			ApplicationList appList = new ApplicationList();
			// With no organization yet, the root checkbox is forced on and hidden, so
			// UpdateRowData gives the first row OrgParentID "0".
			if( !appList.IsExistOrganization() )	//組織数が0の場合
			{
				if(!IsPostBack)
				{
					strClientScript = "alert('組織情報が存在しません少なくとも1つ以上の組織を登録する必要があります。');";
				}
				chkShowRoot.Checked = true;
				chkShowRoot.Visible = false;
			}
			else
			{
				chkShowRoot.Visible = true;
			}

			cont = new OrganizationList();

			// The check runs on every request, including postbacks, and throws before any table is
			// loaded when the user lacks rights.
			Authority objAuth = new Authority(this.Page.User.Identity.Name);
			if(objAuth.CheckPageAuth("OrganizationEditForm.aspx") == false)
			{
				throw new Exception("現在のログインユーザーでは、ページは見れません。");
			}
			dvOrgs = new DataView();
			// Copied from the checkbox before either table call below.
			cont.IsShowRoot = chkShowRoot.Checked;
			// GetNewTable is used here only on a first load flagged as a reload; postbacks always
			// read GetTable, and the save and cancel-all buttons call GetNewTable themselves.
			if (cont.RequestParams.IsReload && !IsPostBack)
			{
				dvOrgs.Table = cont.GetNewTable("Organizations");
			}
			else
			{
				dvOrgs.Table = cont.GetTable("Organizations");
			}

			dvOrgs.Sort = cont.SortKey;

			if(!IsPostBack)
			{
				BindGrid();
				if(dgOrgs.Items.Count > 0) 
				{	
					dgOrgs.SelectedIndex=0;
					ShowRowData(dvOrgs[dgOrgs.SelectedItem.DataSetIndex]);
				}
			}
			// Cleared here because Page_Load runs before the event handlers, so only messages set
			// during this request are shown.
			lblMessage.Text =  "";
		}

		private void dgOrgs_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{ 
			if(e.Item.DataSetIndex < dvOrgs.Count)
			{ 
				string strOrg = dvOrgs[e.Item.DataSetIndex].Row["OrgID"].ToString();
				// 社員が所属している場合と他の子組織が存在する場合は削除しない
				int intCode = cont.HasChild(strOrg);
				if (intCode == 0)
				{ 
					dvOrgs.Delete(e.Item.DataSetIndex);
				}
				else if(intCode == 1)
				{
					lblMessage.Text = "削除しようとした組織には社員が存在します。";
				}
				else if(intCode == 2)
				{
					lblMessage.Text = "削除しようとした組織に属している組織が存在します。";
				}
			}
			BindGrid();

			// Keeps the same position if it still exists, otherwise selects the previous row; e.g.
			// deleting item 2 of 3 leaves Count 2, so item 1 is selected, and a refused delete
			// keeps index 2.
			if(e.Item.ItemIndex < dvOrgs.Count)
			{
				dgOrgs.SelectedIndex=e.Item.ItemIndex;
			}
			else
			{
				if(dvOrgs.Count > 0)
					dgOrgs.SelectedIndex=e.Item.ItemIndex-1;
				else
					dgOrgs.SelectedIndex=-1;
			}
			if(dgOrgs.SelectedIndex >= 0) ShowRowData(dvOrgs[dgOrgs.SelectedItem.DataSetIndex]);

		}

		private void dgOrgs_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			if(e.CommandName == "UP")
			{
				// Swaps OrgOrder with the row above; ShowRowData reads through the selected item
				// of the grid's earlier binding before BindGrid refreshes it.
				if(e.Item.DataSetIndex > 0)
				{
					SwapOrder(dvOrgs[e.Item.DataSetIndex], dvOrgs [e.Item.DataSetIndex-1]);
					dgOrgs.SelectedIndex=e.Item.ItemIndex-1;
					ShowRowData(dvOrgs[dgOrgs.SelectedItem.DataSetIndex]);
					BindGrid();
				}
			}
			if(e.CommandName == "DOWN")
			{
				// The last row cannot move down, because Count - 1 is the highest index.
				if(e.Item.DataSetIndex < dvOrgs.Count - 1 )
				{
					SwapOrder(dvOrgs[e.Item.DataSetIndex], dvOrgs [e.Item.DataSetIndex+1]);
					dgOrgs.SelectedIndex=e.Item.ItemIndex+1;
					ShowRowData(dvOrgs[dgOrgs.SelectedItem.DataSetIndex]);
					BindGrid();
				}
			}
		}

		private void dgOrgs_PreRender(object sender, System.EventArgs e)
    {
			dgOrgs.Attributes.Add("style", "TABLE-LAYOUT:fixed");
			dgOrgs.Attributes.Add("borderColorDark", "#999999");
			dgOrgs.Attributes.Add("borderColorLight", "#FFFFFF");
			dgOrgs.Attributes.Add("frame", "below");
			dgOrgs.Attributes.Add("border", "1");
			foreach(DataGridItem di in dgOrgs.Items)
			{
				// A click anywhere on a row posts back as if the control in the first cell was
				// clicked, with the item index as argument; this needs a control in cell 0 of
				// every item.
				di.Attributes.Add("onClick", this.Page.GetPostBackEventReference(di.Cells[0].Controls[0], di.ItemIndex.ToString()));
				di.Attributes.Add("style", "cursor:hand;overflow:hidden;");
			}
		}


		private void dgOrgs_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//　選択行が変更された場合表示値を変更する
			if(dgOrgs.SelectedIndex >= 0)
			{
				ShowRowData(dvOrgs[dgOrgs.SelectedItem.DataSetIndex]);
			}
		}

		private void btnUpdate_Click(object sender, System.EventArgs e)
		{
			//　Over Ride しない場合
			if(dvOrgs.Count <= 0) return;
			// IsValidate returns true when it finds an error and has already set lblMessage;
			// passing false skips the duplicate-ID check.
			if(IsValidate(false)) return;

			DataRowView drv = dvOrgs[dgOrgs.SelectedItem.DataSetIndex];
			// Rows are updated in place, so a changed ID in the box is refused rather than written
			// over the key.
			if( drv["OrgID"].ToString() != txtOrgID.Text)
			{
				lblMessage.Text = "更新時は組織IDを変更する事はできません。";
				return;
			}

			//　選択行を更新する
			if(dgOrgs.SelectedIndex >= 0)
			{
				UpdateRowData(drv);
				BindGrid();
			}
		}

		private void btnUpdateDB_Click(object sender, System.EventArgs e)
		{
			// Renumbers OrgOrder 1..n in the current view order before saving; e.g. orders 1, 3, 4
			// are stored as 1, 2, 3.
			int cnt = 1;
			foreach(DataRowView drv in dvOrgs)
			{
				drv["OrgOrder"] = cnt++;
			}
			cont.Update();
			dvOrgs.Table = cont.GetNewTable("Organizations");
			dvOrgs.Sort = cont.SortKey;	 
			BindGrid();

			// With the root view on, only the tree frame is reloaded and told to reopen this form;
			// otherwise the whole window is replaced by Default.aspx carrying the current request
			// parameters.
			if( chkShowRoot.Checked )
			{
				Url pgTree = new Url("TreeViewForm.aspx");
				pgTree.Query.OrganizationID = cont.RequestParams.OrganizationID;
				pgTree.Query.MainFrameUrl = "OrganizationEditForm.aspx";				// 表示上再起動される場合は、TreeViewFormへ返る
				strClientScript = "parent.contents.document.location.replace('" + pgTree.GetUrlString() + "');";
			}
			else
			{
				Url pgTop = new Url("Default.aspx");
				pgTop.Query = cont.RequestParams;	// TreeViewFormへは返らずDefault.aspxへ返る(そのためのフレッグ)
				strClientScript = "top.document.location.replace('" + pgTop.GetUrlString() + "');";				
			}
		}

		public string WriteClientScript()
		{
			return strClientScript;
		}

		private void btnCancelDB_Click(object sender, System.EventArgs e)
		{
			// Throws away unsaved edits by reloading the table, then selects the first row or
			// clears the selection when none is left.
			dvOrgs.Table = cont.GetNewTable("Organizations");
			dvOrgs.Sort = cont.SortKey;	 
			BindGrid();
			if( dvOrgs.Count > 0 ) 
			{	
				dgOrgs.SelectedIndex=0;
				ShowRowData(dvOrgs[dgOrgs.SelectedItem.DataSetIndex]);
			}else{
				dgOrgs.SelectedIndex=-1;
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			if(dgOrgs.SelectedIndex >= 0)
			{
				ShowRowData(dvOrgs[dgOrgs.SelectedItem.DataSetIndex]);
			}
		}

		private void btnNew_Click(object sender, System.EventArgs e)
		{
			// With isAdd true, validation also rejects IDs already in the store or among unsaved
			// rows.
			if(IsValidate(true) == false)
			{
				AddNewRow();
				BindGrid();
			}
		}

		private bool IsOrgIDInDataViewExist(string strOrgID)
		{
			foreach(DataRowView drv in dvOrgs)
			{
				if( drv["OrgID"].ToString() == strOrgID )
				{
					return true;
				}
			}
			return false;
		}

		private bool IsOrgIDExist()
		{
			// Checks both the controller and the rows in dvOrgs, so rows that are added but not
			// yet saved count as duplicates.
			if( cont.IsOrganizationExist(txtOrgID.Text) || IsOrgIDInDataViewExist(txtOrgID.Text))
			{
				lblMessage.Text = "指定された組織IDは既に登録されています。";
				return true;
			}
			return false;
		}

		private bool IsValidate(bool isAdd)
		{
			//　必須チェック
			if (IsBlank(txtOrgID, "組織ID")) return true;
			if (IsZero(txtOrgID, "組織ID")) return true;
			// Rejects a backslash, < > + ? # & ' " or any whitespace anywhere in the ID.
			if (IsMatch(txtOrgID, @"[\\\<\>\+\?\#\&\'\""\s]", @"組織IDに \ < > + ? # & ' "" は登録できません。")) return true;
			if (isAdd && IsOrgIDExist()) return true;

			if (IsBlank(txtOrgName, "組織名(漢字)")) return true;
			if (IsMatch(txtOrgName, @"[\<\>]", "組織名(漢字)に < > は登録できません。")) return true;
			if (IsBlank(txtOrgNameKANA, "組織名(カナ)")) return true;
			if (IsMatch(txtOrgNameKANA, @"[\<\>]", "組織名(カナ)に < > は登録できません。")) return true;
			if (IsMatch(txtOrgNameENG, @"[\<\>]", "組織名(英語)に < > は登録できません。")) return true;
			if (IsMatch(txtOrgShortName, @"[\<\>]", "組織省略名(漢字)に < > は登録できません。")) return true;
			if (IsMatch(txtOrgShortNameKANA, @"[\<\>]", "組織省略名(カナ)に < > は登録できません。")) return true;
			if (IsMatch(txtOrgShortNameENG, @"[\<\>]", "組織省略名(英語)に < > は登録できません。")) return true;
			if (IsMatch(txtOrgTel, @"[\<\>]", "電話番号に < > は登録できません。")) return true;
			if (IsMatch(txtOrgMail, @"[\<\>]", "電子メールアドレスに < > は登録できません。")) return true;

			return false;
		}

		private bool IsZero(TextBox sender, string title)
		{
			// Only the exact text "0" is refused, the value UpdateRowData writes as OrgParentID
			// for root rows; "00" passes.
			if(sender.Text == "0")
			{
				lblMessage.Text = title + "には、0(ゼロ)を登録できません。";
				return true;
			}
			return false;
		}

		private bool IsMatch(TextBox sender, string pattern, string message)
		{
			if(Regex.IsMatch(sender.Text, pattern))
			{
				lblMessage.Text = message;
				return true;
			}
			return false;
		}

		private bool IsBlank(TextBox sender, string title)
		{
			// Only an empty string counts as blank, so a name of spaces passes this check.
			if(sender.Text.Length == 0)
			{
				lblMessage.Text = title + "は、必須入力です。";
				return true;
			}
			return false;
		}

		/// <summary>
		/// The ENG text boxes map to the OrgNameE and OrgShortNameE columns.
		/// </summary>
		private void ShowRowData(DataRowView row)
		{
			//　行の情報を入力項目に反映する
			txtOrgID.Text = row["OrgID"].ToString();
			txtOrgName.Text = row["OrgName"].ToString();
			txtOrgNameKANA.Text = row["OrgNameKANA"].ToString();
			txtOrgNameENG.Text = row["OrgNameE"].ToString();
			txtOrgShortName.Text = row["OrgShortName"].ToString();
			txtOrgShortNameKANA.Text = row["OrgShortNameKANA"].ToString();
			txtOrgShortNameENG.Text = row["OrgShortNameE"].ToString();
			txtOrgTel.Text = row["OrgTel"].ToString();
			txtOrgMail.Text = row["OrgMail"].ToString();
		}

		/// <summary>
		/// The parent is "0" in root view, otherwise the OrganizationID from the request. Always
		/// returns true.
		/// </summary>
		private bool UpdateRowData(DataRowView row)
		{
			//　入力内容を行へ反映する
			if(!chkShowRoot.Checked)
			{
				row["OrgParentID"] = cont.RequestParams.OrganizationID;
			}
			else
			{
				row["OrgParentID"] = "0";
			}
			row["OrgID"] = txtOrgID.Text;
			row["OrgName"] = txtOrgName.Text;
			row["OrgNameKANA"] = txtOrgNameKANA.Text;
			row["OrgNameE"] = txtOrgNameENG.Text;
			row["OrgShortName"] = txtOrgShortName.Text;
			row["OrgShortNameKANA"] = txtOrgShortNameKANA.Text;
			row["OrgShortNameE"] = txtOrgShortNameENG.Text;
			row["OrgTel"] = txtOrgTel.Text;
			row["OrgMail"] = txtOrgMail.Text;

			return true;
		}

		/// <summary>
		/// The new OrgOrder is the last row's value plus one; e.g. a last order of 5 gives 6, and
		/// an empty view gives 2. The save button renumbers these values later.
		/// </summary>
		private DataRowView AddNewRow()
		{
			//　新規行を行へ反映する
			int cnt = (dvOrgs.Count > 0)? (int) dvOrgs[dvOrgs.Count-1]["OrgOrder"] : 1;

			DataRowView drv = dvOrgs.AddNew();
			drv["OrgOrder"] = cnt + 1;
			UpdateRowData(drv);
			// EndEdit commits the pending row, so it is added to the table and shows in the view.
			drv.EndEdit();
			dgOrgs.SelectedIndex = dvOrgs.Count-1;
			return drv;
		}

		private void BindGrid()
		{
			dgOrgs.DataSource = dvOrgs;
			dgOrgs.DataBind();
		}

		/// <summary>
		/// Both OrgOrder values must hold ints for the cast.
		/// </summary>
		private void SwapOrder(DataRowView drv1, DataRowView drv2)
		{
			int tmp;
			tmp=(int)drv1["OrgOrder"];
			drv1["OrgOrder"] = drv2["OrgOrder"];
			drv2["OrgOrder"] = tmp;
		}

		private void chkShowRoot_CheckedChanged(object sender, System.EventArgs e)
		{
			// Reloads with the IsShowRoot value Page_Load set from the new checkbox state, then
			// selects the first row when there is one.
			dvOrgs.Table = cont.GetTable("Organizations");
			dvOrgs.Sort = cont.SortKey;	 
			BindGrid();

			if( dvOrgs.Count > 0 ) 
			{	
				dgOrgs.SelectedIndex=0;
				ShowRowData(dvOrgs[dgOrgs.SelectedItem.DataSetIndex]);
			}
		}

    private void btnUpdateDB_PreRender(object sender, EventArgs e) 
    {
      // The submit posts back only when the client function DBUpdateMsg does not return false.
      btnUpdateDB.Attributes.Add("onClick", @"javascript:return DBUpdateMsg();");
    }
	}
}
