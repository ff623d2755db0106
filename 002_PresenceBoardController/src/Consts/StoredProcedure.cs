namespace PresenceBoard.Controller.Consts
{
	/// <summary>
	/// ストアドプロシージャー名を定義するクラス
	/// </summary>
	public class StoredProcedure
	{
		/// <summary>組織情報を挿入するストアドプロシージャー</summary>
		public const string INSERT_ORGANIZATION		= "my_InsertOrganization";
		/// <summary>社員情報を挿入するストアドプロシージャー</summary>
		public const string INSERT_EMPLOYEE			= "my_InsertEmployee";
		/// <summary>役職情報を挿入するストアドプロシージャー</summary>
		public const string INSERT_TITLE			= "my_InsertTitle";
		/// <summary>システム管理者情報を挿入するストアドプロシージャー</summary>
		public const string INSERT_ADMIN			= "my_InsertAdmin";

		/// <summary>組織情報を取得するストアドプロシージャー</summary>
		public const string GET_ORGANIZATIONS		= "my_GetOrganizations";
		/// <summary>社員詳細情報を取得するストアドプロシージャー</summary>
		public const string GET_EMPLOYEE_DETAIL		= "my_GetEmployeeDetail";
		/// <summary>社員情報を取得するストアドプロシージャー</summary>
		public const string GET_EMPLOYEES			= "my_GetEmployees";
		/// <summary>役職情報を取得するストアドプロシージャー</summary>
		public const string GET_TITLES				= "my_GetTitles";
		/// <summary>システム管理者情報を取得するストアドプロシージャー</summary>
		public const string GET_ADMINS				= "my_GetAdmins";
		/// <summary>予定一覧情報を取得するストアドプロシージャー</summary>
		public const string GET_SCHEDULES			= "my_GetSchedules";
		/// <summary>予定情報を取得するストアドプロシージャー</summary>
		public const string GET_SCHEDULE			= "my_GetSchedule";
		/// <summary>権限情報を取得するストアドプロシージャー</summary>
		public const string GET_ROLES				= "my_GetRoles";
		/// <summary>社員情報を選択するストアドプロシージャー</summary>
		public const string GET_EMPLOYEE_SELECT		= "my_GetEmployeeSelect";
		/// <summary>上司から見たFollower一覧を表示するストアドプロシージャー</summary>
		public const string GET_FOLLOWERS			= "my_GetFollowers";
		
		/// <summary>組織情報を削除するストアドプロシージャー</summary>
		public const string DELETE_ORGANIZATION		= "my_DeleteOrganization";
		/// <summary>社員情報を削除するストアドプロシージャー</summary>
		public const string DELETE_EMPLOYEE			= "my_DeleteEmployee";
		/// <summary>役職情報を削除するストアドプロシージャー</summary>
		public const string DELETE_TITLE			= "my_DeleteTitle";
		/// <summary>システム管理者を削除するストアドプロシージャー</summary>
		public const string DELETE_ADMIN			= "my_DeleteAdmin";
		
		/// <summary>組織情報を更新するストアドプロシージャー</summary>
		public const string UPDATE_ORGANIZATION		= "my_UpdateOrganization";
		/// <summary>社員詳細情報を更新するストアドプロシージャー</summary>
		public const string UPDATE_EMPLOYEE_DETAIL	= "my_UpdateEmployeeDetail";
		/// <summary>社員情報を更新するストアドプロシージャー</summary>
		public const string UPDATE_EMPLOYEE			= "my_UpdateEmployee";
		/// <summary>役職情報を更新するストアドプロシージャー</summary>
		public const string UPDATE_TITLE			= "my_UpdateTitle";
		/// <summary>システム管理者情報を更新するストアドプロシージャー</summary>
		public const string UPDETE_ADMIN			= "my_UpDateAdmin";
		/// <summary>予定一覧更新するストアドプロシージャー</summary>
		public const string UPDATE_SCHEDULE			= "my_UpdateSchedule";
		/// <summary>社員情報を検索するストアドプロシージャー</summary>
		public const string SEARCH_EMPLOYEE			= "my_SearchEmployee";
		/// <summary>IDが存在するかを調べるストアドプロシージャー</summary>
		public const string IS_TITLE_ID			    = "my_IsTitleID";

		/// <summary>組織に子要素があるかを調べるストアドプロシージャー</summary>
		public const string ORG_HAS_CHILD           = "my_IsChildInOrg";
	}
}
