/*
 * Hosts the employee search control, kept expanded and with its expand button hidden. On its
 * Search event, the handler gives the search key to an EmployeeList as EmployeeCondition. It then
 * redirects to SearchResultForm.aspx using the current request's query with search mode turned on.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using PresenceBoard.Controller;
using PresenceBoard.UI.UserCtrl;

namespace PresenceBoard.UI
{
	/// <summary>
	/// PortalSearchForm の概要の説明です。
	/// </summary>
	public class PortalSearchForm : System.Web.UI.Page
	{
		protected PresenceBoard.UI.UserCtrl.CtrlEmployeeSearch ctrlEmployeeSearch;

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

			this.Load += new System.EventHandler(this.Page_Load);

		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			ctrlEmployeeSearch.Expaned = true;
			ctrlEmployeeSearch.ExpanedButtonVisible = false;
			// Event subscriptions are not kept between requests, so the handler is attached on
			// every load.
			ctrlEmployeeSearch.Search +=new CtrlEmployeeSearch.EventHandler(EmployeeSearch_Search);
		}

		private void EmployeeSearch_Search(object sender, EventArgsSearchEmployee e)
		{
			EmployeeList cont = new EmployeeList();
			cont.EmployeeCondition = e.SearchKey;					// 該当社員を取得する
			Url pg = new Url(this.Request);
			pg.Query.SearchMode = true;								// 検索モードでフォームを呼び出す
			pg.Path = "SearchResultForm.aspx";
			pg.RedirectPage();
		}

	}
}
