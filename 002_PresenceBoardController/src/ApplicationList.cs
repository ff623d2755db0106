/*
 * Keeps the organization, title and role lists in one state object in the application-wide store,
 * so all sessions share the same cached DataSet. GetList starts from the cached set, or from a
 * fresh GetNewList, adds any of the three tables that are still missing, and stores the result
 * back. UpdateTable replaces one table with a freshly read copy. ListClear drops the whole state
 * so the next read reloads everything. The three Get…Table helpers each read one list and rethrow
 * the database layer's recorded exception when no table comes back.
 */
namespace PresenceBoard.Controller
{
	using PresenceBoard.Controller.DB;
	using PresenceBoard.Controller.State;

	using System.Data;
	using System;

	/// <summary>
	/// Summary description for ApplicationList.
	/// </summary>
	public class ApplicationList: PresenceBoardController
	{

		/// <summary>
		/// Application に保存された状態を消去する。
		/// </summary>
		public void ListClear()
		{
			// With the application entry gone, the next GetState creates an empty state and
			// GetList reloads all three tables.
			SetApplicationValue("CurrentState", null);
		}	

		/// <summary>
		/// 組織は存在するか？
		/// </summary>
		/// <returns></returns>
		public bool IsExistOrganization()
		{
			DataTable dt = GetTable("Organizations");
			// Returns false both when the table could not be loaded and when it has no rows.
			return (dt != null) && (dt.Rows.Count > 0);
		}

		/// <summary>
		/// 役職は存在するか？
		/// </summary>
		/// <returns></returns>
		public bool IsExistTitle()
		{
			DataTable dt = GetTable("Titles");
			return (dt != null) && (dt.Rows.Count > 0);
		}

		/// <summary>
		/// 例外をApplicationListに保存する
		/// </summary>
		/// <param name="ex"></param>
		public void SetLastError(Exception ex)
		{
			// The exception is kept for later GetLastError calls and then rethrown, so this method
			// never returns normally.
			SetApplicationValue("LastError", ex);
			throw ex;
		}

		/// <summary>
		/// 例外をApplicationListから返す
		/// </summary>
		public Exception GetLastError()
		{
			Exception ex = null;
			// Returns null when nothing has been stored, or after the entry has been set to null.
			if(GetApplicationValue("LastError") != null){
				ex = (Exception)GetApplicationValue("LastError");
			}
			return ex;
		}

		/// <summary>
		/// ApplicationList内のテーブル情報を更新する。
		/// </summary>
		public void UpdateTable(string strTableName)
		{
			// リストをそのまま使用する場合はGetList()
		    // リストを更新する場合はGetNewList()

			DataSet ds = GetList();
			// GetNewTable goes through GetNewList, so all three lists are read from the database
			// even though only one table is used.
			DataTable dt = GetNewTable(strTableName);
			
			if(dt != null){
				ds.Tables.Remove(strTableName);
				// A copy is added because a DataTable can belong to only one DataSet. When the
				// fresh read yields no table, the cached set is left unchanged.
				ds.Tables.Add(dt.Copy());
			}
		}

		/// <summary>
		/// データベース上の情報を取得する。
		/// </summary>
		/// <returns></returns>
		protected override DataSet GetNewList()
		{
			// Unlike GetList, this method does not store the set in the state. Any table that
			// comes back null is left out.
			DataSet ds = new DataSet();
			
			// 組織一覧
			DataTable dt = GetOrgTable();			
			if(dt != null){
				ds.Tables.Add(dt.Copy());
			}
			
			// 役職一覧
			dt = GetTitleTable();
			if(dt != null){
				ds.Tables.Add(dt.Copy());
			}

			// 役割一覧
			dt = GetRoleTable();
			if(dt != null){
				ds.Tables.Add(dt.Copy());
			}

			return ds;
		}

		/// <summary>
		/// 情報を取得するメソッド
		/// </summary>
		/// <returns></returns>
		protected override DataSet GetList()
		{
			DataSet ds = GetState().DataSet;

			if(ds == null){
				ds = GetNewList();
			}

			// 組織一覧
			if(ds.Tables["Organizations"] == null){
				DataTable dt = GetOrgTable();			
				if(dt != null){
					ds.Tables.Add(dt.Copy());
				}
			}
			
			// 役職一覧
			if(ds.Tables["Titles"] == null){
				DataTable dt = GetTitleTable();
				if(dt != null){
					ds.Tables.Add(dt.Copy());
				}
			}

			// 役割一覧
			if(ds.Tables["Roles"] == null){
				DataTable dt = GetRoleTable();
				if(dt != null){
					ds.Tables.Add(dt.Copy());
				}
			}

			// The set is written back even when it came from the cache, so a freshly built set is
			// also cached.
			GetState().DataSet = ds;

			return ds;
		}

		/// <summary>
		/// Application に保存された状態を取得する．
		/// </summary>
		/// <returns></returns>
		protected override PresenceBoardState GetState()
		{
			// Unlike the session-based GetState(key) in the base class, there is no key check:
			// whatever state is stored under CurrentState in the application store is used as it
			// is.
			PresenceBoardState state = GetCurrentState();
			if(state == null){
				state = new PresenceBoardState(PresenceBoardState.APPLICATION_LIST);
				SetApplicationValue("CurrentState", state);
			}

			return state;
		}

		protected PresenceBoardState GetCurrentState()
		{
			return (PresenceBoardState)GetApplicationValue("CurrentState");
		}

		#region データベースから情報を収集するメソッド
		/// <summary>
		/// 役職一覧を取得する
		/// </summary>
		/// <returns></returns>
		protected DataTable GetTitleTable()
		{
			Titles titles = new Titles();
			DataSet tempSet = titles.GetList();

			// A set without a Titles table gives null here, the same as a null set.
			DataTable dt = (tempSet != null) ? tempSet.Tables["Titles"] : null;
            
			if(dt == null)
			{
				if(titles.LastException != null)
					throw titles.LastException;
			}
            
			return dt;
		}

		/// <summary>
		/// 組織一覧を取得する
		/// </summary>
		/// <returns></returns>
		protected DataTable GetOrgTable()
		{
			Organizations org = new Organizations();
			DataSet tempSet = org.GetList();

			DataTable dt = (tempSet != null) ? tempSet.Tables["Organizations"] : null;
            
			if(dt == null)
			{
				if(org.LastException != null)
					throw org.LastException;
			}
            
			return dt;
		}

		/// <summary>
		/// 役割一覧を取得する
		/// </summary>
		/// <returns></returns>
		protected DataTable GetRoleTable()
		{
			Roles roles = new Roles();
			DataSet tempSet = roles.GetList();

			DataTable dt = (tempSet != null) ? tempSet.Tables["Roles"] : null;
            
			if(dt == null)
			{
				if(roles.LastException != null)
					throw roles.LastException;
			}
            
			return dt;
		}
		#endregion
	}
}
