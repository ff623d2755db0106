/*
 * Fills a 300-pixel drop-down with rows from the controller's Employees table, narrowed by the
 * shared Filter and sorted by TitleOrder then EmployeeNameKANA, with an optional extra first item.
 */
namespace PresenceBoard.UI.Decorator
{
	using System.Web.UI.WebControls;
	using PresenceBoard.Controller;
	
	public class DropDownEmployeeList : DropDownListDecorator
	{
		private EmployeeList cont;
		private bool bolIsNeedUnregistedEmployee = false;
		public DropDownEmployeeList(DropDownList ddl,bool isNeedUnRegistedEmployee)
			: base(ddl)
		{
			cont = new EmployeeList();
			ddlSelect.DataValueField="EmployeeID";
			ddlSelect.DataTextField="ListCaption";
			ddlSelect.Width = Unit.Pixel(300);
			bolIsNeedUnregistedEmployee = isNeedUnRegistedEmployee;
		}
		public override void BindList()
		{
			dvSelect.Table = cont.GetSelectList().Tables["Employees"];
			dvSelect.RowFilter = Filter;
			dvSelect.Sort = "TitleOrder,EmployeeNameKANA";
			ddlSelect.DataSource = dvSelect;
			ddlSelect.DataBind();
			// The extra item is inserted after DataBind, which replaces bound items, so it stays
			// first; its value is an empty string.
			if (bolIsNeedUnregistedEmployee)
			{
				ddlSelect.Items.Insert(0, new ListItem("未登録",""));
			}
		}
	}
}
