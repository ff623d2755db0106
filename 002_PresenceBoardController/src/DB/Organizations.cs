/*
 * Reads and writes organization rows through stored procedures via the DBAccess base. The
 * constructor sets the connection string, the table name, all four procedures and the insert,
 * update and delete parameter arrays. The two GetList overloads differ only in whether
 * SelectParameters carries an @OrgID before the inherited GetList runs. HasChild uses the separate
 * RunParameters/StoredProcedureRun path with RunProc.
 */
using System.Data;
using System.Data.SqlClient;
using System.Configuration;

using PresenceBoard.DataComponent;
using PresenceBoard.Controller.DB;

namespace PresenceBoard.Controller.DB
{
	/// <summary>
	/// Organizations の概要の説明です。
	/// </summary>
	public class Organizations : DBAccess
	{
		public Organizations()
		{
			this.ConnectionString = ConfigurationSettings.AppSettings["ConnectionString"];
			this.TableName = "Organizations";

			this.StoredProcedureInsert	= "my_InsertOrganization";
			this.StoredProcedureDelete	= "my_DeleteOrganization";
			this.StoredProcedureUpdate	= "my_UpdateOrganization";
			this.StoredProcedureSelect	= "my_GetOrganizations";

			this.InsertParameters = this.CreateInsertParameters();
			this.UpdateParameters = this.CreateUpdateParameters();
			this.DeleteParameters = this.CreateDeleteParameters();
		}

		/// <summary>
		/// Returns the return value of my_IsChildInOrg as is, read from index 0 after RunProc,
		/// rather than turning it into a bool.
		/// </summary>
		public int HasChild(string strOrgID)
		{
			SqlParamCreater spc = new SqlParamCreater();
	
			SqlParameter[] param = {
									   spc.CreateReturnParam("@RETURN_VALUE", SqlDbType.Int, 4),
									   spc.CreateInParam("@OrgID", SqlDbType.NVarChar, 10, strOrgID)
								   };

			// Both properties are set just before RunProc and replace whatever an earlier call
			// left on the instance.
			this.RunParameters = param;
			this.StoredProcedureRun = "my_IsChildInOrg";
			this.RunProc();

			return (int)param[0].Value;
		}

		public DataSet GetList(string strParentID)
		{
			this.SelectParameters = this.CreateSelectParameters(strParentID);
	
			return base.GetList();
		}

		public override DataSet GetList()
		{
			this.SelectParameters = null;
			return base.GetList();
		}
	
		private SqlParameter[] CreateSelectParameters(string strParentID)
		{
			SqlParamCreater spc = new SqlParamCreater();
			SqlParameter[] param = { spc.CreateInParam("@OrgID", SqlDbType.NVarChar, 10, strParentID)	};

			return param;
		}
	
		/// <summary>
		/// Pairs 11 parameters with the columns of the same name. The update list repeats them in
		/// the same order, so a field added here belongs there too.
		/// </summary>
		private SqlParameter[] CreateInsertParameters()
		{
			SqlParamCreater spc = new SqlParamCreater();
			SqlParameter[] param = {
									   spc.CreateCurrentParam("@OrgID", SqlDbType.NVarChar, 10, "OrgID"),
									   spc.CreateCurrentParam("@OrgParentID", SqlDbType.NVarChar, 10, "OrgParentID"),
									   spc.CreateCurrentParam("@OrgShortName", SqlDbType.NVarChar, 40, "OrgShortName"),
									   spc.CreateCurrentParam("@OrgShortNameKANA", SqlDbType.NVarChar, 40, "OrgShortNameKANA"),
									   spc.CreateCurrentParam("@OrgShortNameE", SqlDbType.NVarChar, 40, "OrgShortNameE"),
									   spc.CreateCurrentParam("@OrgName", SqlDbType.NVarChar, 40, "OrgName"),
									   spc.CreateCurrentParam("@OrgNameKANA", SqlDbType.NVarChar, 40, "OrgNameKANA"),
									   spc.CreateCurrentParam("@OrgNameE", SqlDbType.NVarChar,40, "OrgNameE"),
									   spc.CreateCurrentParam("@OrgTel", SqlDbType.NVarChar, 30, "OrgTel"),
									   spc.CreateCurrentParam("@OrgMail", SqlDbType.NVarChar, 255, "OrgMail"),
									   spc.CreateCurrentParam("@OrgOrder", SqlDbType.Int, 4, "OrgOrder")
								   };

			return param;
		}

		private SqlParameter[] CreateUpdateParameters()
		{
			SqlParamCreater spc = new SqlParamCreater();
			SqlParameter[] param = {
									   spc.CreateCurrentParam("@OrgID", SqlDbType.NVarChar, 10, "OrgID"),
									   spc.CreateCurrentParam("@OrgParentID", SqlDbType.NVarChar, 10, "OrgParentID"),
									   spc.CreateCurrentParam("@OrgShortName", SqlDbType.NVarChar, 40, "OrgShortName"),
									   spc.CreateCurrentParam("@OrgShortNameKANA", SqlDbType.NVarChar, 40, "OrgShortNameKANA"),
									   spc.CreateCurrentParam("@OrgShortNameE", SqlDbType.NVarChar, 40, "OrgShortNameE"),
									   spc.CreateCurrentParam("@OrgName", SqlDbType.NVarChar, 40, "OrgName"),
									   spc.CreateCurrentParam("@OrgNameKANA", SqlDbType.NVarChar, 40, "OrgNameKANA"),
									   spc.CreateCurrentParam("@OrgNameE", SqlDbType.NVarChar, 40, "OrgNameE"),
									   spc.CreateCurrentParam("@OrgTel", SqlDbType.NVarChar, 30, "OrgTel"),
									   spc.CreateCurrentParam("@OrgMail", SqlDbType.NVarChar, 255, "OrgMail"),
									   spc.CreateCurrentParam("@OrgOrder", SqlDbType.Int, 4, "OrgOrder"),
									   spc.CreateOriginalParam("@OrgID_Old", SqlDbType.NVarChar, 10, "OrgID")
								   };

			return param;
		}

		private SqlParameter[] CreateDeleteParameters()
		{
			SqlParamCreater spc = new SqlParamCreater();
			SqlParameter[] param = { spc.CreateCurrentParam("@OrgID", SqlDbType.NVarChar, 10, "OrgID") };
	
			return param;
		}
	}
}
