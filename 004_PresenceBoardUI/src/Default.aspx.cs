/*
 * Works out the URLs of the toolbar, tree and main frames from the request parameters and exposes
 * them through three read-only properties. Page_Load first fills in a missing organization ID.
 * When neither a main frame URL nor an organization ID is given, it takes the logged-in user's
 * employee and organization IDs. Each frame then starts from thisUrl.Copy() and sets its own Path.
 */
using System;

using System.Data;

using PresenceBoard.Controller;

namespace PresenceBoard.UI
{
	public class Default : System.Web.UI.Page
	{
		string strTopUrl = null;
		string strLeftUrl = null;
		string strMainUrl = null;

		public string			TopFrameUrl			
		{
			get{ return strTopUrl; }
		}
		public string			LeftFrameUrl			
		{
			get{ return strLeftUrl; }
		}
		public string			MainFrameUrl			
		{
			get{ return strMainUrl; }
		}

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
			this.Load += new System.EventHandler(this.Page_Load);
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			ApplicationList				topCont	= new ApplicationList();
			Url							thisUrl	= new Url();

			thisUrl.Query = topCont.RequestParams;

			//初期起動で部門指定が無い場合、最初の部門を選択
			if( ! topCont.IsExistOrganization() ){
				//部門が設定されていない場合、部門登録画面へ
				thisUrl.Query.MainFrameUrl = "OrganizationEditForm.aspx";
				// With no organization at all, the main frame goes to the organization edit form
				// with OrganizationID "0".
				thisUrl.Query.OrganizationID = "0";
			}else{
				if(topCont.RequestParams.OrganizationID == null && 
				   topCont.RequestParams.MainFrameUrl != null ){
					//初期起動で部門指定が無い場合、最初の部門を選択
					DataTable	tblOrg = topCont.GetTable("Organizations");
					// Takes the first row, so the Organizations table must have at least one row
					// here.
					thisUrl.Query.OrganizationID = tblOrg.Rows[0]["OrgID"].ToString();
				}
			}
			
			//初期起動でメインフレームURLが無い場合、社員IDを指定しない社員情報ページを表示
			if(topCont.RequestParams.MainFrameUrl == null && topCont.RequestParams.OrganizationID == null){
				//社員IDの取得
				string		runUser = null;
				int			nDelimiter = Context.User.Identity.Name.LastIndexOf("\\");
				if(nDelimiter > 0){
					runUser = Context.User.Identity.Name.Substring(nDelimiter+1);
				}else{
					runUser = Context.User.Identity.Name;
				}
				EmployeeInfo	Info = new EmployeeInfo(runUser);
				DataRow			runEmployee = Info.GetEmployeeInfo();
				// When no employee matches, the IDs found above are not added.
				if(runEmployee != null){
					thisUrl.Query.EmployeeID = runEmployee["EmployeeID"].ToString();
					thisUrl.Query.OrganizationID = runEmployee["OrgID"].ToString();
				}
			}
			//トップフレーム
			Url			topUrl		= thisUrl.Copy();
			topUrl.Path				= "ToolbarForm.aspx";			
			strTopUrl				= topUrl.GetUrlString();

			//左フレーム
			Url			leftUrl		= thisUrl.Copy();
			leftUrl.Path			= "TreeViewForm.aspx";
			strLeftUrl				= leftUrl.GetUrlString();

			//右フレーム
			Url			mainUrl		= thisUrl.Copy();

			//右フレーム時、社員アイテム取得区分他の設定
			mainUrl.Query.UseEmpAName = true;

			//メインフレームUrlが無い時、
			if(mainUrl.Query.MainFrameUrl != null){
				//指定したメインフレームUrlを表示する
				mainUrl.Path			= mainUrl.Query.MainFrameUrl;
			}else if(mainUrl.Query.OrganizationID != null){
				//メインフレームUrlは無いが部門IDはある場合は、社員一覧表示
				mainUrl.Path = "ScheduleList.aspx";
			}else{
				//両フレームが無い場合は、簡易画面を表示
				mainUrl.Path			= "PortalSearchForm.aspx";
			}
			// The main path is picked in order: an explicit MainFrameUrl, else ScheduleList.aspx
			// when an organization ID is set, else PortalSearchForm.aspx. Only the main frame URL
			// gets UseEmpAName.
			strMainUrl				= mainUrl.GetUrlString();
		}
	}
}
