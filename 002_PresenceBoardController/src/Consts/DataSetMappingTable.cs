namespace PresenceBoard.Controller.Consts
{
	/// <summary>
	/// DataSetのテーブル名を定義するクラス
	/// </summary>
	public class DataSetMappingTable
	{
		/// <summary>予定一覧情報データテーブル名</summary>
		public const string SCHEDULES			= "Schedules";
		/// <summary>組織情報データテーブル名</summary>
		public const string ORGANIZATIONS		= "Organizations";
		/// <summary>検索結果情報データテーブル名</summary>
		public const string EMPLOYEE_SEARCH_RESULTS = "SearchResultss";
		/// <summary>社員情報データテーブル名</summary>
		public const string EMPLOYEES			= "Employees";
		/// <summary>役職情報データテーブル名</summary>
		public const string TITLES				= "Titles";
		/// <summary>システム管理者データテーブル名</summary>
		public const string ADMINS				= "Admins";
		/// <summary>権限情報データテーブル名</summary>
		public const string ROLES				= "Roles";
	}
}
