/*
 * Serves the administrator list from the session state stored under the AdminList key. GetList
 * returns the cached DataSet, or calls GetNewList when none is cached; GetNewList reads the Admins
 * list from the database and caches it. Update writes the cached set back to the database. SortKey
 * supplies a default order on its first read. IsEmployeeExist searches the cached Admins table.
 */
namespace PresenceBoard.Controller
{
	using PresenceBoard.Controller.DB;
	using PresenceBoard.Controller.State;

	using System;
	using System.Data;

	/// <summary>
	/// 社員リストオブジェクト
	/// </summary>
	public class AdminList: PresenceBoardController
	{
		/// <summary>
		/// Default sort order, used when the state has no sort key yet: organization name, then
		/// employee name.
		/// </summary>
		private string strSortKey = "OrgName, EmployeeName";

		public override string SortKey
		{
			get
			{
				if(base.SortKey == null){
					// The default is written into the state, so later reads, including the base
					// class getter, return it directly.
					GetState().SortKey = strSortKey;
				}
				return GetState().SortKey; 
			}
		}


		/// <summary>
		/// セッションに保存された状態を取得する．
		/// </summary>
		/// <returns></returns>
		protected override PresenceBoardState GetState()
		{
			return GetState(PresenceBoardState.ADMIN_LIST);
		}

		/// <summary>
		/// データベース上の情報を取得する。
		/// </summary>
		/// <returns></returns>
		protected override DataSet GetNewList(){
			
			Admins admins = new Admins();
			DataSet dsResult = admins.GetList();
			
			if(dsResult != null){
				GetState().DataSet = dsResult;
			} else {
				// If the list is null and no exception was recorded, null is returned and nothing
				// is thrown.
				if (admins.LastException != null)
					throw admins.LastException;
			}
			
			return dsResult;
		}

		/// <summary>
		/// 情報を取得するメソッド
		/// </summary>
		/// <returns></returns>
		protected override DataSet GetList(){
			DataSet ds = GetState().DataSet;

			if(ds == null){
				ds = GetNewList();
			}

			return ds;
		}

		/// <summary>
		/// 更新
		/// </summary>
		/// <returns></returns>
		public bool Update()
		{
			bool blnResult = false;
			DataSet ds = GetState().DataSet;
			if(ds != null){
				
				Admins admins = new Admins();
				blnResult = admins.UpdateList(ds);
				
				if(blnResult == false){
					if(admins.LastException != null){
						throw admins.LastException;		
					}
				}
			}

			// GetList returns the cached set when one exists, so the database is read again only
			// when nothing was cached.
			GetState().DataSet = GetList();
			return blnResult;
		}


		/// <summary>
		/// 管理者リストにこの社員が追加されているか
		/// </summary>
		/// <param name="employeeID"></param>
		/// <returns></returns>
		public bool IsEmployeeExist(string employeeID)
		{
			DataTable dt = GetTable("Admins");

			bool result = false;
			if(dt != null)
			{
				// Single quotes are doubled for DataTable.Select syntax, so the ID a'b becomes
				// EmployeeID='a''b'. A null employeeID throws here once the table exists.
				string filter = @"EmployeeID='" + employeeID.Replace("'","''") + "'";
				DataRow[] dr = dt.Select(filter);
				result = dr.Length > 0;
			}

			return result;
		}

	}
}
