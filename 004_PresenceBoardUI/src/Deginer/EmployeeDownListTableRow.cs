/*
 * Table row that edits one ID field with a drop-down list. The constructor builds the list through
 * a decorator chosen by list type, preselects the given ID and places the list in the right cell.
 * Update later writes the chosen ID back into the row's column.
 */
namespace PresenceBoard.UI.Deginer
{
	using System;
	using System.Data;
	using System.Web.UI.WebControls;
	using PresenceBoard.UI.Decorator;	

	/// <summary>
	/// Summary description for EmployeeDownListTableRow.
	/// </summary>
	public class EmployeeDownListTableRow : EmployeeInfoTableRow
	{
		#region プライベート変数

		private DdlType ddltype;
		private System.Web.UI.WebControls.DropDownList ddlSelect;
		private PresenceBoard.UI.Decorator.DropDownListDecorator ddldSelect;

		#endregion

		#region プロパティ

		public EmployeeDownListTableRow(string title,DdlType type,  string strSelectID, string key) : base(title, "", key)
		{
			ddltype = type;
			ddlSelect = new DropDownList();
			ddldSelect = DropDownListDecorator.CreateDDLDecorator(ddltype, ddlSelect);
			ddldSelect.BindList();
			// SelectedID is set only after BindList has run, and the control's ID is the field
			// key.
			ddldSelect.SelectedID = strSelectID;
			ddlSelect.ID = key;
			this.RightCell.Controls.Add(ddlSelect);
		}

		#endregion

		/// <summary>
		/// (オーバーライド)
		/// </summary>
		/// <param name="dr"></param>
		/// <returns></returns>
		public override bool Update(DataRow dr)
		{
			object objColumnData = null;

			switch (ddltype)
			{
				case DdlType.EMPLOYEE:
					objColumnData = ddldSelect.SelectedID;
					break;
				case DdlType.ORGANIZATION:
					objColumnData = ddldSelect.SelectedID;
					break;
				case DdlType.TITLES:
					// Title IDs are stored as Guid, so the selected text is parsed here, and text
					// that is not a GUID makes the Guid constructor throw.
					objColumnData = new Guid(ddldSelect.SelectedID);
                    break;
			}

			// A list type not listed above leaves the column unchanged, and the method still
			// returns true.
			if (objColumnData != null)
			{
				dr[this.FieldName] = objColumnData;
			}
			
			return true;
		}

	}
}
