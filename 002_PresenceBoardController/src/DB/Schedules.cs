/*
 * Reads and updates the board status of employees through stored procedures via DBAccess. GetList
 * lists an organization's schedules, and GetSchedule reads one employee through output parameters
 * into a ScheduleItem. UpdateSchedule writes one status from plain values. The constructor also
 * builds a column-paired update list for the same my_UpdateSchedule procedure.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;

using PresenceBoard.DataComponent;
using PresenceBoard.Controller.DB;
using PresenceBoard.Controller.Item;

namespace PresenceBoard.Controller.DB
{
	/// <summary>
	/// Schedules の概要の説明です。
	/// </summary>
	public class Schedules : DBAccess
	{
		public Schedules()
		{
			this.ConnectionString = ConfigurationSettings.AppSettings["ConnectionString"];
			this.TableName = "Schedules";
			this.StoredProcedureSelect = "my_GetSchedules";
			this.StoredProcedureUpdate = "my_UpdateSchedule";
			this.UpdateParameters = this.CreateUpdateParameters();
		}

		public DataSet GetList(string strOrgID)
		{
			this.SelectParameters = this.CreateSelectParameters(strOrgID);
	
			return this.GetList();
		}
 
		/// <summary>
		/// The seven parameters are read back by index, so their order here must match the reads
		/// below.
		/// </summary>
		public ScheduleItem GetSchedule(string strEmpID)
		{
			this.StoredProcedureRun = "my_GetSchedule";

			SqlParamCreater spc = new SqlParamCreater();
			SqlParameter[] param = {
									   spc.CreateInParam("@EmployeeID", SqlDbType.NVarChar, 15, strEmpID),
									   spc.CreateOutParam("@EmployeeName", SqlDbType.NVarChar, 81),
									   spc.CreateOutParam("@Condition", SqlDbType.NVarChar, 20),
									   spc.CreateOutParam("@ReturnTime", SqlDbType.Char, 5),
									   spc.CreateOutParam("@Memo", SqlDbType.NVarChar, 255),
									   spc.CreateOutParam("@OrgName", SqlDbType.NVarChar, 40),
									   spc.CreateOutParam("@TimeStamp", SqlDbType.DateTime, 8)
								   };

			this.RunParameters = param;

			ScheduleItem ret = null;

			// When RunProc reports failure the method returns null, so callers must check for it.
			if(this.RunProc() == true)
			{
				ret = new ScheduleItem();

				ret.EmployeeID = param[0].Value.ToString();
				ret.EmployeeName = param[1].Value.ToString();
				ret.Condition = param[2].Value.ToString();
				ret.ReturnTime = param[3].Value.ToString();
				ret.Memo = param[4].Value.ToString();
				ret.OrgName = param[5].Value.ToString();

				// A NULL timestamp comes back as DBNull and is skipped, which leaves TimeStamp at
				// whatever a new ScheduleItem starts with.
				if (param[6].Value.GetType().FullName != "System.DBNull")
				{
					ret.TimeStamp = (DateTime)param[6].Value;
				}
			}

			return ret;
		}

		/// <summary>
		/// Uses the Run path with value parameters instead of the column-paired UpdateParameters,
		/// and returns the result of RunProc. This replaces StoredProcedureRun and RunParameters on
		/// the instance.
		/// </summary>
		public virtual bool UpdateSchedule(string EmpId, string ReturnTime, string Condition, string Memo, DateTime TimeStamp)
		{
			this.StoredProcedureRun = "my_UpdateSchedule";

			this.RunParameters = this.CreateUpdateParameters(EmpId, ReturnTime, Condition, Memo, TimeStamp);

			return	this.RunProc();
		}

		/// <summary>
		/// Built once in the constructor as UpdateParameters, with each parameter paired to the
		/// column of the same name.
		/// </summary>
		private SqlParameter[] CreateUpdateParameters()
		{
			SqlParamCreater spc = new SqlParamCreater();
			SqlParameter[] param = {
									   spc.CreateCurrentParam("@EmployeeID", SqlDbType.NVarChar, 15, "EmployeeID"),
									   spc.CreateCurrentParam("@Condition", SqlDbType.NVarChar, 20, "Condition"),
									   spc.CreateCurrentParam("@ReturnTime", SqlDbType.Char, 5, "ReturnTime"),
									   spc.CreateCurrentParam("@Memo", SqlDbType.NVarChar, 255, "Memo"),
									   spc.CreateCurrentParam("@TimeStamp", SqlDbType.DateTime, 8, "TimeStamp")
								   };

			return param;
		}

		/// <summary>
		/// Uses the same five names, types and sizes as the column-paired list, but carries the
		/// given values, so the two lists must stay in step.
		/// </summary>
		private SqlParameter[] CreateUpdateParameters(string EmpId, string ReturnTime, string Condition, string Memo, DateTime TimeStamp)
		{
			SqlParamCreater spc = new SqlParamCreater();
			SqlParameter[] param = {
									   spc.CreateInParam("@EmployeeID", SqlDbType.NVarChar, 15, EmpId),
									   spc.CreateInParam("@Condition", SqlDbType.NVarChar, 20, Condition),
									   spc.CreateInParam("@ReturnTime", SqlDbType.Char, 5, ReturnTime),
									   spc.CreateInParam("@Memo", SqlDbType.NVarChar, 255, Memo),
									   spc.CreateInParam("@TimeStamp", SqlDbType.DateTime, 8, TimeStamp)
								   };

			return param;
		}

		private SqlParameter[] CreateSelectParameters(string strOrgID)
		{
			SqlParamCreater spc = new SqlParamCreater();
			SqlParameter[] param = { spc.CreateInParam("@OrgID", SqlDbType.NVarChar, 10, strOrgID)	};

			return param;
		}
	}
}
