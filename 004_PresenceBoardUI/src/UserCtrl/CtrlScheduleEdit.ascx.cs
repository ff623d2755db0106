/*
 * Shows one employee's schedule for editing and reports the result through the Update and Cancel
 * events. DataBind reads the matching Schedules row and preselects the return time and condition.
 * PreRender handlers attach client script to the radio list and both buttons, and the Update click
 * gathers the entered values into an EventArgsScheduleUpdate. The client script on both buttons
 * appends the employee ID as an anchor to the form action.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace PresenceBoard.UI.UserCtrl
{
	/// <summary>
	///		スケジュール編集コントロール
	/// </summary>
	public abstract class CtrlScheduleEdit : System.Web.UI.UserControl
	{
		public delegate void EventHandlerUpdate( object sender, EventArgsScheduleUpdate e );
		public delegate void EventHandler( object sender, EventArgs e );

		protected System.Web.UI.WebControls.TextBox txtMemo;
		protected System.Web.UI.WebControls.DropDownList ddlReturnTime;
		protected System.Web.UI.WebControls.TextBox txtOtherCondition;
		protected System.Web.UI.WebControls.RadioButtonList radioCondition;

		protected System.Web.UI.WebControls.Label lblPhoneNbr;

		protected System.Web.UI.WebControls.Button btnCancel;
		protected System.Web.UI.WebControls.Button btnUpdate;
        protected System.Web.UI.WebControls.Label lblName;

        public event EventHandlerUpdate Update;
		public event EventHandler Cancel;

		#region Web フォーム デザイナで生成されたコード

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN : この呼び出しは、ASP.NET Web フォーム デザイナで必要です。
			// 
            InitializeComponent();
			base.OnInit(e);
		}


        private void InitializeComponent()
		{
            this.radioCondition.PreRender += new System.EventHandler(this.radioCondition_PreRender);
            this.btnUpdate.PreRender += new System.EventHandler(this.btnUpdate_PreRender);
			this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            this.btnCancel.PreRender += new System.EventHandler(this.btnCancel_PreRender);
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
        }
		#endregion

        public void DataBind(string selectedEmployee)
        {
            PresenceBoard.Controller.ScheduleList cont = new PresenceBoard.Controller.ScheduleList();
            
            // Get Datatable
		    string			strCondition = "EmployeeID='" + selectedEmployee.Replace( "'", "''" ) + "'";
    		DataTable		dt			= cont.GetTable( "Schedules" );
			DataRow[]		rows		= dt.Select( strCondition );
            
			// 担当者
			this.txtMemo.Text = rows[0]["Memo"].ToString();
			this.lblName.Text = rows[0]["EmployeeName"].ToString();
			this.lblPhoneNbr.Text = rows[0]["Telephone2"].ToString();

			// 戻り時間
            string strReturnTime = rows[0]["ReturnTime"].ToString() == "<BR>" ? "09:00" : rows[0]["ReturnTime"].ToString();
					
            if (strReturnTime != null)
            {
                ListItem itemReturnTime = this.ddlReturnTime.Items.FindByText(strReturnTime);
                // When no list item has that text, IndexOf yields -1.
                int IndexReturnTime = this.ddlReturnTime.Items.IndexOf(itemReturnTime);
                this.ddlReturnTime.SelectedIndex = IndexReturnTime;
            }
            
			// 事情
            string strCondition2 = rows[0]["Condition"].ToString();
						
			// The "(M)" marker is removed only when the return time is an empty string. A "<BR>"
			// value has already become 09:00 at this point, so it keeps the marker.
			if( strReturnTime == "" && strCondition2.IndexOf("(M)")>-1)
			{
				strCondition2 = strCondition2.Replace("(M)","");
			}

            if (this.radioCondition.Items.FindByValue(strCondition2) != null)
            {
                ListItem itemCondition = this.radioCondition.Items.FindByValue(strCondition2);
                int IndexCondition = this.radioCondition.Items.IndexOf(itemCondition);
                this.radioCondition.SelectedIndex = IndexCondition;
            }
            else
            {
                // An empty condition with a "<BR>" return time selects the 予定なし item. Any other
                // unmatched text selects the last item and is copied into the free-text box.
                if (strCondition2.Length == 0 && rows[0]["ReturnTime"].ToString() == "<BR>")
                {
                    ListItem itemCondition = this.radioCondition.Items.FindByValue("予定なし");
                    int IndexCondition = this.radioCondition.Items.IndexOf(itemCondition);
                    this.radioCondition.SelectedIndex = IndexCondition;
                }
                else
                {
                    this.radioCondition.Items[this.radioCondition.Items.Count - 1].Selected = true;
                    this.txtOtherCondition.Text = strCondition2;
                }
            }

        }

        private void radioCondition_PreRender(object sender, System.EventArgs e)
		{
			// ラジオボタンクリック時のクライアント処理を設定する
			this.radioCondition.Attributes.Add("onclick","javascript:OnClickDisplay();");
		}

		// Updateボタンのクリック時イベントハンドラ
		private void btnUpdate_Click(object sender, System.EventArgs e)
		{
			// パラメータをまとめて渡す
			EventArgsScheduleUpdate	eu	= new EventArgsScheduleUpdate();

			// 不在情報
			eu.Name			= lblName.Text;
			eu.PhoneNbr		= lblPhoneNbr.Text;
			eu.Memo			= this.txtMemo.Text;
			// Selecting 予定なし sends an empty return time, whatever the drop-down shows.
			eu.ReturnTime	= radioCondition.SelectedItem.Value.Equals("予定なし") ? "" : this.ddlReturnTime.SelectedItem.Text;
			// The value "4" takes the condition from the free-text box instead of the radio value.
			if (!this.radioCondition.SelectedItem.Value.Equals("4")){
				eu.Condition = this.radioCondition.SelectedItem.Value;
			}else{
				eu.Condition = this.txtOtherCondition.Text;
			}
			
			
			// イベントを通知する
			if(this.Update != null)
				this.Update( sender, eu );
		}

		private void btnUpdate_PreRender(object sender, System.EventArgs e)
		{
			PresenceBoard.Controller.Url url =new PresenceBoard.Controller.Url( this.Request );
			// The employee ID comes from the request URL and is JavaScript-encoded before it is
			// placed inside the quoted script strings.
			string employeeID = HttpUtility.JavaScriptStringEncode( url.Query.EmployeeID );
			String eventStr = "javascript:";
			eventStr += "ScheduleList.selEmpID.value = \"" + employeeID + "\";";
			eventStr += "ScheduleList.action = ScheduleList.action + \"#" + employeeID + "\";";
			// Returning OnClickUpdate's result lets the client script cancel the submit.
			eventStr += "return OnClickUpdate();";
			this.btnUpdate.Attributes.Add( "onClick" , eventStr );
		}

		// Cancelボタンのクリック時イベントハンドラ
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			if( this.Cancel != null )
				this.Cancel( sender, e );
		}

		private void btnCancel_PreRender(object sender, System.EventArgs e)
		{
			String eventStr = "javascript:";
			// The anchor is read from the selEmpID field when the button is clicked, not from the
			// URL.
			eventStr += "ScheduleList.action = ScheduleList.action + \"#\" + ScheduleList.selEmpID.value;";
			this.btnCancel.Attributes.Add("onClick" , eventStr );
		}

	}
}
