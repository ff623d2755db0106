/*
 * Binds the controller's Organizations table to a 300-pixel drop-down, sorted by OrgOrder and
 * narrowed by the decorator's Filter, with no extra item.
 */
namespace PresenceBoard.UI.Decorator
{
	using System.Web.UI.WebControls;
	using PresenceBoard.Controller;
	
	public class DropDownOrganizationList : DropDownListDecorator
	{
		private ApplicationList cont;
		public DropDownOrganizationList(DropDownList ddl)
			: base(ddl)
		{
			cont = new ApplicationList();
			ddlSelect.DataValueField = "OrgID";
			ddlSelect.DataTextField = "OrgName";
			ddlSelect.Width = Unit.Pixel(300);
		}
		public override void BindList()
		{
			dvSelect.Table = cont.GetTable("Organizations");
			dvSelect.Sort = "OrgOrder";
			dvSelect.RowFilter = Filter;
			ddlSelect.DataSource = dvSelect;
			ddlSelect.DataBind();
		}
	}
}
