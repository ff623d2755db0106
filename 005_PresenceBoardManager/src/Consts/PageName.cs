/*
 * Constants holding the .aspx file name of each page in the application, from the default page
 * through the tree view, search, schedule, organization, employee, title, admin, error and toolbar
 * forms. If a page is renamed, only the value here needs to change, because the constant names
 * stay as they are.
 */
namespace PresenceBoardManager.Consts
{
	/// <summary>
	/// ファイル名定数
	/// </summary>
	public class PageName
	{
		public const string DEFAULT = "Default.aspx";	
		public const string TREEVIEW_FORM = "TreeViewForm.aspx";
		public const string PORTALSERCH_FORM ="PortalSearchForm.aspx";	
		public const string SEARCHRESULT_FORM = "SearchResultForm.aspx";
		public const string SCHEDULELIST_FORM = "ScheduleList.aspx";
		public const string ORGANIZATION_FORM = "OrganizationEditForm.aspx";
		public const string EMPLOYEE_INFO_SHOW_FORM = "EmployeeInfoForm.aspx";
		public const string EMPLOYEE_ORDER_FORM = "EmployeeOrderForm.aspx";
		public const string EMPLOYEE_INFO_EDIT_FORM = "EmployeeInfoEditForm.aspx";
		public const string EMPLOYEE_MOVE_FORM = "EmployeeMoveForm.aspx";
		public const string TITLE_FORM = "TitleForm.aspx";
		public const string ERROR_FORM = "ErrorForm.aspx";
		public const string ADMIN_FORM = "AdminForm.aspx";
		public const string TOOLBAR_FORM = "ToolbarForm.aspx";
	}
}
