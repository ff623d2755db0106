/*
 * Combines a dropdown list, an alias text box and a search button into one employee picker. It
 * raises the button click and the list's selection change again as its own Click and
 * SelectedIndexChanged events, with the control itself as sender. The host page fills the list
 * through BindList and reads SelectedItem or Text.
 */
namespace PresenceBoard.UI.UserCtrl
{
	using System;
	using System.Web.UI.WebControls;
	using PresenceBoard.UI.Decorator;

	/// <summary>
	/// 社員選択コントロール
	/// ドロップダウンリストから選択するか、エイリアスを入力して検索ボタンを押します。
	/// エイリアスから社員を探すのは利用する画面側です。
	/// </summary>
	public abstract class CtrlDdlSelectedSerach : System.Web.UI.UserControl
	{
		public delegate void EventHandler(object sender, System.EventArgs e);

		protected System.Web.UI.WebControls.DropDownList ddlSelect;
		protected System.Web.UI.WebControls.TextBox txtAlias;
		protected System.Web.UI.WebControls.Button btnSerach;

		/// <summary>
		/// 検索ボタンが押された時
		/// </summary>
		public event EventHandler Click;

		/// <summary>
		/// ドロップダウンリストの選択が変わった時
		/// </summary>
		public event EventHandler SelectedIndexChanged;

		#region Web フォーム デザイナで生成されたコード

		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
			this.btnSerach.Click += new System.EventHandler(this.btnSerach_Click);
			this.ddlSelect.SelectedIndexChanged += new System.EventHandler(this.ddlSelect_SelectedIndexChanged);
		}
		#endregion

		/// <summary>
		/// リストの内容を設定します。
		/// </summary>
		/// <param name="type">リストの種類</param>
		public void BindList(DdlType type)
		{
			// The decorator chosen by type fills ddlSelect, so call this before Selected, or no
			// value can be found.
			DropDownListDecorator.CreateDDLDecorator(type, ddlSelect).BindList();
		}

		/// <summary>
		/// 選択されている項目
		/// </summary>
		public ListItem SelectedItem
		{
			get{ return ddlSelect.SelectedItem; }
		}

		/// <summary>
		/// 値が一致する項目を選択します。見つからない場合は選択を変えません。
		/// </summary>
		public void Selected(string value)
		{
			ListItem item = ddlSelect.Items.FindByValue(value);
			if (item != null)
			{
				// An unknown value leaves the current selection as it was, so the caller cannot
				// tell from this call whether the value matched.
				ddlSelect.SelectedIndex = ddlSelect.Items.IndexOf(item);
			}
		}

		/// <summary>
		/// 入力されたエイリアス
		/// </summary>
		public string Text
		{
			get{ return txtAlias.Text; }
		}

		/// <summary>
		/// 選択が変わった時にポストバックするかどうか
		/// </summary>
		public bool DdlAutoPostback
		{
			get{ return ddlSelect.AutoPostBack; }
			set{ ddlSelect.AutoPostBack = value; }
		}

		private void btnSerach_Click(object sender, System.EventArgs e)
		{
			// With no subscriber the click is dropped without notice.
			if (Click != null)
			{
				Click(this, e);
			}
		}

		private void ddlSelect_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (SelectedIndexChanged != null)
			{
				SelectedIndexChanged(this, e);
			}
		}
	}
}
