/*
 * String constants naming SQL Server stored procedures, grouped by what they act on: employee
 * search, organizations, employee details, employees, titles, admins, schedules and roles. Most
 * groups cover get, insert, update and delete. Every value carries the my_ prefix. The last two
 * entries serve the title ID check and the test of whether an organization has child
 * organizations.
 */
namespace PresenceBoardManager.Consts
{
	/// <summary>
	/// sql server の ストアドプロシージャ定数
	/// </summary>
	public class StoredProcedure
	{

		public const string SEARCH_EMPLOYEE			=	"my_SearchEmployee";
		public const string GET_ORGANIZATIONS		=	"my_GetOrganizations";
		public const string INSERT_ORGANIZATION		=	"my_InsertOrganization";
		public const string UPDATE_ORGANIZATION		=	"my_UpdateOrganization";
		public const string DELETE_ORGANIZATION		=	"my_DeleteOrganization";

		public const string GET_EMPLOYEE_DETAIL		=	"my_GetEmployeeDetail";
		public const string UPDATE_EMPLOYEE_DETAIL	=	"my_UpdateEmployeeDetail";

		public const string GET_EMPLOYEES			=	"my_GetEmployees";

		public const string UPDATE_EMPLOYEE			=	"my_UpdateEmployee";
		public const string INSERT_EMPLOYEE			=	"my_InsertEmployee";
		public const string DELETE_EMPLOYEE			=	"my_DeleteEmployee";

		public const string GET_TITLES				=	"my_GetTitles";
		public const string INSERT_TITLE			=	"my_InsertTitle";
		public const string UPDATE_TITLE			=	"my_UpdateTitle";
		public const string DELETE_TITLE			=	"my_DeleteTitle";

		public const string GET_ADMINS				=	"my_GetAdmins";
		public const string INSERT_ADMIN			=	"my_InsertAdmin";
		public const string UPDETE_ADMIN			=	"my_UpDateAdmin";
		public const string DELETE_ADMIN			=	"my_DeleteAdmin";

		public const string GET_SCHEDULES			=	"my_GetSchedules";
		public const string UPDATE_SCHEDULE			=	"my_UpdateSchedule";

        public const string GET_ROLES				=	"my_GetRoles";
		public const string GET_EMPLOYEE_SELECT		=	"my_GetEmployeeSelect";

		//タイトルに関するチェックようストアド
		public const string IS_TITLE_ID				=	"my_IsTitleID";

		//playプログラムの組織表示用
		public const string ORG_HAS_CHILD			=	"my_IsChildInOrg";
	}
}
