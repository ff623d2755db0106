/*
 * Names of the DataTables the program uses; EMPLOYEES is the name given to the table that
 * AD.CreateEmployeeTable builds.
 */
namespace PresenceBoardManager.Consts
{
	/// <summary>
	/// プログラム内で扱うデータテーブルの名前定数
	/// </summary>
	public class DataSetMappingTable
	{
        //全般
        public const string SCHEDULES = "Schedules";
		public const string ORGANIZATIONS = "Organizations";
		public const string EMPLOYEE_SEARCH_RESULTS = "SearchResultss";
		public const string EMPLOYEES = "Employees";
		public const string TITLES = "Titles";
		public const string ADMINS = "Admins";
        public const string ROLES = "Roles";

        //システムデータベースからの読込で使用
        public const string SYSDATABASE = "sysdatabases";
        public const string TBL_SYSOBJECTS = "sysobjects";
    }
}
