/*
 * Collects employee search terms from text boxes into an EmployeeItem and passes it to subscribers
 * of Search. The kanji name fields are always used, and the detail fields (kana, organization,
 * title, job, phone, mail) are used only while the detail panel is expanded. Expaned and
 * ExpanedButtonVisible live in ViewState, so they survive postbacks. PreRender applies them to the
 * panel and the toggle button after the click handlers have run.
 */
namespace PresenceBoard.UI.UserCtrl
{
	using System;
	using System.Web.UI.WebControls;
	using PresenceBoard.Controller.Item;

	/// <summary>
	/// 社員検索コントロール
	/// 入力された項目を部分一致の検索条件にして Search イベントで通知します。
	/// </summary>
	public abstract class CtrlEmployeeSearch : System.Web.UI.UserControl
	{
		public delegate void EventHandler(object sender, EventArgsSearchEmployee e);

		protected System.Web.UI.WebControls.TextBox txtFamilyNameKNJ;
		protected System.Web.UI.WebControls.TextBox txtGivenNameKNJ;
		protected System.Web.UI.WebControls.TextBox txtFamilyNameKANA;
		protected System.Web.UI.WebControls.TextBox txtGivenNameKANA;
		protected System.Web.UI.WebControls.TextBox txtOrgName;
		protected System.Web.UI.WebControls.TextBox txtTitleName;
		protected System.Web.UI.WebControls.TextBox txtJobDesc;
		protected System.Web.UI.WebControls.TextBox txtTelephone;
		protected System.Web.UI.WebControls.TextBox txtMail;
		protected System.Web.UI.WebControls.Panel pnlDetail;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Button btnExpand;

		/// <summary>
		/// 検索ボタンが押された時
		/// </summary>
		public event EventHandler Search;

		#region Web フォーム デザイナで生成されたコード

		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.btnExpand.Click += new System.EventHandler(this.btnExpand_Click);
			this.PreRender += new System.EventHandler(this.CtrlEmployeeSearch_PreRender);
		}
		#endregion

		/// <summary>
		/// 詳細な検索項目を表示するかどうか
		/// </summary>
		public bool Expaned
		{
			// With nothing stored yet, the control starts expanded; ExpanedButtonVisible likewise
			// defaults to true.
			get{ return ViewState["Expaned"] == null || (bool)ViewState["Expaned"]; }
			set{ ViewState["Expaned"] = value; }
		}

		/// <summary>
		/// 詳細表示の切り替えボタンを表示するかどうか
		/// </summary>
		public bool ExpanedButtonVisible
		{
			get{ return ViewState["ExpanedButtonVisible"] == null || (bool)ViewState["ExpanedButtonVisible"]; }
			set{ ViewState["ExpanedButtonVisible"] = value; }
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			// 表示されていない項目は条件にしない
			EmployeeItem key = new EmployeeItem();
			key.FamilyNameKNJ = txtFamilyNameKNJ.Text;
			key.GivenNameKNJ = txtGivenNameKNJ.Text;
			if (Expaned)
			{
				key.FamilyNameKANA = txtFamilyNameKANA.Text;
				key.GivenNameKANA = txtGivenNameKANA.Text;
				key.OrgName = txtOrgName.Text;
				key.TitleName = txtTitleName.Text;
				key.JobDesc = txtJobDesc.Text;
				key.Telephone = txtTelephone.Text;
				key.Mail = txtMail.Text;
			}
			if (Search != null)
			{
				Search(this, new EventArgsSearchEmployee(key));
			}
		}

		private void btnExpand_Click(object sender, System.EventArgs e)
		{
			// This only flips the ViewState value; the panel and the button text follow in
			// PreRender. For example, true becomes false, and the button then reads 詳細検索.
			Expaned = !Expaned;
		}

		private void CtrlEmployeeSearch_PreRender(object sender, System.EventArgs e)
		{
			pnlDetail.Visible = Expaned;
			btnExpand.Visible = ExpanedButtonVisible;
			btnExpand.Text = Expaned ? "簡易検索" : "詳細検索";
		}
	}
}
