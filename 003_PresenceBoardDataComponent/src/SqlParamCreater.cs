/*
 * Builds SqlParameter objects for the parameter arrays of DBAccess. Each public method fixes the
 * direction and, for data-adapter use, the row version, then passes everything to one private
 * CreateParam.
 */
using System.Data;
using System.Data.SqlClient;

namespace PresenceBoard.DataComponent
{
	public class SqlParamCreater
	{
		public SqlParamCreater()
		{
		}

		private SqlParameter CreateParam(string paramName, 
											SqlDbType dbType, 
											int size, 
											ParameterDirection direction, 
											string sourceColumn, 
											DataRowVersion version,
											object iniValue)
		{
			SqlParameter param = new SqlParameter(paramName, dbType);
			param.Direction = direction;
			param.SourceVersion = version;

			// A size of zero or less leaves Size at its default; for example, 50 sets Size to 50,
			// while 0 sets nothing.
			if(size > 0)
			{
				param.Size = size;
			}

			if(sourceColumn != null)
			{
				param.SourceColumn = sourceColumn;
			}

			// Input parameters always get iniValue assigned, even when it is null; an output
			// parameter gets a value only when one is passed, which CreateOutParam never does.
			if(direction != ParameterDirection.Output || iniValue != null)
			{
				param.Value = iniValue;
			}

			return param;
		}

		private SqlParameter CreateParam(string paramName, 
			SqlDbType dbType, 
			int size, 
			ParameterDirection direction, 
			object iniValue)
		{
			return CreateParam(paramName, dbType, size, direction, null, DataRowVersion.Default, iniValue);
		}

		public SqlParameter CreateInParam(string paramName, 
											SqlDbType dbType, 
											int size, 
											object iniValue)
		{
			return CreateParam(paramName, dbType, size, ParameterDirection.Input, iniValue);
		}

		public SqlParameter CreateOutParam(string paramName, 
											SqlDbType dbType, 
											int size)
		{
			return CreateParam(paramName, dbType, size, ParameterDirection.Output, null);
		}

		public SqlParameter CreateCurrentParam(string paramName, 
											SqlDbType dbType, 
											int size, 
											string sourceColumn)
		{
			// Current takes the row's new value during an adapter update, while
			// CreateOriginalParam reads the value the row had before it was edited, as used for
			// finding the row to change.
			return CreateParam(paramName, dbType, size, ParameterDirection.Input, sourceColumn, DataRowVersion.Current, null);
		}

		public SqlParameter CreateOriginalParam(string paramName, 
											SqlDbType dbType, 
											int size,
											string sourceColumn)
		{
			return CreateParam(paramName, dbType, size, ParameterDirection.Input, sourceColumn, DataRowVersion.Original, null );
		}
		public SqlParameter CreateReturnParam(string paramName, 
											SqlDbType dbType, 
											int size)
		{
			return CreateParam(paramName, dbType, size, ParameterDirection.ReturnValue, null);
		}
	}
}
