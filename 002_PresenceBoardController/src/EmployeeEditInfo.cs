/*
 * Handles one employee's record for editing, with its state kept in the session under the
 * EmployeeInfo key. EmployeeID reads and writes the selected employee in that state. GetNewList
 * loads that employee's detail from the database and caches it, GetList reuses the cache, and
 * Update writes the cached set back. GetEmployeeInfo and IsEmployee query by an explicit ID and
 * neither read nor change the cached set.
 */
namespace PresenceBoard.Controller
{
	using PresenceBoard.Controller.DB;
	using PresenceBoard.Controller.State;
	using System.Data;

	/// <summary>
	/// Summary description for EmployeeEditInfo.
	/// </summary>
	public class EmployeeEditInfo: PresenceBoardController
	{
		public string EmployeeID
		{
			get
			{
				// GetState replaces the session's state when it belongs to another screen, which
				// discards that screen's cached data.
				PresenceBoardState state = GetState();
				return state.SelectedEmployee ; 
			}
			set
			{
				PresenceBoardState state = GetState();
				state.SelectedEmployee = value ; 
			}
		}

		/// <summary>
		/// データベースより情報を取得する。
		/// </summary>
		/// <returns></returns>
		public DataRow GetEmployeeInfo(string empid)
		{
			Employees employees = new Employees();
			
			DataSet ds = employees.GetDetail(empid);
			if(ds == null && employees.LastException != null){
				throw employees.LastException;
			}

			DataTable dt = ds.Tables["Employees"];

			// Only the first row is returned; the result is null when the ID matches nothing.
			if(dt.Rows.Count > 0){
				return dt.Rows[0];
			}
			return null;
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
				
				Employees employees = new Employees();
				blnResult = employees.UpdateList(ds);
				
				if(blnResult == false){
					if(employees.LastException != null){
						throw employees.LastException;		
					}
				}
			}

			// If a set was already cached, it stays the same; the database is read again only when
			// nothing was cached.
			GetState().DataSet = GetList();
			return blnResult;
		}


		/// <summary>
		/// 社員が存在はするか
		/// </summary>
		/// <param name="strEmployeeID">社員ID</param>
		/// <returns></returns>
		public bool IsEmployee(string strEmployeeID)
		{
			bool blnCor = false;

			Employees employees = new Employees();
			DataSet ds = employees.GetDetail(strEmployeeID);
			
			if(ds != null){
				DataTable dt = ds.Tables["Employees"];
				blnCor =  (dt.Rows.Count > 0);
			} else {
				if (employees.LastException != null)
					throw employees.LastException;
			}

			return blnCor;
		}
        
        
		/// <summary>
		/// セッションに保存された状態を取得する．
		/// </summary>
		/// <returns></returns>
		protected override PresenceBoardState GetState()
		{
			return GetState(PresenceBoardState.EMPLOYEE_INFO);
		}

		/// <summary>
		/// データベース上の情報を取得する。
		/// </summary>
		/// <returns></returns>
		protected override DataSet GetNewList(){
			
			Employees employees = new Employees();
			DataSet dsResult = null;
			
			PresenceBoardState state = GetState();
			string empID = state.SelectedEmployee;
			if(empID == null){
				// A missing selection is sent to the database as an empty string instead of null.
				empID = "";
			}
			dsResult = employees.GetDetail(empID);
			
			if(dsResult != null){
				GetState().DataSet = dsResult;
			} else {
				if (employees.LastException != null)
					throw employees.LastException;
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
	}
}
