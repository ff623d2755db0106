/*
 * Admins sets up its DBAccess base with the connection string, the Admins table name and the
 * stored procedure names for select, insert, update and delete. It then builds the SqlParameter
 * arrays those commands use. Insert and update both send @EmployeeID and @AdminLevel, each tied to
 * its same-named column, while delete sends only @EmployeeID.
 */
using System.Configuration;
using System.Data.SqlClient;
using PresenceBoard.DataComponent;
using PresenceBoard.Controller.Consts;

namespace PresenceBoard.Controller.DB
{
	/// <summary>
	/// システム管理者を管理するクラス
	/// </summary>
	public class Admins : DBAccess
	{
		#region インスタンスの生成
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public Admins()
		{
			// The connection string is read from AppSettings under the ConnectionString key, and
			// it is null when that key is absent.
			this.ConnectionString		= ConfigurationSettings.AppSettings[Key.CONNECTION_STRING];
			this.TableName				= DataSetMappingTable.ADMINS;
			this.StoredProcedureSelect	= StoredProcedure.GET_ADMINS;
			this.StoredProcedureInsert	= StoredProcedure.INSERT_ADMIN;
			this.StoredProcedureUpdate	= StoredProcedure.UPDETE_ADMIN;
			this.StoredProcedureDelete	= StoredProcedure.DELETE_ADMIN;
			
			// SQLパラメータ配列をセットする
			this.InsertParameters		= this.CreateInsertParameters();
			this.DeleteParameters		= this.CreateDeleteParameters();
			this.UpdateParameters		= this.CreateUpdateParameters();
		}
		#endregion

		#region 私的メソッド
		/// <summary>
		/// Insertで使用するSqlParameterインスタンスをパラメータ構成に従って作成する
		/// </summary>
		/// <returns>SQLパラメータ配列</returns>
		private SqlParameter[] CreateInsertParameters()
		{
			SqlParamCreater sqlParamCreater	= new SqlParamCreater();
			
			SqlParameter[] sqlParams
				= new SqlParameter[]
				  {
					sqlParamCreater.CreateCurrentParam("@EmployeeID", TableColumn.EMPLOYEE_ID_TYPE, TableColumn.EMPLOYEE_ID_LENGTH, TableColumn.EMPLOYEE_ID),
					sqlParamCreater.CreateCurrentParam("@AdminLevel", TableColumn.ADMIN_LEVEL_TYPE, TableColumn.ADMIN_LEVEL_LENGTH, TableColumn.ADMIN_LEVEL),
				  };

			return sqlParams;
		}
		/// <summary>
		/// Updateで使用するSqlParameterインスタンスをパラメータ構成に従って作成する
		/// </summary>
		/// <returns>SQLパラメータ配列</returns>
		private SqlParameter[] CreateUpdateParameters()
		{
			// Update reuses the insert builder, so it gets its own new parameter objects with the
			// same two entries, and any change to the insert parameters also changes update.
			return CreateInsertParameters();
		}
		/// <summary>
		/// Deleteで使用するSqlParameterインスタンスをパラメータ構成に従って作成する
		/// </summary>
		/// <returns>SQLパラメータ配列</returns>
		private SqlParameter[] CreateDeleteParameters()
		{
			SqlParamCreater sqlParamCreater	= new SqlParamCreater();
			
			// Delete binds only the employee ID column, so @AdminLevel is not sent.
			SqlParameter[] sqlParams
				= new SqlParameter[]
					{
						sqlParamCreater.CreateCurrentParam("@EmployeeID", TableColumn.EMPLOYEE_ID_TYPE, TableColumn.EMPLOYEE_ID_LENGTH, TableColumn.EMPLOYEE_ID),
					};

			return sqlParams;
		}
		#endregion
	}
}
