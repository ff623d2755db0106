/*
 * Lists the followers of one employee: GetList sends the employee ID as @EmpID to my_GetFollowers
 * through the inherited GetList, and no write procedures are set.
 */
using System.Data;
using System.Data.SqlClient;
using System.Configuration;

using PresenceBoard.DataComponent;

namespace PresenceBoard.Controller.DB
{
	/// <summary>
	/// Followers の概要の説明です。
	/// </summary>
	public class Followers : DBAccess
	{
		public Followers()
		{
			this.ConnectionString = ConfigurationSettings.AppSettings["ConnectionString"];
			// The table name is Employees, not a table of its own.
			this.TableName = "Employees";
		}
	
		public DataSet GetList(string strEmpID)
		{
			SqlParamCreater spc = new SqlParamCreater();
			SqlParameter[] param = { spc.CreateInParam("@EmpID", SqlDbType.NVarChar, 15, strEmpID)	};

			this.SelectParameters = param;
			this.StoredProcedureSelect	= "my_GetFollowers";
	
			return this.GetList();
		}
	}
}
