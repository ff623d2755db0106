using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using PresenceBoard.Controller;

namespace PresenceBoard.UI
{
	/// <summary>
	/// TreeViewForm の概要の説明です。
	/// </summary>
	public class TreeViewForm : System.Web.UI.Page
	{
		#region フィールド定義
		protected PresenceBoard.UI.UserCtrl.CtrlTreeViewOrg ctrlTvOrgs;
		#endregion
		
		#region オーバーライド:OnInitメソッド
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
		#endregion

		#region Webフォームデザイナ生成コード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region ページロードイベントハンドラ
		/// <summary>
		/// ページロードイベントハンドラ
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			//初回表示の時 
			if (!IsPostBack)
			{
				// URLクエリ部を取り出す
				Url url = new Url(Request);

				// Treeviewコントロールの初期化
				ctrlTvOrgs.Target ="main";
				// The tree opens at the organisation given in the query. It is bound only on the
				// first request, and postbacks rely on the control's own state.
				ctrlTvOrgs.ExpandOrgID = url.Query.OrganizationID;
				ctrlTvOrgs.TreeViewBind();
			}	
		}
		#endregion
	}
}
