/*
 * Reads one employee's detail straight from the database, without any session state. The employee
 * ID comes from the constructor argument or, with the parameterless constructor, from the current
 * request's query parameters. GetEmployeeInfo returns the first Employees row, or null when there
 * is none.
 */
namespace PresenceBoard.Controller
{
	using PresenceBoard.Controller.DB;
	using PresenceBoard.Controller.State;
	using System.Data;
	using System.Web;

	/// <summary>
	/// Summary description for EmployeeInfo.
	/// </summary>
	public class EmployeeInfo
	{
		/// <summary>
		/// The context is captured when the object is created, so the object must be constructed
		/// during a request.
		/// </summary>
		private HttpContext ctx = HttpContext.Current ;
		private string strEmployee =  null;

		/// <summary>
		/// 従業員ID
		/// </summary>
		/// <param name="empID"></param>
		public EmployeeInfo(string empID)
		{
			strEmployee = empID;
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public EmployeeInfo()
		{
			strEmployee = RequestParams.EmployeeID;
		}


		public Query RequestParams
		{
			// A new Query wrapper is built on every access.
			get{ return new Query(ctx.Request); }
		}

		public string EmployeeID
		{
			get{ return strEmployee; }
			set{ strEmployee = value; }
		}
		
		/// <summary>
		/// データベースより情報を取得する。
		/// </summary>
		/// <returns></returns>
		public DataRow GetEmployeeInfo()
		{
			Employees employees = new Employees();
			DataSet ds = employees.GetDetail(EmployeeID);

			if(ds == null && employees.LastException != null){
				throw employees.LastException;
			}

			DataTable dt = ds.Tables["Employees"];

			if(dt.Rows.Count > 0){
				return dt.Rows[0];
			}
			return null;
		}
	}
}
