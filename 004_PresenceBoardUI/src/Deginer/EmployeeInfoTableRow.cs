/*
 * Builds a three-cell table row. The left cell holds a nested table with a bullet image and the
 * title, the middle cell is a 1-pixel spacer, and the right cell holds the data. Subclasses add
 * input controls to the right cell and override Update and GetControls, whose base versions do
 * nothing: Update returns true and GetControls returns an empty list. FieldName holds the key that
 * Update uses as the DataRow column.
 */
namespace PresenceBoard.UI.Deginer
{
	using System.Collections;
	using System.Data;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;

	public class EmployeeInfoTableRow : TableRow
	{
		private TableCell tcLeft;
		private TableCell tcMiddle;
		private TableCell tcRight;
		private TableCell tcTitle;
		private TableCell tcImage;
		public string strFieldName=null;
		public EmployeeInfoTableRow(string title,string text,string key)
		{
			tcLeft = new TableCell();
			tcMiddle = new TableCell();
			tcRight = new TableCell();
			this.Cells.Add(tcLeft);
			this.Cells.Add(tcMiddle);
			this.Cells.Add(tcRight);
			FieldName = key;
			Table tbl = new Table();
			TableRow tr = new TableRow();
			tbl.Rows.Add(tr);
			tcImage = new TableCell();
			Image imgBullet = new Image();
			imgBullet.ImageUrl = "images/Bullet.gif";
			imgBullet.CssClass = "image";
			tcImage.Controls.Add(imgBullet);
			// The bullet and the title sit in the same row of the nested table.
			tbl.Rows[0].Cells.Add(tcImage);
			tcTitle = new TableCell();
			tcTitle.Text = title;
			tcTitle.Wrap = false;
			tcTitle.CssClass = "title";
			tbl.Rows[0].Cells.Add(tcTitle);
			tcLeft.CssClass = "title";
			tcLeft.Controls.Add(tbl);
			// A non-breaking space keeps the spacer cell from being empty; EmployeeTextTableRow
			// replaces it with a red asterisk for required fields.
			tcMiddle.Text = "&nbsp;";
			tcMiddle.Width = Unit.Pixel(1);
			// "&nbsp;" stands for an empty value and is shown as blank; other text is HTML-encoded
			// so it shows literally.
			tcRight.Text = (text == "&nbsp;") ? "" : HttpUtility.HtmlEncode(text);
			tcRight.Width = Unit.Pixel(300);
			tcRight.Wrap = false;
			tcRight.CssClass = "tblData";
		}

		public virtual bool Update(DataRow dr)
		{
			return true;
		}
		public virtual ArrayList GetControls()
		{
			return new ArrayList();
		}

		public string FieldName
		{
			get
			{
				return strFieldName;
			}
			set
			{
				strFieldName = value;
			}
		}
		public TableCell LeftCell
		{
			get
			{
				return tcLeft;
			}
		}
		public TableCell MiddleCell
		{
			get
			{
				return tcMiddle;
			}
		}
		public TableCell RightCell
		{
			get
			{
				return tcRight;
			}
		}
		/// <summary>
		/// Reads and writes the right cell's raw Text, with no HTML encoding, unlike the
		/// constructor.
		/// </summary>
		public string Text
		{
			get
			{
				return tcRight.Text;
			}
			set
			{
				tcRight.Text = value;
			}
		}
	}
}
