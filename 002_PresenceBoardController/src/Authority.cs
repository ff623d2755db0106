/*
 * Decides what the logged-in account may do. The constructor splits the account into domain and
 * user ID, and every check compares that user ID, ignoring case, with database data. GetAdminLevel
 * underlies the rest: the configured system administrator gets the top level without a query, and
 * other users get the AdminLevel of their Admins row, or 0 without one. CheckPageAuth looks up the
 * page's column in the Roles row for that level. GetAuthorityLevel falls back to Boss or Own for
 * users who are not admins.
 */
namespace PresenceBoard.Controller
{
	using PresenceBoard.Controller.DB;
	using PresenceBoard.Controller.Item;

	using System;
	using System.Data;
	using System.Configuration;

	/// <summary>
	/// 権限管理クラス
	/// </summary>
	public class Authority
	{
		/// <summary>
		/// 最高管理者権限
		/// </summary>
		public const string ADMIN_HIGH = "Admin-high";

		/// <summary>
		/// 上級管理者権限
		/// </summary>
		public const string ADMIN_MIDDLE = "Admin-middle";

		/// <summary>
		/// 般管理者権限
		/// </summary>
		public const string ADMIN_LOW = "Admin-Low";

		/// <summary>
		/// 上司権限
		/// </summary>
		public const string BOSS = "Boss";

		/// <summary>
		/// 自分権限
		/// </summary>
		public const string OWN = "Own";

		/// <summary>
		/// その他権限
		/// </summary>
		public const string OTHOR = "Other";

		/// <summary>
		/// 現在のユーザーでは、ページを見れない旨のメッセージ
		/// </summary>
		public const string ADMIN_LEVEL_MSG = "現在のログインユーザーでは、ページは見れません。";

		/// <summary>
		/// ログインユーザーID
		/// </summary>
		private string strUserID = null;				
		/// <summary>
		/// ログインドメイン
		/// </summary>
		private string strDomain = null;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="account">Account(ドメインを含む)</param>
		public Authority(string account)
		{
			// userとドメインを分解する。
			GetDomainAndUserName(account);
		}

		/// <summary>
		/// Accountからドメインと名前を返す
		/// </summary>
		/// <param name="account">Account(ドメインを含む)</param>
		private void GetDomainAndUserName(string account)
		{			
			int nDelimeter = account.LastIndexOf("\\");
			if(nDelimeter > 0){
				strUserID = account.Substring(nDelimeter + 1);
				strDomain = account.Substring(0, nDelimeter);
			} else {
				strUserID  = account;
			}			
		}
        
		/// <summary>
		/// 現在のユーザが，指定したページにアクセスする権限が
		/// あるかどうかを調べる
		/// </summary>
		/// <param name="pageName">ページ名</param>
		/// <returns></returns>
		public bool CheckPageAuth(string pageName)
		{
			// A call without a page name passes unchecked.
			if(pageName == null){
				return true;
			}

			int adminLevel = GetAdminLevel();
			if(adminLevel > 0){

				ApplicationList app = new ApplicationList();
				// Roles are read fresh from the database on every check, not from the shared
				// application cache.
				DataTable dt = app.GetNewTable("Roles");
				foreach(DataRow dr in dt.Rows){
					if(int.Parse(dr["RoleAdminLevel"].ToString()) == adminLevel){
						// The cell is cast straight to bool, so the page's column must hold a
						// boolean value.
						return (bool)dr[GetAuthFieldName(pageName)];
					}
				}
				// else adminLevel が不正な場合 
				return true;
			} else {
				// Level 0, meaning a user with no admin row, is refused.
				return false;
			}
		}


		/// <summary>
		/// 現在のユーザの権限レベルを返す
		/// </summary>
		/// <returns></returns>
		public AuthorityLevel GetAuthorityLevel(string empID)
		{
			// Other remains for users who are not admins and are neither manager nor owner, and
			// for admin levels that the switch does not list.
			AuthorityLevel level = AuthorityLevel.Other;

			int adminLevel = GetAdminLevel() ;
			if(adminLevel > 0){
				switch(adminLevel){
					case (int)AuthorityLevel.AdminHigh:
						level = AuthorityLevel.AdminHigh;
						break;
					case (int)AuthorityLevel.AdminMiddle:
						level = AuthorityLevel.AdminHigh;
						break;
					case (int)AuthorityLevel.AdminLow:
						level = AuthorityLevel.AdminLow;
						break;
				}
			} else {
				// Own is tested after Boss and overrides it when both hold.
				if(IsBoss(empID)){
					level = AuthorityLevel.Boss;
				} 

				if(IsOwn(empID)){
					level = AuthorityLevel.Own;
				} 
			}
			return level;
		}

		/// <summary>
		/// 現在のユーザの管理者レベルを返す。
		/// </summary>
		/// <returns></returns>
		private int GetAdminLevel()
		{
			int adminLevel = 0;

			// ConfigFile で指定された最高管理者ならば，
			// 予め決められている値を返す
			string systemAdmin = ConfigurationSettings.AppSettings["SystemAdministrator"];
			// The comparison ignores case. A missing setting goes straight to the Admins table.
			if(systemAdmin != null && strUserID.ToUpper() == systemAdmin.ToUpper()){
				adminLevel = (int)AuthorityLevel.AdminHigh;
			} else {			
				Admins admins = new Admins();
				DataSet ds = admins.GetList();

				// The exception is checked before the set is used, so a failed read throws instead
				// of returning level 0.
				if(admins.LastException != null){
					throw admins.LastException;
				}
				DataTable dt = ds.Tables["Admins"];
				if(dt != null){					
					foreach(DataRow dr in dt.Rows){
						string strEmpID = dr["EmployeeID"].ToString();
						if(strEmpID.ToUpper() == strUserID.ToUpper()){
							// The first matching row wins. AdminLevel must parse as an integer, or
							// this line throws.
							adminLevel = int.Parse(dr["AdminLevel"].ToString());
							break;
						} 	
					}
				}
			}
			return adminLevel;
		}

		/// <summary>
		/// 現在ログインしているユーザーが管理者かどうかを調べる
		/// </summary>
		/// <returns></returns>
		public bool IsAdmin()
		{
			return (GetAdminLevel() > 0);
		}

		/// <summary>
		/// 社員ID　empIDの上司が，現在ログインしているユーザーかどうかを
		/// 調べる
		/// </summary>
		/// <param name="empID">社員ID</param>
		/// <returns></returns>
		public bool IsBoss(string empID)
		{
			EmployeeEditInfo employeeInfo = new EmployeeEditInfo();
			// Setting EmployeeID writes into the session state for the employee-info screen, so
			// this call replaces any other screen's state held there. GetNewTable then reads that
			// employee's detail.
			employeeInfo.EmployeeID = empID;
			
			DataTable dt = employeeInfo.GetNewTable("Employees");
			
			if(dt != null && dt.Rows.Count > 0){
				DataRow dr = dt.Rows[0];
				string strManagerID = dr["ManagerID"].ToString();
				// Only the first row is compared. A DBNull ManagerID becomes an empty string and
				// does not match a non-empty user ID.
				if(strManagerID.ToUpper() == strUserID.ToUpper()){
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// 社員ID　empIDと，現在ログインしているユーザーが同じかを調べる
		/// </summary>
		/// <param name="empID">社員ID</param>
		/// <returns></returns>
		public bool IsOwn(string empID)
		{
			// The ID comparison runs first, so the database is queried only when the IDs match.
			if(empID.ToUpper() == strUserID.ToUpper() 
				&& IsEmployeeExist(empID)){
				return true;
			}

			return false;
		}

		/// <summary>
		/// 社員IDの社員が，存在するか
		/// </summary>
		/// <param name="empID"></param>
		private bool IsEmployeeExist(string empID)
		{
			bool ret = false;
			Employees employees = new Employees();
			DataSet ds = employees.GetDetail(empID);

			if(employees.LastException != null){
				throw employees.LastException;
			}

			DataTable dt = ds.Tables["Employees"];
			if(dt != null && dt.Rows.Count > 0){
				ret = true;
			}
			return ret; 
		}

		/// <summary>
		/// ページ名からアクセス権限列名を取得する。
		/// （アクセス権限列名はRolesテーブルに入っているもの。）
		/// </summary>
		/// <param name="pageName"></param>
		/// <returns></returns>
		private string GetAuthFieldName(string pageName)
		{
			// Maps page file names to Roles column names. Any other page gives an empty name.
			switch (pageName){
				case "AdminForm.aspx":				return "RoleAdminPage";
				case "EmployeeMoveForm.aspx":		return "RoleMovePage";
				case "EmployeeOrderForm.aspx":		return "RoleOrderPage";
				case "OrganizationEditForm.aspx":	return "RoleOrgPage";
				case "TitleForm.aspx":				return "RoleTitlePage";
				default:							return "";
			}
		}
		
	}
}
