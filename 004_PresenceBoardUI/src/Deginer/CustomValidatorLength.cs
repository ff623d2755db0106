/*
 * A CustomValidator shown in red that stores a Length value; no check of its own is defined here.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing;

namespace PresenceBoard.UI.Deginer
{
	public class CustomValidatorLength : CustomValidator
	{
		private int intLen = 0;

		public CustomValidatorLength() : base()
		{
			this.Visible=true;
			this.ForeColor = Color.Red;
		}

		public int Length
		{
			get
			{
				return intLen;
			}
			set
			{
				intLen = value;
			}
		}
	}
}
