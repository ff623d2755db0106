/*
 * Runs named stored procedures over one SQL Server connection. GetList fills a DataSet through the
 * select procedure, UpdateList writes a DataSet's pending inserts, deletes and updates back
 * through three more, and RunProc executes one without reading rows. Procedure names and parameter
 * arrays are set through properties before a call, and GetCommand turns each name and array into a
 * command on the shared connection. Each data method opens the connection, closes it again in
 * finally, and clears its commands' parameters so the same arrays can be used again. Failures are
 * not thrown; they are stored in LastException and signalled by a null or false result.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace PresenceBoard.DataComponent
{
	public class DBAccess
	{
		// Built without a table name, the adapter's default table name is used.
		private string strTableName = SqlDataAdapter.DefaultSourceTableName;
		private string strSpNameSelect = null;
		private string strSpNameInsert = null;
		private string strSpNameUpdate = null;
		private string strSpNameDelete = null;
		private string strSpNameRun = null;

		private SqlConnection conDB = null;
		private SqlParameter[] SelectSqlParams = null;
		private SqlParameter[] InsertSqlParams = null;
		private SqlParameter[] UpdateSqlParams = null;
		private SqlParameter[] DeleteSqlParams = null;
		private SqlParameter[] RunSqlParams = null;

		/// <summary>
		/// Holds the most recent failure; a later successful call leaves it as it is, so it stays
		/// set until ClearException is called.
		/// </summary>
		private Exception	exLast = null;

		public DBAccess()
		{
			conDB = new SqlConnection();
		}

		public DBAccess(string connection)
		{
			conDB =  new SqlConnection(connection);
		}
	
		public DBAccess(string connection, string tableName)  
		{
			strTableName = tableName;
			conDB =  new SqlConnection(connection);
		}

		public Exception LastException
		{
			get
			{
				return exLast;
			}
		}
				
		public string ConnectionString
		{
			set
			{
				conDB.ConnectionString = value;
			}
			get
			{
				return conDB.ConnectionString;
			}
		}

		public string TableName
		{
			set
			{
				strTableName = value;
			}
			get
			{
				return strTableName;
			}
		}

		public string StoredProcedureSelect
		{
			set
			{
				strSpNameSelect = value;
			}
			get
			{
				return strSpNameSelect;
			}
		}
		
		public string StoredProcedureInsert
		{
			set
			{
				strSpNameInsert = value;
			}
			get
			{
				return strSpNameInsert;
			}
		}

		public string StoredProcedureUpdate
		{
			set
			{
				strSpNameUpdate = value;
			}
			get
			{
				return strSpNameUpdate;
			}
		}
		
		public string StoredProcedureDelete
		{
			set
			{
				strSpNameDelete = value;
			}
			get
			{
				return strSpNameDelete;
			}
		}

		public string StoredProcedureRun
		{
			set
			{
				strSpNameRun = value;
			}
			get
			{
				return strSpNameRun;
			}
		}

		public SqlParameter[] SelectParameters
		{
			set
			{
				SelectSqlParams = value;
			}
			get
			{
				return SelectSqlParams;
			}
		}

		public SqlParameter[] InsertParameters
		{
			set
			{
				InsertSqlParams = value;
			}
			get
			{
				return InsertSqlParams;
			}
		}

		public SqlParameter[] UpdateParameters
		{
			set
			{
				UpdateSqlParams = value;
			}
			get
			{
				return UpdateSqlParams;
			}
		}
		
		public SqlParameter[] DeleteParameters
		{
			set
			{
				DeleteSqlParams = value;
			}
			get
			{
				return DeleteSqlParams;
			}
		}

		public SqlParameter[] RunParameters
		{
			set
			{
				RunSqlParams = value;
			}
			get
			{
				return RunSqlParams;
			}
		}

		public void ClearException()
		{
			exLast = null;
		}

		/// <summary>
		/// Returns null when the select procedure name is unset, because Fill then has no command
		/// and throws into the catch.
		/// </summary>
		public virtual DataSet GetList()
		{
			SqlDataAdapter daData = new SqlDataAdapter();
			daData.SelectCommand = GetCommand(strSpNameSelect, SelectSqlParams);
			
			DataSet dsData = new DataSet();
			try
			{
				//Get data
				conDB.Open();
				// The rows go into a table named by TableName.
				daData.Fill(dsData, strTableName);
				conDB.Close();

				return dsData;
			}
			catch(Exception ex)
			{
				exLast = ex;
				return null;
			}
			finally
			{
				if(conDB.State == ConnectionState.Open)
				{
					conDB.Close();
				}
				// Releases the parameters, so the next call can add them to its own command.
				if(daData.SelectCommand != null) daData.SelectCommand.Parameters.Clear();
			}
		}

		public virtual bool UpdateList(DataSet updated)
		{
			// The updated DataSet must not be null: this check lies outside the try, so its
			// exception reaches the caller and is not kept in LastException.
			if(!updated.HasChanges())
			{
				return true;
			}
			
			// Only the changed rows are sent, and the adapter accepts changes on this copy, so the
			// caller's DataSet still reports its changes after a successful save.
			DataSet chgSet = updated.GetChanges();
			SqlDataAdapter daData = new SqlDataAdapter();
			daData.InsertCommand = GetCommand(strSpNameInsert, InsertSqlParams);
			daData.DeleteCommand = GetCommand(strSpNameDelete, DeleteSqlParams);
			// A procedure name left null gives a null command, and the save then fails only if the
			// change set holds a row of that kind.
			daData.UpdateCommand = GetCommand(strSpNameUpdate, UpdateSqlParams);

			try
			{
				//Save changes
				conDB.Open();
				daData.Update(chgSet, strTableName);
				conDB.Close();

				return true;
			}
			catch(Exception ex)
			{
				exLast = ex;
				return false;
			}
			finally
			{
				if(conDB.State == ConnectionState.Open)
				{
					conDB.Close();
				}
				if(daData.InsertCommand != null) daData.InsertCommand.Parameters.Clear();
				if(daData.DeleteCommand != null) daData.DeleteCommand.Parameters.Clear();
				if(daData.UpdateCommand != null) daData.UpdateCommand.Parameters.Clear();
			}
		}

		public bool RunProc()
		{
			// Output and return-value parameters in RunParameters hold their results after this
			// call, because the array's own objects are added to the command.
			SqlCommand cmdCommand = GetCommand(strSpNameRun, RunParameters);

			try
			{
				//Run procedure
				conDB.Open();
				cmdCommand.ExecuteNonQuery();
				conDB.Close();

				return true;
			}
			catch(Exception ex)
			{
				exLast = ex;
				return false;
			}
			finally
			{
				if(conDB.State == ConnectionState.Open)
				{
					conDB.Close();
				}
				if(cmdCommand != null) cmdCommand.Parameters.Clear();
			}
		}

		private SqlCommand GetCommand(string spName, SqlParameter[] prms)
		{
			// A null name gives a null command that the callers pass on unchecked; in RunProc it
			// throws inside the try, so RunProc returns false.
			if((spName == null) || (conDB == null))
			{
				return null;
			}

			SqlCommand cmdCommand = new SqlCommand(spName, conDB);
			cmdCommand.CommandType = CommandType.StoredProcedure;
			
			if(prms != null)
			{
				foreach(SqlParameter parm in prms)
				{	
					// A SqlParameter belongs to one collection at a time; each data method clears
					// its commands' parameters when it ends, so the same objects can be added again.
					cmdCommand.Parameters.Add(parm);
				}
			}

			return cmdCommand;
		}
	}
}
