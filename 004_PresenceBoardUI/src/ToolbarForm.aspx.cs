/*
 * Builds the toolbar frame. It decides which icon links are visible, gives each icon hover images
 * and a mouse-down call, collects a script that adds each visible icon's text under it, and sets
 * the links' targets. Page_Load sets visibility first. Each icon's Load handler runs after it, so
 * Icon_OnLoad sees the final Visible values when it adds to strClientScript, and WriteClientScript
 * wraps that text in onLoadInnerText. Icon_PreRender fires once for each icon it is attached to
 * and sets every icon's URL each time. GetChangeModeUrl builds the Default.aspx links that switch
 * mode.
 */
using System;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using PresenceBoard.Controller;

namespace PresenceBoard.UI
{
	public class ToolbarForm : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Image imgSeparatorL;
		protected System.Web.UI.WebControls.Image imgSeparatorR;
		protected System.Web.UI.WebControls.HyperLink hlHelp;
		protected System.Web.UI.WebControls.HyperLink hlMyBackImg;
		protected System.Web.UI.WebControls.HyperLink hlSearchImg;
		protected System.Web.UI.WebControls.HyperLink hlReloadImg;
		protected System.Web.UI.WebControls.HyperLink hlIntraImg;
		protected System.Web.UI.WebControls.HyperLink hlInternetImg;
		protected System.Web.UI.WebControls.HyperLink hlEditEmpInfoImg;
		protected System.Web.UI.WebControls.HyperLink hlEditEmpOrderImg;
		protected System.Web.UI.WebControls.HyperLink hlEditAdminImg;
		protected System.Web.UI.WebControls.HyperLink hlEditOrgImg;
		protected System.Web.UI.WebControls.HyperLink hlEditTitleImg;
		protected System.Web.UI.WebControls.HyperLink hlMaintenanceImg;
		protected System.Web.UI.WebControls.HyperLink hlNormalImg;
		protected System.Web.UI.HtmlControls.HtmlForm Toolbar;
			
//-- フィールド定義 ここまで -----------------------------------------------------
		private string strClientScript = null;

//-- オーバーライド:OnInitメソッド --------------------------------------------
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

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.hlHelp.PreRender += new System.EventHandler(this.hlHelp_PreRender);
			this.hlHelp.Load += new System.EventHandler(this.Icon_OnLoad);
			this.hlMyBackImg.PreRender += new System.EventHandler(this.Icon_PreRender);
			this.hlMyBackImg.Load += new System.EventHandler(this.Icon_OnLoad);
			this.hlSearchImg.PreRender += new System.EventHandler(this.Icon_PreRender);
			this.hlSearchImg.Load += new System.EventHandler(this.Icon_OnLoad);
			this.hlReloadImg.Load += new System.EventHandler(this.Icon_OnLoad);
			this.hlIntraImg.PreRender += new System.EventHandler(this.Icon_PreRender);
			this.hlIntraImg.Load += new System.EventHandler(this.Icon_OnLoad);
			this.hlInternetImg.PreRender += new System.EventHandler(this.Icon_PreRender);
			this.hlInternetImg.Load += new System.EventHandler(this.Icon_OnLoad);
			this.hlEditEmpInfoImg.PreRender += new System.EventHandler(this.Icon_PreRender);
			this.hlEditEmpInfoImg.Load += new System.EventHandler(this.Icon_OnLoad);
			this.hlEditEmpOrderImg.PreRender += new System.EventHandler(this.Icon_PreRender);
			this.hlEditEmpOrderImg.Load += new System.EventHandler(this.Icon_OnLoad);
			this.hlEditAdminImg.PreRender += new System.EventHandler(this.Icon_PreRender);
			this.hlEditAdminImg.Load += new System.EventHandler(this.Icon_OnLoad);
			this.hlEditOrgImg.PreRender += new System.EventHandler(this.Icon_PreRender);
			this.hlEditOrgImg.Load += new System.EventHandler(this.Icon_OnLoad);
			this.hlEditTitleImg.PreRender += new System.EventHandler(this.Icon_PreRender);
			this.hlEditTitleImg.Load += new System.EventHandler(this.Icon_OnLoad);
			this.hlMaintenanceImg.PreRender += new System.EventHandler(this.Icon_PreRender);
			this.hlMaintenanceImg.Load += new System.EventHandler(this.Icon_OnLoad);
			this.hlNormalImg.PreRender += new System.EventHandler(this.Icon_PreRender);
			this.hlNormalImg.Load += new System.EventHandler(this.Icon_OnLoad);
			this.Load += new System.EventHandler(this.Page_Load);
		}

//-- イベントハンドラ ---------------------------------------------------------
		/// <summary>
		/// ページロード時に実行
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 評価するアカウントを設定してインスタンスを作成
			Authority auth = new Authority(Page.User.Identity.Name);
			bool bolAdmin = auth.IsAdmin();

			// アプリケーションの検索用にインスタンスを作る
			ApplicationList contApp = new ApplicationList();
			
			// ツールバーの表示非表示を判断する
			bool bolOrg = contApp.IsExistOrganization();
			// True whenever the request carries a MainFrameUrl; the visibility rules below depend
			// on it.
			bool bolInternetMode = (contApp.RequestParams.MainFrameUrl == null) ? false : true;

			// 一般表示画面では、検索ボタンを表示する
			hlSearchImg.Visible = bolOrg;
			hlReloadImg.Visible = true;
			// With organization data and no MainFrameUrl, the search, reload, my-department and
			// both flip icons show, and an admin also sees the maintenance icon. With a
			// MainFrameUrl, only search and reload show, plus, for an admin, the normal-mode icon
			// and the edit icons they have page rights for.
			hlMyBackImg.Visible = bolOrg && !bolInternetMode;
			hlInternetImg.Visible = bolOrg && !bolInternetMode;
			hlIntraImg.Visible = bolOrg && !bolInternetMode;

			// 管理者設定ボタンは、管理モードで管理者で組織データがあるときのみ表示
			hlMaintenanceImg.Visible = (!bolOrg || bolInternetMode) ? false : bolAdmin;


			// Manage mode needs organization data, a MainFrameUrl and an admin. Each edit icon
			// also needs page rights for its target form.
			bool bolManageMode = (!bolOrg || !bolInternetMode) ? false : bolAdmin;
			hlEditAdminImg.Visible = bolManageMode && auth.CheckPageAuth("AdminForm.aspx");
			hlEditEmpInfoImg.Visible = bolManageMode && auth.CheckPageAuth("EmployeeMoveForm.aspx");
			hlEditOrgImg.Visible = bolManageMode && auth.CheckPageAuth("OrganizationEditForm.aspx");
			hlEditTitleImg.Visible = bolManageMode && auth.CheckPageAuth("TitleForm.aspx");
			hlEditEmpOrderImg.Visible = bolManageMode && auth.CheckPageAuth("EmployeeOrderForm.aspx");
			hlNormalImg.Visible = bolManageMode;

			imgSeparatorL.Visible = bolOrg;
			// The right separator shows only for an admin, and only when organization data exists.
			imgSeparatorR.Visible = (!bolOrg) ? false : bolAdmin;
		}
		/// <summary>
		/// イベントハンドラ用クライアントスクリプト取得
		/// </summary>
		public string WriteClientScript()
		{
			// strClientScript is null when no icon added a line. Concatenation treats null as
			// empty, so the function body is then empty.
			return "function onLoadInnerText(){\n" + strClientScript + "}";
		}
		/// <summary>
		/// アイコンテキストのOnLoad時にスクリプトを生成する
		/// ◎画像のOn_Outを処理する
		/// ◎サブウィンドウを閉じる処理を追加
		/// ◎アイコンのテキストを表示するスクリプトを追加
		/// </summary>
		private void Icon_OnLoad(object sender, System.EventArgs e)
		{
			HyperLink obj = (HyperLink)sender;
			
			// On_Out
			string offimg = obj.ImageUrl;
			// The hover image is the same path with _off.gif replaced by _on.gif. A URL without
			// that suffix gets the same image for both states.
			string onimg = offimg.Replace("_off.gif", "_on.gif");
			obj.Attributes.Add("onmouseover", "this.children[0].src='" + onimg + "'");
			obj.Attributes.Add("onmouseout", "this.children[0].src='" + offimg + "'");
			
			// サブウィンドウを閉じる
			obj.Attributes.Add("onmousedown", "closeSubWindow();");

			// アイコンのテキスト表示用スクリプト
			if (obj.Visible && obj.ID != "hlHelp")
			{
				// Adds one line for each visible icon other than help. For example, for
				// hlSearchImg with text T: hlSearchImg.innerHTML = hlSearchImg.innerHTML +
				// '<BR>T';
				this.strClientScript += obj.ID + ".innerHTML = " + obj.ID + ".innerHTML + '<BR>" + obj.Text + "';\n";
			}
		}

		/// <summary>
		/// 各アイコンのPreRender 時 
		/// ◎わが部署アイコンのNavigateURLを設定
		/// ◎各アイコンのNavigateURLを設定
		/// </summary>
		private void Icon_PreRender(object sender, System.EventArgs e)
		{
			// ユーザ情報を取得する
			string strLogonName = Page.User.Identity.Name;
			
			// ドメイン部を削除
			int index = strLogonName.LastIndexOf("\\") + 1;
			string strOpeID = strLogonName.Substring(index);
			
			// 社員情報クラスのインスタンスを作る
			EmployeeInfo contEmp =new EmployeeInfo(strOpeID);
			
			// ユーザの情報を取得する
			DataRow row = contEmp.GetEmployeeInfo() ;
			
			// Without an employee row for the logged-on user, the my-department icon is disabled
			// instead of given a link.
			if  ( row != null)
			{
				string orgID = row["OrgID"].ToString();
				//わが部署アイコン
				hlMyBackImg.NavigateUrl = "javascript:GoMySchedule(\"" + strOpeID + "\", \"" + orgID + "\")";
			}
			else
			{
				//わが部署アイコンの無効化
				hlMyBackImg.Enabled = false;
			}
			
			
			//現在登録されている Internet FlipのURLを Configファルから取得
			hlIntraImg.NavigateUrl = ConfigurationSettings.AppSettings["Internet"];

			//現在登録されている Intranet FlipのURLを Configファルから取得
			hlInternetImg.NavigateUrl = ConfigurationSettings.AppSettings["Intranet"];
			
			// 検索用のリクエストを作れるようにURLクエリ部分を取り出す
			Url url = new Url(this.Page.Request);
			
			// URLをコピー
			Url searchUrl = url.Copy();
			
			// 検索画面へのアドレスを取得するためにパスを変更
			searchUrl.Path = "SearchResultForm.aspx";
			// The search link has the same query as the current request, with the path swapped to
			// SearchResultForm.aspx.
			hlSearchImg.NavigateUrl = searchUrl.GetUrlString();

			// 管理モードへ変更
			hlMaintenanceImg.NavigateUrl = GetChangeModeUrl("EmployeeMoveForm.aspx");

			// 管理モードを通常選択に
			hlNormalImg.NavigateUrl = GetChangeModeUrl(null);

			// 管理者画面へ
			hlEditAdminImg.NavigateUrl = GetChangeModeUrl("AdminForm.aspx");
			
			// システム画面へ
			hlEditEmpInfoImg.NavigateUrl = GetChangeModeUrl("EmployeeMoveForm.aspx");
			
			// 組織画面へ
			hlEditOrgImg.NavigateUrl = GetChangeModeUrl("OrganizationEditForm.aspx");
			
			// タイトル画面へ
			hlEditTitleImg.NavigateUrl = GetChangeModeUrl("TitleForm.aspx");
			
			// 社員順画面へ
			hlEditEmpOrderImg.NavigateUrl = GetChangeModeUrl("EmployeeOrderForm.aspx");

		}
		/// <summary>
		/// モード切替用のURLを作成する
		/// </summary>
		private string GetChangeModeUrl(string mainFramePageName)
		{
			// 戻り先URLをQueryを含めて作る
			Url backUrl = new Url("Default.aspx");
			
			// Internet 表示
			if (mainFramePageName != null)
			{
				// A null page name leaves MainFrameUrl unset here, and hlNormalImg uses that to
				// return to normal mode.
				backUrl.Query.MainFrameUrl = mainFramePageName;
			}

			// 組織選択解除
			backUrl.Query.OrganizationID = null;

			// Every mode link clears OrganizationID and is handed to the client function
			// ChangeApplicationMode instead of being navigated to directly.
			return "javascript:ChangeApplicationMode(\"" + backUrl.GetUrlString() + "\");";
		}

		
		/// <summary>
		/// ヘルプメニュー
		/// </summary>
		private void hlHelp_PreRender(object sender, System.EventArgs e)
		{ 
			// ヘルプを新規ウィンドウで開く
			
			Url url = new Url(Request);
			// The help page depends on whether the request has a MainFrameUrl. It opens in a
			// fixed-size window, 950 by 650.
			string	pathName = (url.Query.MainFrameUrl == null) ? "Help/PBUModeDefault.htm" : "Help/PBMModeDefault.htm";
			hlHelp.Attributes.Add( "onClick" , "javascript:window.open('" + pathName 
					+ "', 'PBMFrameset', 'toolbar=no, location=no, directores=no, status=yes, scrollbars=yes, resizable=no, width=950, height=650');");
			hlHelp.Attributes.Add( "style" , "cursor:hand;");
		}
	}
}
