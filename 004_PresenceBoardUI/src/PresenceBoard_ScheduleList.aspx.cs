/*
 * Shows employee and organization schedules in a sortable grid, with a menu control for one-click
 * status changes and an edit control for details. Page_Load wires the control events and binds the
 * grid on every request. Handlers write a ScheduleItem through cont.Update and then rebind.
 * SortKey and CurrentEmployee keep the sort and the selected employee in ViewState. PreRender adds
 * client click handlers to each row and stores the row to select in strEmpID, which
 * WriteClientEmpID returns to the markup.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;

using PresenceBoard.Controller;
using PresenceBoard.UI.UserCtrl;
using PresenceBoard.UI.ClientScript;

namespace PresenceBoard.UI
{
	/// <summary>
	/// ScheduleList の概要の説明です。
	/// </summary>
	public class ScheduleList : System.Web.UI.Page
	{
		protected CtrlScheduleEdit ctrlScheduleEdit;
		protected CtrlViewOrganization ctrlViewOrganization;
		protected CtrlMenu ctrlMenu;
		protected DataGrid dgScheduleList;

		//　変数宣言
		protected PresenceBoard.Controller.ScheduleList cont;
		protected DataView dvScheduleList;
		protected String strEmpID = "";
		protected String strOrgID = "";

		public ScheduleList() : base()
		{
			// Created in the constructor, so both exist before Page_Load and every handler use
			// them.
			cont = new PresenceBoard.Controller.ScheduleList();
			dvScheduleList = new DataView();
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			//　コントロールのイベントを定義
			ctrlMenu.Click += new CtrlMenu.EventHandler(ScheduleList_MenuClick);
			ctrlScheduleEdit.Cancel += new CtrlScheduleEdit.EventHandler(ScheduleEdit_Cancel);
			ctrlScheduleEdit.Update += new CtrlScheduleEdit.EventHandlerUpdate(ScheduleEdit_Update);

			//　スケジュールをリスト表示する
			BindGrid();
		}

		private void ScheduleList_MenuClick(object sender, EventArgsMenuClick e)
		{
			//　ここから　メニュークリックに関するイベント
			if(e.CommandType == EventArgsMenuClick.Command.ChangeCondition)
			{
				//　ワンクリックで状況を登録
				PresenceBoard.Controller.Item.ScheduleItem itm = new PresenceBoard.Controller.Item.ScheduleItem();
				// A one-click change sets only the condition and clears the return time and memo.
				itm.EmployeeID = e.EmployeeID;
				itm.Condition = e.CommandArgument;
				itm.ReturnTime = "";
				itm.Memo = "";
				itm.TimeStamp = DateTime.Now;
				cont.Update(itm);
			}		
			else if(e.CommandType == EventArgsMenuClick.Command.EditConditionDetail )
			{
				//　編集画面表示
				ctrlScheduleEdit.Visible = true;
				ctrlScheduleEdit.DataBind(e.EmployeeID);
			}
			BindGrid();
			//　選択ユーザーを記録する
			CurrentEmployee = e.EmployeeID;
			//　ここまで　メニュークリックに関するイベント
		}

		private void ScheduleEdit_Cancel(object sender, EventArgs e)
		{
			ctrlScheduleEdit.Visible = false;
			BindGrid();
		}

		private void ScheduleEdit_Update(object sender, EventArgsScheduleUpdate e)
		{
			// Reads the employee recorded by ScheduleList_MenuClick through CurrentEmployee,
			// without its fallback to the request parameter.
			string strEmpID = this.ViewState["EmployeeID"].ToString();
	
			PresenceBoard.Controller.Item.ScheduleItem itm = new PresenceBoard.Controller.Item.ScheduleItem();
			itm.Memo = e.Memo;
			itm.Condition = e.Condition;
			itm.TimeStamp = DateTime.Now;
			itm.ReturnTime = e.ReturnTime;
			itm.EmployeeID = strEmpID;

			cont.Update(itm);
			BindGrid();
		}

		public void BindGrid()
		{
			String strAsc = @"<IMG src=""images/s_down.gif"" border=""0"" align=""top"">";
            String strDes = @"<IMG src=""images/s_up.gif"" border=""0"" align=""top"">";

			dvScheduleList.Table = cont.GetTable("Schedules");

			String order=null;
			// Type is sorted in the same direction as the key; e.g. "Name DESC" gives "Type
			// DESC,Name DESC", and the default gives "Type,EmployeeOrder, EmployeeNameKANA".
			if(Regex.IsMatch(SortKey, " DESC$"))
			{
				order = " DESC";
			}
			dvScheduleList.Sort = "Type" + order + "," + SortKey;

			foreach (System.Web.UI.WebControls.DataGridColumn col in dgScheduleList.Columns)
			{
				// The footer text marks columns that got an arrow, so old icons are removed before
				// new ones are added and repeated binds don't stack them.
				Match mat = Regex.Match(col.FooterText, @"^[△▽]$");
				if (mat.Success)
				{
					col.HeaderText = col.HeaderText.Replace( strDes, "");
					col.HeaderText = col.HeaderText.Replace( strAsc, "");
				}

				// The column whose sort expression starts the key gets the up icon and △ for DESC,
				// otherwise the down icon and ▽.
				if (SortKey.StartsWith(col.SortExpression) )
				{
					if (SortKey.EndsWith("DESC" ))
					{
						col.HeaderText += strDes;
						col.FooterText = "△";
					}
					else
					{
						col.HeaderText += strAsc;
						col.FooterText = "▽";
					}
				}
			}
			dgScheduleList.DataSource = dvScheduleList;
			dgScheduleList.DataBind();
		}

		private void dgScheduleList_PreRender(object sender, EventArgs e)
		{	
			dgScheduleList.Attributes.Add("style", "TABLE-LAYOUT:fixed");
			dgScheduleList.Attributes.Add("borderColorDark", "#999999");
			dgScheduleList.Attributes.Add("borderColorLight", "#FFFFFF");
			dgScheduleList.Attributes.Add("frame", "below");
			dgScheduleList.Attributes.Add("border", "1");
			foreach(DataGridItem di in dgScheduleList.Items)
			{
				string type		= (string)dvScheduleList[di.DataSetIndex]["Type"];
				string mail1	= (string)dvScheduleList[di.DataSetIndex]["Mail1"];
				string mail2	= (string)dvScheduleList[di.DataSetIndex]["Mail2"];
				string empId	= (string)dvScheduleList[di.DataSetIndex]["EmployeeID"];
			
				// Rows with Type "Emp" are employees; all others are organizations and are shown
				// in green.
				if( type == "Emp")
				{
					FunctionCall func;
					func = new FunctionCall("ListOnClickEmp");
					func.AddParam("this");
					func.AddParamAsString(empId);
					func.AddParamAsString(mail1);
					func.AddParamAsString(mail2);
					// The last argument is true while the edit control is hidden.
					func.AddParam( (!ctrlScheduleEdit.Visible).ToString().ToLower() );
					di.Attributes.Add("onmouseup", func.GetFunctionCallString() );

					func = new FunctionCall("ListOnDblClickEmp");
					func.AddParam("this");
					func.AddParamAsString(empId);
					di.Attributes.Add("onDblClick", func.GetFunctionCallString() );

					// The selEmpId from the request takes priority; only employee rows fall back
					// to CurrentEmployee when that parameter is missing or empty.
					if(Request["selEmpId"] != "" && Request["selEmpId"] == empId )
					{
						dgScheduleList.SelectedIndex=di.ItemIndex;
						strEmpID = Request["selEmpID"];
					}
					else if((Request["selEmpId"] == null || Request["selEmpId"] == "") && empId == CurrentEmployee)
					{
						dgScheduleList.SelectedIndex=di.ItemIndex;
						strEmpID = CurrentEmployee;
					}
				}
				else
				{
					FunctionCall func;
					func = new FunctionCall("ListOnClickOrg");
					func.AddParam("this");
					func.AddParamAsString(empId);
					di.Attributes.Add("onmouseup", func.GetFunctionCallString() );

					func = new FunctionCall("ListOnDblClickOrg");
					func.AddParam("this");
					func.AddParamAsString(empId);
					di.Attributes.Add("onDblClick", func.GetFunctionCallString() );
	
					if(Request["selEmpId"] != "" && Request["selEmpId"] == empId )
					{
						dgScheduleList.SelectedIndex=di.ItemIndex;
						strEmpID = Request["selEmpID"];
					}

					di.ForeColor = Color.Green;
				}

				foreach (TableCell tc in di.Cells)
				{
					// The tooltip repeats the cell text, except for cells holding only &nbsp; or
					// <BR>.
					if(tc.Text == "&nbsp;" || tc.Text == "<BR>")
					{
						tc.ToolTip = "";
					}
					else
					{
						tc.ToolTip = tc.Text;
					}
					//　IE5だとNoWrap=falseの時スペース等が嫌な所で折り返されるのでここでTrueにしておく
					tc.Wrap = false;
				}
				
				//Add location
                di.Cells[0].Text = @"<a name=""" + empId + @"""></a>" + di.Cells[0].Text;

				//　行全体でクリックを取る。
				//　クリック列を修正して、DataGridをLinkButtonを配置する形に切り替えた場合は不要
				di.Attributes.Add("style", "cursor:hand;overflow:hidden;");
			}
		}

		/// <summary>
		/// Empty unless PreRender matched a row to select.
		/// </summary>
		public string WriteClientEmpID()
		{
			return strEmpID;
		}
		private string SortKey
		{
			get
			{
				string str = @"EmployeeOrder, EmployeeNameKANA";
				if( this.ViewState["SortKey"] != null)
					str = this.ViewState["SortKey"].ToString();
				return str;
			}
			set
			{ 
				this.ViewState["SortKey"] = value; 
			}
		}

		private void dgScheduleList_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// A second click on the same column switches to DESC; a third click compares "X DESC"
			// with "X", finds no match, and goes back to ascending.
			if(SortKey == e.SortExpression)
			{
				SortKey = e.SortExpression + " DESC";
			}
			else
			{
				SortKey = e.SortExpression;
			}
			BindGrid();
		}

		private string CurrentEmployee
		{
			get
			{
				// Falls back to the EmployeeID request parameter until a menu click stores one in
				// ViewState.
				string str = cont.RequestParams.EmployeeID;
				if(this.ViewState["EmployeeID"] != null)
					str = this.ViewState["EmployeeID"].ToString();
				return str;
			}
			set
			{
				this.ViewState["EmployeeID"] = value;
			}
		}


		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: この呼び出しは、ASP.NET Web フォーム デザイナで必要です。
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		デザイナ サポートに必要なメソッドです。このメソッドの内容を
		///		コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgScheduleList.PreRender += new System.EventHandler(this.dgScheduleList_PreRender);
			this.dgScheduleList.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgScheduleList_SortCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}
	}
}
