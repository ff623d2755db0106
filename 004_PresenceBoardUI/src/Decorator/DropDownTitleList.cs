/*
 * Binds the controller's Titles table to a 300-pixel drop-down, sorted by TitleOrder and narrowed
 * by Filter, with an optional extra first item.
 */
namespace PresenceBoard.UI.Decorator
{
	using System.Web.UI.WebControls;
	using PresenceBoard.Controller;

	public class DropDownTitleList : DropDownListDecorator
	{
		private ApplicationList cont;
		private bool bolIsNeedUnregistedTitles = false;
		public DropDownTitleList(DropDownList ddl,bool isNeedUnRegistedTitle)
			: base(ddl)
		{
			cont = new ApplicationList();
			ddlSelect.DataValueField = "TitleID";
			ddlSelect.DataTextField = "TitleName";
			ddlSelect.Width = Unit.Pixel(300);
			bolIsNeedUnregistedTitles = isNeedUnRegistedTitle;
		}
		public override void BindList()
		{
			dvSelect.Table = cont.GetTable("Titles");
			dvSelect.Sort = "TitleOrder";
			dvSelect.RowFilter = Filter;
			ddlSelect.DataSource = dvSelect;
			ddlSelect.DataBind();
			// The extra item is added after DataBind, which clears bound items, so the extra item
			// stays at index 0.
			if (bolIsNeedUnregistedTitles)
			{
				ddlSelect.Items.Insert(0, new ListItem("未登録", "00000000-0000-0000-0000-000000000000"));
			}
		}
	}
}
