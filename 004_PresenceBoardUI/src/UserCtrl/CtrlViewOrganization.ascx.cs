/*
 * Shows the selected organization's path, phone number and mail link, or a red prompt when no
 * organization is selected. On load, the OrganizationID request parameter decides which is shown,
 * and DataBind follows parent links up to the root.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace PresenceBoard.UI.UserCtrl
{
	/// <summary>「組織表示」コントロール
	/// </summary>
	public abstract class CtrlViewOrganization: System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Label lblOrgPath;
		protected System.Web.UI.WebControls.Label lblTel;
		protected System.Web.UI.WebControls.HyperLink hlMail;

		protected PresenceBoard.Controller.ApplicationList		cont	= new PresenceBoard.Controller.ApplicationList();
		
		#region Web フォーム デザイナで生成されたコード

		override protected void OnInit( EventArgs e )
		{
			//
			// CODEGEN : この呼び出しは、ASP.NET Web フォーム デザイナで必要です。
			// 
			InitializeComponent();
			base.OnInit( e );
		}

		/// <summary>
		///     デザイナ サポートに必要なメソッドです。このメソッドの内容を
		///     コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler( this.Page_Load );
		}
		#endregion

		private void Page_Load( object sender, EventArgs e )
		{
			// Reset text
			lblOrgPath.Text = "";

			String orgID = cont.RequestParams.OrganizationID;
			if( orgID != null && orgID.Length > 0 )
			{
				// 選択された組織の組織パスを取得して表示する
				DataBind();
			}
			else
			{
				lblOrgPath.Text = "組織を選択してください。";
				lblOrgPath.ForeColor = Color.Red;
				return;
			}
		}

		private void DataBind()
		{
			DataTable		dt		= cont.GetTable( "Organizations" );
			String			strID	= cont.RequestParams.OrganizationID;
			string			strOrgName = "";

			// The ID "0" marks the root and ends the walk.
			while( strID != "0" )
			{
				String			strCon	= "OrgID='" + strID.Replace( "'", "''" ) + "'";
				DataRow[]		rows	= dt.Select( strCon );

				// An unknown ID ends the walk and leaves the path label empty.
				if( rows.Length == 0 )
					return;
				DataRow			row		= rows[0];
				strID = row["OrgParentID"].ToString();
				// Only the first row, the selected organization itself, fills in the phone number
				// and mail link.
				if( strOrgName.Length == 0 )
				{
					lblTel.Text = row["OrgTel"].ToString();
					hlMail.Text = row["OrgMail"].ToString();
					hlMail.NavigateUrl = "mailto:" + hlMail.Text;
				}
				strOrgName = row["OrgName"] + "　" + strOrgName;
			}

			lblOrgPath.Text = strOrgName;
		}
	}
}
