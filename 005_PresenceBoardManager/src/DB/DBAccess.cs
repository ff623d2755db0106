/*
 * Wraps one SqlConnection and a stored SQL text so callers can either fill a DataSet from a query
 * or run a statement that returns no rows. Callers set ConnectionString, SQLQuery and, for reads,
 * TableName first, then call GetList or Update. Each call opens and closes its connection itself,
 * so no connection stays open between calls.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace PresenceBoardManager.DB
{
    public class DBAccess
    {
        private string strTableName = null;
        private string strSQLQuery = null;
        /// <summary>
        /// The one connection object reused by every call. ConnectionString reads and writes its
        /// connection string directly, so the parameterless constructor leaves it empty until that
        /// property is set.
        /// </summary>
        private SqlConnection conDB = null;

        public DBAccess() 
        {
            conDB = new SqlConnection();
        }

        public DBAccess(string connection)
        {
            conDB = new SqlConnection(connection);
        }

        public DBAccess(string connection, string tableName)
        {
            strTableName = tableName;
            conDB = new SqlConnection(connection);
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

        public string SQLQuery
        {
            set
            {
                strSQLQuery = value;
            }
            get
            {
                return strSQLQuery;
            }
        }

        public virtual DataSet GetList()
        {
            // The adapter is built from the query text and the connection string rather than from
            // conDB, so Fill works through its own connection. The DataTable it creates takes the
            // name in strTableName, which ManagerController.FillQuery uses to look it up.
            SqlDataAdapter sda = new SqlDataAdapter(SQLQuery, ConnectionString);
            DataSet ds = new DataSet();

            try
            {
                conDB.Open();
                sda.Fill(ds, strTableName);
                conDB.Close();
            }
            catch (Exception ex)
            {
                throw (ex);
            }
            finally
            {
                // Closes conDB when an exception left it open after Open succeeded.
                if (conDB.State == ConnectionState.Open) conDB.Close();
            }

            return ds;
        }

        public virtual bool Update()
        {
            SqlCommand cmd = new SqlCommand(SQLQuery, conDB);

            try
            {
                conDB.Open();
                cmd.ExecuteNonQuery();
                conDB.Close();
                // Returns true only after ExecuteNonQuery finishes; every failure is rethrown, so
                // callers never see false.
                return true;
            }
            catch (Exception exp)
            {
                throw (exp);
            }
            finally
            {
                if (conDB.State == ConnectionState.Open) conDB.Close();
            }
        }
    }
}
