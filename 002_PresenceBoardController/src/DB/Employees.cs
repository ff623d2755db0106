/*
 * Reads and writes employee rows through stored procedures, using the DBAccess base for the actual
 * calls. The constructor sets the connection string, the table name and the delete, insert and
 * update procedures with their parameter arrays once per instance. Each lookup method first stores
 * its parameters and procedure name in the shared SelectParameters/StoredProcedureSelect or
 * RunParameters/StoredProcedureRun properties. Only then does it call the inherited GetList or
 * RunProc, so that order must hold. Each call replaces whatever the previous call left on the
 * instance.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;

using PresenceBoard.DataComponent;

namespace PresenceBoard.Controller.DB
{
	/// <summary>
	/// Employees の概要の説明です。
	/// </summary>
	public class Employees : DBAccess
	{
		/// <summary>
		/// Builds the three write-side parameter arrays once here. The select side is left unset
		/// because every lookup method sets it before reading.
		/// </summary>
		public Employees()
		{
			// A missing ConnectionString key leaves this null, and nothing here checks it.
			this.ConnectionString = ConfigurationSettings.AppSettings["ConnectionString"];
			this.TableName = "Employees";

			this.StoredProcedureDelete	= "my_DeleteEmployee";
			this.StoredProcedureInsert	= "my_InsertEmployee";
			this.StoredProcedureUpdate	= "my_UpdateEmployee";

			this.DeleteParameters = this.CreateDeleteParameters();
			this.InsertParameters = this.CreateInsertParameters();
			this.UpdateParameters = this.CreateUpdateParameters();
		}

		/// <summary>
		/// Asks my_IsTitleID about the given title ID and reports whether its return value is
		/// nonzero. A return of 3 gives true and a return of 0 gives false.
		/// </summary>
		public bool IsEmployeeExist(string titleID)
		{
			// The Guid constructor throws on a null or malformed string, before any database work
			// happens.
			Guid gTitleID = new Guid(titleID);

			SqlParamCreater spc = new SqlParamCreater();

			// The return parameter must stay at index 0, because the result is read from param[0]
			// after the run.
			SqlParameter[] param = {
									   spc.CreateReturnParam("@RETURN_VALUE", SqlDbType.Int, 4),
									   spc.CreateInParam("@TitleID", SqlDbType.UniqueIdentifier, 16, gTitleID)
								   };

			// RunProc reads these two properties, so they are set right before it. A later call on
			// this instance overwrites them.
			this.RunParameters = param;
			this.StoredProcedureRun = "my_IsTitleID";

			this.RunProc();
			// The cast assumes the procedure set an integer return value.
			if ((int)param[0].Value != 0) return true;

			return false;
		}

		/// <summary>
		/// Fetches one employee's detail row set from my_GetEmployeeDetail, passing the ID as a
		/// 15-character NVarChar.
		/// </summary>
		public DataSet GetDetail(string empID)
		{
			SqlParamCreater spc = new SqlParamCreater();
			SqlParameter[] param = { spc.CreateInParam("@EmployeeID", SqlDbType.NVarChar, 15, empID)	};

			this.SelectParameters = param;
			this.StoredProcedureSelect	= "my_GetEmployeeDetail";
	
			return this.GetList();
		}

		/// <summary>
		/// Clears SelectParameters so that parameters left by an earlier GetDetail or GetList call
		/// on the same instance are not sent to my_GetEmployeeSelect.
		/// </summary>
		public DataSet GetSelectList()
		{
			this.SelectParameters = null;
			this.StoredProcedureSelect	= "my_GetEmployeeSelect";

			return this.GetList();
		}

		public DataSet GetList(string strOrgID)
		{
			SqlParamCreater spc = new SqlParamCreater();
			SqlParameter[] param = { spc.CreateInParam("@OrgID", SqlDbType.NVarChar, 10, strOrgID)	};

			this.SelectParameters = param;
			this.StoredProcedureSelect	= "my_GetEmployees";
	
			return this.GetList();
		}

		public DataSet GetList(string strTitleID, string strOrgID)
		{
			Guid gTitleID = new Guid(strTitleID);

			SqlParamCreater spc = new SqlParamCreater();
			SqlParameter[] param = {
									   spc.CreateInParam("@TitleID", SqlDbType.UniqueIdentifier, 16, gTitleID),
									   spc.CreateInParam("@OrgID", SqlDbType.NVarChar, 10, strOrgID)
								   };

			this.SelectParameters = param;
			this.StoredProcedureSelect = "my_GetEmployees";

			return this.GetList();
		}
	
		/// <summary>
		/// Pairs each of 31 insert parameters with the column of the same name. The update list
		/// repeats this list in the same order, so a field added here belongs there too.
		/// </summary>
		private SqlParameter[] CreateInsertParameters()
		{
			SqlParamCreater spc = new SqlParamCreater();
			SqlParameter[] param = {
									   spc.CreateCurrentParam("@EmployeeID", SqlDbType.NVarChar, 15, "EmployeeID"),
									   spc.CreateCurrentParam("@Alias", SqlDbType.NVarChar, 15, "Alias"),
									   spc.CreateCurrentParam("@PersonNbr", SqlDbType.Int, 9, "PersonNbr"),
									   spc.CreateCurrentParam("@OrgID", SqlDbType.NVarChar, 10, "OrgID"),
									   spc.CreateCurrentParam("@FamilyNameE", SqlDbType.NVarChar, 40, "FamilyNameE"),
									   spc.CreateCurrentParam("@FamilyNameKNJ", SqlDbType.NVarChar, 40, "FamilyNameKNJ"),
									   spc.CreateCurrentParam("@FamilyNameKANA", SqlDbType.NVarChar, 40, "FamilyNameKANA"),
									   spc.CreateCurrentParam("@GivenNameE", SqlDbType.NVarChar, 40, "GivenNameE"),
									   spc.CreateCurrentParam("@GivenNameKNJ", SqlDbType.NVarChar, 40, "GivenNameKNJ"),
									   spc.CreateCurrentParam("@GivenNameKANA", SqlDbType.NVarChar, 40, "GivenNameKANA"),
									   spc.CreateCurrentParam("@BirthNameE", SqlDbType.NVarChar, 40, "BirthNameE"),
									   spc.CreateCurrentParam("@BirthNameKNJ", SqlDbType.NVarChar, 40, "BirthNameKNJ"),
									   spc.CreateCurrentParam("@BirthNameKANA", SqlDbType.NVarChar, 40, "BirthNameKANA"),
									   spc.CreateCurrentParam("@ManagerID", SqlDbType.NVarChar, 15, "ManagerID"),
									   spc.CreateCurrentParam("@Telephone1", SqlDbType.NVarChar , 30, "Telephone1"),
									   spc.CreateCurrentParam("@Telephone2", SqlDbType.NVarChar , 30, "Telephone2"),
									   spc.CreateCurrentParam("@Mail1", SqlDbType.NVarChar, 255, "Mail1"),
									   spc.CreateCurrentParam("@Mail2", SqlDbType.NVarChar, 255, "Mail2"),
									   spc.CreateCurrentParam("@AllowPict", SqlDbType.Int, 4, "AllowPict"),
									   spc.CreateCurrentParam("@PictURL", SqlDbType.NVarChar, 255, "PictURL"),
									   spc.CreateCurrentParam("@CardCode", SqlDbType.NVarChar, 10, "CardCode"),
									   spc.CreateCurrentParam("@Gender", SqlDbType.Char, 1, "Gender"),
									   spc.CreateCurrentParam("@TitleID", SqlDbType.UniqueIdentifier, 16, "TitleID"),
									   spc.CreateCurrentParam("@Bldg", SqlDbType.NVarChar , 20, "Bldg"),
									   spc.CreateCurrentParam("@Address", SqlDbType.NVarChar , 6, "Address"),
									   spc.CreateCurrentParam("@JobDesc", SqlDbType.NVarChar, 255, "JobDesc"),
									   spc.CreateCurrentParam("@CostCenter", SqlDbType.NVarChar , 10, "CostCenter"),
									   spc.CreateCurrentParam("@Company", SqlDbType.NVarChar , 30, "Company"),
									   spc.CreateCurrentParam("@Status", SqlDbType.Char, 1, "Status"),
									   spc.CreateCurrentParam("@Flag", SqlDbType.Char, 1, "Flag") ,
									   spc.CreateCurrentParam("@EmployeeOrder", SqlDbType.Int, 4, "EmployeeOrder")
								   };

			return param;
		}

		private SqlParameter[] CreateDeleteParameters()
		{
			SqlParamCreater spc = new SqlParamCreater();
			SqlParameter[] param = { spc.CreateCurrentParam("@EmployeeID", SqlDbType.NVarChar, 15, "EmployeeID") };

			return param;
		}

		private SqlParameter[] CreateUpdateParameters()
		{
			SqlParamCreater spc = new SqlParamCreater();
			SqlParameter[] param = {
									   spc.CreateCurrentParam("@EmployeeID", SqlDbType.NVarChar, 15, "EmployeeID"),
									   spc.CreateCurrentParam("@Alias", SqlDbType.NVarChar, 15, "Alias"),
									   spc.CreateCurrentParam("@PersonNbr", SqlDbType.Int, 9, "PersonNbr"),
									   spc.CreateCurrentParam("@OrgID", SqlDbType.NVarChar, 10, "OrgID"),
									   spc.CreateCurrentParam("@FamilyNameE", SqlDbType.NVarChar, 40, "FamilyNameE"),
									   spc.CreateCurrentParam("@FamilyNameKNJ", SqlDbType.NVarChar, 40, "FamilyNameKNJ"),
									   spc.CreateCurrentParam("@FamilyNameKANA", SqlDbType.NVarChar, 40, "FamilyNameKANA"),
									   spc.CreateCurrentParam("@GivenNameE", SqlDbType.NVarChar, 40, "GivenNameE"),
									   spc.CreateCurrentParam("@GivenNameKNJ", SqlDbType.NVarChar, 40, "GivenNameKNJ"),
									   spc.CreateCurrentParam("@GivenNameKANA", SqlDbType.NVarChar, 40, "GivenNameKANA"),
									   spc.CreateCurrentParam("@BirthNameE", SqlDbType.NVarChar, 40, "BirthNameE"),
									   spc.CreateCurrentParam("@BirthNameKNJ", SqlDbType.NVarChar, 40, "BirthNameKNJ"),
									   spc.CreateCurrentParam("@BirthNameKANA", SqlDbType.NVarChar, 40, "BirthNameKANA"),
									   spc.CreateCurrentParam("@ManagerID", SqlDbType.NVarChar, 15, "ManagerID"),
									   spc.CreateCurrentParam("@Telephone1", SqlDbType.NVarChar , 30, "Telephone1"),
									   spc.CreateCurrentParam("@Telephone2", SqlDbType.NVarChar , 30, "Telephone2"),
									   spc.CreateCurrentParam("@Mail1", SqlDbType.NVarChar, 255, "Mail1"),
									   spc.CreateCurrentParam("@Mail2", SqlDbType.NVarChar, 255, "Mail2"),
									   spc.CreateCurrentParam("@AllowPict", SqlDbType.Int, 4, "AllowPict"),
									   spc.CreateCurrentParam("@PictURL", SqlDbType.NVarChar, 255, "PictURL"),
									   spc.CreateCurrentParam("@CardCode", SqlDbType.NVarChar, 10, "CardCode"),
									   spc.CreateCurrentParam("@Gender", SqlDbType.Char, 1, "Gender"),
									   spc.CreateCurrentParam("@TitleID", SqlDbType.UniqueIdentifier, 16, "TitleID"),
									   spc.CreateCurrentParam("@Bldg", SqlDbType.NVarChar , 20, "Bldg"),
									   spc.CreateCurrentParam("@Address", SqlDbType.NVarChar , 6, "Address"),
									   spc.CreateCurrentParam("@JobDesc", SqlDbType.NVarChar, 255, "JobDesc"),
									   spc.CreateCurrentParam("@CostCenter", SqlDbType.NVarChar , 10, "CostCenter"),
									   spc.CreateCurrentParam("@Company", SqlDbType.NVarChar , 30, "Company"),
									   spc.CreateCurrentParam("@Status", SqlDbType.Char, 1, "Status"),
									   spc.CreateCurrentParam("@Flag", SqlDbType.Char, 1, "Flag") ,
									   spc.CreateCurrentParam("@EmployeeOrder", SqlDbType.Int, 4, "EmployeeOrder"),
									   spc.CreateOriginalParam("@EmployeeID_Old", SqlDbType.NVarChar, 15, "EmployeeID")
								   };

			return param;
		}
	}
}
