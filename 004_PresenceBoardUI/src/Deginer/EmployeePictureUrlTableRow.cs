/*
 * Table row for an employee photo, with a check box for whether the photo is shown and a text box
 * for its URL, laid out as two rows of a nested table in the right cell. The constructor creates
 * the controls and keeps them in fields, so Url and IsAllow read and write them directly with no
 * lookup. Update copies both values into the PictURL and AllowPict columns.
 */
namespace PresenceBoard.UI.Deginer
{
	using System.Data;
	using System.Web.UI.WebControls;

	/// <summary>
	/// Summary description for EmployeePictureUrlTableRow.
	/// </summary>
	public class EmployeePictureUrlTableRow : EmployeeInfoTableRow
	{
		#region プロパティ

		/// <summary>
		/// 写真URLのプロパティ
		/// </summary>
		public string Url
		{
			get
			{
				return this.txtUrl.Text;
			}
			set
			{
				this.txtUrl.Text = value;
			}
		}

		/// <summary>
		/// 写真を掲載するかどうかのフラグ
		/// </summary>
		public bool IsAllow
		{
			get
			{
				return this.chkAllowPict.Checked;
			}
			set
			{
				this.chkAllowPict.Checked = value;
			}
		}
		#endregion

		/// <summary>
		/// (オーバーライド)
		/// </summary>
		/// <param name="dr"></param>
		/// <returns></returns>
		public override bool Update(DataRow dr)
		{
			// The URL text is written as typed, even when empty, and the method returns true in
			// every case.
			dr["PictURL"] = this.Url;
			dr["AllowPict"] = this.IsAllow;

			return true;
		}

		#region プライベート変数

		private TextBox txtUrl;
		private CheckBox chkAllowPict;
		private Label lblItem;

		#endregion

		#region プライベート変数へのアクセス

		public EmployeePictureUrlTableRow(string title, string imageUrl, bool allowPic) : base(title, "", "")
		{
			this.txtUrl = new TextBox();
			this.txtUrl.Text = imageUrl;
			this.txtUrl.Width = Unit.Pixel(350);
			// MaxLength is rendered for the browser to limit typing; the server does not cut
			// longer posted text.
			this.txtUrl.MaxLength = 255;
			this.txtUrl.ID = "txtPictURL";

			this.chkAllowPict = new CheckBox();
			this.chkAllowPict.Checked = allowPic;
			this.chkAllowPict.Text = "写真を掲載する。";
			this.chkAllowPict.CssClass = "tblData";
			this.chkAllowPict.ID = "chkAllowPict";

			this.lblItem = new Label();
			this.lblItem.Text = "URL : ";
			this.lblItem.CssClass = "tblData";

			TableCell tblCellAllow = new TableCell();
			TableCell tblCellUrl = new TableCell();

			tblCellUrl.Controls.Add(lblItem);
			tblCellUrl.Controls.Add(txtUrl);

			tblCellAllow.Controls.Add(this.chkAllowPict);

			TableRow tblRowAllow = new TableRow();
			TableRow tblRowUrl = new TableRow();

			tblRowAllow.Cells.Add(tblCellAllow);
			tblRowUrl.Cells.Add(tblCellUrl);

			Table table = new Table();
			// The check box row comes first and the URL row, with its "URL : " label before the
			// box, second.
			table.Rows.Add(tblRowAllow);
			table.Rows.Add(tblRowUrl);

			this.RightCell.Controls.Add(table);
		}

		#endregion
	}
}
