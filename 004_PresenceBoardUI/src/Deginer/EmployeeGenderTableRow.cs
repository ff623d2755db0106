/*
 * Table row with a male/female drop-down for the employee's gender. Item values are the bool
 * texts, so the constructor and IsMale select items by a bool, and Update turns the choice into
 * "M" or "F" in the Gender column.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;


namespace PresenceBoard.UI.Deginer
{
	/// <summary>
	/// Summary description for EmployeeGenderTableRow.
	/// </summary>
	public class EmployeeGenderTableRow:PresenceBoard.UI.Deginer.EmployeeInfoTableRow
	{
		private System.Web.UI.WebControls.DropDownList ddl;

		public EmployeeGenderTableRow(string title, bool gender,string key ): base(title, "", key)
		{
			ddl = new DropDownList();
			ddl.Items.Add(new ListItem("男性", true.ToString()));
			ddl.Items.Add(new ListItem("女性", false.ToString()));
			ddl.ID = "gender";

			// Both the item values and the search value come from bool.ToString, so this lookup
			// always finds one of the two items.
			ListItem item = ddl.Items.FindByValue(gender.ToString());

			if (item != null)
			{
				ddl.SelectedIndex = ddl.Items.IndexOf(item);
			}

			this.RightCell.Controls.Add(ddl);
		}

		public bool IsMale
		{
			get
			{
				return ddl.SelectedItem.Value == true.ToString();
			}
			set
			{
				ListItem item = ddl.Items.FindByValue(value.ToString());

				if (item != null)
				{
					ddl.SelectedIndex = ddl.Items.IndexOf(item);
				}
			}
		}

		public override bool Update(DataRow dr)
		{
			// The column is fixed as Gender and is not taken from the key passed to the
			// constructor.
			string strGender = this.IsMale ? "M" : "F";
			dr["Gender"] = strGender;

			return true;
		}
	}
}
