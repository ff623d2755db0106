/*
 * Turns an info row into an editable text field. The right cell gets a text box and a length
 * validator whose limit and client function name come back from GetControls. It also gets an
 * optional server-side regex validator. When the field is required, it gets a red asterisk and a
 * server-side required validator. Update writes the box's text into the DataRow column named by
 * FieldName.
 */
namespace PresenceBoard.UI.Deginer
{
	using System;
	using System.Collections;
	using System.Collections.Specialized;
	using System.Data;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;

	public class EmployeeTextTableRow : EmployeeInfoTableRow
	{
		private TextBox txtValue = null;
		private string strErrorMsg = null;
		private string strValidationExpression = null;

		private CustomValidatorLength cvl=null;

		public EmployeeTextTableRow(string title, string text, string strExpression, int maxlength, string msg,string key,bool mustEdit)
			: base(title, text, key)
		{
			this.strValidationExpression = strExpression;
			this.strErrorMsg = msg;
			if (mustEdit)
			{
				this.MiddleCell.Text = "<font size=\"1\" color=\"red\">*</font>";
			}
			this.txtValue = new TextBox();
			txtValue.ID = "txt" + key;
			// The "&nbsp;" empty marker becomes an empty box; other text goes in unchanged.
			txtValue.Text = (text == "&nbsp;") ? "" : text;
			txtValue.Width = Unit.Pixel(300);
			txtValue.MaxLength = maxlength;
			this.RightCell.Controls.Add(this.txtValue);

			cvl = new CustomValidatorLength();
			cvl.ID="cvl"+key;
			cvl.Length=maxlength;
			// The client function name is built from the key: for example, key Name gives
			// cvlNameValidateLength, and page script must define that function.
			cvl.ClientValidationFunction = cvl.ID + "ValidateLength";
			cvl.ControlToValidate = txtValue.ID;
			cvl.ErrorMessage = "<BR>文字数オーバーです。";
			cvl.Display = ValidatorDisplay.Dynamic;
			cvl.EnableClientScript=true;
			RightCell.Controls.Add(cvl);

			if (this.strValidationExpression != null && this.strValidationExpression.Length > 0)
			{
				RegularExpressionValidator rex = new RegularExpressionValidator();
				rex.ControlToValidate = this.txtValue.ID;
				rex.ValidationExpression = this.strValidationExpression;
				rex.ErrorMessage = this.strErrorMsg;
				rex.EnableClientScript = false;
				this.RightCell.Controls.Add(rex);
			}
			if (mustEdit)
			{
				RequiredFieldValidator req = new RequiredFieldValidator();
				req.ControlToValidate = this.txtValue.ID;
				req.ErrorMessage = "<BR>必須入力です。";
				req.EnableClientScript=false;
				this.RightCell.Controls.Add(req);
			}
		}

		public override bool Update(DataRow dr)
		{
			if (dr.Table.Columns[FieldName].DataType.FullName == "System.Int32")
			{
				// For integer columns an empty box stores -1; text that is not a number makes
				// Int32.Parse throw a FormatException.
				dr[FieldName] = Int32.Parse((this.Text == "")?"-1":this.Text);
			}
			else
			{
				dr[FieldName] = this.Text;
			}
			return true;
		}
		public override ArrayList GetControls()
		{
			ArrayList retList = new ArrayList();
			StringCollection params1 = new StringCollection();
			// One StringCollection holds the limit and the function name, for example ["50",
			// "cvlNameValidateLength"].
			params1.AddRange(new string[] { this.cvl.Length.ToString(), this.cvl.ClientValidationFunction });
			retList.Add(params1);
			return retList;
		}

		/// <summary>
		/// Hides the base Text, so code that holds this row as an EmployeeInfoTableRow reads the
		/// right cell's Text, not the box.
		/// </summary>
		public new string Text
		{
			get
			{
				return this.txtValue.Text;
			}
			set
			{
				this.txtValue.Text = value;
			}
		}
		public string ErrorMessage
		{
			get
			{
				return strErrorMsg;
			}
			set
			{
				strErrorMsg = value;
			}
		}
		public string ValidationExpression
		{
			get
			{
				return strValidationExpression;
			}
			set
			{
				strValidationExpression = value;
			}
		}
	}
}
