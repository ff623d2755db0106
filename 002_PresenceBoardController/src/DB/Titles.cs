/*
 * Configures database access for the Titles table: the connection string comes from configuration,
 * and the select, insert, update and delete procedures are named. The parameter arrays for the
 * three write operations are built once in the constructor and kept on the object, so one instance
 * can serve repeated writes. The last argument of each parameter names the column of the same
 * name.
 */
namespace PresenceBoard.Controller.DB
{
	using PresenceBoard.DataComponent;

	using System.Data;
	using System.Data.SqlClient;

	/// <summary>
	/// DB アクセスクラスです。
	/// </summary>
	public class Titles : DBAccess
	{
		/// <summary>
		/// コンストラクタです.
		/// 主に各プロパティへの値設定を行います.
		/// </summary>
		public Titles() 
		{
			ConnectionString = System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"] ;
			TableName = "Titles";
			StoredProcedureSelect = "my_GetTitles";
			StoredProcedureInsert = "my_InsertTitle";
			StoredProcedureDelete = "my_DeleteTitle";
			StoredProcedureUpdate = "my_UpdateTitle";
			// The insert set carries seven columns without TitleID, the update set adds TitleID to
			// those seven, and the delete set needs only TitleID.
			InsertParameters =  CreateInsertParameters();
			UpdateParameters = CreateUpdateParameters();
			DeleteParameters = CreateDeleteParameters();
		}

		#region パラメータ作成メソッド
		/// <summary>
		/// 追加を行うためのパラメーターを作成する．
		/// </summary>
		/// <returns></returns>
		private SqlParameter[] CreateInsertParameters()
		{
			SqlParamCreater creator = new SqlParamCreater();	
			// TitleID is not in this set, so no ID for a new row is sent from here.
			return new SqlParameter[]{										 
										 creator.CreateCurrentParam("@TitleName", SqlDbType.VarChar, 30, "TitleName"),
										 creator.CreateCurrentParam("@TitleNameE", SqlDbType.VarChar, 30, "TitleNameE"),				
										 creator.CreateCurrentParam("@TitleNameKANA", SqlDbType.VarChar, 30, "TitleNameKANA"),				
										 creator.CreateCurrentParam("@TitleShortName", SqlDbType.VarChar, 30, "TitleShortName"),				
										 creator.CreateCurrentParam("@TitleShortNameE", SqlDbType.VarChar, 30, "TitleShortNameE"),				
										 creator.CreateCurrentParam("@TitleShortNameKANA", SqlDbType.VarChar, 30, "TitleShortNameKANA"),				
										 creator.CreateCurrentParam("@TitleOrder", SqlDbType.Int, 4, "TitleOrder")				
									 }; 
		}

		/// <summary>
		/// 更新を行うためのパラメーターを作成する．
		/// </summary>
		/// <returns></returns>
		private SqlParameter[] CreateUpdateParameters()
		{
			SqlParamCreater creator = new SqlParamCreater();	
			return new SqlParameter[]{		
										 creator.CreateCurrentParam("@TitleID", SqlDbType.UniqueIdentifier, 16, "TitleID"),
										 creator.CreateCurrentParam("@TitleName", SqlDbType.VarChar, 30, "TitleName"),
										 creator.CreateCurrentParam("@TitleNameE", SqlDbType.VarChar, 30, "TitleNameE"),				
										 creator.CreateCurrentParam("@TitleNameKANA", SqlDbType.VarChar, 30, "TitleNameKANA"),				
										 creator.CreateCurrentParam("@TitleShortName", SqlDbType.VarChar, 30, "TitleShortName"),				
										 creator.CreateCurrentParam("@TitleShortNameE", SqlDbType.VarChar, 30, "TitleShortNameE"),				
										 creator.CreateCurrentParam("@TitleShortNameKANA", SqlDbType.VarChar, 30, "TitleShortNameKANA"),				
										 creator.CreateCurrentParam("@TitleOrder", SqlDbType.Int, 4, "TitleOrder")				
									 }; 
		}

		/// <summary>
		/// 削除を行うためのパラメーターを作成する．
		/// </summary>
		/// <returns></returns>
		private SqlParameter[] CreateDeleteParameters()
		{
			SqlParamCreater creator = new SqlParamCreater();	
			return new SqlParameter[]{		
										 creator.CreateCurrentParam("@TitleID", SqlDbType.UniqueIdentifier, 16, "TitleID")				
									 }; 
		}
		#endregion
	}
}
